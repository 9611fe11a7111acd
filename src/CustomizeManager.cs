/*
 * Drives the skill customization screen, where the player picks one of three characters and spends
 * that character's skill points to learn or raise skills in an 18-slot tree. Selecting a character
 * redraws the tree from GameData.playerSkillList, first unlocking slots whose prerequisites are
 * met, then showing every slot whose level is 0 or higher. Pressing a slot opens a confirm panel
 * and locks the grid; confirming spends one point, raises the level, and after a delay restores
 * the grid and redraws it. Leaving the screen fades to black and loads the story scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CustomizeManager : MonoBehaviour
{
    public GameObject buttonDebug;  //【デバッグ用】ボタン
    /// <summary>
    /// Indexed by skill slot 0 to 17; the same index selects the column in skillLevelMax,
    /// GameData.playerSkillList and the sprite arrays below.
    /// </summary>
    public GameObject[] customizeButtons = new GameObject[18];  //スキル画像を表示しているボタン
    public GameObject[] customizeLabels = new GameObject[18];  //スキル画像を表示しているボタンのラベル
    public GameObject[] buttonSelectChara = new GameObject[3];  //選択画面のキャラボタン
    public GameObject textMessage;  //説明を表示するテキスト
    public GameObject imageBack;  //背景
    public GameObject imageOver;  //フェードアウト用の黒塗り画像
    public GameObject skillLevelupButton;  //スキルのレベルアップボタン
    public GameObject skillImageLayer;  //カスタマイズディスプレイの画像レイヤー
    public GameObject cancelButton;  //カスタマイズディスプレイのキャンセルボタン
    public GameObject topLayer;  //トップレイヤー用画像
    public GameObject skillPointLabel;  //画面上部のスキルポイントテキスト
    public GameObject imageSellected;  //現在の育成キャラを示すパネル
    public GameObject buttonToStory;  //ストーリー画面へ戻るボタン
    /// <summary>
    /// Large per-slot images shown in skillImageLayer when a slot is pressed; which of the three
    /// arrays is used follows selectedCharacter.
    /// </summary>
    public Sprite[] chara0SkillImage = new Sprite[18];  //スキル画像（魔王）
    public Sprite[] chara1SkillImage = new Sprite[18];  //スキル画像（商人）
    public Sprite[] chara2SkillImage = new Sprite[18];  //スキル画像（レイ）
    public Sprite[] imageSkillTreeBack = new Sprite[3];  //背景
    public Sprite[] imageSkillIcon0 = new Sprite[18];  //スキルアイコン(魔王)
    public Sprite[] imageSkillIcon1 = new Sprite[18];  //スキルアイコン(商人)
    public Sprite[] imageSkillIcon2 = new Sprite[18];  //スキルアイコン(レイ)
    /// <summary>
    /// Alpha written to imageOver each frame while isFadeOut is set; it grows by speed per frame,
    /// not per second.
    /// </summary>
    private float alfa = 0.0f;  // フェードアウト用アルファ値
    private float speed = 0.5f;  // フェードアウト速度
    public bool isFadeOut;  //フラグ：フェードアウトを開始
    /// <summary>
    /// Written by the CustomizeButtonN handlers just before CustomizeButtonEvent reads it, and
    /// still read later by the level-up steps, so it must not change while the confirm panel is
    /// open.
    /// </summary>
    private int customButtonNumber = 0;  //選択しているカスタマイズボタンの番号
    private int selectedCharacter = 0;  //現在のキャラクター番号

    /// <summary>
    /// Row is the character (0 to 2), column is the skill slot; a slot is capped when its level
    /// equals this value. Slots holding -9 have a negative cap, so PushButtonDebug leaves them
    /// negative and CharacterSelect keeps them hidden.
    /// </summary>
    public int[,] skillLevelMax = new int[,] {
        { 5, 3, 3, 5, 3, -9, -9, 3, 3, 5, 3, -9, -9, 4, -9, -9, 1, -9 },
        { 7, 3, -9, -9, 3, -9, -9, 3, -9, 5, 3, -9, 6, 3, -9, -9, 3, -9 },
        { 5, 3, 3, -9, 3, -9, -9, 4, -9, 1, 3, 3, 5, 3, -9, -9, 1, -9 }
    };

    // Start is called before the first frame update
    void Start()
    {
        buttonDebug.SetActive(GameData.debugModeFlag);
        for (int i = 0; i < 18; i++)
        {
            // Icons are set for character 0 here; CharacterSelect below sets them again for
            // whichever character is selected.
            customizeButtons[i].GetComponent<Image>().sprite = imageSkillIcon0[i];
        }
        Input.multiTouchEnabled = false;
        skillImageLayer.SetActive(false);
        skillLevelupButton.SetActive(false);
        cancelButton.SetActive(false);
        // All slots start hidden; CharacterSelect re-shows only those with a level of 0 or more.
        ClearCustomizeButton();
        DispSkillPoint();
        selectedCharacter = 0;
        // Draws the tree for character 0 and runs its unlock checks before the first frame.
        CharacterSelect();
        imageBack.GetComponent<Image>().sprite = imageSkillTreeBack[selectedCharacter];
    }

    //残りスキルポイントを表示するメソッド
    private void DispSkillPoint()
    {
        // Shows the point pool of the selected character only, so it must be called again after
        // any change of selectedCharacter or skillPoint.
        skillPointLabel.GetComponent<Text>().text = GameData.skillPoint[selectedCharacter].ToString();
    }

    // Update is called once per frame
    void Update()
    {
        if (this.isFadeOut)
        {
            // The color is written before the step is added, so frame one shows alpha 0, frame two
            // 0.5 and frame three full black.
            imageOver.GetComponent<Image>().color = new Color(0.0f, 0.0f, 0.0f, this.alfa);
            this.alfa += this.speed;
        }
    }

    //全スキルレベルを最大にし、陣形経験値とアイテムを加算するデバッグ用メソッド
    public void PushButtonDebug()
    {
        SoundManager.Instance.PlaySE(16);
        textMessage.GetComponent<Text>().text = "すべてのスキルレベルと陣形レベルを最大にしました。";
        //全キャラのスキルレベルを最大に設定
        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < 18; j++)
            {
                // Copies each cap, so every slot ends at its maximum level; no skill points are
                // spent.
                GameData.playerSkillList[i, j] = skillLevelMax[i, j];
            }
            GameData.characterParameter[i, 9] = BattleManager.OVERDRIVE_MAX;
        }
        // Index 0 of formationExp is skipped; indices 1 to 7 each gain 8000.
        for (int i = 1; i < 8; i++)
        {
            GameData.formationExp[i] = GameData.formationExp[i] + 8000;
        }
        // Redraws the open character so the new levels and labels appear at once.
        CharacterSelect();

        GameData.itemList[0] = 9;
        GameData.itemList[1] = 9;
        GameData.itemList[2] = 7;
        GameData.itemList[3] = 5;
    }

    //ストーリー画面へ戻る
    public void PushButtonToStory()
    {
        SoundManager.Instance.PlaySE(13);
        // フェードアウトを開始
        StartFadeOut();
        // The delay gives the fade a few frames before the scene is replaced.
        Invoke(nameof(ToStoryScene), 0.3f);
    }
    //次の場面へ
    private void ToStoryScene()
    {
        SceneManager.LoadScene("StoryScene");
    }

    private void StartFadeOut()
    {
        Debug.Log("フェイドアウト処理スタート");
        // フェードアウト処理
        this.isFadeOut = true;
        imageOver.SetActive(true);
    }

    /// <summary>
    /// Opens the confirm panel for the slot in customButtonNumber. Level 0 offers learning, any
    /// other level offers upgrading; the two checks after that replace the message and hide the
    /// level-up button, the cap check first, so a capped skill reports its cap even with no points
    /// left.
    /// </summary>
    public void CustomizeButtonEvent()
    {
        SoundManager.Instance.PlaySE(13);
        skillImageLayer.SetActive(true);
        skillLevelupButton.SetActive(true);
        switch (selectedCharacter)
        {
            case 0://魔王
                skillImageLayer.GetComponent<Image>().sprite = chara0SkillImage[customButtonNumber];
                break;
            case 1://商人
                skillImageLayer.GetComponent<Image>().sprite = chara1SkillImage[customButtonNumber];
                break;
            case 2://レイ
                skillImageLayer.GetComponent<Image>().sprite = chara2SkillImage[customButtonNumber];
                break;
            default:
                break;
        }

        // Locks the grid, the character buttons and the story button until cancelButtonEvent or
        // SkillLevelUpStep3 unlocks them.
        EnabledCustomizeButton(false);
        if (GameData.playerSkillList[selectedCharacter, customButtonNumber] == 0)
        {
            textMessage.GetComponent<Text>().text = "このスキルを習得しますか？";
            skillLevelupButton.GetComponentInChildren<Text>().text = "習得する";
        }
        else
        {
            textMessage.GetComponent<Text>().text = "このスキルを強化しますか？";
            skillLevelupButton.GetComponentInChildren<Text>().text = "強化する";
        }

        cancelButton.SetActive(true);
        // 最大レベル・スキルポイント不足の判定
        if (GameData.playerSkillList[selectedCharacter, customButtonNumber] == skillLevelMax[selectedCharacter, customButtonNumber])
        {
            textMessage.GetComponent<Text>().text = "このスキルは最大レベルに達しています。";
            skillLevelupButton.SetActive(false);
        }
        else if (GameData.skillPoint[selectedCharacter] < 1)
        {
            textMessage.GetComponent<Text>().text = "スキルポイントが足りません。";
            skillLevelupButton.SetActive(false);
        }
    }


    //カスタマイズ画面のボタンのインタラクティブ設定
    public void EnabledCustomizeButton(bool isON)
    {
        // Toggles every control that could change selectedCharacter or customButtonNumber or leave
        // the screen while the confirm panel is open.
        for (int i = 0; i < 18; i++)
        {
            customizeButtons[i].GetComponent<Button>().interactable = isON;
        }

        for (int i = 0; i < 3; i++)
        {
            buttonSelectChara[i].GetComponent<Button>().interactable = isON;
        }

        buttonToStory.GetComponent<Button>().interactable = isON;
    }

    //キャンセルボタンのメソッド
    public void cancelButtonEvent()
    {
        SoundManager.Instance.PlaySE(13);
        skillImageLayer.SetActive(false);
        cancelButton.SetActive(false);
        topLayer.SetActive(false);
        skillLevelupButton.SetActive(false);

        EnabledCustomizeButton(true);
        textMessage.GetComponent<Text>().text = string.Empty;

    }


    //カスタマイズ画面の選択ボタン
    public void CustomizeButton0()
    {
        this.customButtonNumber = 0;
        CustomizeButtonEvent();
    }
    public void CustomizeButton1()
    {
        this.customButtonNumber = 1;
        CustomizeButtonEvent();
    }
    public void CustomizeButton2()
    {
        this.customButtonNumber = 2;
        CustomizeButtonEvent();
    }
    public void CustomizeButton3()
    {
        this.customButtonNumber = 3;
        CustomizeButtonEvent();
    }
    public void CustomizeButton4()
    {
        this.customButtonNumber = 4;
        CustomizeButtonEvent();
    }
    public void CustomizeButton5()
    {
        this.customButtonNumber = 5;
        CustomizeButtonEvent();
    }
    public void CustomizeButton6()
    {
        this.customButtonNumber = 6;
        CustomizeButtonEvent();
    }
    public void CustomizeButton7()
    {
        this.customButtonNumber = 7;
        CustomizeButtonEvent();
    }
    public void CustomizeButton8()
    {
        this.customButtonNumber = 8;
        CustomizeButtonEvent();
    }
    public void CustomizeButton9()
    {
        this.customButtonNumber = 9;
        CustomizeButtonEvent();
    }
    public void CustomizeButton10()
    {
        this.customButtonNumber = 10;
        CustomizeButtonEvent();
    }
    public void CustomizeButton11()
    {
        this.customButtonNumber = 11;
        CustomizeButtonEvent();
    }
    public void CustomizeButton12()
    {
        this.customButtonNumber = 12;
        CustomizeButtonEvent();
    }
    public void CustomizeButton13()
    {
        this.customButtonNumber = 13;
        CustomizeButtonEvent();
    }
    public void CustomizeButton14()
    {
        this.customButtonNumber = 14;
        CustomizeButtonEvent();
    }
    public void CustomizeButton15()
    {
        this.customButtonNumber = 15;
        CustomizeButtonEvent();
    }
    public void CustomizeButton16()
    {
        this.customButtonNumber = 16;
        CustomizeButtonEvent();
    }
    public void CustomizeButton17()
    {
        this.customButtonNumber = 17;
        CustomizeButtonEvent();
    }

    //スキル習得の初期化
    private void ClearCustomizeButton()
    {
        for (int i = 0; i < 18; i++)
        {
            customizeButtons[i].SetActive(false);
            customizeLabels[i].SetActive(false);
        }
    }
    //スキル習得表示にキャラクター1をセット
    public void CharacterSelect0Event()
    {
        SoundManager.Instance.PlaySE(2);
        this.selectedCharacter = 0;
        CharacterSelect();
    }
    //スキル習得表示にキャラクター2をセット
    public void CharacterSelect1Event()
    {
        SoundManager.Instance.PlaySE(2);
        this.selectedCharacter = 1;
        CharacterSelect();
    }
    //スキル習得表示にキャラクター3をセット
    public void CharacterSelect2Event()
    {
        SoundManager.Instance.PlaySE(2);
        this.selectedCharacter = 2;
        CharacterSelect();
    }

    //カスタマイズ表示のキャラ切り替え・キャラ共通の処理
    private void CharacterSelect()
    {
        // Order matters: ClearCustomizeButton hides everything, the SkillBranch method unlocks
        // slots, and only then does the loop below decide visibility, so a slot unlocked in this
        // call is shown as learnable straight away.
        DispSkillPoint();
        imageBack.GetComponent<Image>().sprite = imageSkillTreeBack[selectedCharacter];
        ClearCustomizeButton();
        switch (selectedCharacter)
        {
            case 0:
                SkillBranchCharacter0();
                break;
            case 1:
                SkillBranchCharacter1();
                break;
            case 2:
                SkillBranchCharacter2();
                break;
            default:
                break;
        }
        //選択中パネルの表示位置調整
        float x = 0.25f + 1.5f * selectedCharacter;
        imageSellected.GetComponent<Transform>().position = new Vector3(x, 3.75f, 0);

        //取得済みスキルボタンのレベル表示と、未取得スキルの表示処理
        for (int i = 0; i < 18; i++)
        {
            // Levels above 0 show as current level over cap, for example " Lv.2/ 5"; level 0 shows
            // as learnable; any negative level leaves the slot hidden.
            if (GameData.playerSkillList[selectedCharacter, i] > 0)
            {
                customizeButtons[i].SetActive(true);
                customizeLabels[i].SetActive(true);
                customizeLabels[i].GetComponent<Text>().text = " Lv." + GameData.playerSkillList[selectedCharacter, i].ToString() + "/ " + skillLevelMax[selectedCharacter, i].ToString();
            }
            else if (GameData.playerSkillList[selectedCharacter, i] == 0)
            {
                customizeButtons[i].SetActive(true);
                customizeLabels[i].SetActive(true);
                customizeLabels[i].GetComponent<Text>().text = "習得可";
            }
        }
        textMessage.GetComponent<Text>().text = "強化・習得するスキルを選択します。";
    }

    //魔王のスキル習得アイコン・開放フラグの切り替え処理
    private void SkillBranchCharacter0()
    {
        for (int i = 0; i < 18; i++)
        {
            customizeButtons[i].GetComponent<Image>().sprite = imageSkillIcon0[i];
        }

        if (GameData.playerSkillList[0, 0] >= 3 && GameData.playerSkillList[0, 1] == -1)
        {
            GameData.playerSkillList[0, 1] = 0;
        }
        if (GameData.playerSkillList[0, 1] >= 3 && GameData.playerSkillList[0, 2] == -1)
        {
            GameData.playerSkillList[0, 2] = 0;
        }
        if (GameData.playerSkillList[0, 3] >= 1 && GameData.playerSkillList[0, 4] == -1)
        {
            GameData.playerSkillList[0, 4] = 0;
        }
        if (GameData.playerSkillList[0, 3] >= 3 && GameData.playerSkillList[0, 7] == -1)
        {
            GameData.playerSkillList[0, 7] = 0;
        }
        if (GameData.playerSkillList[0, 7] >= 3 && GameData.playerSkillList[0, 8] == -1)
        {
            GameData.playerSkillList[0, 8] = 0;
        }
        if (GameData.playerSkillList[0, 9] >= 3 && GameData.playerSkillList[0, 10] == -1)
        {
            GameData.playerSkillList[0, 10] = 0;
        }
        // Slot 9 opens three branches at rising levels: 10 at level 3, 13 at 4 and 16 at 5.
        if (GameData.playerSkillList[0, 9] >= 4 && GameData.playerSkillList[0, 13] == -1)
        {
            GameData.playerSkillList[0, 13] = 0;
        }
        if (GameData.playerSkillList[0, 9] >= 5 && GameData.playerSkillList[0, 16] == -1)
        {
            GameData.playerSkillList[0, 16] = 0;
        }
    }
    private void SkillBranchCharacter1()
    {
        for (int i = 0; i < 18; i++)
        {
            customizeButtons[i].GetComponent<Image>().sprite = imageSkillIcon1[i];
        }

        if (GameData.playerSkillList[1, 0] >= 3 && GameData.playerSkillList[1, 1] == -1)
        {
            GameData.playerSkillList[1, 1] = 0;
        }
        if (GameData.playerSkillList[1, 0] >= 4 && GameData.playerSkillList[1, 4] == -1)
        {
            GameData.playerSkillList[1, 4] = 0;
        }
        if (GameData.playerSkillList[1, 0] >= 5 && GameData.playerSkillList[1, 7] == -1)
        {
            GameData.playerSkillList[1, 7] = 0;
        }
        // Unlike the other checks this one depends on story progress, not on another skill, and
        // opens slot 9 from any negative value, not just -1.
        if (GameData.chapterNum >= 11 && GameData.playerSkillList[1, 9] < 0)
        {
            GameData.playerSkillList[1, 9] = 0;
        }
        // Placed after the chapter check, so slot 10 can open in the same redraw only once slot 9
        // has reached level 1.
        if (GameData.playerSkillList[1, 9] >= 1 && GameData.playerSkillList[1, 10] == -1)
        {
            GameData.playerSkillList[1, 10] = 0;
        }
        if (GameData.playerSkillList[1, 12] >= 3 && GameData.playerSkillList[1, 13] == -1)
        {
            GameData.playerSkillList[1, 13] = 0;
        }
        if (GameData.playerSkillList[1, 12] >= 4 && GameData.playerSkillList[1, 16] == -1)
        {
            GameData.playerSkillList[1, 16] = 0;
        }
    }
    private void SkillBranchCharacter2()
    {
        for (int i = 0; i < 18; i++)
        {
            customizeButtons[i].GetComponent<Image>().sprite = imageSkillIcon2[i];
        }

        if (GameData.playerSkillList[2, 0] >= 1 && GameData.playerSkillList[2, 1] == -1)
        {
            GameData.playerSkillList[2, 1] = 0;
        }
        if (GameData.playerSkillList[2, 0] >= 3 && GameData.playerSkillList[2, 4] == -1)
        {
            GameData.playerSkillList[2, 4] = 0;
        }
        if (GameData.playerSkillList[2, 0] >= 5 && GameData.playerSkillList[2, 7] == -1)
        {
            GameData.playerSkillList[2, 7] = 0;
        }
        if (GameData.playerSkillList[2, 1] >= 3 && GameData.playerSkillList[2, 2] == -1)
        {
            GameData.playerSkillList[2, 2] = 0;
        }
        if (GameData.playerSkillList[2, 9] >= 1 && GameData.playerSkillList[2, 10] == -1)
        {
            GameData.playerSkillList[2, 10] = 0;
        }
        // Runs after the slot 10 unlock, yet slot 10 needs level 3 first, so slot 11 never opens
        // in the same redraw as slot 10.
        if (GameData.playerSkillList[2, 10] >= 3 && GameData.playerSkillList[2, 11] == -1)
        {
            GameData.playerSkillList[2, 11] = 0;
        }
        if (GameData.playerSkillList[2, 12] >= 1 && GameData.playerSkillList[2, 13] == -1)
        {
            GameData.playerSkillList[2, 13] = 0;
        }
        if (GameData.playerSkillList[2, 12] >= 3 && GameData.playerSkillList[2, 16] == -1)
        {
            GameData.playerSkillList[2, 16] = 0;
        }
    }

    //スキルをレベルアップするボタンを押した時の処理
    public void SkillLevelupButtonEvent()
    {
        // Re-checks the point pool when confirming; on failure it closes the panel and redraws the
        // tree instead of spending.
        if (GameData.skillPoint[selectedCharacter] < 1)
        {
            textMessage.GetComponent<Text>().text = "スキルポイントが足りません。";
            skillLevelupButton.SetActive(false);
            cancelButton.SetActive(false);
            topLayer.SetActive(false);
            skillImageLayer.SetActive(false);

            EnabledCustomizeButton(true);
            DispSkillPoint();
            CharacterSelect();
        }
        else
        {
            SkillLevelUpStep2();
        }
    }

    //スキルをレベルアップするボタンを押した時の処理(2)
    private void SkillLevelUpStep2()
    {
        SoundManager.Instance.PlaySE(16);
        // The message is chosen before the increment below, so level 0 reads as learned and any
        // higher level as upgraded.
        if (GameData.playerSkillList[selectedCharacter, customButtonNumber] == 0)
        {
            textMessage.GetComponent<Text>().text = "スキル「" + GameData.skillNameList[selectedCharacter,customButtonNumber] + "」を習得しました。";
        }
        else
        {
            textMessage.GetComponent<Text>().text = "スキル「" + GameData.skillNameList[selectedCharacter, customButtonNumber] + "」を強化しました。";
        }
        GameData.skillPoint[selectedCharacter]--;

        // A slot at 0 goes to 1 and becomes visible as " Lv.1/ cap" on the next redraw.
        GameData.playerSkillList[selectedCharacter, customButtonNumber]++;

        skillLevelupButton.SetActive(false);
        cancelButton.SetActive(false);
        // The grid stays locked for 0.7 seconds so the result message can be read before
        // SkillLevelUpStep3 redraws.
        Invoke(nameof(SkillLevelUpStep3), 0.7f);
    }

    //スキルをレベルアップするボタンを押した時の処理(3)
    private void SkillLevelUpStep3()
    {
        topLayer.SetActive(false);
        skillImageLayer.SetActive(false);
        EnabledCustomizeButton(true);
        DispSkillPoint();
        // Redrawing also re-runs the unlock checks, so the new level can open dependent slots
        // right away.
        CharacterSelect();
    }

}
