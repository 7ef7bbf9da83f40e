namespace TelroVo.Legal.Mobile.Models.Timesheets
{
    /// <summary>
    /// Response save Timesheet
    /// </summary>
    public class ResponseTimesheet
    {
        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets TimesheetId
        /// </summary>
        public int TimesheetId { get; set; }

        /// <summary>
        /// Gets or sets Success
        /// </summary>
        public bool Success { get; set; }

        /// <summary>
        /// Gets or sets Error
        /// </summary>
        public string Error { get; set; }

        /// <summary>
        /// Gets or sets ErrorCode
        /// </summary>
        public int? ErrorCode { get; set; }
    }
}
