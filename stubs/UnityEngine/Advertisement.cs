// Stand-in for the Unity ad service: Show displays nothing and logs the placement.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static void Show(string placementId) => Debug.Log("Ad: " + placementId);
    }
}
