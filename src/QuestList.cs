/*
 * Each list registers under its GameObject name on Awake, and a later list with the same name
 * replaces it; static lookups fetch a list, or a random quest from it, by that name.
 */
using System.Collections.Generic;
using UnityEngine;

public class QuestList : MonoBehaviour
{
    private static readonly Dictionary<string, QuestList> lists = new Dictionary<string, QuestList>();

    public BaseQuest[] quests;

    void Awake()
    {
        lists[name] = this;
    }

    public static QuestList GetQuestList(string listName)
    {
        QuestList list;
        lists.TryGetValue(listName, out list);
        // Destroyed lists stay registered; this returns null for them.
        return list ? list : null;
    }

    public static BaseQuest GetRandomQuest(string listName)
    {
        QuestList list = GetQuestList(listName);
        if (list == null || list.quests.Length == 0)
        {
            return null;
        }
        return list.quests[Random.Range(0, list.quests.Length)];
    }
}
