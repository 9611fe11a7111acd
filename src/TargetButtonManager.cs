/*
 * Shows, positions and handles the target-choice buttons of a battle, for up to five enemies and
 * for the three party members. DispTargetButtonEnemy, DispUseSkillTarget and DispUseItemTarget
 * bring up the buttons together with BattleManager's shared cancel button. A press then stores its
 * index in a static on BattleManager (targetEnemy or targetCharacterBySystem), hides the buttons
 * and calls the routine that fits the pair BattleManager.battleCommandActNum and
 * BattleManager.battleSubCommandActNum. Nothing here sets that pair, so it must be set before the
 * buttons are shown, as SubCommandManager does.
 */
using UnityEngine;
using UnityEngine.UI;

public class TargetButtonManager : MonoBehaviour
{
    //戦闘マネージャー
    private GameObject battleManager;
    //スキルコマンドマネージャー
    private GameObject skillCommandManager;
    //バトルアイテムマネージャー
    private GameObject battleItemManager;

    //敵ターゲットボタン用
    public GameObject[] buttonTargetEnemy = new GameObject[5];
    //プレイヤーターゲットボタン用
    public GameObject[] buttonTargetPlayer = new GameObject[3];


    // Start is called before the first frame update
    void Start()
    {
        // Found by exact scene object name. A missing object leaves the field null, and the first
        // GetComponent call through it throws.
        battleManager = GameObject.Find("BattleManager");
        skillCommandManager = GameObject.Find("SkillCommandManager");
        battleItemManager = GameObject.Find("BattleItemManager");
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    //敵ターゲット選択
    public void PushButtonTargetEnemy0()
    {
        // Each enemy button writes its fixed index before the shared handler runs, so the chosen
        // action reads the slot from BattleManager.targetEnemy.
        BattleManager.targetEnemy = 0;
        EnemyTargetButtonAction();
    }
    public void PushButtonTargetEnemy1()
    {
        BattleManager.targetEnemy = 1;
        EnemyTargetButtonAction();
    }
    public void PushButtonTargetEnemy2()
    {
        BattleManager.targetEnemy = 2;
        EnemyTargetButtonAction();
    }
    public void PushButtonTargetEnemy3()
    {
        BattleManager.targetEnemy = 3;
        EnemyTargetButtonAction();
    }
    public void PushButtonTargetEnemy4()
    {
        BattleManager.targetEnemy = 4;
        EnemyTargetButtonAction();
    }

    public void PushButtonTargetPlayer0()
    {
        // Same pattern for party targets, through BattleManager.targetCharacterBySystem.
        BattleManager.targetCharacterBySystem = 0;
        PlayerTargetButtonAction();
    }
    public void PushButtonTargetPlayer1()
    {
        BattleManager.targetCharacterBySystem = 1;
        PlayerTargetButtonAction();
    }
    public void PushButtonTargetPlayer2()
    {
        BattleManager.targetCharacterBySystem = 2;
        PlayerTargetButtonAction();
    }

    //ターゲットボタンを表示
    public void DispTargetButtonEnemy(bool isOn)
    {
        if(isOn)
        {
            // Only enemy counts 1, 3 and 5 have layouts, and any other count leaves every button
            // where it already was. With 3 enemies, button 0 goes to (5.0, -1.25), and buttons 1
            // and 2 flank it at x 3.5 and 6.45, one unit higher.
            switch(GameData.enemyCount)
            {
                case 1:
                    buttonTargetEnemy[0].GetComponent<Transform>().position = new Vector3(5.0f, -0.25f, 0);
                    break;
                case 3:
                    buttonTargetEnemy[0].GetComponent<Transform>().position = new Vector3(5.0f, -1.25f, 0);
                    buttonTargetEnemy[1].GetComponent<Transform>().position = new Vector3(3.5f, -0.25f, 0);
                    buttonTargetEnemy[2].GetComponent<Transform>().position = new Vector3(6.45f, -0.25f, 0);
                    break;
                case 5:
                    buttonTargetEnemy[0].GetComponent<Transform>().position = new Vector3(5.0f, -1.25f, 0);
                    buttonTargetEnemy[1].GetComponent<Transform>().position = new Vector3(3.5f, -0.25f, 0);
                    buttonTargetEnemy[2].GetComponent<Transform>().position = new Vector3(6.45f, -0.25f, 0);
                    buttonTargetEnemy[3].GetComponent<Transform>().position = new Vector3(3.5f, 0.75f, 0);
                    buttonTargetEnemy[4].GetComponent<Transform>().position = new Vector3(6.45f, 0.75f, 0);
                    break;
                default:
                    break;
            }

            // Visibility is decided per slot by column 9 of GameData.enemyParameter, not by
            // enemyCount. A slot outside the layout above can still appear if its column 9 is 1,
            // and a laid-out slot stays hidden when it is not. The loop indexes 0 to 4 without
            // checks, so buttonTargetEnemy, GameData.enemyNames and the enemyParameter rows must
            // all hold at least five entries. Labels are written even for hidden slots.
            for(int cntEnemy = 0;cntEnemy < 5;cntEnemy++)
            {
                buttonTargetEnemy[cntEnemy].GetComponentInChildren<Text>().text = GameData.enemyNames[cntEnemy];
                if(GameData.enemyParameter[cntEnemy,9] == 1)
                {
                    buttonTargetEnemy[cntEnemy].SetActive(true);
                }
                else{
                    buttonTargetEnemy[cntEnemy].SetActive(false);
                }
            }
            // Every method here that shows the cancel button places it at this same point, (5.0,
            // -2.25).
            battleManager.GetComponent<BattleManager>().buttonCancel.SetActive(true);
            battleManager.GetComponent<BattleManager>().buttonCancel.GetComponent<Transform>().position = new Vector3(5.0f,-2.25f,0);
        }
        else{
            // Hiding leaves the cancel button alone, so callers hide it themselves, as
            // EnemyTargetButtonAction does.
            for(int cntEnemy = 0;cntEnemy < 5;cntEnemy++)
            {
                buttonTargetEnemy[cntEnemy].SetActive(false);
            }
        }
    }

    //ターゲットボタンのプレイヤー表示
    public void DispTargetButtonPlayer(bool isOn)
    {
        // One flag drives all three party buttons and the cancel button together. No per-character
        // check is made, so passing true shows every slot. Indices 0 to 2 of buttonTargetPlayer
        // must all hold button objects.
        for(int cntCharacter = 0;cntCharacter < 3;cntCharacter ++)
        {
            buttonTargetPlayer[cntCharacter].SetActive(isOn);
            battleManager.GetComponent<BattleManager>().buttonCancel.SetActive(isOn);
            battleManager.GetComponent<BattleManager>().buttonCancel.GetComponent<Transform>().position = new Vector3(5.0f,-2.25f,0);
        }
    }

    //敵ターゲット時の表示処理
    private void EnemyTargetButtonAction()
    {
        // The buttons and the cancel button are hidden and the message cleared before dispatch, so
        // the called action starts with them gone.
        SoundManager.Instance.PlaySE(13);
        for(int cnt = 0; cnt<5;cnt++)
        {
            buttonTargetEnemy[cnt].SetActive(false);
        }
        battleManager.GetComponent<BattleManager>().buttonCancel.SetActive(false);
        battleManager.GetComponent<BattleManager>().textMessage.GetComponent<Text>().text = string.Empty;
        
        // Dispatch has two levels: the main command picks the group, and for skill groups the
        // sub-command index picks the routine. Pairs not listed, such as main command 11 with
        // sub-command 1, do nothing beyond the hiding above.
        switch(BattleManager.battleCommandActNum)
        {
            //通常攻撃
            case 1:
                battleManager.GetComponent<BattleManager>().NormalAttackStep1();
                break;

            //次アクション：フォルテ：レイジスラッシュ
            case 11:
                // These literals are the plain button indices that SubCommandManager writes, here
                // 0 and 4.
                switch(BattleManager.battleSubCommandActNum)
                {
                    //レイジスラッシュ
                    case 0:
                        skillCommandManager.GetComponent<SkillCommandManager>().RageSlash();
                        break;
                    //ターンスパイク
                    case 4:
                        skillCommandManager.GetComponent<SkillCommandManager>().TurnSpikeStep1();
                        break;
                    default:
                        break;
                }
                break;

            //次アクション：フレア：ファイアダンス
            case 12:
                // These cases compare against BattleManager.battleSubCommand enum members cast to
                // int, so their numbers follow that enum rather than literals.
                switch(BattleManager.battleSubCommandActNum)
                {
                    //ファイア
                    case (int)BattleManager.battleSubCommand.Fire:
                        skillCommandManager.GetComponent<SkillCommandManager>().FireStep1();
                        break;
                    //アイスブラスト
                    case (int)BattleManager.battleSubCommand.IceBrust:
                        skillCommandManager.GetComponent<SkillCommandManager>().IceBlastStep1();
                        break;
                    default:
                        break;
                }
                break;

            default:
                break;

        }
    }

    private void PlayerTargetButtonAction()
    {
        // Hiding comes first, so the item or skill routine runs with the party target buttons
        // gone.
        DispTargetButtonPlayer(false);
        SoundManager.Instance.PlaySE(13);
        battleManager.GetComponent<BattleManager>().buttonCancel.SetActive(false);
        // Main command 5 goes to the item routine whatever the sub-command is. For skill groups 10
        // and 12, the sub-command index chooses among the listed routines, and any other index
        // does nothing.
        switch(BattleManager.battleCommandActNum)
        {
            //アイテムコマンド
            case 5:
                battleItemManager.GetComponent<BattleItemManager>().UseBattleItem();
                break;

            //次アクション：フォルテ：ヒーリングウィンド,ターンスライド
            case 10:
                switch(BattleManager.battleSubCommandActNum)
                {
                    //ヒーリングウィンド
                    case 1:
                        skillCommandManager.GetComponent<SkillCommandManager>().HealingWindStep0();
                        break;
                    //ターンスライド
                    case 6:
                        skillCommandManager.GetComponent<SkillCommandManager>().TurnSlideStart();
                        break;
                    default:
                        break;
                }
                break;

            //次のアクション：フレア：ヒール、リフレッシュ、リアクティブ
            case 12:
                switch(BattleManager.battleSubCommandActNum)
                {
                    //ヒール
                    case 2:
                        skillCommandManager.GetComponent<SkillCommandManager>().HealStep1();
                        break;
                    //リフレッシュ
                    case 3:
                        skillCommandManager.GetComponent<SkillCommandManager>().RefleshStep1();
                        break;
                    //リアクティブ
                    case 6:
                        skillCommandManager.GetComponent<SkillCommandManager>().ReactiveStep1();
                        break;
                    default:
                        break;
                }
                break;

            default:
                break;

        }
    }

    //スキル使用時の対象ターゲットボタンを表示
    public void DispUseSkillTarget()
    {
        // Buttons are only switched on here, never off, so a slot that fails its check keeps
        // whatever state it had; the buttons are expected to be hidden when this runs.
        // Sub-commands 2 and 3 offer slots whose GameData.characterCondition column 1 is 1, while
        // 6 offers the slots where it is 0. Any other index shows no party button but still shows
        // the cancel button.
        SoundManager.Instance.PlaySE(13);
        switch(BattleManager.battleSubCommandActNum)
        {
            case 2:
                battleManager.GetComponent<BattleManager>().textMessage.GetComponent<Text>().text = "ヒールを使う対象を選択";
                for(int cnt = 0;cnt < 3;cnt ++)
                {
                    if(GameData.characterCondition[cnt,1] == 1)
                    {
                        buttonTargetPlayer[cnt].SetActive(true);
                    }
                }
                break;
            case 3:
                battleManager.GetComponent<BattleManager>().textMessage.GetComponent<Text>().text = "リフレッシュを使う対象を選択";
                for(int cnt = 0;cnt < 3;cnt ++)
                {
                    if(GameData.characterCondition[cnt,1] == 1)
                    {
                        buttonTargetPlayer[cnt].SetActive(true);
                    }
                }
                break;
            case 6:
                battleManager.GetComponent<BattleManager>().textMessage.GetComponent<Text>().text = "リアクティブを使う対象を選択";
                for(int cnt = 0;cnt < 3;cnt ++)
                {
                    if(GameData.characterCondition[cnt,1] == 0)
                    {
                        buttonTargetPlayer[cnt].SetActive(true);
                    }
                }
                break;
            default:
                break;
        } 

        battleManager.GetComponent<BattleManager>().buttonCancel.SetActive(true);
        battleManager.GetComponent<BattleManager>().buttonCancel.GetComponent<Transform>().position = new Vector3(5.0f,-2.25f,0);        

    }
        //アイテム使用時の対象ターゲットボタンを表示
    public void DispUseItemTarget()
    {
        // Works like DispUseSkillTarget but keyed on the item sub-command. Indices 0 to 2 offer
        // slots whose characterCondition column 1 is 1, and index 3 offers slots where it is 0.
        // For example, if only slot 1 has 0 there, index 3 shows just button 1 and the cancel
        // button. No sound is played here, because the caller SubCommandActionBranch plays it
        // before calling.
        switch(BattleManager.battleSubCommandActNum)
        {
            case 0:
                battleManager.GetComponent<BattleManager>().textMessage.GetComponent<Text>().text = "HPポーションを使う対象を選択";
                for(int cnt = 0;cnt < 3;cnt ++)
                {
                    if(GameData.characterCondition[cnt,1] == 1)
                    {
                        buttonTargetPlayer[cnt].SetActive(true);
                    }
                }
                break;
            case 1:
                battleManager.GetComponent<BattleManager>().textMessage.GetComponent<Text>().text = "MPポーションを使う対象を選択";
                for(int cnt = 0;cnt < 3;cnt ++)
                {
                    if(GameData.characterCondition[cnt,1] == 1)
                    {
                        buttonTargetPlayer[cnt].SetActive(true);
                    }
                }
                break;
            case 2:
                battleManager.GetComponent<BattleManager>().textMessage.GetComponent<Text>().text = "リフレッシュを使う対象を選択";
                for(int cnt = 0;cnt < 3;cnt ++)
                {
                    if(GameData.characterCondition[cnt,1] == 1)
                    {
                        buttonTargetPlayer[cnt].SetActive(true);
                    }
                }
                break;
            case 3:
                battleManager.GetComponent<BattleManager>().textMessage.GetComponent<Text>().text = "リアクティブを使う対象を選択";
                for(int cnt = 0;cnt < 3;cnt ++)
                {
                    if(GameData.characterCondition[cnt,1] == 0)
                    {
                        buttonTargetPlayer[cnt].SetActive(true);
                    }
                }
                break;
            default:
                break;
        } 

        battleManager.GetComponent<BattleManager>().buttonCancel.SetActive(true);
        battleManager.GetComponent<BattleManager>().buttonCancel.GetComponent<Transform>().position = new Vector3(5.0f,-2.25f,0);        

    }   


}
