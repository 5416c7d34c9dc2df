// Stand-ins for the game's ad and analytics services, not their SDKs: a ready rewarded video plays until EndRewardedVideo, and
// analytics only records each event with its argument in Events.
using System;
using System.Collections.Generic;

public class AdsManager
{
    public static AdsManager Instance = new AdsManager();
    public static bool RewardedVideoReady = true;
    public static bool InternetConnection = true;

    public static bool IsReadyRewardedVideoStatic()
    {
        return RewardedVideoReady;
    }

    public static bool IsInternetConection()
    {
        return InternetConnection;
    }

    internal static Action reward;

    public void ShowRewardedVideo(Action onReward)
    {
        if (RewardedVideoReady)
        {
            reward = onReward;
        }
    }

    public static void EndRewardedVideo()
    {
        reward?.Invoke();
        reward = null;
    }
}

public static class MediatorUnityAnalytics
{
    public static readonly List<string> Events = new List<string>();

    public static void QuestAccept(string quest)
    {
        Events.Add("QuestAccept " + quest);
    }

    public static void QuestComplete(string quest)
    {
        Events.Add("QuestComplete " + quest);
    }

    public static void QuestFailed(string quest)
    {
        Events.Add("QuestFailed " + quest);
    }

    public static void ClickButton(string button)
    {
        Events.Add("ClickButton " + button);
    }

    public static void OfferRewardedVideo()
    {
        Events.Add("OfferRewardedVideo");
    }

    public static void ShowRewardedVideo()
    {
        Events.Add("ShowRewardedVideo");
    }
}
