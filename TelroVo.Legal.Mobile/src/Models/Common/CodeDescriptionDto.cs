/*
 * Pairs a code of any type TCode with a text description. The parameterless constructor leaves
 * Code at default(TCode) and Description null.
 */
namespace TelroVo.Legal.Mobile.Models.Common
{
    public class CodeDescriptionDto<TCode>
    {
        public CodeDescriptionDto() { }

        public CodeDescriptionDto(TCode code, string description)
        {
            Code = code;
            Description = description;
        }

        public TCode Code { get; set; }
        public string Description { get; set; }
    }
}
