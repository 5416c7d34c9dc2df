using System;
using UnityEngine;

// The start: one story quest from its offer to its double bonus, printing what the screen shows.
public static class Program
{
    public static void Main()
    {
        GTAQuestSystem.OnQuestAvaibaile += () => Console.WriteLine("Quest offered: {0}: {1} ({2} gold, {3} XP)",
            GTAQuestSystem.curQuestName, GTAQuestSystem.curQuestDescr, GTAQuestSystem.curGoldAd, GTAQuestSystem.curXPAd);
        Scene scene = Scene.Build();
        scene.Inventory.weapons.Add(Weapon.WeaponID.knife);
        Scene.Run(31f);
        Console.WriteLine("Hide-weapon button visible with a knife: " + scene.HideWeaponButton.activeSelf);

        // The player presses Accept.
        GTAQuestSystem.AcceptQuest();
        Scene.Run(10f);
        scene.CompleteQuest(true);
        Console.WriteLine("Paid: {0} gold, {1} XP", PlayerPrefs.GetInt("Gold"), PlayerPrefs.GetInt("XP"));
        // As the game's own code shows the window once a quest is done.
        scene.Window.Show();
        Scene.Run(1f);
        Console.WriteLine("Window open, game paused: {0}, Double shown: {1}", Time.timeScale == 0f, scene.Window.RewardButton.activeSelf);
        // The player presses Double and watches the video.
        scene.Window.ClickDouble();
        AdsManager.EndRewardedVideo();
        Console.WriteLine("After Double: {0} gold, {1} XP, game paused: {2}", PlayerPrefs.GetInt("Gold"), PlayerPrefs.GetInt("XP"), Time.timeScale == 0f);
        Console.WriteLine("Quest log:\n  " + string.Join("\n  ", QuestLogSystem.Instance.Entries));
    }
}
