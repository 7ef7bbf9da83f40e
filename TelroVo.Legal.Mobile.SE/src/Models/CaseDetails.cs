/*
 * Adds a court case number, read and written as JSON key "courtCaseNumber", to the inherited
 * case-details model.
 */
using System.Text.Json.Serialization;
using TelroVo.Core.Mobile.Abstractions.Annotations;

namespace TelroVo.Legal.Mobile.SE.Models;

[WKModelAttribute("CaseDetails")]
public class CaseDetails : TelroVo.Legal.Mobile.Models.CaseDetails
{
    /// <summary>
    /// The attribute fixes the JSON key, so renaming the property leaves the serialized name
    /// unchanged.
    /// </summary>
    [JsonPropertyName("courtCaseNumber")]
    public string CourtCaseNumber { get; set; }
}
