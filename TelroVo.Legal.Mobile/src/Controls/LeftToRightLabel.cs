/*
 * Subclasses the Xamarin.Forms Label but adds or overrides no behavior.
 */
using Xamarin.Forms;

namespace TelroVo.Legal.Mobile.Controls
{
    public class LeftToRightLabel : Label
    {
        public LeftToRightLabel()
        {
        }
    }
}
