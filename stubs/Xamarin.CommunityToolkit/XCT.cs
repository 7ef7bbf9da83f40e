// Stand-in for Xamarin.CommunityToolkit.Helpers.XCT: nothing to set up headless.
namespace Xamarin.CommunityToolkit.Helpers
{
    public static class XCT
    {
        public static void Init()
        {
        }
    }
}
