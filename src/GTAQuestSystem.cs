/*
 * Hands out quests on a half-second timer. Work polls the clock. It offers sub-quests early in
 * each interval, and once the interval since questTimeStamp ends with no BaseQuest in the scene,
 * it prepares the next story quest. That quest comes from quests by the saved "CurQuest" index, or
 * from randomQuests past the end. The prepared quest's data is copied into static fields and
 * announced by events. AcceptQuest clones the prepared prefab into the scene. QuestCompletedInter
 * pays rewards, advances the saved index and restarts the timer.
 */
using System;
using UnityEngine;


public class GTAQuestSystem : MonoBehaviour
{
    private bool _curQuestAutostart;
    /// <summary>
    /// Story quests completed but not yet saved to "CurQuest". Together with _pendingXP and
    /// _pendingGold, they accumulate while the following story quest is an autostart one, and are
    /// paid out together later.
    /// </summary>
    private int _pendingQuests;
    private int _pendingXP;
    private int _pendingGold;
    /// <summary>
    /// Doubles the gold of the next payout; it is cleared after every payout.
    /// </summary>
    private bool _doubleBonus;

    public BaseQuest[] quests;
    public BaseQuest[] randomQuests;

    private BaseQuest curQuest;

    public static float curQuestTime;
    public static int curGoldAd;
    public static int curXPAd;
    public static Sprite curQuestIcon;

    public static GTAQuestSystem inst;
    /// <summary>
    /// Sub-quests are only offered until this many seconds before the next story quest is due. A
    /// shown sub-quest not taken by then is withdrawn.
    /// </summary>
    private const float _subQuestTimeHide = 20f; //время за которое скрывается сабквест, если игрок не взялся за него
    private static float questTimeStamp; //время создания квеста
    private float _questInterval = 12f;
    /// <summary>
    /// True while curQuest is a story quest prepared by PreperQuest; false for a sub-quest or no
    /// quest.
    /// </summary>
    private static bool questIsReady;
    public static event Action OnQuestAvaibaile; //вызывается, когда появляется квест

    public static event Action OnSubQuestAvaibaile; //вызывается, когда появляется сапбквест

    public static event Action OnSubQuestHide; //вызывается, когда скрывается сабквест

    public static event Action OnQuestStarted; //вызывается, когда взяли квест

    public static event Action<bool> OnQuestCompleted;

    public static string curQuestName = string.Empty;
    public static string curQuestDescr = string.Empty;
    public static string curQuestEndingText = string.Empty;
    public static string curQuestBeginText = string.Empty;

    public bool DoubleBonus
    {
        get { return _doubleBonus; }
        set { _doubleBonus = value; }
    }

    public bool CurQuestAutostart
    {
        get { return _curQuestAutostart; }
    }

    public static void AcceptQuest()
    {
        inst.AcceptIter();
        QuestLogSystem.Instance.AddEntry(String.Format("{0}: {1}", XLocalization.Get("Quest started"), curQuestName));
        QuestLogSystem.Instance.AddEntry(curQuestBeginText);
    }

    public static void DeclineQuest()
    {
    }

    public BaseQuest CurrentQuest
    {
        get { return curQuest; }
    }

    void Awake()
    {
        inst = this;
        questTimeStamp = Time.time;
        questIsReady = false;
      
        // The first delay depends on saved progress. For example, a saved index of 3 with only 3
        // quests falls back to a random quest's delay.
        _questInterval = GetQuestDeleyTime(PlayerPrefs.GetInt("CurQuest"));
        // Work first runs after one second and then every half second.
        InvokeRepeating("Work", 1f, 0.5f);
    }

    float GetQuestDeleyTime(int index)
    {
        // An out-of-range index takes the delay of a randomly drawn randomQuests entry.
        // PreperQuest draws again on its own, so the delay and the quest shown may come from
        // different entries.
        if (index > quests.Length - 1 || index < 0)
        {
            if (randomQuests != null && randomQuests.Length > 0)
            {
                BaseQuest randomQ = randomQuests[UnityEngine.Random.Range(0, randomQuests.Length)];
                if (randomQ)
                {
                    return randomQ.StartDelayTime;
                }
                else
                {
                    return 0f;
                }
            }
            else
            {
                return 0f;
            }
        }

        BaseQuest q = quests[index];
        if (q)
        {
            return q.StartDelayTime;
        }
        else
        {
            return 0f;
        }
    }

