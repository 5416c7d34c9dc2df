/*
 * Awake stores this as the shared instance; AutoStartQuest simply calls
 * GTAQuestSystem.AcceptQuest.
 */
using UnityEngine;

public class QuestUI : MonoBehaviour
{
    public static QuestUI Inst;

    void Awake()
    {
        Inst = this;
    }

    public void AutoStartQuest()
    {
        GTAQuestSystem.AcceptQuest();
    }
}
