// Stand-in for Xamarin.CommunityToolkit: Init has nothing to set up, as no toolkit view is used.
namespace Xamarin.CommunityToolkit.Helpers
{
    public static class XCT
    {
        public static void Init()
        {
        }
    }
}
