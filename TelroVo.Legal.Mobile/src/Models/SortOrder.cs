/*
 * Sort direction, written as ASC or DESC by serializers that honor EnumMember.
 */
using System.Runtime.Serialization;

namespace TelroVo.Legal.Mobile.Models
{
    public enum SortOrder
    {
        [EnumMember(Value = "ASC")]
        Ascending = 0,
        [EnumMember(Value="DESC")]
        Descending = 1
    }
}
