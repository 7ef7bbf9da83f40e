using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Models;

namespace TelroVo.Legal.Mobile.Models.Settings
{
	/// <summary>
	/// The user's push notification preferences, one flag per notification kind.
	/// </summary>
	[WKModel("NotificationSettings")]
    public class NotificationSettingsDto : WKModelBase
	{
		/// <summary>
		/// Notify when a follow up alert is activated.
		/// </summary>
		public bool FollowUp { get; set; }

		/// <summary>
		/// Notify when an event is about to be started.
		/// </summary>
		public bool Events { get; set; }

		/// <summary>
		/// Notify when a task or a new reminder is due.
		/// </summary>
		public bool Tasks { get; set; }


		/// <summary>
		/// True when at least one kind of notification is enabled. It is false only when all three
		/// flags are off.
		/// </summary>
		public bool CheckNotificationActive()
		{
			return FollowUp || Events || Tasks;
		}

		/// <summary>
		/// The properties raise no change events of their own, so the bound views are notified
		/// explicitly after the flags are set.
		/// </summary>
		public void SetAllFalse()
		{
			FollowUp = false;
			Events = false;
			Tasks = false;
			OnPropertyChanged(nameof(FollowUp));
			OnPropertyChanged(nameof(Events));
			OnPropertyChanged(nameof(Tasks));
		}

		/// <summary>
		/// Same explicit notification as SetAllFalse, because the setters do not raise it.
		/// </summary>
		public void SetAllTrue()
		{
			FollowUp = true;
			Events = true;
			Tasks = true;
			OnPropertyChanged(nameof(FollowUp));
			OnPropertyChanged(nameof(Events));
			OnPropertyChanged(nameof(Tasks));
		}
	}
}
