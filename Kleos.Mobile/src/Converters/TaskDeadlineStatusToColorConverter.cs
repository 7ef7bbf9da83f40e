/*
 * Maps a task status to a color from the first merged resource dictionary: "WkCheckedColor" when
 * completed and "WkUncheckedColor" otherwise. Any other input gives Transparent.
 */
using System;
using System.Globalization;
using System.Linq;
using TelroVo.Legal.Mobile.Models;
using Xamarin.Forms;

using Color = Xamarin.Forms.Color;

namespace Kleos.Mobile.Converters
{
    public class TaskDeadlineStatusToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is TaskStatusState taskStatusState)
            {
                string iconKey = taskStatusState == TaskStatusState.Completed ? "WkCheckedColor" : "WkUncheckedColor";
                return Application.Current.Resources.MergedDictionaries.First()[iconKey];
            }
            else if (value is int status)
            {
                // A raw int status is also accepted. The value 13 counts as checked, and every
                // other number counts as unchecked.
                string iconKey = status == 13 ? "WkCheckedColor" : "WkUncheckedColor";
                return Application.Current.Resources.MergedDictionaries.First()[iconKey];
            }

            return Color.Transparent;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
