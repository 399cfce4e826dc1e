// Stand-in for the ConsoliAds ad service: it shows no ad and pays no reward; it prints each request.
using System;

public class ConsoliAds
{
    public static readonly ConsoliAds Instance = new ConsoliAds();
    public void ShowInterstitial(int sceneIndex) => Console.WriteLine("ad interstitial " + sceneIndex);
    public void ShowRewardedVideo(int sceneIndex) => Console.WriteLine("ad rewarded video " + sceneIndex);
}
