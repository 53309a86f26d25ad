// Stand-in for the Unity Ads plug-in, not the plug-in: an ad is ready once Unity Ads was
// initialised, and showing one writes a line.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool isInitialized { get; private set; }

        public static void Initialize(string gameId)
        {
            isInitialized = true;
        }

        public static bool IsReady()
        {
            return isInitialized;
        }

        public static void Show()
        {
            Console.WriteLine("video ad shown");
        }
    }
}
