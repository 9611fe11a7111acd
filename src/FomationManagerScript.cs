/*
 * Runs the party formation panel in battle. DispFormation reads BattleManager.currentFormationNum
 * and GameData.formationLevel, then writes the name and effect text, picks target positions for
 * the three icons and derives per-frame steps from moveTime. Update moves the icons by those steps
 * until moveTime runs out, then holds them on the targets. PushChangeFormation and
 * DispFormationOnSubCommand turn the battle command panel into a formation picker through the
 * BattleManager found at Start. ChangeFormation starts the motion, and 0.3 s later
 * DispFormationLine fills the bars; while command code 6 is active, it returns the turn through
 * TurnWaitUseAtChangeFormation.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This class shows the party formation panel. It computes each formation's effect text, moves the
/// three party icons to that formation's positions over moveTime frames, and fills the per-member
/// bars.
/// </summary>
public class FomationManagerScript : MonoBehaviour
{
     //オブジェクト格納変数///////////////////////////
    public GameObject textFormationName;
    /// <summary>
    /// Receives the long description with the computed percentages, while textFormationEffect
    /// receives a short English tag.
    /// </summary>
    public GameObject textFormationDetail;
    public GameObject textFormationEffect;
    public GameObject imageFormationLine;
    public GameObject imageFormationBack;
    public GameObject ImageFormation_P0;
    public GameObject ImageFormation_P1;
    public GameObject ImageFormation_P2;
    /// <summary>
    /// Per-member bars whose fill comes from DispFormationLine or DispNoFormation. Each bar is
    /// hidden together with its member's icon when that member is down.
    /// </summary>
    public GameObject barDangerRatoC0;
    public GameObject barDangerRatoC1;
    public GameObject barDangerRatoC2;

    //参照変数//////////////////////////////////////
    //player0の開始座標
    private Vector3 player0_startPos;
    //player1の開始座標
    private Vector3 player1_startPos;
    //player2の開始座標
    private Vector3 player2_startPos;
    //p0の移動量
    private float p0_move_x;
    /// <summary>
    /// Per-frame step that Update subtracts from an icon's position, equal to (start - target) /
    /// moveTime.
    /// </summary>
    private float p0_move_y;
    //p1の移動量
    private float p1_move_x;
    private float p1_move_y;
    //p2の移動量
    private float p2_move_x;
    private float p2_move_y;
    //陣形変化の移動時間
    private float moveTime;

    //陣形変化後の座標//
    private Vector3 player0_movedPos;
    /// <summary>
    /// Targets the icons settle on when moveTime reaches 0. They are written by DispFormation and
    /// by DispNoFormation.
    /// </summary>
    private Vector3 player1_movedPos;
    private Vector3 player2_movedPos;

    //バトルマネージャーを見つける//
    private GameObject battleManager;

    //系列配置用配列
    public Sprite[] pictureFormationLines = new Sprite[8];

    // Use this for initialization
    void Start()
    {
        //BattleManagerを見つけてくる
        battleManager = GameObject.Find("BattleManager");

        // moveTime is still 0 at this point, so the step values computed here are never used.
        // Update's first branch puts the icons straight onto their targets, and the first display
        // appears without motion.
        DispFormation();
    }

    // Update is called once per frame
    void Update()
    {
        // Runs every frame, so formationLevel reflects formationExp before any text or effect
        // reads it.
        GetFormationLevel();//陣形レベルについて


        //前回の位置から移動
        if (moveTime <= 0)
        {
            // Once the count is exhausted, the icons are set exactly on their targets. This
            // removes any small error left by the float steps and keeps them pinned there on every
            // later frame.
            ImageFormation_P0.GetComponent<RectTransform>().position = player0_movedPos;
            ImageFormation_P1.GetComponent<RectTransform>().position = player1_movedPos;
            ImageFormation_P2.GetComponent<RectTransform>().position = player2_movedPos;
            moveTime = 0;
        }
        else
        {
            // One step toward the target. For example, start x 3.5, target 2.7 and moveTime 20
            // give a step of 0.04, and 20 subtractions reach 2.7.
            ImageFormation_P0.GetComponent<RectTransform>().position += new Vector3(-p0_move_x, -p0_move_y, 1f);
            ImageFormation_P1.GetComponent<RectTransform>().position += new Vector3(-p1_move_x, -p1_move_y, 1f);
            ImageFormation_P2.GetComponent<RectTransform>().position += new Vector3(-p2_move_x, -p2_move_y, 1f);
            // Counts frames, not seconds, so the 20-step transition set in ChangeFormation takes
            // longer at lower frame rates.
            moveTime--;
        }
    }

    //行動選択画面で陣形を選択したとき////////////////////////////////////////////////////////////////////////////////////////////////
    public void PushChangeFormation()
    {
        SoundManager.Instance.PlaySE(13); //SE
        DispFormationOnSubCommand();//サブコマンド側の表示に変更
        // Hides the main-panel formation button. The static code 6 set below is what
        // DispFormationLine later checks to finish the change without spending a turn.
        battleManager.GetComponent<BattleManager>().buttonChangeFormation.SetActive(false);//メインコマンド画面でのボタンを非表示

        //表示を陣形選択サブコマンドに変更
        battleManager.GetComponent<BattleManager>().DispMainCommand(false);//メインコマンドの非表示

        //次の処理をコマンド選択画面で陣形変更からの処理をできるようにする//
        BattleManager.battleCommandActNum = 6;//陣形選択から、ターン終了へ
    }

    // 陣形選択画面の表示//
    private void DispFormationOnSubCommand()
    {
        battleManager.GetComponent<BattleManager>().textMessage.GetComponent<Text>().text = "陣形を選択";

        //サブコマンドボタンの表示
        battleManager.GetComponent<BattleManager>().DispSubCommand(true);
        battleManager.GetComponent<BattleManager>().DispMainCommand(false);
        //行動中キャラのアイコン、ヒットポイント&マナポイント非表示
        battleManager.GetComponent<BattleManager>().imageActivePlayer.SetActive(false);
        battleManager.GetComponent<BattleManager>().overDriveGauge.SetActive(false);
        battleManager.GetComponent<BattleManager>().barOverDrive.SetActive(false);

        //メインコマンド時に陣形ボタンを非表示にするため
        if (BattleManager.currentFormationNum > 0)
        {
            // Sub-command index i stands for formation number i + 1: index 0 is formation 1, index
            // 3 is "no formation" (4) and index 4 is formation 5. Subtracting 1 therefore hides
            // the button for the formation already in use.
            int currentFormationIndex = BattleManager.currentFormationNum - 1;
            battleManager.GetComponent<BattleManager>().buttonSubCommand[currentFormationIndex].SetActive(false);
            battleManager.GetComponent<BattleManager>().textSubCommand[currentFormationIndex].SetActive(false);
            battleManager.GetComponent<BattleManager>().textSubCommandMini[currentFormationIndex].SetActive(false);
        }
        // With no formation active, the "no formation" button at index 3 is the one hidden, so the
        // picker never offers a choice that changes nothing.
        if (BattleManager.currentFormationNum == 0)
        {
            battleManager.GetComponent<BattleManager>().buttonSubCommand[3].SetActive(false);
            battleManager.GetComponent<BattleManager>().textSubCommand[3].SetActive(false);
            battleManager.GetComponent<BattleManager>().textSubCommandMini[3].SetActive(false);
        }

        //陣形サブコマンドにテキストを代入//

        battleManager.GetComponent<BattleManager>().textSubCommand[0].GetComponent<Text>().text = "魚鱗の陣［Lv." + GameData.formationLevel[1] + "]";
        battleManager.GetComponent<BattleManager>().textSubCommandMini[0].GetComponent<Text>().text = "物理攻撃力が上昇";

        battleManager.GetComponent<BattleManager>().textSubCommand[1].GetComponent<Text>().text = "方円の陣［Lv." + GameData.formationLevel[2] + "]";
        battleManager.GetComponent<BattleManager>().textSubCommandMini[1].GetComponent<Text>().text = "物理防御力が上昇";

        battleManager.GetComponent<BattleManager>().textSubCommand[2].GetComponent<Text>().text = "六芒の陣［Lv." + GameData.formationLevel[3] + "]";
        battleManager.GetComponent<BattleManager>().textSubCommandMini[2].GetComponent<Text>().text = "魔法攻撃・魔法防御が上昇";

        battleManager.GetComponent<BattleManager>().textSubCommand[3].GetComponent<Text>().text = "無陣";
        battleManager.GetComponent<BattleManager>().textSubCommandMini[3].GetComponent<Text>().text = "陣形を解除";

        battleManager.GetComponent<BattleManager>().textSubCommand[4].GetComponent<Text>().text = "長蛇の陣［Lv." + GameData.formationLevel[5] + "]";
        battleManager.GetComponent<BattleManager>().textSubCommandMini[4].GetComponent<Text>().text = "行動速度が上昇";

        battleManager.GetComponent<BattleManager>().textSubCommand[5].GetComponent<Text>().text = "偃月の陣［Lv." + GameData.formationLevel[6] + "]";
        battleManager.GetComponent<BattleManager>().textSubCommandMini[5].GetComponent<Text>().text = "クリティカル率が上昇";

        battleManager.GetComponent<BattleManager>().textSubCommand[6].GetComponent<Text>().text = "雁行の陣［Lv." + GameData.formationLevel[7] + "]";
        battleManager.GetComponent<BattleManager>().textSubCommandMini[6].GetComponent<Text>().text = "MP消費量が減少";

        //範囲選択キャンセルボタンはAttackCtrlから呼び出し
        battleManager.GetComponent<BattleManager>().buttonCancel.SetActive(true);
        // The cancel button is moved to a fixed spot beside the sub-commands.
        battleManager.GetComponent<BattleManager>().buttonCancel.GetComponent<RectTransform>().position = new Vector3(6.45f, -2.25f, 0f);

        //陣形ボタンの表示
        battleManager.GetComponent<BattleManager>().buttonChangeFormation.SetActive(true);

    }

    //陣形変化の開始処理用関数
    public void ChangeFormation()
    {
        //currentformationを初期化（陣解除）する
        if (BattleManager.currentFormationNum == 4)
        {
            // Formation 4 is the "no formation" entry of the picker. It is stored as 0, so
            // DispFormation and DispFormationLine handle it as no formation, and 4 never remains
            // the current value.
            BattleManager.currentFormationNum = 0;
        }
        battleManager.GetComponent<BattleManager>().buttonCancel.SetActive(false);
        // moveTime must be set before DispFormation, because the step sizes are divided by it.
        moveTime = 20f;
        //現在の位置を開始座標に設定
        player0_startPos = ImageFormation_P0.GetComponent<RectTransform>().position;
        // Start points are read from where the icons are now. A change picked in the middle of a
        // motion therefore continues from the current spot rather than jumping.
        player1_startPos = ImageFormation_P1.GetComponent<RectTransform>().position;
        player2_startPos = ImageFormation_P2.GetComponent<RectTransform>().position;
        //形変化のSE///
        SoundManager.Instance.PlaySE(6);
        // Computes the new targets and the per-frame steps from the moveTime just set. Update
        // performs the motion on the following frames.
        DispFormation();
    }


    //フォーメーション//////////////////////////////////////////////////////////////////////////////////////////////////////////

    public void DispFormation() //戦闘突入時の陣形表示
    {
        //戦闘不能の味方画像は非表示にする
        if (GameData.characterCondition[0, 1] == 0)
        {
            // Column 1 of characterCondition equal to 0 hides that member's icon and bar; any
            // other value shows them. The same rule is applied to each of the three members.
            ImageFormation_P0.SetActive(false);
            barDangerRatoC0.SetActive(false);
        }
        else
        {
            ImageFormation_P0.SetActive(true);
            barDangerRatoC0.SetActive(true);
        }

        //戦闘不能の味方画像は非表示にする
        if (GameData.characterCondition[1, 1] == 0)
        {
            ImageFormation_P1.SetActive(false);
            barDangerRatoC1.SetActive(false);
        }
        else
        {
            ImageFormation_P1.SetActive(true);
            barDangerRatoC1.SetActive(true);
        }

        //戦闘不能の味方画像は非表示にする
        if (GameData.characterCondition[2, 1] == 0)
        {
            ImageFormation_P2.SetActive(false);
            barDangerRatoC2.SetActive(false);
        }
        else
        {
            ImageFormation_P2.SetActive(true);
            barDangerRatoC2.SetActive(true);
        }

        //陣形名の表示
        if (BattleManager.currentFormationNum == 0)//陣形なし
        {
            // FORMATION_NAME is indexed by formation number. The level is added only when a
            // formation is active, and the placement line is hidden for none.
            textFormationName.GetComponent<Text>().text = GameData.FORMATION_NAME[BattleManager.currentFormationNum];
            imageFormationLine.SetActive(false);//陣形配置線
        }
        else
        {
            textFormationName.GetComponent<Text>().text = GameData.FORMATION_NAME[BattleManager.currentFormationNum]
                                                        + "　　Level." + GameData.formationLevel[BattleManager.currentFormationNum];
            imageFormationLine.SetActive(true);//陣形配置線
        }

        //陣形ごとの処理を記述//
        //魔法攻撃アップ倍率
        float chant_allUp = 1 + (GameData.playerSkillList[1, 9] * 5) / 100f;
        //アップ効果（％で表示）
        int upRate = 0;
        //防ぐ効果（％で表示）
        int cutRate = 0;

        // chant_allUp = 1 + skill[1, 9] × 5 / 100 multiplies the percentages of formations 1–3;
        // for example, a skill value of 2 gives 1.1. upRate and cutRate stay 0 unless a case sets
        // them.
        switch (BattleManager.currentFormationNum)
        {
            //陣形効果なし
            case 0:
                //陣テキストの代入
                textFormationDetail.GetComponent<Text>().text = "陣形効果はありません。";
                textFormationEffect.GetComponent<Text>().text = "NO EFFECT";

                //移動最終位置の設定
                player0_movedPos = new Vector3(3.5f, 3.1f, 1f);
                player1_movedPos = new Vector3(3.0f, 2.8f, 1f);
                player2_movedPos = new Vector3(4.2f, 2.6f, 1f);

                break;

            //魚鱗の陣
            case 1:
                float upRate_fish = 10f + GameData.formationLevel[1];
                // Attack bonus: (10 + level) × 10 × chant_allUp, truncated to int, minus 100. At
                // level 3 with a multiplier of 1 this is 130 - 100 = 30%.
                upRate = (int)(upRate_fish * 10f * chant_allUp) - 100;

                //陣テキストの代入
                textFormationDetail.GetComponent<Text>().text = "パーティの攻撃力が上昇し物理ダメージが" + upRate + "%アップする。";
                textFormationEffect.GetComponent<Text>().text = "ATTACK UP";

                //移動最終位置の設定
                player0_movedPos = new Vector3(2.7f, 2.8f, 1f);
                player1_movedPos = new Vector3(3.5f, 4.2f, 1f);
                player2_movedPos = new Vector3(4.3f, 2.8f, 1f);

                break;

            //方円の陣
            case 2:
                float cutRate_diff = GameData.formationLevel[2] + 1f;
                // Damage cut: (level + 1) × 6 × chant_allUp, truncated. At level 2 with a
                // multiplier of 1 this is 18%.
                cutRate = (int)(cutRate_diff * 6f * chant_allUp);

                //陣テキストの代入
                textFormationDetail.GetComponent<Text>().text = "パーティの防御力が上昇し物理ダメージを" + cutRate + "%カットする。";
                textFormationEffect.GetComponent<Text>().text = "DEFFENCE UP";

                //移動最終位置の設定
                player0_movedPos = new Vector3(3.5f, 4.2f, 1f);
                player1_movedPos = new Vector3(3.0f, 2.5f, 1f);
                player2_movedPos = new Vector3(4.0f, 2.5f, 1f);

                break;

            //六芒の陣
            case 3:
                float upRate_hex = 10 + GameData.formationLevel[3];
                upRate = (int)(upRate_hex * 10f * chant_allUp) - 100;
                // The magic-damage cut is level × 10 and does not use chant_allUp; level 3 gives
                // 30%.
                cutRate = GameData.formationLevel[3] * 10;

                //陣テキストの代入
                textFormationDetail.GetComponent<Text>().text = "攻撃魔法＆回復魔法の効果が"
                                                              + upRate + "%アップ。魔法ダメージを" + cutRate + "%カット。";

                textFormationEffect.GetComponent<Text>().text = "MAGIC UP";

                //移動最終位置の設定
                player0_movedPos = new Vector3(2.7f, 2.9f, 1f);
                player1_movedPos = new Vector3(4.3f, 2.9f, 1f);
                player2_movedPos = new Vector3(3.5f, 4.0f, 1f);

                break;

            //長蛇の陣
            case 5:
                //陣テキストの代入
                textFormationDetail.GetComponent<Text>().text = "味方一人に対して行動速度が "
                                        + GameData.formationLevel[5] + " 加算される。";
                // The speed bonus is the raw level, added per member, with no percentage and no
                // multiplier.
                textFormationEffect.GetComponent<Text>().text = "SPEED UP";

                //移動最終位置の設定
                player0_movedPos = new Vector3(3.5f, 3.3f, 1f);
                player1_movedPos = new Vector3(3.5f, 4.3f, 1f);
                player2_movedPos = new Vector3(3.5f, 2.3f, 1f);

                break;

            //偃月の陣
            case 6:
                // Critical rate is 1 / (7 - level): level 1 gives 1/6, shown as 16% after
                // truncation, and level 5 gives 50%. The status resistance just below is level ×
                // 100 / 5, so level 3 gives 60%.
                float rate_critical = 1f / (7 - GameData.formationLevel[6]);
                upRate = (int)(rate_critical * 100f);//クリティカル率計算

                //防ぐ状態異常
                cutRate = GameData.formationLevel[6] * 100 / 5;

                //陣テキストの代入
                textFormationDetail.GetComponent<Text>().text = "通常攻撃・魔法攻撃のクリティカル率が" + upRate + "%に上昇。" +
                                        "状態異常" + cutRate + "%抵抗。";
                textFormationEffect.GetComponent<Text>().text = "CRITICAL UP";

                //移動最終位置の設定
                player0_movedPos = new Vector3(3.7f, 4.3f, 1f);
                player1_movedPos = new Vector3(2.6f, 3.3f, 1f);
                player2_movedPos = new Vector3(3.3f, 2.3f, 1f);

                break;

            //雁行の陣
            case 7:
                // MP cost cut is (level + 1) × 10, so level 1 gives 20% and level 5 gives 60%.
                upRate = (GameData.formationLevel[7] + 1) * 10;

                //陣テキストの代入
                textFormationDetail.GetComponent<Text>().text = "パーティ全体のMP消費量を" + upRate + "%減少させる。";
                textFormationEffect.GetComponent<Text>().text = "MPCOST DOWN";

                //移動最終位置の設定
                player0_movedPos = new Vector3(4.4f, 3.6f, 1f);
                player1_movedPos = new Vector3(3.6f, 3.1f, 1f);
                player2_movedPos = new Vector3(2.7f, 2.7f, 1f);

                break;

            //エラー
            default:
                //陣テキストの代入
                textFormationDetail.GetComponent<Text>().text = "陣形効果はありません。";
                // Any number without its own case gets the same text and positions as case 0.
                textFormationEffect.GetComponent<Text>().text = "NO EFFECT";

                //移動最終座標の設定
                player0_movedPos = new Vector3(3.5f, 3.1f, 1f);
                player1_movedPos = new Vector3(3.0f, 2.8f, 1f);
                player2_movedPos = new Vector3(4.2f, 2.6f, 1f);

                break;
        }

        //陣形移動量の計算//
        //移動量 = 経過地にしていする位置 ÷ 
        p0_move_x = (player0_startPos.x - player0_movedPos.x) / moveTime;
        // Steps are start minus target divided by moveTime, which is why moveTime has to be set
        // before this runs. Update subtracts them each frame.
        p0_move_y = (player0_startPos.y - player0_movedPos.y) / moveTime;
        Debug.Log("P0移動量：" + p0_move_x + " , " + p0_move_y);

        p1_move_x = (player1_startPos.x - player1_movedPos.x) / moveTime;
        p1_move_y = (player1_startPos.y - player1_movedPos.y) / moveTime;
        Debug.Log("P1移動量：" + p1_move_x + " , " + p1_move_y);

        p2_move_x = (player2_startPos.x - player2_movedPos.x) / moveTime;
        p2_move_y = (player2_startPos.y - player2_movedPos.y) / moveTime;
        Debug.Log("P2移動量：" + p2_move_x + " , " + p2_move_y);

        // Delayed by 0.3 s of time, while the icon motion counts frames, so the two are not
        // strictly in sync.
        Invoke("DispFormationLine", 0.3f);//陣変更の移動を待ってから系列表示
    }

    //配置線の表示//
    private void DispFormationLine()
    {
        //参照値
        float rate_p0 = 0.0f;
        float rate_p1 = 0.0f;
        float rate_p2 = 0.0f;

        switch (BattleManager.currentFormationNum)
        {
            //魚鱗
            case 1:
                // Each case gives the three members fixed shares. Most cases sum to 1, but
                // formations 6 and 7 use identical shares.
                rate_p0 = 0.25f;
                rate_p1 = 0.50f;
                rate_p2 = 0.25f;
                break;

            //方円
            case 2:
                rate_p0 = 0.8f;
                rate_p1 = 0.1f;
                rate_p2 = 0.1f;
                break;

            //六芒
            case 3:
                rate_p0 = 0.2f;
                rate_p1 = 0.2f;
                rate_p2 = 0.6f;
                break;

            //長蛇
            case 5:
                rate_p0 = 0.35f;
                rate_p1 = 0.45f;
                rate_p2 = 0.20f;
                break;

            //偃月
            case 6:
                rate_p0 = 0.5f;
                rate_p1 = 0.35f;
                rate_p2 = 0.15f;
                break;

            //雁行
            case 7:
                rate_p0 = 0.5f;
                rate_p1 = 0.35f;
                rate_p2 = 0.15f;
                break;

            //陣形なし
            default:
                // Counts members whose column 1 equals 1. This default also covers formation 0,
                // which shares the fill equally among them.
                int aliveCount = 0;
                for (int i = 0; i < 3; i++)
                {
                    if (GameData.characterCondition[i, 1] == 1)
                    {
                        aliveCount++;//生存コマンドの加算
                    }
                }
                Debug.Log("戦闘可能な味方の数：" + aliveCount);
                // All three bars get the same share, dead members included, but their bars were
                // already hidden by DispFormation. With 2 members alive, each share is 0.5.
                rate_p0 = 1f / aliveCount;
                rate_p1 = 1f / aliveCount;
                rate_p2 = 1f / aliveCount;
                break;
        }

        // Dividing by 0.8 makes a share of 0.8 a full bar: 0.5 becomes 0.625 and 1/3 becomes about
        // 0.417.
        rate_p0 = rate_p0 / 0.8f;
        rate_p1 = rate_p1 / 0.8f;
        rate_p2 = rate_p2 / 0.8f;

        //取得値に応じて、配置線の出力を代入//
        barDangerRatoC0.GetComponent<Image>().fillAmount = rate_p0;
        barDangerRatoC1.GetComponent<Image>().fillAmount = rate_p1;
        // The placement sprite below is picked by formation number, so pictureFormationLines needs
        // an entry for each number used up to 7. Only code 6 (a formation change from the command
        // panel) triggers the no-turn return 0.3 s later.
        barDangerRatoC2.GetComponent<Image>().fillAmount = rate_p2;

        //陣配置画像を代入
        imageFormationLine.GetComponent<Image>().sprite = pictureFormationLines[BattleManager.currentFormationNum];

        //ターン処理を記述
        if(BattleManager.battleCommandActNum == 6)
        {
            //ターンを消費しない戦闘
            Invoke("TurnWaitUseAtChangeFormation", 0.3f);
        }
    }

    //陣形変更時はターンを消費しない
    private void TurnWaitUseAtChangeFormation()
    {
        // Clearing tw_comp before restarting GainTurnWait lets the turn-wait coroutine run again.
        battleManager.GetComponent<BattleManager>().imageActiveText.SetActive(false);
        BattleManager.tw_comp = false;//コルーチンを開始

        //ターンウェイトを80%に戻す。
        if (GameData.characterCondition[BattleManager.activeCharacter, 13] == 1)
        {
            // When the active character's column 13 flag is 1, every player's turn wait is cut to
            // 80% (for example 250 becomes 200). The flag is then cleared, so the cut applies only
            // once.
            BattleManager.tw_Player[0] = BattleManager.tw_Player[0] * 8 / 10;
            BattleManager.tw_Player[1] = BattleManager.tw_Player[1] * 8 / 10;
            BattleManager.tw_Player[2] = BattleManager.tw_Player[2] * 8 / 10;
            GameData.characterCondition[BattleManager.activeCharacter, 13] = 0;
        }
        else
        {
            // Otherwise each wait is multiplied by skill[1, 10] and then divided by 4; for
            // example, a value of 3 turns 200 into 150.
            BattleManager.tw_Player[0] = BattleManager.tw_Player[0] * GameData.playerSkillList[1, 10] / 4;
            BattleManager.tw_Player[1] = BattleManager.tw_Player[1] * GameData.playerSkillList[1, 10] / 4;
            BattleManager.tw_Player[2] = BattleManager.tw_Player[2] * GameData.playerSkillList[1, 10] / 4;
        }
        // The turn-wait bars are redrawn with the new values before the coroutine resumes gaining
        // from them.
        battleManager.GetComponent<BattleManager>().DispTWBar();
        battleManager.GetComponent<BattleManager>().StartCoroutine("GainTurnWait");
    }

    //陣形EXPによるレベル//
    public void GetFormationLevel()
    {
        // Only formations 1–7 get levels; index 0 is left alone. Under 500 experience gives level
        // 1, and each later threshold overrides the one before, so 2500 first sets 2 and then 3.
        for (int i = 1; i < 8; i++)
        {
            if (GameData.formationExp[i] >= 500)//レベル2
            {
                GameData.formationLevel[i] = 2;
            }
            else
            {
                GameData.formationLevel[i] = 1;
            }

            if (GameData.formationExp[i] >= 2000)//レベル3
            {
                GameData.formationLevel[i] = 3;
            }

            if (GameData.formationExp[i] >= 4000)//レベル4
            {
                GameData.formationLevel[i] = 4;
            }

            if (GameData.formationExp[i] >= 8000)//レベル５
            {
                GameData.formationLevel[i] = 5;
            }
        }
    }

    //陣形を戻すときに使用する表示
    public void DispNoFormation()
    {
        //参照値
        float rate_p0 = 0.0f;
        float rate_p1 = 0.0f;
        float rate_p2 = 0.0f;

      
        // Gives every member an equal share of the bars, like the default case of
        // DispFormationLine. currentFormationNum is not changed here.
        int aliveCount = 0;
        for (int i = 0; i < 3; i++)
        {
            if (GameData.characterCondition[i, 1] == 1)
            {
                aliveCount++;//生存コマンドの加算
            }
        }
        Debug.Log("戦闘可能な味方の数：" + aliveCount);
        rate_p0 = 1f / aliveCount;
        rate_p1 = 1f / aliveCount;
        rate_p2 = 1f / aliveCount;
        

        //取得値に応じて、配置線の出力を代入//
        barDangerRatoC0.GetComponent<Image>().fillAmount = rate_p0;
        barDangerRatoC1.GetComponent<Image>().fillAmount = rate_p1;
        barDangerRatoC2.GetComponent<Image>().fillAmount = rate_p2;

        //陣テキストの代入
        textFormationDetail.GetComponent<Text>().text = "陣形効果はありません。";
        textFormationEffect.GetComponent<Text>().text = "NO EFFECT";

        //移動最終位置の設定
        player0_movedPos = new Vector3(3.5f, 3.1f, 1f);
        player1_movedPos = new Vector3(3.0f, 2.8f, 1f);
        // Only the targets change, not the steps or moveTime. If moveTime is 0, Update places the
        // icons here on the next frame; otherwise the running motion continues and its final
        // placement lands on these targets.
        player2_movedPos = new Vector3(4.2f, 2.6f, 1f);

        //陣形名の表示
        textFormationName.GetComponent<Text>().text = GameData.FORMATION_NAME[0];

        //戦闘不能及び配置無しの味方画像は非表示にする
        imageFormationLine.SetActive(false);
        
        // Visibility follows the same column 1 rule as DispFormation. Because the bars were filled
        // above, showing a member also reveals their equal share.
        if (GameData.characterCondition[0, 1] == 0)
        {
            ImageFormation_P0.SetActive(false);
            barDangerRatoC0.SetActive(false);
        }
        else
        {
            ImageFormation_P0.SetActive(true);
            barDangerRatoC0.SetActive(true);
        }

        //戦闘不能の味方画像は非表示にする
        if (GameData.characterCondition[1, 1] == 0)
        {
            ImageFormation_P1.SetActive(false);
            barDangerRatoC1.SetActive(false);
        }
        else
        {
            ImageFormation_P1.SetActive(true);
            barDangerRatoC1.SetActive(true);
        }

        //戦闘不能の味方画像は非表示にする
        if (GameData.characterCondition[2, 1] == 0)
        {
            ImageFormation_P2.SetActive(false);
            barDangerRatoC2.SetActive(false);
        }
        else
        {
            ImageFormation_P2.SetActive(true);
            barDangerRatoC2.SetActive(true);
        }
    }
}
