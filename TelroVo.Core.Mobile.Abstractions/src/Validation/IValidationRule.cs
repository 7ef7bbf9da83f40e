/*
 * A single rule: Check tests a value, paired with a message.
 */
namespace TelroVo.Core.Mobile.Abstractions.Validation
{
    public interface IValidationRule<T>
    {
        string ValidationMessage { get; set; }
        bool Check(T value);
    }
}
