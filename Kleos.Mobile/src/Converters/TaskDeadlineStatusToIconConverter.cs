/*
 * Picks an icon-font glyph for a task status. A completed status, or a raw int status of 13, gets
 * one glyph, and every other status gets a second glyph.
 */
using System;
using System.Globalization;
using TelroVo.Legal.Mobile.Models;
using Xamarin.Forms;

namespace Kleos.Mobile.Converters
{
    public class TaskDeadlineStatusToIconConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is TaskStatusState taskStatusState)
            {
                string icon = taskStatusState == TaskStatusState.Completed ? "\ue3cf" : "\ueb9f";
                return icon;
            }
            else if (value is int status)
            {
                string icon = status == 13 ? "\ue3cf" : "\ueb9f";
                return icon;
            }

            // Input that is neither a status nor an int, including null, also gets the
            // not-completed glyph.
            return "\ueb9f";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
