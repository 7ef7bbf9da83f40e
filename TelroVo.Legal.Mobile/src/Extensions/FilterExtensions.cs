/*
 * Builds a list of ItemFilter entries, one for each key-value pair
 * EnumExtensions.GetLocalizedDescriptions returns for T, keeping the key as Value and the text as
 * Description.
 */
using System.Collections.Generic;
using System.Linq;
using TelroVo.Core.Mobile.Abstractions.Extensions;
using TelroVo.Legal.Mobile.Models;

namespace TelroVo.Legal.Mobile.Extensions
{
    public static class FilterExtensions
    {
        public static IEnumerable<ItemFilter<T>> GetFilters<T>() where T : System.Enum
        {
            return EnumExtensions.GetLocalizedDescriptions<T>()
                .Select(f => new ItemFilter<T> { Value = f.Key, Description = f.Value })
                .ToList();
        }
    }
}