    //Get add info
    public static int GetCountEnemies()
    {
        // Needs a current quest; gives 0 when it has no KillEnemiesJob child.
        KillEnemiesJob job = inst.CurrentQuest.GetComponentInChildren<KillEnemiesJob>();
        return job ? job.CountEnemes : 0;
    }

    private void Work()
    {
        if (curQuest)
        {
            curQuestTime = curQuest.time;
            curQuestBeginText = curQuest.begin_text;
            
            
            // A sub-quest that was offered but not taken leaves no BaseQuest in the scene. It is
            // dropped once inside the hide window. With stamp 0 and interval 60, it is hidden
            // after t=40.
            if (!questIsReady && Time.time > questTimeStamp + _questInterval - _subQuestTimeHide && FindObjectOfType<BaseQuest>() == null)
            {
                curQuest = null;
                if (OnSubQuestHide != null)
                    OnSubQuestHide.Invoke();
            }
        }
        else
        {
            // With no quest and stamp 0, interval 60: before t=40 a sub-quest is offered; from 40
            // to 60 nothing is offered; after 60 the story quest is prepared.
            if (!questIsReady && Time.time > questTimeStamp + _questInterval && FindObjectOfType<BaseQuest>() == null)
            {
                PreperQuest();
            }
            else if (Time.time < questTimeStamp + _questInterval - _subQuestTimeHide)
            {
                // If no sub-quest comes back, curQuest stays null and the next tick tries again.
                PreperSubQuest();
            }
        }
    }

    public double GetTimeOut()
    {
        // Seconds until the next story quest is due; negative once it is overdue.
        return questTimeStamp + _questInterval - Time.time;
    }

    void AcceptIter()
    {
        // Replaces the prefab reference with its scene clone, so completion and GetCountEnemies
        // act on the clone.
        curQuest = Instantiate(curQuest.transform, Vector3.zero, new Quaternion()).GetComponent<BaseQuest>();
        string questId = string.Format("quest_{0}_{1}", PlayerPrefs.GetInt("CurQuest", 0) + 1,
            curQuest.questType.ToString());
        // Only sub-quests are tied to the sub-quest list.
        if (!questIsReady)
        {
            curQuest.SetParentQuestList(QuestList.GetQuestList("subQuestesGroup1_"));
        }
       
        if (OnQuestStarted != null)
            OnQuestStarted.Invoke();
        MediatorUnityAnalytics.QuestAccept(questId);
    }

    public int GetProgerss()
    {
        return PlayerPrefs.GetInt("CurQuest");
    }

