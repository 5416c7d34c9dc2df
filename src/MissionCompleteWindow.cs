/*
 * Shows the end-of-mission panel, pauses the game and offers a rewarded video for bonus gold and
 * XP. Awake keeps a single Instance, Update freezes time and syncs the reward button with ad
 * readiness, and Close restores time and removes the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionCompleteWindow : MonoBehaviour
{
    public static MissionCompleteWindow Instance;
    public Text timeComplete;

    public Text awardGold;
    public GameObject RewardButton;
    public Text awardExpirience;
    [HideInInspector]
    public int AddGold;
    [HideInInspector]
    public int AddExp;
    private int _countFrame = 5;

    private void Awake()
    {
        if (!Instance)
        {
            Instance = this;
        }
        else
        {
            // A later copy destroys itself, so Instance stays the first panel.
            Destroy(gameObject);
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);
        RewardButton.SetActive(AdsManager.IsReadyRewardedVideoStatic());
    }

    void Update()
    {
        // _countFrame starts at 5, so time freezes from the first Update; Update keeps running at
        // timeScale 0.
        if (_countFrame >= 5)
        {
            Time.timeScale = 0;
        }
        else
        {
            _countFrame++;
        }

        RewardButton.SetActive(AdsManager.IsReadyRewardedVideoStatic());
    }

    public void Close()
    {
        // Resuming time before destroying matters, since nothing else here resets timeScale.
        Time.timeScale = 1;
        Destroy(gameObject);
    }

    public void ClickDouble()
    {
        if (AdsManager.IsInternetConection())
        {
            MediatorUnityAnalytics.ClickButton("RV_offer_Double_bounus");
            MediatorUnityAnalytics.OfferRewardedVideo();
            // The callback grants GTAQuestSystem.curGoldAd and curXPAd, not the AddGold and AddExp
            // fields.
            AdsManager.Instance.ShowRewardedVideo(delegate
            {
                MediatorUnityAnalytics.ClickButton("RV_Double_bounus");
                MediatorUnityAnalytics.ShowRewardedVideo();
                AchievementsManager.AddGold(GTAQuestSystem.curGoldAd);
                TakeMoneyUI.Instance.TakeNewMoney(GTAQuestSystem.curGoldAd);
                AchievementsManager.AddXP(GTAQuestSystem.curXPAd);
                Instance.Close();
            });
        }
        else
        {
            // Offline, the player sees the alert and the panel closes without a bonus.
            AlertWindow.Show("not_connection");
            Instance.Close();
        }
    }
}
