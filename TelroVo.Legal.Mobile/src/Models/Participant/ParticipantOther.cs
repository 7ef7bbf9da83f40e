/*
 * List item model for a participant with names, an avatar and ids but no child collection.
 * ColorHex falls back to a style color when no value is stored.
 */
using TelroVo.Core.Mobile.Abstractions.Annotations;
using System.Text.Json.Serialization;
using TelroVo.Core.Mobile.Abstractions.Helpers;
using TelroVo.Core.Mobile.Abstractions.Models.Common;

namespace TelroVo.Legal.Mobile.Models.Participant
{
    [WKModel("ParticipantOther")]
    public class ParticipantOther : ListItemBase
    {
        #region Properties
        public string TypeName { get; set; }

        public string FullName { get; set; }

        public string FirstName { get; set; }

        public string MiddleName { get; set; }

        public string LastName { get; set; }

        public string? Avatar { get; set; }

        public int IdentityId { get; set; }
        public int Id { get; set; }

        /// <summary>
        /// The setter stores the value as given, so the fallback to the AccentColor style color is
        /// applied on each read. A null, empty or whitespace value is kept as it is and never
        /// replaced by the fallback.
        /// </summary>
        private string? colorHex;

        public string ColorHex
        {
            get
            {
                if (string.IsNullOrWhiteSpace(colorHex))
                {
                    return Utilities.GetColorFromStyleKey("AccentColor").ToHex();
                }

                return colorHex;
            }
            set
            {
                colorHex = value;
            }
        }
        #endregion Properties
    }
}
