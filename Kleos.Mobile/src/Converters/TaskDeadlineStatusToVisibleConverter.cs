/*
 * Returns whether an element bound to a task's status is visible. It is hidden once the status is
 * completed or a raw int status is 13, and visible for other statuses.
 */
using System;
using System.Globalization;
using TelroVo.Legal.Mobile.Models;
using Xamarin.Forms;

namespace Kleos.Mobile.Converters
{
    public class TaskDeadlineStatusToVisibleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is TaskStatusState taskStatusState)
            {
                bool visible = taskStatusState == TaskStatusState.Completed ? false : true;
                return visible;
            }
            else if (value is int status)
            {
                bool visible = status == 13 ? false : true;
                return visible;
            }

            // Input that is neither a status nor an int, including null, also hides the element.
            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
