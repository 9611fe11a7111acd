/*
 * Lets the story screen's menu spend potions and the two map healing skills. The two Disp…View
 * methods work out which of two choices can be used, label StoryManager's sub command buttons and
 * show or hide them. A target button then calls UseToTarget, which reads StoryManager's static
 * commandActionNum and subCommandNum to know what was chosen. Costs and recovery go straight into
 * GameData, the status is redrawn, and the main command comes back through a 1.5 s coroutine.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ストーリー画面のメニューでアイテムとスキルを使う。回復量は戦闘と同じ式。
/// </summary>
public class ItemManagerScript : MonoBehaviour
{
    //マップで使うスキル（ヒール・癒しの風）の必要MP
    private const int MAP_SKILL_MP = 5;

    GameObject storyManager;

    void Start()
    {
        storyManager = GameObject.Find("StoryManager");
    }

    //アイテムの選択肢を表示
    public void DispItemCommandView()
    {
        bool[] usable = { GameData.itemList[0] > 0, GameData.itemList[1] > 0 };
        string[] labels = { GameData.ITEM_NAME[0] + ":" + GameData.itemList[0], GameData.ITEM_NAME[1] + ":" + GameData.itemList[1] };
        DispSubCommandView(usable, labels, "使うアイテムを選択", "使用できるアイテムがありません。");
    }

    //スキルの選択肢を表示（ヒールはタウル、癒しの風はフォルテが使う）
    public void DispSkillCommandView()
    {
        // タウル (row 2) needs ヒール at level 1 or more and at least 5 MP now; with 4 MP the choice is
        // hidden.
        bool[] usable = {
            GameData.playerSkillList[2, 10] >= 1 && GameData.characterParameter[2, 2] >= MAP_SKILL_MP,
            GameData.playerSkillList[0, 4] >= 1 && GameData.characterParameter[0, 2] >= MAP_SKILL_MP
        };
        string[] labels = { GameData.MAP_SKILL_NAME[0] + ":MP" + MAP_SKILL_MP, GameData.MAP_SKILL_NAME[1] + ":MP" + MAP_SKILL_MP };
        DispSubCommandView(usable, labels, "使うスキルを選択", "使用できるスキルがありません。");
    }

    void DispSubCommandView(bool[] usable, string[] labels, string message, string messageNone)
    {
        StoryManager story = storyManager.GetComponent<StoryManager>();
        // With nothing usable only the message changes and the main command stays.
        if (!usable[0] && !usable[1])
        {
            story.textMessage.text = messageNone;
            return;
        }

        story.DispMainCommand(false);
        story.textMessage.text = message;
        for (int i = 0; i < 2; i++)
        {
            story.buttonSubCommand[i].GetComponentInChildren<Text>().text = labels[i];
            story.buttonSubCommand[i].SetActive(usable[i]);
        }
        story.buttonCancel.SetActive(true);
    }

    //使用対象ボタン
    public void PushTargetButton0()
    {
        UseToTarget(0);
    }

    public void PushTargetButton1()
    {
        UseToTarget(1);
    }

    public void PushTargetButton2()
    {
        UseToTarget(2);
    }

    void UseToTarget(int target)
    {
        StoryManager story = storyManager.GetComponent<StoryManager>();
        // The 回復・耐性アップ level raises potion recovery only: at level 2 an HP potion gives 50 + 10 =
        // 60 and an MP potion 12 + 8 = 20.
        int skillLevel = GameData.playerSkillList[2, (int)PlayerSkillType.app];

        // commandActionNum 1 means an item; any other value is taken as a skill.
        if (StoryManager.commandActionNum == 1)
        {
            GameData.itemList[StoryManager.subCommandNum]--;
            if (StoryManager.subCommandNum == 0)
            {
                story.textMessage.text = Recover(target, 0, 50 + skillLevel * 5, "HP");
            }
            else
            {
                story.textMessage.text = Recover(target, 2, 12 + skillLevel * 4, "MP");
            }
        }
        else if (StoryManager.subCommandNum == 0)
        {
            GameData.characterParameter[2, 2] -= MAP_SKILL_MP;
            story.textMessage.text = Recover(target, 0, 35 + GameData.playerSkillList[2, 10] * 15, "HP");
        }
        else
        {
            GameData.characterParameter[0, 2] -= MAP_SKILL_MP;
            // Level 1 in both 回復力アップ (column 3) and 癒しの風 gives 25 + 5 + 5 = 35 HP.
            story.textMessage.text = Recover(target, 0, 25 + GameData.playerSkillList[0, 3] * 5 + GameData.playerSkillList[0, 4] * 5, "HP");
        }

        SoundManager.Instance.PlaySE((int)SoundManager.SE.Recovery);
        story.DispTargetButtons(false);
        story.buttonCancel.SetActive(false);
        story.DispCharacterStatus();
        //行動選択に戻る
        story.StartCoroutine(story.DispMainCommandWithDelay(true, 1.5f));
    }

    // Column 0 is HP and 2 is MP; the next column holds the maximum, which caps the recovery.
    string Recover(int target, int column, int amount, string label)
    {
        // HP 90 of 100 plus 60 becomes 100 and reads 全快; HP 20 plus 60 becomes 80 and reports the
        // full 60; landing exactly on the maximum also counts as full.
        GameData.characterParameter[target, column] += amount;
        if (GameData.characterParameter[target, column] >= GameData.characterParameter[target, column + 1])
        {
            GameData.characterParameter[target, column] = GameData.characterParameter[target, column + 1];
            return GameData.characterName[target] + "の" + label + "が全快！";
        }
        return GameData.characterName[target] + "の" + label + "が" + amount + "回復！";
    }
}
