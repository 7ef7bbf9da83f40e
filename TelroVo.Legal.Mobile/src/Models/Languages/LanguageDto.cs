/*
 * Language entity DTO whose Name carries ComparableProperty(true); the constructor sets nothing.
 */
using TinyHelpers.Attributes;
using TelroVo.Core.Mobile.Abstractions.Models;

namespace TelroVo.Legal.Mobile.Models.Languages
{
    public class LanguageDto : WKEntityDto
    {
        [ComparableProperty(true)]
        public string Name { get; set; }
        public LanguageDto()
        {

        }

    }
}
