using System.Collections.Generic;

namespace TelroVo.Legal.Mobile.Models.Timesheets
{
    /// <summary>
    /// Timesheet default Options
    /// </summary>
    public class OptionDto : Core.Mobile.Abstractions.Models.WKModelBase
    {
        /// <summary>
        /// Gets or Sets Key
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// Gets or Sets Value
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// List of Options
        /// <remarks>
        /// Value and Id are pointing to an identity
        /// </remarks>
        /// </summary>
        public IList<OptionValueDto> OptionValues { get; set; }
    }
}
