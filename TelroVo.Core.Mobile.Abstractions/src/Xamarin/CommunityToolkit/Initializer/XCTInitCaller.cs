/*
 * Calls the Xamarin Community Toolkit's XCT.Init through one instance method.
 */
using Xamarin.CommunityToolkit.Initializer;

namespace Xamarin.CommunityToolkit.Initializer
{
    internal sealed class XCTInitCaller
    {
        public void CallInit()
        {
            global::Xamarin.CommunityToolkit.Helpers.XCT.Init();
        }
    }
}
