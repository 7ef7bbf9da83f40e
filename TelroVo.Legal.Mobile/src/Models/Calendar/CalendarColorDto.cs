/*
 * Holds a calendar color as a hex string and a name, with an optional long id; activity-type
 * selectors point to one through Color.
 */
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Models;

namespace TelroVo.Legal.Mobile.Models.Calendar
{
    [WKModel("CalendarColor")]
    public class CalendarColorDto : WKModelBase
    {
        public string Hex { get; set; }
        public string Name { get; set; }
        public long? Id { get; set; }
    }
}
