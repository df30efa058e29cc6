// Stand-in for the Unity engine (UnityEngine.Advertisements, UnityEngine.Analytics, UnityEngine.Networking): the packages the ad code names in `using` lines but does not call.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
    }
}

namespace UnityEngine.Networking
{
    public class UnityWebRequest
    {
    }
}
