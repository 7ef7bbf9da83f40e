/*
 * Registered with the Xamarin.Forms DependencyService; CallInit only calls Helpers.XCT.Init.
 */
using Xamarin.Forms;

[assembly: Dependency(typeof(Xamarin.CommunityToolkit.Initializer.XCTInitCaller))]

namespace Xamarin.CommunityToolkit.Initializer
{
    internal sealed class XCTInitCaller
    {
        public void CallInit()
        {
            Helpers.XCT.Init();
        }
    }
}
