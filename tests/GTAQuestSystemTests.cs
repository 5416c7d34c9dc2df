/*
 * Drives the quest system through the example scene and checks when quests are offered, what
 * accepting spawns and logs, and what finishing pays. The static constructor subscribes once to
 * the static events, since a handler added per test instance would pile up, and records each event
 * as a string. Each test's constructor clears that list after SceneTest has reset the engine state
 * through Host.Reset. Paid packs progress, completed-quest count, XP and gold together, so one
 * assertion checks a payout.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class GTAQuestSystemTests : SceneTest
{
    static readonly List<string> events = new List<string>();

    static GTAQuestSystemTests()
    {
        GTAQuestSystem.OnQuestAvaibaile += () => events.Add("offered " + GTAQuestSystem.curQuestName);
        GTAQuestSystem.OnSubQuestAvaibaile += () => events.Add("sub offered " + GTAQuestSystem.curQuestName);
        GTAQuestSystem.OnSubQuestHide += () => events.Add("sub hidden");
        GTAQuestSystem.OnQuestStarted += () => events.Add("started");
        GTAQuestSystem.OnQuestCompleted += result => events.Add("completed " + result);
    }

    public GTAQuestSystemTests()
    {
        events.Clear();
    }

    static int[] Paid()
    {
        return new[] { GTAQuestSystem.inst.GetProgerss(), PlayerPrefs.GetInt("quests"), PlayerPrefs.GetInt("XP"), PlayerPrefs.GetInt("Gold") };
    }

    [Fact]
    public void FirstStoryQuestIsOfferedOnceItsDelayHasPassedAndNotBefore()
    {
        Scene scene = Scene.Build();
        // Story quest 1 waits 30 seconds: none of the 60 frames up to 30 seconds may offer it, but
        // the next second must.
        Scene.Run(30f);
        Assert.DoesNotContain("offered Story quest 1", events);
        Scene.Run(1f);
        Assert.Contains("offered Story quest 1", events);
        BaseQuest quest = scene.QuestSystem.quests[0];
        Assert.Same(quest, scene.QuestSystem.CurrentQuest);
        Assert.Equal(new object[] { quest.descr, quest.begin_text, quest.ending_text, quest.time, quest.icon, quest.gold, quest.xp },
            new object[] { GTAQuestSystem.curQuestDescr, GTAQuestSystem.curQuestBeginText, GTAQuestSystem.curQuestEndingText,
                GTAQuestSystem.curQuestTime, GTAQuestSystem.curQuestIcon, GTAQuestSystem.curGoldAd, GTAQuestSystem.curXPAd });
        Assert.Equal(5, GTAQuestSystem.GetCountEnemies());
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void SubQuestIsDroppedInTheLastTwentySecondsUnlessAccepted(bool accept)
    {
        Scene scene = Scene.Build();
        // The sub quest has no start delay, so it is offered within the first two seconds and is
        // the only event.
        Scene.Run(2f);
        Assert.Equal(new[] { "sub offered Sub quest" }, events);
        if (accept)
        {
            GTAQuestSystem.AcceptQuest();
            Assert.Same(scene.SubQuests.GetComponent<QuestList>(), scene.QuestSystem.CurrentQuest.ParentQuestList);
        }
        // Twelve seconds in, the 30-second story delay has 18 seconds left, inside the last
        // twenty, so an unaccepted sub offer must be hidden while an accepted one stays current.
        Scene.Run(10f);
        Assert.Equal(accept, scene.QuestSystem.CurrentQuest != null);
        Assert.Equal(!accept, events.Contains("sub hidden"));
    }

    [Fact]
    public void RandomQuestFollowsTheStoryAndNothingIsOfferedWithoutOneOrAQuestList()
    {
        // Setting CurQuest to 2, the number of story quests, makes the test expect the random
        // quest instead of a story one.
        PlayerPrefs.SetInt("CurQuest", 2);
        Scene scene = Scene.Build();
        Object.Destroy(scene.SubQuests);
        // Without its KillEnemiesJob, the offered quest must report 0 enemies.
        Object.Destroy(scene.QuestSystem.randomQuests[0].GetComponentInChildren<KillEnemiesJob>().gameObject);
        Scene.Run(26f);
        Assert.Equal(new[] { "offered Random quest" }, events);
        Assert.Equal(0, GTAQuestSystem.GetCountEnemies());
        GTAQuestSystem.AcceptQuest();
        // With the random list emptied, nothing follows the completion, so after 60 more seconds
        // the completion is still the last event.
        scene.QuestSystem.randomQuests = new BaseQuest[0];
        scene.CompleteQuest(true);
        Scene.Run(60f);
        Assert.Equal("completed True", events.Last());
    }

    [Fact]
    public void AcceptedQuestIsSpawnedAndLogged()
    {
        Scene scene = Scene.Build();
        Scene.Run(31f);
        GTAQuestSystem.AcceptQuest();
        BaseQuest quest = scene.QuestSystem.CurrentQuest;
        // FindObjectOfType skips prefabs, so the current quest must be a copy placed in the scene,
        // not the prefab itself.
        Assert.Same(quest, Object.FindObjectOfType<BaseQuest>());
        Assert.Equal("started", events.Last());
        Assert.Equal(new[] { "QuestAccept quest_1_KillEnemies" }, MediatorUnityAnalytics.Events);
        Assert.Equal(new[] { "Quest started: Story quest 1", quest.begin_text }, QuestLogSystem.Instance.Entries);
    }

    [Fact]
    public void CompletedStoryQuestIsPaidAndStartsTheNextDelay()
    {
        Scene scene = Scene.Build();
        Scene.Run(31f);
        GTAQuestSystem.AcceptQuest();
        scene.CompleteQuest(true);
        // After story quest 1: progress 1, one quest done, its 50 XP and its 100 gold.
        Assert.Equal(new[] { 1, 1, 50, 100 }, Paid());
        Assert.Equal("+100", scene.Money.text);
        Assert.Equal(new[] { "The docks are quiet.", "Quest completed: Story quest 1" }, QuestLogSystem.Instance.Entries.Skip(2));
        Assert.Equal("QuestComplete quest_1_KillEnemies", MediatorUnityAnalytics.Events.Last());
        Assert.Equal("completed True", events.Last());
        // The next delay is story quest 2's 30 seconds.
        Assert.Equal(30.0, scene.QuestSystem.GetTimeOut());
    }

    [Fact]
    public void AutostartQuestStartsItselfAndThePayoutWaitsForTheEndOfTheChain()
    {
        Scene scene = Scene.Build();
        BaseQuest second = scene.QuestSystem.quests[1];
        second.AutostartQuest = true;
        second.StartDelayTime = 5f;
        Scene.Run(31f);
        GTAQuestSystem.AcceptQuest();
        scene.QuestSystem.DoubleBonus = true;
        scene.CompleteQuest(true);
        // Story quest 2 autostarts, so the first completion pays nothing yet.
        Assert.Equal(new int[4], Paid());
        Scene.Run(6f);
        Assert.Equal(new[] { "offered Story quest 2", "started" }, events.Skip(events.Count - 2));
        Assert.True(scene.QuestSystem.CurQuestAutostart);
        scene.CompleteQuest(true);
        // XP is 50 + 80 = 130 and gold is (100 + 150) × 2 = 500, so the double bonus doubles only
        // the chain's gold and is then cleared.
        Assert.Equal(new[] { 2, 2, 130, 500 }, Paid());
        Assert.False(scene.QuestSystem.DoubleBonus);
    }

    [Fact]
    public void QuestWithoutProgressKeepsTheTimerAndAFailedQuestLogsNothing()
    {
        Scene scene = Scene.Build();
        Scene.Run(31f);
        GTAQuestSystem.AcceptQuest();
        Scene.Run(10f);
        scene.CompleteQuest(true, false);
        Assert.Equal(new int[4], Paid());
        // A fresh delay would read 30; 19.5 shows the timer went on from before the quest.
        Assert.Equal(19.5, scene.QuestSystem.GetTimeOut());
        Scene.Run(20f);
        GTAQuestSystem.AcceptQuest();
        int entries = QuestLogSystem.Instance.Entries.Count;
        // A failed quest pays nothing and adds no log line, and it reports failure both to
        // analytics and through the completed event.
        scene.CompleteQuest(false);
        Assert.Equal(new int[4], Paid());
        Assert.Equal(entries, QuestLogSystem.Instance.Entries.Count);
        Assert.Equal("QuestFailed quest_1_KillEnemies", MediatorUnityAnalytics.Events.Last());
        Assert.Equal("completed False", events.Last());
    }
}
