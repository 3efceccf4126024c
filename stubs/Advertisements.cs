// Stand-in for the ads SDK (UnityEngine.Advertisements): no ad is shown, each request is printed.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static void Load(string placementId) => Console.WriteLine("Ads: load " + placementId);
        public static void Show(string placementId) => Console.WriteLine("Ads: show " + placementId);

        public static class Banner
        {
            public static void Show(string placementId) => Console.WriteLine("Ads: banner show " + placementId);
            public static void Hide() => Console.WriteLine("Ads: banner hide");
        }
    }
}
