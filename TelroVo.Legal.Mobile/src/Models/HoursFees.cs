/*
 * Hours and fee amounts for a case, with a nullable decimal Id.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace TelroVo.Legal.Mobile.Models
{
    public class HoursFees
    {
        public decimal? FeesHoursBilled { get; set; }

        public decimal? FeesHoursNotBilled { get; set; }

        public decimal? FeesHoursNotBillable { get; set; }

        public decimal? FeesHoursTotal { get; set; }

        /// <summary>
        /// The three fee-amount getters return 0 instead of null when unset, while the four hour
        /// properties can still return null.
        /// </summary>
        [JsonIgnore]
        private decimal? feesBilled;
        public decimal? FeesBilled { get => feesBilled.GetValueOrDefault(); set => feesBilled = value; }

        [JsonIgnore]
        private decimal? feesNotBilled;
        public decimal? FeesNotBilled { get => feesNotBilled.GetValueOrDefault(); set => feesNotBilled = value; }

        [JsonIgnore]
        private decimal? feesNotbillable;
        public decimal? FeesNotBillable { get => feesNotbillable.GetValueOrDefault(); set => feesNotbillable = value; }

        public decimal? Id { get; set; }
    }
}
