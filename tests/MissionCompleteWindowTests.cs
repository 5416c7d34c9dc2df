/*
 * Checks the mission-complete window: it pauses the game while open, allows one instance at a
 * time, and its Double button pays the quest again through a rewarded video.
 */
using UnityEngine;
using Xunit;

public class MissionCompleteWindowTests : SceneTest
{
    [Fact]
    public void ShownWindowPausesTheGameAndItsButtonFollowsTheAd()
    {
        Scene scene = Scene.Build();
        scene.Window.Show();
        // With timeScale 0, frames add nothing to Time.time, so 40 seconds of frames never reach
        // the 30-second story offer.
        Scene.Run(40f);
        Assert.True(scene.Window.gameObject.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(scene.QuestSystem.CurrentQuest == null);
        Assert.True(scene.Window.RewardButton.activeSelf);
        AdsManager.RewardedVideoReady = false;
        Scene.Run(1f);
        Assert.False(scene.Window.RewardButton.activeSelf);
    }

    [Fact]
    public void SecondWindowDestroysItselfAndCloseResumesTheGame()
    {
        Scene scene = Scene.Build();
        MissionCompleteWindow second = Scene.NewWindow();
        MissionCompleteWindow third = Scene.NewWindow();
        scene.Window.Show();
        second.Show();
        // A second window shown while one is open is expected to destroy itself.
        Assert.False(second);
        Scene.Run(1f);
        // Closing must resume time and destroy the window, after which a newly shown window
        // becomes the instance.
        scene.Window.Close();
        Assert.Equal(1f, Time.timeScale);
        Assert.False(scene.Window);
        third.Show();
        Assert.Same(third, MissionCompleteWindow.Instance);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void DoubleBonusPaysTheQuestAgainOnlyWithAConnection(bool connected)
    {
        Scene scene = Scene.Build();
        Scene.Run(31f);
        AdsManager.InternetConnection = connected;
        scene.Window.Show();
        Scene.Run(1f);
        scene.Window.ClickDouble();
        // When connected, the window must still be open with the game paused while the video
        // plays; offline that must not hold, and the alert appears instead.
        Assert.Equal(connected, scene.Window && Time.timeScale == 0f);
        AdsManager.EndRewardedVideo();
        // Story quest 1, offered but never accepted, is paid its 100 gold and 50 XP once, by the
        // double.
        Assert.Equal(connected ? new[] { 100, 50 } : new[] { 0, 0 }, new[] { PlayerPrefs.GetInt("Gold"), PlayerPrefs.GetInt("XP") });
        Assert.Equal(connected ? "+100" : null, scene.Money.text);
        Assert.Equal(connected ? null : "No internet connection", scene.Alert.messageText.text);
        Assert.Equal(!connected, scene.Alert.gameObject.activeSelf);
        Assert.Equal(connected ? new[] { "ClickButton RV_offer_Double_bounus", "OfferRewardedVideo", "ClickButton RV_Double_bounus", "ShowRewardedVideo" } : new string[0],
            MediatorUnityAnalytics.Events);
        Assert.False(scene.Window);
    }
}
