/*
 * Case as shown in lists, with its main fields, parties and clients, plus derived display text: a
 * combined reference name, the first client, and a " +N" count of the other clients.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Models.Common;

namespace TelroVo.Legal.Mobile.Models
{
    [WKModel("Case")]
    public class Case : ListItemBase
    {
        public string Title { get; set; }

        public string Reference { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string Type { get; set; }

        public int TypeId { get; set; }

        public double? CapOnFees { get; set; }

        public double? CapOnHours { get; set; }

        public bool ContainsSubCases { get; set; }

        public bool IsArchived { get; set; }

        public bool IsCourtCase { get; set; }

        public Guid GroupId { get; set; }
        #region Helper Props

        public long Id { get; set; }

        /// <summary>
        /// Stringa composta da uno o più campi:
        /// -Titolo pratica
        /// -Riferimento Pratica
        /// -Nome Pratica
        /// </summary>
        public string ReferenceName
        {
            get
            {
                // A whitespace-only Title or Reference counts as absent.
                bool isTitlePresente = !string.IsNullOrWhiteSpace(this.Title);

                bool isReferencePresente = !string.IsNullOrWhiteSpace(this.Reference);

                string result;

                // Visualizzo (se presente) Title + Name
                if (isTitlePresente)
                {
                    // Title takes priority over Reference; for example, Title "A1" and Name
                    // "Lease" give "A1 Lease".
                    result = $"{this.Title} {this.Name}";
                }
                // Altrimenti visualizzo il campo Riferimento + Name
                else if (isReferencePresente)
                {
                    result = $"{this.Reference} {this.Name}";
                }
                else
                {
                    result = this.Name;
                }

                // Trim drops the trailing space when Name is null or empty. If Title and Reference
                // are both absent and Name is null, the result is null.
                return result?.Trim();
            }
        }

         /// <summary>
        /// Primo cliente della pratica
        /// </summary>
        public User FirstClient => Clients?.FirstOrDefault();


        /// <summary>
        /// Explicit lowercase JSON names keep these mappings independent of the serializer's naming
        /// policy.
        /// </summary>
        [JsonPropertyName("parties")]
        public IList<User> Parties { get; set; }

        [JsonPropertyName("clients")]
        public IList<User> Clients { get; set; }

        /// <summary>
        ///  Stringa composta dal numero di assistiti esclusi il primo e con il prefisso " +"
        /// </summary>
        public string ClientsMoreNumber
        {
            get
            {
                // A null Clients list makes the comparison false. For example, 3 clients give "
                // +2", while 1 or 0 clients give an empty string.
                bool areClientsPresent = Clients?.Count - 1 > 0;
                return areClientsPresent ? string.Format(" +{0}", Clients?.Count - 1) : string.Empty;
            }
        }

        #endregion Helper Props
    }
}
