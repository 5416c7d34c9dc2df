/*
 * Holds a quest's data: duration, texts, icon, gold and XP rewards, autostart flag, start delay
 * and type, plus the QuestList it came from, which only SetParentQuestList sets.
 */
using UnityEngine;

public class BaseQuest : MonoBehaviour
{
    public enum QuestType
    {
        KillEnemies
    }

    public float time;
    public string descr;
    public string begin_text;
    public string ending_text;
    public Sprite icon;
    public int gold;
    public int xp;
    public bool AutostartQuest;
    public float StartDelayTime;
    public QuestType questType;

    public QuestList ParentQuestList { get; private set; }

    public void SetParentQuestList(QuestList questList)
    {
        ParentQuestList = questList;
    }
}
