// Stand-in for Unity Ads (not the real service): an ad is always ready; showing one counts it and says so.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static int shown;

        public static bool IsReady() => true;

        public static void Show()
        {
            shown++;
            Console.WriteLine("[an ad was shown]");
        }
    }
}
