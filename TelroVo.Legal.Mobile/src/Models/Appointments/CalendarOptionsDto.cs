/*
 * Holds calendar settings: a default appointment duration in minutes and working-day start and end
 * times, each nullable so it can be absent.
 */
using System;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Models;

namespace TelroVo.Legal.Mobile.Models.Appointments {
	[WKModel("CalendarOptions")]
	public class CalendarOptionsDto : WKModelBase {
		public int? AppointmentDefaultDurationMinutes { get; set; }

		/// <summary>
		/// Serialized under the exact JSON key given here instead of a name derived from the
		/// property.
		/// </summary>
		[System.Text.Json.Serialization.JsonPropertyName("wokringDayStartTime")]
		public TimeSpan? WorkingDayStartTime { get; set; }

		[System.Text.Json.Serialization.JsonPropertyName("wokringDayEndTime")]
		public TimeSpan? WorkingDayEndTime { get; set; }
	}
}
