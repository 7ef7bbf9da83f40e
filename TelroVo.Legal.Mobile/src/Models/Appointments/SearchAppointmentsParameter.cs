/*
 * Extends SearchParameters with appointment filters: a date period, owner ids, a hearing filter,
 * and group and widget flags.
 */
using System;
using System.Collections.Generic;

namespace TelroVo.Legal.Mobile.Models.Appointments {
	public class SearchAppointmentsParameter : SearchParameters {
		public SearchAppointmentsParameter() : base() { }
		/// <summary>
		/// Passes page, offset, full-text filter, sort and advanced filter arguments unchanged to
		/// the base constructor; the last three default to null.
		/// </summary>
		public SearchAppointmentsParameter(int currentPage, int offset, string fullTextFilter = null, IList<SortCondition> sortConditions = null, Dictionary<string, string> advancedFilterConditions = null)
			: base(currentPage, offset, fullTextFilter, sortConditions, advancedFilterConditions) { }

		public IEnumerable<DateTime> DatePeriod { get; set; }
		public IEnumerable<int> Owner { get; set; }
		public WKSearchAppointments_NotFullfilledHearingFilterTaskstring NotFullfilledHearingFilter { get; set; }
		public bool IsGroup { get; set; }
		public bool IsWidget { get; set; }
	}
}
