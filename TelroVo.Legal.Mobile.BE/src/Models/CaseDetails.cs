/*
 * Extends the shared CaseDetails model with one nullable ProDeoCaseReference field, registered
 * under the same WKModel name.
 */
using System.Text.Json.Serialization;
using TelroVo.Core.Mobile.Abstractions.Annotations;

namespace TelroVo.Legal.Mobile.BE.Models
{
    [WKModel("CaseDetails")]
    public class CaseDetails : TelroVo.Legal.Mobile.Models.CaseDetails
    {
        /// <summary>
        /// Stays null when deserialized JSON lacks this key.
        /// </summary>
        [JsonPropertyName("proDeoCaseReference")]
        public string? ProDeoCaseReference { get; set; }
    }
}
