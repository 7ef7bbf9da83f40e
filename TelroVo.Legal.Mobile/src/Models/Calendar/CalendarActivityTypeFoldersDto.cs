/*
 * Describes one node of the activity-type folder tree. Children nests more nodes of this same type
 * and ParentFolderId points to the parent by id, while Type holds the selectable activity type at
 * that node. Id is a long here.
 */
using System.Collections.Generic;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Models;

namespace TelroVo.Legal.Mobile.Models.Calendar
{
    [WKModel("CalendarActivityTypeFolders")]
    public class CalendarActivityTypeFoldersDto : WKModelBase
    {
        public string Tag { get; set; }
        public int? ParentFolderId { get; set; }
        public IEnumerable<CalendarActivityTypeFoldersDto> Children { get; set; }
        public CalendarActivityTypeSelectorDto Type { get; set; }
        public string Name { get; set; }
        public string NameEx { get; set; }
        public long Id { get; set; }
    }
}
