/*
 * Adds to integer counters kept in PlayerPrefs, where an unset key starts at 0; XP and gold are
 * two named counters.
 */
using UnityEngine;

public static class AchievementsManager
{
    public static void AddProgress(string id, int count)
    {
        PlayerPrefs.SetInt(id, PlayerPrefs.GetInt(id) + count);
    }

    public static void AddXP(int xp)
    {
        AddProgress("XP", xp);
    }

    public static void AddGold(int gold)
    {
        AddProgress("Gold", gold);
    }
}
