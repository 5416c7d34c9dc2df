/*
 * Builds a scene for the game's scripts and drives its frames. Build creates every component under
 * one inactive root, fills in quests, texts and tags, and then activates the root, so each Awake
 * runs only after all references are set. Quests are prefabs outside the scene, so they get no
 * Awake or Update until they are copied into it. Run steps simulated time in half-second frames.
 * CompleteQuest hands a result to the quest system and then destroys the quest's object, and
 * NewWindow builds a mission-complete window apart from the root.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;

// The host's part: builds the scene as Unity would load it and runs its frames.
public class Scene
{
    public GTAQuestSystem QuestSystem;
    public GameObject SubQuests;
    public Text Money;
    public AlertWindow Alert;
    public CharInventory Inventory;
    public GameObject HideWeaponButton;
    public MissionCompleteWindow Window;

    public static Scene Build()
    {
        Scene scene = new Scene();
        GameObject root = new GameObject("Scene");
        // While the root is inactive, AddComponent awakens nothing; activating the root at the end
        // runs every Awake at once.
        root.SetActive(false);
        scene.QuestSystem = Add<GTAQuestSystem>(root, "GTAQuestSystem");
        scene.QuestSystem.quests = new[] { Quest("Story quest 1", 30f, 100, 50), Quest("Story quest 2", 30f, 150, 80) };
        scene.QuestSystem.randomQuests = new[] { Quest("Random quest", 25f, 40, 20) };
        // QuestList registers itself under its GameObject name, so this name is the key it is
        // looked up by.
        QuestList subQuests = Add<QuestList>(root, "subQuestesGroup1_");
        subQuests.quests = new[] { Quest("Sub quest", 0f, 30, 10) };
        scene.SubQuests = subQuests.gameObject;
        Add<QuestUI>(root, "QuestUI");
        TakeMoneyUI money = Add<TakeMoneyUI>(root, "TakeMoneyUI");
        scene.Money = money.moneyText = money.gameObject.AddComponent<Text>();
        scene.Alert = Add<AlertWindow>(root, "AlertWindow");
        scene.Alert.messageText = scene.Alert.gameObject.AddComponent<Text>();
        scene.Inventory = Add<CharInventory>(root, "Player");
        scene.Inventory.gameObject.tag = "Player";
        scene.Inventory.gameObject.AddComponent<GTAThirdPersonCharacter>();
        scene.HideWeaponButton = Add<HideWeaponBtn>(root, "HideWeaponBtn").gameObject;
        scene.Window = NewWindow();
        root.SetActive(true);
        return scene;
    }

    public static MissionCompleteWindow NewWindow()
    {
        GameObject window = new GameObject("MissionCompleteWindow");
        // The window is left inactive and outside the root, so no Awake runs on it until something
        // activates it.
        window.SetActive(false);
        MissionCompleteWindow script = window.AddComponent<MissionCompleteWindow>();
        script.RewardButton = new GameObject("RewardButton");
        script.RewardButton.transform.parent = window.transform;
        return script;
    }

    public static void Run(float seconds)
    {
        // Frames are half a second long: Run(31f) makes 62 frames and, at timeScale 1, adds 31 to
        // Time.time; at timeScale 0 the frames still run but time stays put.
        for (float time = 0f; time < seconds; time += 0.5f)
            Host.Frame(0.5f);
    }

    // As a quest's own script, which these files don't hold, reports its end and removes itself.
    public void CompleteQuest(bool result, bool growProgress = true)
    {
        // The object is captured first, so the one destroyed is the quest that was current when
        // the report was made.
        GameObject quest = QuestSystem.CurrentQuest.gameObject;
        QuestSystem.QuestCompletedInter(result, growProgress);
        Object.Destroy(quest);
    }

    static BaseQuest Quest(string name, float startDelay, int gold, int xp)
    {
        // Prefab objects are not in the scene, so FindObjectOfType and the frames skip them.
        BaseQuest quest = Host.Prefab(name).AddComponent<BaseQuest>();
        quest.descr = "Kill the gang at the docks";
        quest.begin_text = "Go to the docks.";
        quest.ending_text = "The docks are quiet.";
        quest.time = 120f;
        quest.icon = new Sprite();
        quest.gold = gold;
        quest.xp = xp;
        quest.StartDelayTime = startDelay;
        Add<KillEnemiesJob>(quest.gameObject, "KillEnemiesJob").CountEnemes = 5;
        return quest;
    }

    static T Add<T>(GameObject parent, string name) where T : Component, new()
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child.AddComponent<T>();
    }
}
