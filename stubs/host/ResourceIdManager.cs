// Stand-in for Android.Runtime.ResourceIdManager, the one member the Android head's generated
// Resource classes call. Off a phone there are no library resource ids to remap.
namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        public static void UpdateIdValues()
        {
        }
    }
}
