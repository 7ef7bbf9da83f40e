using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace TelroVo.Legal.Mobile.Models
{
    /// <summary>
    /// LastEdit = 0 is the default sort.
    /// </summary>
    public enum SortPropertyOrder
    {
        [Display(Name = "General.OrderBy.LastEdit")]
        LastEdit = 0,
        [Display(Name = "General.OrderBy.Name")]
        Name = 1,
        // No order chosen; left out of the order picker
        [IgnoreDataMember]
        None = -1
    }
}
