// Stand-in for the MarcTron AdMob plug-in (assembly Plugin.MtAdmob), which is not served here.
// No network and no ad content: an interstitial "loads" at once as a blank ad, and showing an ad
// only writes one "AD ..." line to standard output.
using System;

namespace MarcTron.Plugin
{
    public class CrossMTAdmob
    {
        public static CrossMTAdmob Current { get; } = new CrossMTAdmob();

        public event EventHandler OnRewardedVideoAdLoaded;

        public event EventHandler OnInterstitialLoaded;

        public void LoadInterstitial(string adUnit)
        {
            OnInterstitialLoaded?.Invoke(this, EventArgs.Empty);
        }

        public void ShowInterstitial()
        {
            Console.WriteLine("AD interstitial (blank)");
        }

        public void ShowRewardedVideo()
        {
            Console.WriteLine("AD rewarded video (blank)");
        }
    }
}
