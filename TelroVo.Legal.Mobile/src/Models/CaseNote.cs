/*
 * Note on a case with its content, creation date and owner. When there is no owner, the initials
 * fall back to empty text and the color to transparent.
 */
using System;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Models.Common;

namespace TelroVo.Legal.Mobile.Models
{
    [WKModel("CaseNote")]
    public class CaseNote : ListItemBase
    {
        public long Id { get; set; }

        public string Content { get; set; }

        public DateTime CreationDate { get; set; }

        public User Owner { get; set; }

        public string OwnerInitials => this.Owner?.Initials ?? string.Empty;

        public string OwnerColorHex => this.Owner?.ColorHex ?? Xamarin.Forms.Color.Transparent.ToHex();
    }
}
