// Device-check stand-in for Plugin.BreachDetector: the stand-in device is not rooted, not a
// virtual device and not in debug mode, so every check answers false.
namespace Plugin.BreachDetector
{
    public interface IBreachDetector
    {
        bool? IsRooted();
        bool? IsRunningOnVirtualDevice();
        bool? InDebugMode();
    }

    public static class CrossBreachDetector
    {
        public static IBreachDetector Current { get; } = new StandInDevice();

        class StandInDevice : IBreachDetector
        {
            public bool? IsRooted() => false;
            public bool? IsRunningOnVirtualDevice() => false;
            public bool? InDebugMode() => false;
        }
    }
}