    public void QuestCompletedInter(bool result, bool growProgress = true)
    {
        // Built before "CurQuest" changes, so it names the finished quest with a 1-based number.
        string questId = string.Format("quest_{0}_{1}", PlayerPrefs.GetInt("CurQuest", 0) + 1,
            curQuest.questType.ToString());
        if (result)
        {
            if (growProgress)
            {
                _pendingQuests++;
                _pendingXP += curXPAd;
                _pendingGold += curGoldAd;
				// Index of the next story quest, counting pending ones. With CurQuest 2 and now
				// one pending, i is 3. If quests[3] autostarts, nothing is saved or paid yet.
				int i = PlayerPrefs.GetInt("CurQuest") + _pendingQuests;
                if (i < quests.Length)
                {
                    if (!quests[i].AutostartQuest)
                    {
                        PlayerPrefs.SetInt("CurQuest", PlayerPrefs.GetInt("CurQuest") + _pendingQuests);
                        AchievementsManager.AddProgress("quests", _pendingQuests);
                        _pendingQuests = 0;
                        AchievementsManager.AddXP(_pendingXP);
                        _pendingXP = 0;
                        int bonus = 1;
                        if (DoubleBonus)
                        {
                            bonus = 2;
                        }
                        AchievementsManager.AddGold(bonus * _pendingGold);
                        if (TakeMoneyUI.Instance != null)
                        {
                            TakeMoneyUI.Instance.TakeNewMoney(bonus * _pendingGold);
                        }
                        _pendingGold = 0;
                        DoubleBonus = false;
                    }
                }
                else
                {
                    // Past the end of the list, everything pending is saved and paid at once.
                    PlayerPrefs.SetInt("CurQuest", PlayerPrefs.GetInt("CurQuest") + _pendingQuests);
                    AchievementsManager.AddProgress("quests", _pendingQuests);
                    _pendingQuests = 0;
                    AchievementsManager.AddXP(_pendingXP);
					int bonus = 1;
					if (DoubleBonus)
					{
						bonus = 2;
					}
					AchievementsManager.AddGold(bonus * _pendingGold);
                    if (TakeMoneyUI.Instance != null)
                    {

                        TakeMoneyUI.Instance.TakeNewMoney(bonus * _pendingGold);
                    }
                    _pendingXP = 0;
                    _pendingGold = 0;
                    DoubleBonus = false;
                }
            }
            MediatorUnityAnalytics.QuestComplete(questId);
            QuestLogSystem.Instance.AddEntry(curQuestEndingText);
            QuestLogSystem.Instance.AddEntry(String.Format("{0}: {1}", XLocalization.Get("Quest completed"), curQuestName));
        }
        else
        {
            MediatorUnityAnalytics.QuestFailed(questId);
        }
        // Without growProgress the timer is not reset, so the current interval keeps running.
        if (growProgress)
        {
            // The delay comes from the effective index, which includes quests not yet saved.
            _questInterval = GetQuestDeleyTime(PlayerPrefs.GetInt("CurQuest") + _pendingQuests);
            questTimeStamp = Time.time;
        }
        if (OnQuestCompleted != null)
            OnQuestCompleted(result);


        curQuest = null;
        // Clearing both values lets Work start counting toward the next quest.
        questIsReady = false;
    }

    void PreperSubQuest()
    {
        InitPublicParamOfQuest(QuestList.GetRandomQuest("subQuestesGroup1_"), true);
    }

    void PreperQuest()
    {
        questTimeStamp = Time.time;
        int index;
        if (_pendingQuests > 0)
        {
            // Pending quests count as done, so a chain of autostart quests advances without saving
            // progress.
            index = _pendingQuests + PlayerPrefs.GetInt("CurQuest");
        }
        else
        {
            index = PlayerPrefs.GetInt("CurQuest");
        }
        // Past the end of the list, a random quest is used when randomQuests has entries;
        // otherwise nothing is prepared.
        if (index > quests.Length - 1 && randomQuests != null && randomQuests.Length > 0)
        {
            InitPublicParamOfQuest(randomQuests[UnityEngine.Random.Range(0, randomQuests.Length)]);
        }
        else
        {
            if (quests == null || index < 0 || index > quests.Length - 1 || quests[index] == null)
            {
                return;
            }

            InitPublicParamOfQuest(quests[index]);

            // Only story quests prepared here can autostart.
            if (_curQuestAutostart && questIsReady)
            {
                QuestUI.Inst.AutoStartQuest();
            }
        }


    }

    /// <summary>
    /// Copies the quest's data into the static fields read by the UI. isSubQuest decides the ready
    /// flag and which event fires; a null quest leaves all state unchanged.
    /// </summary>
    void InitPublicParamOfQuest(BaseQuest quest, bool isSubQuest = false)
    {
        if (quest == null)
            return;
        curQuest = quest;
        curQuestName = quest.name;
        curQuestDescr = quest.descr;
        curQuestEndingText = quest.ending_text;
        curQuestBeginText = quest.begin_text;
        curQuestTime = quest.time;
        curQuestIcon = quest.icon;
        curGoldAd = quest.gold;
        curXPAd = quest.xp;
        _curQuestAutostart = quest.AutostartQuest;
        if (isSubQuest)
        {
            questIsReady = false;
            if (OnSubQuestAvaibaile != null)
                OnSubQuestAvaibaile.Invoke();
        }
        else
        {
            questIsReady = true;
            if (OnQuestAvaibaile != null)
                OnQuestAvaibaile.Invoke();
        }
    }
}
