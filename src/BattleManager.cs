/*
 * Runs one battle scene on turn gauges. Start finds the helper managers by scene name, hides the
 * UI and sets up the party. It then plays an Invoke chain that fades in the field and starts the
 * GainTurnWait coroutine. That coroutine restarts itself every 0.03 s and fills the player and
 * enemy gauges until one reaches TURNWAIT_MAX. A full player gauge stops the loop and shows the
 * main commands; a full enemy gauge hands control to EnemyActionManager.EnemyActionBranch. The
 * guard command and the normal-attack chain spend the gauge with UseTurnWait and restart the loop
 * through TurnWaitRestart, and Update animates cards, command buttons and MP recovery each frame.
 * All battle state lives in public static fields and GameData arrays, and a win runs the
 * VictoryStep chain and then loads the story scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Static fields here persist across scene loads in Unity, so a new battle starts from whatever the
/// last battle left unless InitializeBattleData has run first.
/// </summary>
public class BattleManager : MonoBehaviour
{
    //共通の定数です
    //オーバードライブの最大ゲージ値です
    public static readonly int OVERDRIVE_MAX = 200;

    //共通の変数です
    public static bool battleEndFlag = false;
    /// <summary>
    /// Party slot 0 to 2 whose gauge filled last; GainTurnWait sets it, and every command handler
    /// and display method indexes GameData rows with it.
    /// </summary>
    public static int activeCharacter = 0;
    /// <summary>
    /// Enemy slot 0 to 4 whose gauge filled; GainTurnWait sets it and UseTurnWaitEnemy zeroes that
    /// slot's gauge.
    /// </summary>
    public static int activeEnemy = 0;
    /// <summary>
    /// Zero means no formation: GainFormationExp gives no experience then, and the value 5 adds
    /// GameData.formationLevel[5] to every player's gauge step.
    /// </summary>
    public static int currentFormationNum = 0;
    /// <summary>
    /// Pending damage for the current hit. DispEnemyDamageDigit, DispDamageToEnemyMessage and
    /// CheckBattleVictory read it; DispEnemyHPbar subtracts it from HP and sets it back to zero, so
    /// that call must come last.
    /// </summary>
    public static int damageToEnemy = 0;
    /// <summary>
    /// One-shot flag: DispHitEffectToEnemy shows the critical image when it is true and clears it
    /// at once, so each critical is shown only once.
    /// </summary>
    public static bool critical = false;
    /// <summary>
    /// Enemy slot used for hit effects, damage numbers, HP subtraction and the death animation;
    /// Update also reads it every frame while a card is moving.
    /// </summary>
    public static int targetEnemy = 0;
    /// <summary>
    /// Main command in progress: 1 for attack, 5 for item, 10 plus the party slot for skills (10,
    /// 11 or 12), and 0 after cancel.
    /// </summary>
    public static int battleCommandActNum = 0;
    /// <summary>
    /// Index of the chosen sub command; SkillActionCharacter0 to 2 dispatch on it, and
    /// DispDamageToEnemyMessage uses it to pick the burn or frostbite message.
    /// </summary>
    public static int battleSubCommandActNum = 0;
    //タウルの攻撃魔法のサブコマンド番号です
    public enum battleSubCommand { Fire = 0, IceBrust = 1, FrameBurst = 4 }
    /// <summary>
    /// This field and dragonActionNum are only reset in this class, in InitializeBattleData.
    /// </summary>
    public static int enemyActionNum = 0;
    public static int dragonActionNum = 0;
    /// <summary>
    /// Turn gauges for the three party slots, growing from 0 toward TURNWAIT_MAX; the bar fill is
    /// the value divided by 1000, so 500 shows half full.
    /// </summary>
    public static int[] tw_Player = new int[3];
    /// <summary>
    /// Turn gauges for the five enemy slots; a dead enemy's gauge is set to 0 and no longer grows.
    /// </summary>
    public static int[] tw_Enemy = new int[5];
    /// <summary>
    /// True while a full player gauge waits for a command; the turn loop does not restart on its
    /// own while it is set, and UseTurnWait clears it.
    /// </summary>
    public static bool tw_comp = false;
    /// <summary>
    /// Enemy counterpart of tw_comp; UseTurnWaitEnemy clears it.
    /// </summary>
    public static bool tw_comp_enemy = false;
    /// <summary>
    /// When true at the damage message, the restart of the turn loop is pushed back 0.7 s so a burn
    /// or frostbite message can show first; it is cleared there or when the target dies.
    /// </summary>
    public static bool firstBadConditionFlagToEnemy = false;
    /// <summary>
    /// Only shown in the debug text in this class.
    /// </summary>
    public static int targetCharacterBySystem = 0;

    //内部変数です
    public const int TURNWAIT_MAX = 1000;
    /// <summary>
    /// Counts passes of the turn loop that found no full gauge; it sets the formation experience
    /// tier, triggers the effects on every 9th pass and is added to the game total on victory.
    /// </summary>
    private int battleTurnCount;
    /// <summary>
    /// MP points still owed from guarding; Update adds one per frame until this reaches 0 or MP is
    /// full.
    /// </summary>
    private int guardMPRecovery;
    private GameObject chapterManager;
    private GameObject skillManager;
    private GameObject damageManager;
    private GameObject formationManager;
    private GameObject enemyStatus;
    private GameObject enemyAction;
    private GameObject targetButtons;
    private GameObject battleItemManager;
    private GameObject skillCommandManager;
    /// <summary>
    /// Gauge step per pass for each party slot before the formation bonus and the slow halving.
    /// </summary>
    private int[] speedOfCharacter = new int[3];
    /// <summary>
    /// X position of the active character card; DispMainCommand sets it to 0.6375 and Update slides
    /// it right to 3.575.
    /// </summary>
    private float activeCardPosX;
    /// <summary>
    /// Start X of each main command button; DispMainCommand sets 10 to 13 and Update slides each
    /// left to 6.45, so the buttons arrive one after another.
    /// </summary>
    private float[] commandPosX = new float[4];
    /// <summary>
    /// Fixed rows for the four main command buttons, the same Y values DispMainCommand uses.
    /// </summary>
    private float[] commandPosY = { 0.75f, -0.2f, -1.175f, -2.125f };
    /// <summary>
    /// Rest position of the hit enemy card; the offsets below are subtracted from it to shake the
    /// card.
    /// </summary>
    private Vector3 damageEnemyCardPos;
    /// <summary>
    /// Starts at 0.125 and Update lowers it by 0.008 per frame, so the shake lasts about 16 frames.
    /// </summary>
    private float damageEnemyPosXPlus;
    private float damageEnemyPosYPlus;
    /// <summary>
    /// Set by EnemyDead; while true Update slides, fades and may spin the dead card.
    /// </summary>
    private bool isEnemyDead;
    private float deadEnemyFadeCount;
    private Vector3 deadEnemyCardPos;
    /// <summary>
    /// Copy of targetEnemy taken at death, so EnemyDead2 hides the right card even if targetEnemy
    /// changes in the 1.25 s wait.
    /// </summary>
    private int deadEnemyNum;
    private float deadEnemyAlpha = 1f;

    //デバッグ用変数
    private int debugButtonCount;

    //Inspector紐付けです
    public GameObject textMessage;
    public GameObject textDebug;
    public GameObject buttonDebug;
    public GameObject buttonToStory;
    public GameObject buttonCancel;
    public GameObject buttonOverDriveOn;
    public GameObject buttonOverDriveAttack;
    public GameObject imageEnemyTWBar;
    public GameObject imageEnemyTWBarBack;
    public GameObject textODAttack;
    public GameObject textODAttackMini;
    public GameObject imageActivePlayer;
    public GameObject imageTopLayer;
    public GameObject battleTopLayerSub;
    public GameObject ImageBattleFieldLayer;
    public GameObject ImageBattleFieldLayerSub;
    public GameObject imageActiveText;
    public GameObject imageCriticalText;
    public GameObject imageBattleBack;
    public GameObject overDriveGauge;
    public GameObject barOverDrive;
    public GameObject imagePlayerLayer;
    public GameObject playerLayerLarge;
    public GameObject playerLayerFull;
    public GameObject playerLayerFull2;
    public GameObject thunderLayer;
    public GameObject textPlayerDamageDigit;
    public GameObject textEnemyDamageDigit;
    public GameObject imageBattlePhase;
    public GameObject buttonChangeFormation;
    public GameObject enemyCardLayer;
    public GameObject animationCardLayer;
    public GameObject textItemStock;
    public GameObject imageFormationHidden;

    /// <summary>
    /// Status text, condition text and the bar arrays below are indexed by party slot 0 to 2.
    /// </summary>
    public GameObject[] textPlayerStatus = new GameObject[3];
    public GameObject[] textPlayerConditions = new GameObject[3];
    public GameObject[] imageTWbar = new GameObject[3];
    public GameObject[] imagePlayerHPbar = new GameObject[3];
    public GameObject[] imagePlayerHPBack = new GameObject[3];
    public GameObject[] imagePlayerMPbar = new GameObject[3];
    public GameObject[] imagePlayerFace = new GameObject[3];
    /// <summary>
    /// Four main command buttons whose order matches the rows in commandPosY.
    /// </summary>
    public GameObject[] buttonMainCommand = new GameObject[4];
    public GameObject[] buttonSubCommand = new GameObject[7];
    public GameObject[] textSubCommand = new GameObject[7];
    public GameObject[] textSubCommandMini = new GameObject[7];
    public GameObject[] statusIconMdef = new GameObject[3];
    public GameObject[] statusIconDef = new GameObject[3];
    public GameObject[] statusIconInspi = new GameObject[3];
    public GameObject[] statusIconEnemy = new GameObject[3];
    /// <summary>
    /// Enemy cards indexed by enemy slot, the same index as tw_Enemy and the first index of
    /// GameData.enemyParameter.
    /// </summary>
    public GameObject[] imageEnemyCard = new GameObject[5];
    /// <summary>
    /// Entries 0 to 2 are the slot cards; DispMainCommand uses entry 3 for slot 1 from chapter 80
    /// on.
    /// </summary>
    public Sprite[] pictureCharacterCard = new Sprite[4];
    /// <summary>
    /// DispPlayerStatus uses entry x + 3 when characterCondition[x, 1] is 1 and entry x otherwise.
    /// </summary>
    public Sprite[] pictureCharacterFace = new Sprite[6];
    /// <summary>
    /// Start chooses entry 2 when enemyParameter[0, 14] is 999, entry 1 when it is at least 100,
    /// else entry 0.
    /// </summary>
    public Sprite[] pictureBattleStartText = new Sprite[3];
    /// <summary>
    /// Entry 0 is the normal active marker and entry 1 the overdrive marker.
    /// </summary>
    public Sprite[] pictureActiveText = new Sprite[2];

    // ゲーム起動時の処理です
    void Start()
    {
        // With multi-touch off, only one touch is handled at a time on the battle buttons.
        Input.multiTouchEnabled = false;
        // These lookups must run first: the setup calls below and almost every handler call
        // GetComponent on the objects found here.
        chapterManager = GameObject.Find("ChapterManager");
        skillManager = GameObject.Find("SkillManager");
        damageManager = GameObject.Find("DamageManager");
        enemyStatus = GameObject.Find("EnemyStatusManager");
        enemyAction = GameObject.Find("EnemyActionManager");
        formationManager = GameObject.Find("FormationManager");
        targetButtons = GameObject.Find("TargetButtonManager");
        battleItemManager = GameObject.Find("BattleItemManager");
        skillCommandManager = GameObject.Find("SkillCommandManager");

        //オブジェクトのActive設定です
        HiddenObjectOfBattleStart();
        //戦闘キャラのパラメータ設定です
        SetBattleCharacterParameter();
        //戦闘開始時の表示アニメを切り替えた後の処理です
        BattleStartStep1();
        //ターンゲージを表示させます
        DispTWBar();
        //パーティステータスを表示させます
        DispPlayerStatus();
        //戦闘BGM番号を設定します
        SetBattleBGMnumber();
        //敵のHPゲージを表示します
        enemyStatus.GetComponent<EnemyStatusManager>().SetEnemyHPbar();
        //戦闘BGMを再生します
        StartCoroutine("PlayBattleBGM", 2f);

        // Picks the start banner from slot 0's value at index 14, for example 999 gives sprite 2,
        // 150 gives sprite 1 and 20 gives sprite 0.
        if (GameData.enemyParameter[0, 14] >= 100)
        {
            if (GameData.enemyParameter[0, 14] == 999)
            {
                imageBattlePhase.GetComponent<Image>().sprite = pictureBattleStartText[2];
            }
            else
            {
                imageBattlePhase.GetComponent<Image>().sprite = pictureBattleStartText[1];
            }
        }
        else
        {
            imageBattlePhase.GetComponent<Image>().sprite = pictureBattleStartText[0];
        }

        // The banner must be active before its Animator trigger is set so the start animation
        // plays.
        imageBattlePhase.SetActive(true);
        imageBattlePhase.GetComponent<Animator>().SetTrigger("isBattlePhaseStart");
    }

    //テキストメッセージをクリアします
    IEnumerator ClearTextMessage(float waitTime)
    {
        // Clears after the delay no matter what is shown by then, so a later message can be cut
        // short by an earlier clear.
        yield return new WaitForSeconds(waitTime);
        textMessage.GetComponent<Text>().text = string.Empty;
    }

    //戦闘BGMを演奏する処理
    IEnumerator PlayBattleBGM(float waitTime)
    {
        // Picks the track from the chapter and slot 0's value at index 14: chapter under 70 gives
        // 0, otherwise 1; any value of 100 or more gives 2, and exactly 700, 850 or 999 gives 3, 4
        // or 5.
        int battleMusicNum = 0;
        if (GameData.chapterNum < 70)
        {
            battleMusicNum = 0;
        }
        else
        {
            battleMusicNum = 1;
        }

        if (GameData.enemyParameter[0, 14] >= 100)
        {
            battleMusicNum = 2;
        }

        // The exact values are tested after the range check, so 850 first becomes 2 and then 4.
        switch (GameData.enemyParameter[0, 14])
        {
            case 700:
                battleMusicNum = 3;
                break;
            case 850:
                battleMusicNum = 4;
                break;
            case 999:
                battleMusicNum = 5;
                break;
        }

        // Start passes 2 s here, so the music begins just before BattleStartStep3 starts the turn
        // loop at about 2.2 s.
        yield return new WaitForSeconds(waitTime);
        SoundManager.Instance.PlayBGM(battleMusicNum);
    }

    //デバッグデータを表示します
    private void DispDebugData()
    {
        // Lists the three gauges, both ready flags, the active slots, the targets and the command
        // numbers; DispTWBar calls it on every gauge update when debug mode is on.
        textDebug.GetComponent<Text>().text = GameData.characterName[0] + ":" + tw_Player[0] + System.Environment.NewLine
            + GameData.characterName[1] + ":" + tw_Player[1] + System.Environment.NewLine
            + GameData.characterName[2] + ":" + tw_Player[2] + System.Environment.NewLine
            + "TWチャージフラグ：" + tw_comp + " / " + tw_comp_enemy + System.Environment.NewLine
            + "アクティブ：" + activeCharacter + " / " + activeEnemy + System.Environment.NewLine
            + "ターゲット（敵）：" + targetEnemy + System.Environment.NewLine
            + "ターゲット（システム）：" + targetCharacterBySystem + System.Environment.NewLine
            + "コマンドアクション番号：" + battleCommandActNum + System.Environment.NewLine
            + "サブコマンドアクション番号：" + battleSubCommandActNum;
    }

    //debugButton
    public void PushDebugButton()
    {
        // Fills the third party slot's overdrive gauge to the maximum for testing.
        GameData.characterParameter[2, 9] = OVERDRIVE_MAX;
        DispDebugData();
        SoundManager.Instance.PlaySE(13);

        debugButtonCount++;
        if (debugButtonCount >= 7)
        {
            buttonToStory.SetActive(true);
        }
    }

    //戦闘に参加するキャラのパラメータを設定します
    private void SetBattleCharacterParameter()
    {
        //各キャラのスピードを設定します
        speedOfCharacter[0] = GameData.characterParameter[0, 8] * 2;
        // Gauge step is twice the stat at index 8, plus a skill list value for slots 1 and 2; for
        // example stat 10 with skill 3 gives 23, so a gauge fills in 44 passes.
        speedOfCharacter[1] = GameData.characterParameter[1, 8] * 2
            + GameData.playerSkillList[1, 12];
        speedOfCharacter[2] = GameData.characterParameter[2, 8] * 2
            + GameData.playerSkillList[2, 7];

        //先頭のキャラは常に戦闘参加状態にします
        GameData.characterCondition[0, 1] = 1;
        // Index 1 and index 2 set to 1 mark the leader as taking part and able to act; the turn
        // loop and the menus test index 2.
        GameData.characterCondition[0, 2] = 1;

        // Chapter 1 fights with the leader alone: the other two slots are marked out of the battle
        // and a cover image hides the formation area.
        if (GameData.chapterNum != 1)
        {
            imageFormationHidden.SetActive(false);
            //戦闘開始時のキャラクター配置を設定します
            GameData.characterCondition[1, 1] = 1;
            GameData.characterCondition[1, 2] = 1;
            GameData.characterCondition[2, 1] = 1;
            GameData.characterCondition[2, 2] = 1;
            // Both branches clear the formation display the same way; only the slot flags and the
            // cover differ.
            formationManager.GetComponent<FomationManagerScript>().DispNoFormation();
        }
        else
        {
            imageFormationHidden.SetActive(true);
            GameData.characterCondition[1, 1] = 0;
            GameData.characterCondition[1, 2] = 0;
            GameData.characterCondition[2, 1] = 0;
            GameData.characterCondition[2, 2] = 0;
            formationManager.GetComponent<FomationManagerScript>().DispNoFormation();
        }
    }

    //Update
    void Update()
    {
        //アーデンのMP自然回復の処理です
        if (guardMPRecovery > 0 && GameData.characterParameter[0, 2] < GameData.characterParameter[0, 3])
        {
            // One MP per frame, so an owed amount of 18 lands over 18 frames, and DispPlayerStatus
            // redraws each time.
            GameData.characterParameter[0, 2]++;
            guardMPRecovery--;
            DispPlayerStatus();

            if (GameData.characterParameter[0, 2] >= GameData.characterParameter[0, 3])
            {
                // Clamps to maximum MP and drops the rest of the owed MP once the bar is full.
                GameData.characterParameter[0, 2] = GameData.characterParameter[0, 3];
                guardMPRecovery = 0;
            }
        }

        //敵がダメージを受けた時にカードを動かします
        if (damageEnemyPosXPlus > 0f)
        {
            // Both offsets shrink together, so the card moves back along a diagonal to its rest
            // position.
            damageEnemyPosXPlus -= 0.008f;
            damageEnemyPosYPlus -= 0.008f;
            imageEnemyCard[targetEnemy].GetComponent<Transform>().position
                = new Vector3(damageEnemyCardPos.x - damageEnemyPosXPlus, damageEnemyCardPos.y - damageEnemyPosYPlus, 1f);

            if (damageEnemyPosXPlus <= 0f)
            {
                // Snaps exactly onto the rest position, since the last step may overshoot below
                // zero.
                damageEnemyPosXPlus = 0f;
                damageEnemyPosYPlus = 0f;
                imageEnemyCard[targetEnemy].GetComponent<Transform>().position
                    = new Vector3(damageEnemyCardPos.x, damageEnemyCardPos.y, 1f);
            }
        }

        //敵が死亡した時に表示を動かします
        if (isEnemyDead)
        {
            // Slot 0's value at index 14 of 100 or more sets a slow fall of 0.02 per frame;
            // otherwise the card drops 0.06 per frame.
            if (GameData.enemyParameter[0, 14] >= 100)
            {
                deadEnemyCardPos.y -= 0.02f;
            }
            else
            {
                deadEnemyCardPos.y -= 0.06f;
            }

            // deadEnemyFadeCount starts at 30 and drops 1.5 per frame, so the fade lasts 20 frames. In
            // that time alpha drops from 1 to 0 at 0.05 per frame.
            deadEnemyFadeCount -= 1.5f;
            deadEnemyAlpha -= 0.05f;

            // Only a target whose own value at index 14 is below 100 spins, 25 degrees per frame.
            if (GameData.enemyParameter[targetEnemy, 14] < 100)
            {
                imageEnemyCard[targetEnemy].GetComponent<Transform>().Rotate(new Vector3(0f, 0f, 25f));
            }

            imageEnemyCard[targetEnemy].GetComponent<Transform>().position
                    = new Vector3(deadEnemyCardPos.x, deadEnemyCardPos.y, 1f);
            imageEnemyCard[targetEnemy].GetComponent<Image>().color
                    = new Color(1f, 1f, 1f, deadEnemyAlpha);
            if (deadEnemyFadeCount <= 0f)
            {
                // After 20 frames the alpha is 0 and the animation stops; EnemyDead2 then hides
                // the card.
                isEnemyDead = false;
            }
        }

        //メインコマンドを表示させます
        for (int x = 0; x < 4; x++)
        {
            // Each button moves 0.3 per frame until it clamps at 6.45; the button starting at 13
            // needs 22 frames, the one at 10 needs 12.
            if (commandPosX[x] > 6.45f)
            {
                commandPosX[x] -= 0.3f;
                if (commandPosX[x] <= 6.45f)
                {
                    commandPosX[x] = 6.45f;
                }

                buttonMainCommand[x].GetComponent<Transform>().position
                    = new Vector3(commandPosX[x], commandPosY[x], 0);
            }
        }

        //メインコマンド表示に合わせて他の表示を動かします
        if (activeCardPosX < 3.575)
        {
            // From 0.6375 the card needs 10 frames at 0.3 per frame to reach 3.575, and the gauge
            // frame and bar move with it, the bar kept 0.2 to the right.
            activeCardPosX += 0.3f;

            if (activeCardPosX > 3.575f)
            {
                activeCardPosX = 3.575f;
            }

            imageActivePlayer.GetComponent<Transform>().position = new Vector3(activeCardPosX, -0.525f, 1);
            overDriveGauge.GetComponent<Transform>().position = new Vector3(activeCardPosX, -2.375f, 1);
            barOverDrive.GetComponent<Transform>().position = new Vector3(activeCardPosX + 0.2f, -2.375f, 1);
        }
    }

    // ターンゲージを回す処理
    IEnumerator GainTurnWait()
    {
        // Once battleEndFlag is set, a running loop ends at its next pass and no new pass is
        // started.
        if (battleEndFlag == false)
        {
            float tw_marginTime = 0.03f;

            // One pass every 0.03 s; the next pass is a new coroutine started at the end of this
            // one.
            yield return new WaitForSeconds(tw_marginTime);

            // A full gauge left from an earlier pass is dealt with first, and a player's full
            // gauge comes before an enemy's.
            if (tw_comp == true || tw_comp_enemy == true)
            {
                if (tw_comp == true)
                {
                    //行動可能な場合はコマンド選択画面へ切り替えます
                    if (GameData.characterCondition[activeCharacter, 2] == 1)
                    {
                        //ターンゲージを経過させる処理に戻る前に経過完了したキャラクターの
                        //コマンド選択画面へ切り替えます
                        DispMainCommand(true);
                        // The loop stops here and stays stopped until a command handler calls
                        // TurnWaitRestart.
                        yield break;
                    }
                    else
                    {
                        // A slot that cannot act drops the flag so the gauges keep running; its
                        // gauge stays full, so it is flagged again on the next pass.
                        tw_comp = false;
                    }
                }
                else
                {
                    // A living enemy acts and the loop stops; the enemy action code is left to
                    // restart it.
                    if (GameData.enemyParameter[activeEnemy, 9] == 1)
                    {
                        enemyAction.GetComponent<EnemyActionManager>().EnemyActionBranch();
                        yield break;
                    }
                    else
                    {
                        // A dead enemy's flag is dropped so the gauges keep running.
                        tw_comp_enemy = false;
                    }
                }
            }
            //ターンゲージの経過が完了したキャラクターがいない場合、ターンウェイトを減らす処理を行います
            if (tw_comp == false && tw_comp_enemy == false)
            {
                for (int x = 0; x < 3; x++)
                {
                    // A gauge grows only while below 1000, so it can end above 1000 by up to one
                    // step; with several full gauges the highest slot wins, since later passes of
                    // this loop overwrite activeCharacter.
                    if (tw_Player[x] >= TURNWAIT_MAX)
                    {
                        //1000に達した場合はtw_compをtrueにします
                        //activeChracterに対象キャラをセットします
                        tw_comp = true;
                        activeCharacter = x;
                    }
                    else
                    {
                        int playerSpeed = 0;
                        //戦闘不能時は加算されない
                        if (GameData.characterCondition[x, 2] == 1)
                        {
                            //スピードの値に応じて加算値を変動
                            playerSpeed = speedOfCharacter[x];
                            //フォーメーションスキル発動時はスピードを増やす
                            if (currentFormationNum == 5)
                            {
                                // The formation bonus is added before the slow halving, so it is
                                // halved too.
                                playerSpeed += GameData.formationLevel[5];
                            }
                            //スロー状態時は半分の時間の値しか増えない
                            if (GameData.characterCondition[x, 7] > 0)
                            {
                                // Integer halving rounds down, for example 23 becomes 11.
                                playerSpeed = playerSpeed / 2;
                            }
                            tw_Player[x] += playerSpeed;
                        }
                    }

                    DispTWBar();
                }

                //敵キャラのターンゲージを更新し、生存しているかを調査します
                for (int y = 0; y < 5; y++)
                {
                    // Only living enemies fill or take the turn. Once one enemy is flagged, later
                    // slots in the same pass stop growing, while earlier slots have already grown.
                    if (GameData.enemyParameter[y, 9] == 1 && tw_Enemy[y] >= TURNWAIT_MAX)
                    {
                        tw_comp_enemy = true;
                        activeEnemy = y;
                    }
                    else if (GameData.enemyParameter[y, 9] == 1 && tw_comp_enemy == false)
                    {
                        // Enemy step is twice index 8, halved (rounded down) while the cold timer
                        // at index 11 is above zero.
                        int enemySpeed = GameData.enemyParameter[y, 8] * 2;

                        if (GameData.enemyParameter[y, 11] > 0)
                        {
                            enemySpeed = enemySpeed / 2;
                        }

                        tw_Enemy[y] += enemySpeed;
                    }
                }

                // Runs on every pass with no full gauge, so formation experience depends on time
                // spent waiting.
                GainFormationExp();

                battleTurnCount++;
                // All status timers drop by one per pass, at the same rate as the gauge fill.
                TurnDownBattleStatus();

                // Every 9th pass, for example passes 9, 18 and 27, applies bleeding, burn and
                // enemy recovery, then redraws the party.
                if (battleTurnCount % 9 == 0)
                {
                    BleedingDamage();
                    BurnDamage();
                    EnemyHPAutoRecovery();
                    DispPlayerStatus();
                }

                if (GameData.characterCondition[0, 9] > 0)
                {
                    // The layer's alpha is 0.3 plus the leader's regeneration timer divided by
                    // 100, so 50 gives 0.8; it is only hidden here once the timer reaches zero.
                    float gauge = GameData.characterCondition[0, 9] / 100f;
                    playerLayerFull.GetComponent<Image>().color
                        = new Color(0.37f, 1f, 1f, 0.3f + gauge);
                }
                else
                {
                    playerLayerFull.SetActive(false);
                }
                //ターンゲージが経過完了したキャラクターがいない場合は、再帰処理をします
                StartCoroutine("GainTurnWait");
            }
        }
    }

    //フォーメーション経験値の処理です
    private void GainFormationExp()
    {
        //難易度が高いと獲得経験値が増加する
        int diffcultyUp = 1;
        // Difficulty 1 doubles the experience; 0, -1 and any other value keep it at one times.
        switch (GameData.gameDifficulty)
        {
            case 1:
                diffcultyUp = 2;
                break;
            case 0:
                diffcultyUp = 1;
                break;
            case -1:
                diffcultyUp = 1;
                break;
            default:
                break;
        }

        // The if blocks run from the widest range to the narrowest so the last match wins: passes
        // under 100 give 12, under 300 give 6, under 500 give 3, under 700 give 1, later ones 0,
        // each times the factor.
        int exp = 0;
        //ターンの進行により獲得経験値を変えます
        if (battleTurnCount < 700)
        {
            exp = diffcultyUp;
        }
        if (battleTurnCount < 500)
        {
            exp = 3 * diffcultyUp;
        }
        if (battleTurnCount < 300)
        {
            exp = 6 * diffcultyUp;
        }
        if (battleTurnCount < 100)
        {
            exp = 12 * diffcultyUp;
        }

        //経験値を獲得します
        if (currentFormationNum != 0)
        {
            // With no formation (0) nothing is gained; for example pass 250 on difficulty 1 adds
            // 12 to the active formation.
            GameData.formationExp[currentFormationNum] += exp;
        }

        // Experience is capped at 8000 per formation.
        if (GameData.formationExp[currentFormationNum] > 8000)
        {
            GameData.formationExp[currentFormationNum] = 8000;
        }
    }

    //ターン経過による戦闘ステータスの変化を行います
    private void TurnDownBattleStatus()
    {
        // Each timer drops by one per pass and stops at zero, so a timer of 30 lasts 30 passes.
        for (int x = 0; x < 3; x++)
        {
            //プレイヤーのインスパイアの効果時間を減らします
            if (GameData.characterCondition[x, 3] > 0)
            {
                GameData.characterCondition[x, 3]--;
            }

            //プレイヤーのディフエンサーの効果時間を減らします
            if (GameData.characterCondition[x, 4] > 0)
            {
                GameData.characterCondition[x, 4]--;
            }

            //プレイヤーのマジックエンサーの効果時間を減らします
            if (GameData.characterCondition[x, 5] > 0)
            {
                GameData.characterCondition[x, 5]--;
            }

            //プレイヤーの出血状態を緩和させます
            if (GameData.characterCondition[x, 6] > 0)
            {
                GameData.characterCondition[x, 6]--;
            }

            //プレイヤーのスロー状態を緩和させます
            if (GameData.characterCondition[x, 7] > 0)
            {
                GameData.characterCondition[x, 7]--;
            }

            //プレイヤーの睡眠状態を緩和させます
            if (GameData.characterCondition[x, 8] > 0)
            {
                GameData.characterCondition[x, 8]--;

                // A slot whose sleep timer reaches exactly zero this pass can act again and a wake
                // message is shown.
                if (GameData.characterCondition[x, 8] == 0)
                {
                    textMessage.GetComponent<Text>().text = GameData.characterName[x] + "は目を覚ました！";
                    GameData.characterCondition[x, 2] = 1;
                    DispPlayerStatus();
                }
            }

            //プレイヤーの常時回復を緩和させます
            if (GameData.characterCondition[x, 9] > 0)
            {
                GameData.characterCondition[x, 9]--;
            }
        }

        // Enemy timers for burn, cold and the recovery pool at index 13 fall the same way; the
        // lower pool also cuts the heal in EnemyHPAutoRecovery.
        for (int y = 0; y < 5; y++)
        {
            //敵の火傷状態を緩和させます
            if (GameData.enemyParameter[y, 10] > 0)
            {
                GameData.enemyParameter[y, 10]--;
            }

            //敵の冷気を緩和させます
            if (GameData.enemyParameter[y, 11] > 0)
            {
                GameData.enemyParameter[y, 11]--;
            }

            //敵の自然回復値を減らします
            if (GameData.enemyParameter[y, 13] > 0)
            {
                GameData.enemyParameter[y, 13]--;
            }
        }
    }

    // こうげきボタンを押した時の処理です
    public void PushAttackButton()
    {
        // The attack goes on from the enemy target buttons; the card and overdrive gauge are
        // hidden so they do not cover the targets.
        battleCommandActNum = 1;
        //効果音をならします
        SoundManager.Instance.PlaySE(13);

        //メインコマンドウィンドウを隠し、ターゲット選択画面に移行します
        imageActivePlayer.SetActive(false);
        overDriveGauge.SetActive(false);
        barOverDrive.SetActive(false);
        DispMainCommand(false);
        targetButtons.GetComponent<TargetButtonManager>().DispTargetButtonEnemy(true);
        textMessage.GetComponent<Text>().text = "攻撃対象を選択";
    }

    // ぼうぎょボタンを押した時の処理です
    public void PushGuradButton()
    {
        //効果音をならします
        SoundManager.Instance.PlaySE(13);

        //メインコマンドウィンドウを隠します
        DispMainCommand(false);
        // The gauge is spent at once and the loop restarts after 0.5 s, when the message is also
        // cleared.
        textMessage.GetComponent<Text>().text = GameData.characterName[activeCharacter] + "は防御の構えをとった。";
        UseTurnWait();
        StartCoroutine("TurnWaitRestart", 0.5f);
        StartCoroutine("ClearTextMessage", 0.5f);
        //ぼうぎょ状態にします
        GameData.characterCondition[activeCharacter, 10] = 1;

        //アーデンの場合はスキルに応じてMP回復を設定します
        if (activeCharacter == 0 && GameData.playerSkillList[0, 13] > 0)
        {
            // MP owed is 2 times the skill level squared, capped at missing MP: level 3 gives 18,
            // but at 40 of 50 MP only 10.
            guardMPRecovery = GameData.playerSkillList[0, 13] * GameData.playerSkillList[0, 13] * 2;
            if (GameData.characterParameter[0, 3] - GameData.characterParameter[0, 2] < guardMPRecovery)
            {
                guardMPRecovery = GameData.characterParameter[0, 3] - GameData.characterParameter[0, 2];
            }
        }
    }

    // キャンセルを押した時の処理です
    public void PushCancel()
    {
        // Puts every panel back to the main command state; the cancel button goes back to its
        // default Y of -2.125, which the skill and item menus change to -2.25.
        battleCommandActNum = 0;
        //効果音をならします
        SoundManager.Instance.PlaySE(13);
        buttonCancel.SetActive(false);
        DispMainCommand(true);
        DispSubCommand(false);
        targetButtons.GetComponent<TargetButtonManager>().DispTargetButtonEnemy(false);
        targetButtons.GetComponent<TargetButtonManager>().DispTargetButtonPlayer(false);
        buttonCancel.GetComponent<Transform>().position = new Vector3(6.45f, -2.125f, 0);
    }

    //「行動を選択」の部分の効果音を鳴らすためにInvokeで再生する処理です
    private void PlaySoundEffect2()
    {
        // Called by Invoke 0.35 s after the command buttons start sliding in.
        SoundManager.Instance.PlaySE(2);
        textMessage.GetComponent<Text>().text = "行動を選択";
    }

    //スキルボタンを押した時の処理
    public void PushSkillButton()
    {
        //効果音をならします
        SoundManager.Instance.PlaySE(13);

        // The skill command number is 10 plus the party slot; SkillManagerScript then fills the
        // sub command buttons.
        switch (activeCharacter)
        {
            case 0:
                battleCommandActNum = 10;
                break;
            case 1:
                battleCommandActNum = 11;
                break;
            case 2:
                battleCommandActNum = 12;
                break;
        }

        //メインコマンドウィンドウを隠し、サブコマンドへの入力移行の処理をします
        textMessage.GetComponent<Text>().text = "使用するスキルを選択";
        DispMainCommand(false);
        buttonCancel.SetActive(true);
        imageActivePlayer.SetActive(false);
        overDriveGauge.SetActive(false);
        barOverDrive.SetActive(false);
        skillManager.GetComponent<SkillManagerScript>().DispSkillToSubCommand();
        // The cancel button moves below the sub command list; PushCancel moves it back.
        buttonCancel.GetComponent<Transform>().position = new Vector3(6.45f, -2.25f, 0);
    }

    //アクティブのテキストに触れた時の処理です
    public void TouchActiveText()
    {
        //オーバードライブ中時はキャンセルです
        if (GameData.characterCondition[activeCharacter, 13] == 1)
        {
            // Only does something during overdrive: the flag is cleared and the gauge refilled to
            // OVERDRIVE_MAX, which refunds the gauge PushOverDriveButton emptied, and the screen
            // returns to command selection.
            textMessage.GetComponent<Text>().text = "オーバードライブを解除しました。";
            //ODを解除し、コマンド選択時に戻ります
            GameData.characterCondition[activeCharacter, 13] = 0;
            GameData.characterParameter[activeCharacter, 9] = OVERDRIVE_MAX;
            imageActiveText.GetComponent<Image>().sprite = pictureActiveText[0];
            battleCommandActNum = 0;
            //効果音をならします
            SoundManager.Instance.PlaySE(13);
            buttonCancel.SetActive(false);
            DispMainCommand(true);
            DispSubCommand(false);
            targetButtons.GetComponent<TargetButtonManager>().DispTargetButtonEnemy(false);
            targetButtons.GetComponent<TargetButtonManager>().DispTargetButtonPlayer(false);
            buttonOverDriveAttack.SetActive(false);
            textODAttack.SetActive(false);
            textODAttackMini.SetActive(false);
            buttonCancel.GetComponent<Transform>().position = new Vector3(6.45f, -2.125f, 0);
        }
    }

    //オーバードライブ攻撃ボタンを押した時の処理です
    public void PushOverDriveAttack()
    {
        // The overdrive attack uses up the mode and the gauge stays at the 0 set when overdrive
        // began; each slot starts its own skill chain in SkillCommandManager.
        textODAttack.SetActive(false);
        textODAttackMini.SetActive(false);
        buttonOverDriveAttack.SetActive(false);
        DispMainCommand(false);
        GameData.characterCondition[activeCharacter, 13] = 0;

        switch (activeCharacter)
        {
            case 0:
                skillCommandManager.GetComponent<SkillCommandManager>().DevineShieldStep1();
                break;
            case 1:
                skillCommandManager.GetComponent<SkillCommandManager>().InfinitySwordStep1();
                break;
            case 2:
                skillCommandManager.GetComponent<SkillCommandManager>().ElixirStep1();
                break;
            default:
                break;
        }
    }

    //アイテムボタンを押した時の処理です
    public void PushItemButton()
    {
        // Item command number is 5; BattleItemManager shows the item list in place of the main
        // commands.
        battleCommandActNum = 5;
        //効果音をならします
        SoundManager.Instance.PlaySE(13);

        //メインコマンドウィンドウを隠し、サブコマンドへの入力移行の処理をします
        textMessage.GetComponent<Text>().text = "使用するアイテムを選択";
        DispMainCommand(false);
        buttonCancel.SetActive(true);
        imageActivePlayer.SetActive(false);
        overDriveGauge.SetActive(false);
        barOverDrive.SetActive(false);
        battleItemManager.GetComponent<BattleItemManager>().DispItemCommandView();
        buttonCancel.GetComponent<Transform>().position = new Vector3(6.45f, -2.25f, 0);
    }

    //オーバードライブボタンを押した時の処理です
    public void PushOverDriveButton()
    {
        //効果音をならします
        if (GameData.characterCondition[activeCharacter, 13] == 0)
        {
            // Starting overdrive empties the gauge at once and sets the flag at index 13; pressing
            // the button again in overdrive goes to the else branch, which refunds it.
            buttonOverDriveOn.SetActive(false);
            SoundManager.Instance.PlaySE(17);

            //ゲージの値を0にし、パーティ全体のアニメを発動させます
            GameData.characterParameter[activeCharacter, 9] = 0;
            barOverDrive.GetComponent<Image>().fillAmount
                = (float)GameData.characterParameter[activeCharacter, 9] / OVERDRIVE_MAX;
            GameData.characterCondition[activeCharacter, 13] = 1;
            DispMainCommand(false);
            playerLayerLarge.SetActive(true);
            // Centres the charge effect under the slot: slot 0 at -4.25, slot 1 at -0.125, slot 2
            // at 4.0.
            float posX = -4.25f + 4.125f * activeCharacter;
            playerLayerLarge.GetComponent<Transform>().position
                = new Vector3(posX, -3.75f, 0);

            //アニメーションのリセットです
            AnimatorStateInfo currentState = playerLayerLarge.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
            // A trigger does not replay a state that is already playing, so the charge animation
            // is restarted from time 0 in that case.
            if (currentState.fullPathHash == Animator.StringToHash("Base Layer.charge@playerLayerLarge"))
            {
                playerLayerLarge.GetComponent<Animator>().Play(currentState.fullPathHash, 0, 0f);
            }
            else
            {
                playerLayerLarge.GetComponent<Animator>().SetTrigger("chargeOn");
            }
            imageActiveText.SetActive(false);
            // The commands come back 0.7 s later in OverDriveOnStep2, and the attack button 0.3 s
            // after that.
            Invoke("OverDriveOnStep2", 0.7f);
        }
        else
        {
            OverDriveCancel();
            buttonOverDriveOn.GetComponentInChildren<Text>().text = "オーバードライブ";
        }
    }

    //オーバードライブを開始した際の処理です
    private void OverDriveOnStep2()
    {
        // DispMainCommand only shows the overdrive button when the gauge is full, and it is now 0,
        // so the button is shown below with the cancel label.
        DispMainCommand(true);
        imageActiveText.GetComponent<Image>().sprite = pictureActiveText[1];
        imageActiveText.SetActive(true);
        Invoke("OverDriveOnStep3", 0.3f);

        //オーバードライブ取り消し
        buttonOverDriveOn.GetComponentInChildren<Text>().text = "OD解除";
        buttonOverDriveOn.SetActive(true);
    }

    //オーバードライブを開始した際の処理ですpart2
    private void OverDriveOnStep3()
    {
        //オーバードライブ攻撃ボタンは解禁された時のみです
        if (activeCharacter == 0 && GameData.chapterNum >= 81)
        {
            // The overdrive attack unlocks by chapter: slot 0 from 81, slot 1 from 74, slot 2 from
            // 70; before that only the normal commands are offered.
            textODAttack.GetComponent<Text>().text = "ディバインシールド";
            textODAttackMini.GetComponent<Text>().text = "全ての攻撃を防ぐ魔法";
            textODAttackMini.SetActive(true);
            textODAttack.SetActive(true);
            buttonOverDriveAttack.SetActive(true);
        }
        if (activeCharacter == 1 && GameData.chapterNum >= 74)
        {
            textODAttack.GetComponent<Text>().text = "残像剣";
            textODAttackMini.GetComponent<Text>().text = "敵全体に強力な連続攻撃";
            textODAttackMini.SetActive(true);
            textODAttack.SetActive(true);
            buttonOverDriveAttack.SetActive(true);
        }
        if (activeCharacter == 2 && GameData.chapterNum >= 70)
        {
            textODAttack.GetComponent<Text>().text = "エリクシア";
            textODAttackMini.GetComponent<Text>().text = "味方全員を全快";
            textODAttackMini.SetActive(true);
            textODAttack.SetActive(true);
            buttonOverDriveAttack.SetActive(true);
        }
    }

    //オーバードライブを解除します
    public void OverDriveCancel()
    {
        //効果音をならします
        SoundManager.Instance.PlaySE(13);

        //現在時の状態に戻ります
        GameData.characterParameter[activeCharacter, 9] = OVERDRIVE_MAX;
        GameData.characterCondition[activeCharacter, 13] = 0;
        DispMainCommand(false);
        DispMainCommand(true);
        battleCommandActNum = 0;
        imageActiveText.GetComponent<Image>().sprite = pictureActiveText[0];
        textODAttackMini.SetActive(false);
        textODAttack.SetActive(false);
        buttonOverDriveAttack.SetActive(false);
    }

    //メインコマンドの表示を入切します
    public void DispMainCommand(bool isOn)
    {
        // Turning off also hides the formation, overdrive and overdrive attack controls that
        // turning on shows with a delay.
        if (isOn == false)
        {
            for (int x = 0; x < 4; x++)
            {
                buttonMainCommand[x].SetActive(false);
            }
            buttonChangeFormation.SetActive(false);
            buttonOverDriveOn.SetActive(false);
            textODAttackMini.SetActive(false);
            textODAttack.SetActive(false);
            buttonOverDriveAttack.SetActive(false);
        }

        if (isOn == true)
        {
            for (int x = 0; x < 4; x++)
            {
                buttonMainCommand[x].SetActive(true);
            }

            // Buttons start off screen at X 10 to 13; Update slides them to 6.45, so the top
            // button arrives first.
            buttonMainCommand[0].GetComponent<Transform>().position
                = new Vector3(10f, 0.75f, 0f);
            buttonMainCommand[1].GetComponent<Transform>().position
                = new Vector3(11f, -0.2f, 0f);
            buttonMainCommand[2].GetComponent<Transform>().position
                = new Vector3(12f, -1.175f, 0f);
            buttonMainCommand[3].GetComponent<Transform>().position
            = new Vector3(13f, -2.125f, 0f);
            commandPosX[0] = 10f;
            commandPosX[1] = 11f;
            commandPosX[2] = 12f;
            commandPosX[3] = 13f;
            imageActivePlayer.GetComponent<Image>().sprite = pictureCharacterCard[activeCharacter];
            //80章以降は2番目のキャラのカードを切り替えます
            if (activeCharacter == 1 && GameData.chapterNum >= 80)
            {
                imageActivePlayer.GetComponent<Image>().sprite = pictureCharacterCard[3];
            }
            imageActivePlayer.GetComponent<Transform>().position
                = new Vector3(0.6375f, -0.525f, 0);
            overDriveGauge.GetComponent<Transform>().position
                    = new Vector3(0.6375f, -2.375f, 0);
            barOverDrive.GetComponent<Transform>().position
                    = new Vector3(0.6575f, -2.375f, 0);

            // Resets the slide so Update moves the card, gauge and bar from 0.6375 out to 3.575.
            activeCardPosX = 0.6375f;
            imageActivePlayer.SetActive(true);
            overDriveGauge.SetActive(true);
            barOverDrive.SetActive(true);
            // Fill is gauge over OVERDRIVE_MAX, so a gauge of 100 shows half full.
            barOverDrive.GetComponent<Image>().fillAmount
                = (float)GameData.characterParameter[activeCharacter, 9] / OVERDRIVE_MAX;
            Invoke("PlaySoundEffect2", 0.35f);
            if (GameData.characterCondition[activeCharacter, 13] == 1)
            {
                imageActiveText.GetComponent<Image>().sprite = pictureActiveText[1];
            }
            else
            {
                imageActiveText.GetComponent<Image>().sprite = pictureActiveText[0];
            }
            imageActiveText.SetActive(true);
            // Places the marker over the slot: slot 0 at -5.375, slot 1 at -1.25, slot 2 at 2.875.
            float posX = -5.375f + activeCharacter * 4.125f;
            imageActiveText.GetComponent<Transform>().position
                = new Vector3(posX, -3.75f, 0f);
            Invoke("DispButtonChangeFormation", 0.4f);
            // The overdrive button appears only when the gauge is exactly at OVERDRIVE_MAX, 0.4 s
            // after the commands.
            if (GameData.characterParameter[activeCharacter, 9] == OVERDRIVE_MAX)
            {
                buttonOverDriveOn.GetComponentInChildren<Text>().text = "オーバードライブ";
                Invoke("DispButtonOverDriveOn", 0.4f);
            }
            // A guard flag still set from this slot's last turn clears its overdrive flag before
            // the per-turn states are reset.
            if (GameData.characterCondition[activeCharacter, 10] == 1)
            {
                GameData.characterCondition[activeCharacter, 13] = 0;
            }
            //アクティブ時のみ有効の状態を０に戻します
            GameData.characterCondition[activeCharacter, 10] = 0;
            // Indexes 10 to 12 hold states that last only until the slot's next turn, so they are
            // cleared each time it becomes active.
            GameData.characterCondition[activeCharacter, 11] = 0;
            GameData.characterCondition[activeCharacter, 12] = 0;
        }
    }

    //オーバードライブボタンを表示させます
    private void DispButtonOverDriveOn()
    {
        // Called by Invoke so the button appears after the main commands have started sliding in.
        buttonOverDriveOn.SetActive(true);
    }

    //フォーメーション変更ボタンを表示させ、フォーメーションを有効化します
    private void DispButtonChangeFormation()
    {
        //序章中はフォーメーションを使用できない仕様にします
        if (GameData.chapterNum >= 11)
        {
            //全員が行動可能な時のみ表示します
            if (GameData.characterCondition[0, 2] == 1 && GameData.characterCondition[1, 2] == 1 && GameData.characterCondition[2, 2] == 1)
            {
                // Shown only from chapter 11 on and only when all three slots can act.
                buttonChangeFormation.SetActive(true);
            }
        }
        else
        {
            // Before chapter 11 the button is always hidden.
            buttonChangeFormation.SetActive(false);
        }
    }

    //サブコマンドの表示を入切します
    public void DispSubCommand(bool isOn)
    {
        // All seven sub command buttons and their two text lines are switched together.
        for (int x = 0; x < 7; x++)
        {
            buttonSubCommand[x].SetActive(isOn);
            textSubCommand[x].SetActive(isOn);
            textSubCommandMini[x].SetActive(isOn);
        }
    }

    //プレイヤーターンゲージを使用して0にし、非アクティブ状態にするメソッドです
    public void UseTurnWait()
    {
        // Spends the active slot's turn but does not restart the loop; the caller must schedule
        // TurnWaitRestart, or the battle stops.
        tw_Player[activeCharacter] = 0;
        tw_comp = false;
        imageActiveText.SetActive(false);
        DispTWBar();
    }

    //プレイヤーターンゲージの再起動
    public IEnumerator TurnWaitRestart(float waitTime)
    {
        // Starts a new GainTurnWait after the delay, which is how the loop resumes after a player
        // action.
        yield return new WaitForSeconds(waitTime);
        StartCoroutine("GainTurnWait");
    }

    //敵ターンゲージを使用して0にし、非アクティブ状態にするメソッドです
    public void UseTurnWaitEnemy()
    {
        // Enemy counterpart of UseTurnWait; it also leaves restarting the loop to the caller.
        tw_Enemy[activeEnemy] = 0;
        tw_comp_enemy = false;
    }

    //再戦・リトライ時にデータを初期化する処理です
    private void InitializeBattleData()
    {
        // Puts every shared static field back to its start value, since static fields outlive this
        // scene.
        battleEndFlag = false;
        activeCharacter = 0;
        activeEnemy = 0;
        currentFormationNum = 0;
        damageToEnemy = 0;
        critical = false;
        targetEnemy = 0;
        battleCommandActNum = 0;
        battleSubCommandActNum = 0;
        enemyActionNum = 0;
        dragonActionNum = 0;
        tw_comp = false;
        tw_comp_enemy = false;
        tw_Player[0] = 0;
        tw_Player[1] = 0;
        tw_Player[2] = 0;
        tw_Enemy[0] = 0;
        tw_Enemy[1] = 0;
        tw_Enemy[2] = 0;
        tw_Enemy[3] = 0;
        tw_Enemy[4] = 0;

        for (int x = 0; x < 3; x++)
        {
            // Clears condition columns 0 to 13 for all three slots, including the overdrive flag
            // at 13.
            for (int y = 0; y < 14; y++)
            {
                GameData.characterCondition[x, y] = 0;
            }
        }

        for (int x = 0; x < 5; x++)
        {
            // Clears enemy columns 0 to 14 for all five slots, including the value at index 14
            // read when the next battle starts.
            for (int y = 0; y < 15; y++)
            {
                GameData.enemyParameter[x, y] = 0;
            }
        }

    }

    //buttonToStory
    public void PushButtonToStory()
    {
        // Hidden first so it cannot be pressed twice during the 2 s wait before the scene change.
        buttonToStory.SetActive(false);
        InitializeBattleData();
        //効果音を止めます
        SoundManager.Instance.StopSE();
        SoundManager.Instance.PlaySE(16);
        // The 2 s delay lets the sound effect play before the scene is replaced.
        Invoke("ToStoryScene", 2f);
    }

    private void ToStoryScene()
    {
        // Loads the story scene by name; the name must match a scene in the build.
        SceneManager.LoadScene("StoryScene");
    }

    //プレイヤーステータスを表示します
    public void DispPlayerStatus()
    {
        // Later checks overwrite earlier ones, so sleep beats slow and slow beats bleeding, and
        // index 1 at 0 beats all; bleeding with slow shows label 2 in cyan.
        int conditionNum = 0;
        for (int x = 0; x < 3; x++)
        {
            //キャラクターの状態異常を計算し、テキストカラーを設定します
            if (GameData.characterCondition[x, 6] > 0)
            {
                conditionNum = 1;
                textPlayerConditions[x].GetComponent<Text>().color = new Color(1f, 0.4f, 0f, 1f);
            }

            if (GameData.characterCondition[x, 7] > 0)
            {
                conditionNum = 2;
                textPlayerConditions[x].GetComponent<Text>().color = new Color(0f, 1f, 1f, 1f);
            }

            if (GameData.characterCondition[x, 8] > 0)
            {
                conditionNum = 3;
                textPlayerConditions[x].GetComponent<Text>().color = new Color(0.6f, 0.6f, 1f, 1f);
            }

            if (GameData.characterCondition[x, 6] == 0 && GameData.characterCondition[x, 7] == 0
                && GameData.characterCondition[x, 8] == 0)
            {
                conditionNum = 0;
                textPlayerConditions[x].GetComponent<Text>().color = new Color(1f, 1f, 1f, 1f);
            }

            if (GameData.characterCondition[x, 1] == 0)
            {
                conditionNum = 4;
                textPlayerConditions[x].GetComponent<Text>().color = new Color(1f, 0f, 0f, 1f);
            }

            // Builds a three-line block: name, then current and maximum HP, then current and
            // maximum MP.
            textPlayerStatus[x].GetComponent<Text>().text = GameData.characterName[x] + System.Environment.NewLine
                + "HP:" + GameData.characterParameter[x, 0] + "/" + GameData.characterParameter[x, 1]
                + System.Environment.NewLine + "MP:" + GameData.characterParameter[x, 2] + "/" + GameData.characterParameter[x, 3];
            // The label comes from GameData.CONDITION_NAME by slot and condition number 0 to 4.
            textPlayerConditions[x].GetComponent<Text>().text
                = "[" + GameData.CONDITION_NAME[x, conditionNum] + "]";

            // Bar fills are current over maximum, so 30 of 120 HP shows a quarter full.
            imagePlayerHPbar[x].GetComponent<Image>().fillAmount
                = (float)GameData.characterParameter[x, 0] / GameData.characterParameter[x, 1];
            imagePlayerMPbar[x].GetComponent<Image>().fillAmount
                = (float)GameData.characterParameter[x, 2] / GameData.characterParameter[x, 3];
        }

        for (int x = 0; x < 3; x++)
        {
            if (GameData.characterCondition[x, 1] == 1)
            {
                // Picks face entry x + 3 while index 1 is 1, otherwise entry x.
                imagePlayerFace[x].GetComponent<Image>().sprite = pictureCharacterFace[x + 3];
            }
            else
            {
                imagePlayerFace[x].GetComponent<Image>().sprite = pictureCharacterFace[x];
            }
        }

        // In chapter 1 only the leader's face is shown; the other slots' bars and texts are left
        // as they are.
        if (GameData.chapterNum == 1)
        {
            imagePlayerFace[0].SetActive(true);
            imagePlayerFace[1].SetActive(false);
            imagePlayerFace[2].SetActive(false);
        }
        else
        {
            for (int x = 0; x < 3; x++)
            {
                imagePlayerFace[x].SetActive(true);
                textPlayerStatus[x].SetActive(true);
                textPlayerConditions[x].SetActive(true);
                imagePlayerHPbar[x].SetActive(true);
                imagePlayerHPBack[x].SetActive(true);
                imagePlayerMPbar[x].SetActive(true);
                imageTWbar[x].SetActive(true);
            }
        }

        DispPlayerStatusIcon();
        // Item counts are laid out two per line: items 0 and 2 on the first line, 1 and 3 on the
        // second, spaced with full-width blanks.
        textItemStock.GetComponent<Text>().text = GameData.itemList[0] + "　　　　　　　"
            + GameData.itemList[2] + "\n" + GameData.itemList[1] + "　　　　　　　"
            + GameData.itemList[3];
    }

    //プレイヤーのターンゲージを表示します
    public void DispTWBar()
    {
        for (int x = 0; x < 3; x++)
        {
            // Fill is gauge over TURNWAIT_MAX, for example 250 shows a quarter full.
            imageTWbar[x].GetComponent<Image>().fillAmount = (float)tw_Player[x] / TURNWAIT_MAX;
        }

        if (GameData.debugModeFlag)
        {
            DispDebugData();
        }
    }

    //勝利時の処理です
    private void VictoryStep1()
    {
        // Victory music plays at once; with more than one enemy a general message is shown,
        // otherwise the single enemy is named.
        SoundManager.Instance.PlayBGM(16);

        if (GameData.enemyCount > 1)
        {
            textMessage.GetComponent<Text>().text = "戦闘に勝利した。";
        }
        else
        {
            textMessage.GetComponent<Text>().text = GameData.enemyNames[0] + "との戦いに勝利した。";
        }

        Invoke("VictoryStep2", 1.5f);
    }

    //終章以外戦闘勝利時にスキルポイントを獲得する処理です
    private void VictoryStep2()
    {
        // Every slot gains one skill point unless slot 0's value at index 14 is 999.
        if (GameData.enemyParameter[0, 14] != 999)
        {
            for (int x = 0; x < 3; x++)
            {
                GameData.skillPoint[x]++;
            }
            textMessage.GetComponent<Text>().text = "スキルポイント1を獲得。";
            StartCoroutine("ClearTextMessage", 1.5f);
        }

        // Fades the top layer in over the field before the button to the story scene appears 1.8 s
        // later.
        imageTopLayer.SetActive(true);
        imageTopLayer.GetComponent<Animator>().SetTrigger("isFadeIn");
        //トップメニューへのボタンを表示させます
        Invoke("VictoryStep3", 1.8f);
    }

    private void VictoryStep3()
    {
        // Adds this battle's pass count to the running total, then counts the win in the row for
        // the difficulty: -1 to row 0, 0 to row 1, 1 to row 2.
        GameData.battleTurnCountAll += battleTurnCount;
        switch (GameData.gameDifficulty)
        {
            case -1:
                GameData.batteResult[0, 0]++;
                GameData.batteResult[0, 1]++;
                //全回復までの戦闘数を減らします
                GameData.battleCountRest--;
                break;
            case 0:
                GameData.batteResult[1, 0]++;
                GameData.batteResult[1, 1]++;
                break;
            case 1:
                GameData.batteResult[2, 0]++;
                GameData.batteResult[2, 1]++;
                break;
            default:
                break;
        }

        //キャラクターのHPが０になっている場合は、１に増やします
        for (int x = 0; x < 3; x++)
        {
            // Slots left at 0 HP are raised to 1 after a win.
            if (GameData.characterParameter[x, 0] == 0)
            {
                GameData.characterParameter[x, 0] = 1;
            }
        }
        DispReturnToStoryButton();
        battleTopLayerSub.SetActive(true);
    }

    //章を進め、次章に進む段取りをつけます
    private void DispReturnToStoryButton()
    {
        // The chapter number goes up before the button appears, so the story scene opens on the
        // next chapter.
        chapterManager.GetComponent<ChapterManager>().PlusChapterNum(GameData.chapterNum);
        buttonToStory.SetActive(true);
    }

    //各陣営のテーマ曲を分ける番号を設定します
    private void SetBattleBGMnumber()
    {
        //74章は現在のBGM番号をそのまま利用します
        if (GameData.chapterNum == 74)
        {
        }
        else
        {
            //表世界のBGMまたは真魔王勢の曲設定です
            if (GameData.chapterNum >= 69)
            {
                // From chapter 69 the base is 1, below it 0; a value of 100 or more at index 14
                // gives 2, and exactly 700, 850 or 999 gives 3, 4 or 5.
                GameData.battleBgmNumber = 1;
            }
            else
            {
                GameData.battleBgmNumber = 0;
            }

            //強敵のBGM設定です
            if (GameData.enemyParameter[0, 14] >= 100)
            {
                GameData.battleBgmNumber = 2;
            }

            switch (GameData.enemyParameter[0, 14])
            {
                case 700:
                    GameData.battleBgmNumber = 3;
                    break;
                case 850:
                    GameData.battleBgmNumber = 4;
                    break;
                case 999:
                    GameData.battleBgmNumber = 5;
                    break;
                default:
                    break;
            }
        }
    }

    //戦闘開始時の表示を消します
    public void HiddenObjectOfBattleStart()
    {
        // The top layer starts visible so BattleStartStep2 can fade it out over the field.
        imageTopLayer.SetActive(true);
        battleTopLayerSub.SetActive(false);
        ImageBattleFieldLayer.SetActive(false);
        ImageBattleFieldLayerSub.SetActive(false);
        thunderLayer.SetActive(false);
        // Debug button and text follow GameData.debugModeFlag.
        buttonDebug.SetActive(GameData.debugModeFlag);
        textDebug.SetActive(GameData.debugModeFlag);
        textMessage.GetComponent<Text>().text = string.Empty;
        DispMainCommand(false);
        buttonCancel.SetActive(false);
        buttonOverDriveOn.SetActive(false);
        buttonOverDriveAttack.SetActive(false);
        buttonChangeFormation.SetActive(false);
        textPlayerDamageDigit.SetActive(false);

        for (int x = 0; x < 7; x++)
        {
            buttonSubCommand[x].SetActive(false);
            textSubCommandMini[x].SetActive(false);
            textSubCommand[x].SetActive(false);
        }

        textEnemyDamageDigit.SetActive(false);
        statusIconEnemy[0].SetActive(false);
        statusIconEnemy[1].SetActive(false);
        statusIconEnemy[2].SetActive(false);
        imageEnemyTWBar.SetActive(false);
    }

    //戦闘開始時の表示アニメを切り替えた後の処理です
    private void BattleStartStep1()
    {
        // Start timeline: BattleStartStep2 at 1.2 s fades the cover out, and BattleStartStep3 at
        // 2.2 s starts the turn loop.
        Invoke("BattleStartStep2", 1.2f);
    }

    //戦闘開始時の表示アニメを切り替えた後の処理です
    private void BattleStartStep2()
    {
        //初回戦闘のみ2人目と3人目を戦闘に参加させない設定です
        if (GameData.chapterNum == 1)
        {
            // Applies the chapter 1 exclusion again, so slots 1 and 2 stay out even if their flags
            // changed in the first 1.2 s.
            GameData.characterCondition[1, 1] = 0;
            GameData.characterCondition[1, 2] = 0;
            GameData.characterCondition[2, 1] = 0;
            GameData.characterCondition[2, 2] = 0;
        }

        imageTopLayer.GetComponent<Animator>().SetTrigger("isFadeOut");
        Invoke("BattleStartStep3", 1f);
    }

    //戦闘開始時の表示アニメを切り替えた後の処理です
    private void BattleStartStep3()
    {
        imageTopLayer.SetActive(false);

        //2人目のキャラのパッシブスキルを適用します、最初のターンのみです
        if (GameData.playerSkillList[1, 16] >= 1)
        {
            // A skill level L adds (15L + 5) percent of a full gauge to slot 1 once at the start:
            // L = 1 adds 200, L = 3 adds 500.
            float playerBonus = (15 * GameData.playerSkillList[1, 16] + 5) / 100f;
            tw_Player[1] += (int)(TURNWAIT_MAX * playerBonus);
        }

        //戦闘開始メッセージを表示させます
        battleStartMessage();
        // The start message clears after 1 s while the gauges begin to fill.
        StartCoroutine("ClearTextMessage", 1f);
        //ターン経過の処理を開始します
        StartCoroutine("GainTurnWait");
    }

    //キャラクターステータスアイコンを表示させます
    public void DispPlayerStatusIcon()
    {
        for (int x = 0; x < 3; x++)
        {
            // Each buff icon is shown while its timer at index 3, 4 or 5 is above zero and hidden
            // once it reaches zero.
            if (GameData.characterCondition[x, 3] > 0)
            {
                statusIconInspi[x].SetActive(true);
            }
            else
            {
                statusIconInspi[x].SetActive(false);
            }

            if (GameData.characterCondition[x, 4] > 0)
            {
                statusIconDef[x].SetActive(true);
            }
            else
            {
                statusIconDef[x].SetActive(false);
            }

            if (GameData.characterCondition[x, 5] > 0)
            {
                statusIconMdef[x].SetActive(true);
            }
            else
            {
                statusIconMdef[x].SetActive(false);
            }
        }
    }

    //戦闘開始時のメッセージを表示させます
    private void battleStartMessage()
    {
        // The start message is chosen by chapter number, with a general message for chapters not
        // listed.
        switch (GameData.chapterNum)
        {
            case 1:
                textMessage.GetComponent<Text>().text = "ゴブリンとの戦闘！";
                break;
            case 2:
                textMessage.GetComponent<Text>().text = "肉食ウサギが現れた！";
                break;
            case 3:
                textMessage.GetComponent<Text>().text = "ホーネットの群れが現れた！";
                break;
            case 4:
                textMessage.GetComponent<Text>().text = "ゴブリンの群れが現れた！";
                break;
            case 5:
                textMessage.GetComponent<Text>().text = "オーガが現れた！";
                break;
            case 10:
                textMessage.GetComponent<Text>().text = "肉食ウサギの群れが現れた！";
                break;
            case 11:
                textMessage.GetComponent<Text>().text = "催眠キノコが現れた！";
                break;
            case 12:
                textMessage.GetComponent<Text>().text = "魔物の群れが現れた！";
                break;
            case 13:
                textMessage.GetComponent<Text>().text = "巨大キノコとの戦闘！";
                break;
            case 14:
                textMessage.GetComponent<Text>().text = "ゴロツキが現れた！";
                break;
            case 21:
                textMessage.GetComponent<Text>().text = "鉄カブトの群れが現れた！";
                break;
            case 22:
                textMessage.GetComponent<Text>().text = "盗賊達との戦闘！";
                break;
            case 23:
                textMessage.GetComponent<Text>().text = "盗賊ラヴィス=Kとの戦闘！";
                break;
            case 41:
                textMessage.GetComponent<Text>().text = "氷結コウモリの群れが現れた！";
                break;
            case 42:
                textMessage.GetComponent<Text>().text = "氷結コウモリの群れが現れた！";
                break;
            case 43:
                textMessage.GetComponent<Text>().text = "オークが現れた！";
                break;
            case 44:
                textMessage.GetComponent<Text>().text = "アサシンとの戦闘！";
                break;
            case 52:
                textMessage.GetComponent<Text>().text = "蠢く者達が現れた！";
                break;
            case 53:
                textMessage.GetComponent<Text>().text = "蠢く者達が現れた！";
                break;
            case 54:
                textMessage.GetComponent<Text>().text = "T-2ウルフが現れた！";
                break;
            case 55:
                textMessage.GetComponent<Text>().text = "ワーウルフとの戦闘！";
                break;
            case 56:
                textMessage.GetComponent<Text>().text = "蠢く者が現れた！";
                break;
            case 57:
                textMessage.GetComponent<Text>().text = "T-2ウルフが現れた！";
                break;
            case 70:
                textMessage.GetComponent<Text>().text = "レイスが現れた！";
                break;
            case 71:
                textMessage.GetComponent<Text>().text = "レイスが現れた！";
                break;
            case 72:
                textMessage.GetComponent<Text>().text = "ガルーダが現れた！";
                break;
            case 73:
                textMessage.GetComponent<Text>().text = "聖剣の守護者との戦闘！";
                break;
            case 74:
                textMessage.GetComponent<Text>().text = "聖剣の守護者との戦闘！";
                break;
            case 80:
                textMessage.GetComponent<Text>().text = "兵士達との戦闘！";
                break;
            case 81:
                textMessage.GetComponent<Text>().text = "兵士長達との戦闘！";
                break;
            case 91:
                textMessage.GetComponent<Text>().text = "魔導師タリウスとの戦闘！";
                break;
            case 92:
                textMessage.GetComponent<Text>().text = "タリウスとの決戦！";
                break;
            case 93:
                textMessage.GetComponent<Text>().text = "マークドラゴンとの決戦！";
                break;
            default:
                textMessage.GetComponent<Text>().text = "魔物との戦闘！";
                break;
        }
    }

    //通常攻撃ぼたんを押した時の処理です
    public void NormalAttackStep1()
    {
        //プレイヤーのターンを一度0にする
        UseTurnWait();
        //攻撃アニメーションを実行します
        SoundManager.Instance.PlaySE(28);
        // The slash effect starts 0.1 s after the sound, at the target card.
        Invoke("SlashAnimation", 0.1f);

        //ダメージ計算は攻撃演出の直後に行う
        damageManager.GetComponent<DamageManagerScript>().GetDamageNormalAttack();
        // Damage is calculated now, at 0 s. The hit effect comes at 0.4 s, the number at 0.7 s and
        // the message at 1.0 s; the number and the message read damageToEnemy.
        Invoke("NormalAttackStep2", 0.4f);
        // The name comes from activeCharacter, which UseTurnWait above leaves unchanged.
        textMessage.GetComponent<Text>().text = GameData.characterName[activeCharacter] + "の攻撃！";
        StartCoroutine("ClearTextMessage", 0.7f);
    }

    //斬撃エフェクトを表示させます
    public void SlashAnimation()
    {
        // The effect layer is moved onto the target card first so the animation plays over it.
        Vector3 slashPos = imageEnemyCard[targetEnemy].GetComponent<Transform>().position;
        animationCardLayer.GetComponent<Transform>().position = slashPos;

        AnimatorStateInfo currentState = animationCardLayer.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
        // If the slash state is already playing, it is restarted from time 0, since a trigger
        // would not replay it.
        if (currentState.fullPathHash == Animator.StringToHash("Base Layer.normalSlashAnime@AnimationCardLayer"))
        {
            animationCardLayer.GetComponent<Animator>().Play(currentState.fullPathHash, 0, 0f);
        }
        else
        {
            animationCardLayer.GetComponent<Animator>().SetTrigger("isNormalSlashAnime");
        }
    }

    //敵カードのアニメーションを実行させます
    public void DispHitEffectToEnemy()
    {
        // The flash layer is moved onto the target, and slot 0's value at index 14 picks the
        // flash: 999 uses the dragon flash, 100 or more the large flash, else the normal one.
        SoundManager.Instance.PlaySE(3);
        Vector3 redFlashCardPos = imageEnemyCard[targetEnemy].GetComponent<Transform>().position;
        enemyCardLayer.GetComponent<Transform>().position = redFlashCardPos;

        if (GameData.enemyParameter[0, 14] == 999)
        {
            enemyCardLayer.GetComponent<Animator>().SetTrigger("isDragonRedFlashOn");
        }
        else if (GameData.enemyParameter[0, 14] >= 100)
        {
            enemyCardLayer.GetComponent<Animator>().SetTrigger("isLargeRedFlashOn");
        }
        else
        {
            enemyCardLayer.GetComponent<Animator>().SetTrigger("isRedFlashOn");
        }

        if (critical)
        {
            critical = false;
            imageCriticalText.SetActive(true);
            imageCriticalText.GetComponent<Transform>().position = redFlashCardPos;
        }

        // The card shake starts 0.1 s after the flash.
        Invoke("DispHitEffectToEnemy2", 0.1f);
    }

    //敵カードのアニメーションを実行させるpart2です
    private void DispHitEffectToEnemy2()
    {
        // The card jumps 0.125 down and left, and Update eases it back over about 16 frames.
        damageEnemyCardPos = imageEnemyCard[targetEnemy].GetComponent<Transform>().position;
        damageEnemyPosXPlus = 0.125f;
        damageEnemyPosYPlus = 0.125f;
        imageEnemyCard[targetEnemy].GetComponent<Transform>().position
                = new Vector3(damageEnemyCardPos.x - damageEnemyPosXPlus, damageEnemyCardPos.y - damageEnemyPosYPlus, 1f);
    }

    //通常攻撃の命令を二段階で行います
    public void NormalAttackStep2()
    {
        // From the hit at 0.4 s, the number appears 0.3 s later and the message with the HP change
        // 0.6 s later.
        DispHitEffectToEnemy();
        Invoke("DispEnemyDamageDigit", 0.3f);
        Invoke("DispDamageToEnemyMessage", 0.6f);
    }

    //敵へのダメージ数を表示します
    public void DispEnemyDamageDigit()
    {
        // The number is shown one unit below the target card and cleared after 0.7 s together with
        // the critical image.
        textEnemyDamageDigit.SetActive(true);
        float enemyPosX = imageEnemyCard[targetEnemy].GetComponent<Transform>().position.x;
        float enemyPosY = imageEnemyCard[targetEnemy].GetComponent<Transform>().position.y;
        textEnemyDamageDigit.GetComponent<Transform>().position =
            new Vector3(enemyPosX, enemyPosY - 1f, 1f);
        textEnemyDamageDigit.GetComponent<Text>().text = damageToEnemy.ToString();
        Invoke("ClearDamageDigit", 0.7f);
    }

    //表示をクリアします
    private void ClearDamageDigit()
    {
        textEnemyDamageDigit.SetActive(false);
        imageCriticalText.SetActive(false);
    }

    //敵へのHPバーを表示させます
    public void DispEnemyHPbar()
    {
        //状態異常アイコンの表示を更新します
        DispEnemyStatusIcon();

        // Damage is applied and then zeroed, so any code that reads damageToEnemy must run before
        // this.
        GameData.enemyParameter[targetEnemy, 0] -= damageToEnemy;
        damageToEnemy = 0;
        enemyStatus.GetComponent<EnemyStatusManager>().DispEnemyHPBar();

        // At 0 HP or less the target is marked dead at index 9 and its gauge zeroed at once, so
        // the turn loop skips it, while the effects follow by Invoke.
        if (GameData.enemyParameter[targetEnemy, 0] <= 0)
        {
            firstBadConditionFlagToEnemy = false;
            // A fade count of 30 and full alpha restart the death animation that EnemyDead sets
            // off 0.4 s later.
            deadEnemyFadeCount = 30f;
            deadEnemyAlpha = 1f;
            deadEnemyCardPos = imageEnemyCard[targetEnemy].GetComponent<Transform>().position;
            Invoke("DispEnemyDeadMessage", 0.7f);
            GameData.enemyParameter[targetEnemy, 9] = 0;
            tw_Enemy[targetEnemy] = 0;
            Invoke("EnemyDeadSound", 0.4f);
            Invoke("EnemyDead", 0.4f);

            // For a target with 100 or more at index 14, its status timers are cleared and the
            // icons updated.
            if (GameData.enemyParameter[targetEnemy, 14] >= 100)
            {
                GameData.enemyParameter[targetEnemy, 10] = 0;
                GameData.enemyParameter[targetEnemy, 11] = 0;
                GameData.enemyParameter[targetEnemy, 12] = 0;
                DispEnemyStatusIcon();
}
}
}

// プレイヤーの単体へのダメージコメントを表示させてます
private void DispDamageToEnemyMessage()
{
    // Victory is checked first because CheckBattleVictory compares HP with damageToEnemy, which
    // DispEnemyHPbar below sets to zero; the message is also built before that.
    battleEndFlag = CheckBattleVictory();
    textMessage.GetComponent<Text>().text = GameData.enemyNames[targetEnemy] + "に" + damageToEnemy + "のダメージ！";
    DispEnemyHPbar();
    StartCoroutine("ClearTextMessage", 0.6f);

    // Extra wait before the turn loop restarts, so a status message is not overlapped by the next
    // turn.
    float conditionMessageDelay = 0f;
    if (firstBadConditionFlagToEnemy == true)
    {
        // Only a target that is still alive gets the extra status message.
        if (GameData.enemyParameter[targetEnemy, 9] == 1)
        {
            conditionMessageDelay = 0.7f;
            //もし状態異常時をtrueとしていた場合はtrueのままだと、
            //効果時間中に再度諸状態異常攻撃を受けた場合の火傷、凍傷の付与効果が起きないため
            //ここでfalseに戻しておきます
            firstBadConditionFlagToEnemy = false;
            switch (battleSubCommandActNum)
            {
                case (int)battleSubCommand.Fire: //火傷
                    // Fire gives the burn message and IceBrust the frostbite message, each 0.9 s
                    // later; other sub commands add only the delay.
                    Invoke("DispDelayMessageOfBurn", 0.9f);
                    break;
                case (int)battleSubCommand.IceBrust: //凍傷
                    Invoke("DispDelayMessageOfFrostbite", 0.9f);
                    break;
                default:
                    break;
            }
        }
    }

    // After a win the loop is not restarted, and EnemyDead runs the victory chain; otherwise it
    // resumes 1.4 s later, or 2.1 s with a status message.
    if (battleEndFlag == false)
    {
        //戦闘勝利でない場合は再びターンゲージを動かす処理を手動で開始します
        StartCoroutine("TurnWaitRestart", 1.4f + conditionMessageDelay);
    }
}

// 状態異常アイコンを表示させます
public void DispEnemyStatusIcon()
{
    //強敵のみ表示対象です
    if (GameData.enemyParameter[0, 14] >= 100)
    {
        // Icons follow only enemy slot 0 and only when its value at index 14 is 100 or more: burn,
        // cold and index 12 in that order.
        if (GameData.enemyParameter[0, 10] > 0)
        {
            statusIconEnemy[0].SetActive(true);
        }
        else
        {
            statusIconEnemy[0].SetActive(false);
        }

        if (GameData.enemyParameter[0, 11] > 0)
        {
            statusIconEnemy[1].SetActive(true);
        }
        else
        {
            statusIconEnemy[1].SetActive(false);
        }

        if (GameData.enemyParameter[0, 12] > 0)
        {
            statusIconEnemy[2].SetActive(true);
        }
        else
        {
            statusIconEnemy[2].SetActive(false);
        }
    }
}

//火傷の付与メッセージを表示　遅延処理を行います
private void DispDelayMessageOfBurn()
{
    // Skips the message if the target died during the 0.9 s wait but still updates the icons.
    if (GameData.enemyParameter[targetEnemy, 9] == 1)
    {
        textMessage.GetComponent<Text>().text = GameData.enemyNames[targetEnemy] + "は火傷を負った！";
        StartCoroutine("ClearTextMessage", 0.7f);
    }

    DispEnemyStatusIcon();
}

//凍傷の付与メッセージを表示　遅延処理を行います
private void DispDelayMessageOfFrostbite()
{
    // Same rule as the burn message: no text for a dead target, icons always updated.
    if (GameData.enemyParameter[targetEnemy, 9] == 1)
    {
        textMessage.GetComponent<Text>().text = GameData.enemyNames[targetEnemy] + "は凍傷になった！";
        StartCoroutine("ClearTextMessage", 0.7f);
    }

    DispEnemyStatusIcon();
}

//敵死亡時のメッセージを表示します
private void DispEnemyDeadMessage()
{
    // Called 0.7 s after the killing hit, after the death sound and animation have begun.
    textMessage.GetComponent<Text>().text = GameData.enemyNames[targetEnemy] + "を倒した！";
    StartCoroutine("ClearTextMessage", 0.6f);
}

//敵死亡時の効果音を鳴らします
private void EnemyDeadSound()
{
    // Called by Invoke 0.4 s after the killing hit, together with EnemyDead.
    SoundManager.Instance.PlaySE(12);
}

//死亡時の処理
private void EnemyDead()
{
    // Setting this starts the slide and fade in Update; on a winning hit the victory chain follows
    // 1.3 s later.
    isEnemyDead = true;
    if (battleEndFlag == true)
    {
        Invoke("VictoryStep1", 1.3f);
    }

    // The dead enemy's HP bar and its red back bar are hidden at once.
    enemyStatus.GetComponent<EnemyStatusManager>().barEnemyHitPoint[targetEnemy].SetActive(false);
    enemyStatus.GetComponent<EnemyStatusManager>().barEnemyHPBackRed[targetEnemy].SetActive(false);
    deadEnemyNum = targetEnemy;
    Invoke("EnemyDead2", 1.25f);
}

//死亡時の処理part2
private void EnemyDead2()
{
    // Hides the card 1.25 s after EnemyDead, when the 20-frame fade has long finished.
    imageEnemyCard[deadEnemyNum].SetActive(false);
}

//戦闘に勝利したかの処理です
public bool CheckBattleVictory()
{
    // Counts enemies still marked alive at index 9; this runs before DispEnemyHPbar marks the
    // target dead.
    int enemyAliveNum = 0;

    for (int x = 0; x < 5; x++)
    {
        if (GameData.enemyParameter[x, 9] == 1)
        {
            enemyAliveNum++;
        }
    }

    // A win needs exactly one living enemy and damage at least the target's HP: one alive with 30
    // HP and 35 damage gives true.
    if (enemyAliveNum == 1 && GameData.enemyParameter[targetEnemy, 0] <= damageToEnemy)
    {
        battleEndFlag = true;
    }

    // This method only ever sets the flag to true, so an earlier true is returned unchanged.
    return battleEndFlag;
}

//1人目のキャラのスキル使用後の処理です
public void SkillActionCharacter0()
{
    // Sub commands 0 to 6 each start one skill in SkillCommandManager, which runs the rest of the
    // action.
    switch (battleSubCommandActNum)
    {
        case 0:
            skillCommandManager.GetComponent<SkillCommandManager>().SetJustGuard();
            break;
        case 1:
            skillCommandManager.GetComponent<SkillCommandManager>().DispHealingWindTarget();
            break;
        case 2:
            skillCommandManager.GetComponent<SkillCommandManager>().WindGuardStep1();
            break;
        case 3:
            skillCommandManager.GetComponent<SkillCommandManager>().EncourageStep1();
            break;
        case 4:
            skillCommandManager.GetComponent<SkillCommandManager>().SetGuardCancel();
            break;
        case 5:
            skillCommandManager.GetComponent<SkillCommandManager>().WindCrothStep1();
            break;
        case 6:
            skillCommandManager.GetComponent<SkillCommandManager>().TurnSlideSelect();
            break;
        default:
            break;
    }
}

//2人目のキャラのスキル使用後の処理です
public void SkillActionCharacter1()
{
    // Sub commands 0 and 4 first need an enemy target, while 1 and 2 start their skill at once.
    switch (battleSubCommandActNum)
    {
        case 0:
            targetButtons.GetComponent<TargetButtonManager>().DispTargetButtonEnemy(true);
            break;
        case 1:
            skillCommandManager.GetComponent<SkillCommandManager>().DoubleAttackStep1();
            break;
        case 2:
            skillCommandManager.GetComponent<SkillCommandManager>().SwordSkillMPRecoveryStep1();
            break;
        case 4:
            targetButtons.GetComponent<TargetButtonManager>().DispTargetButtonEnemy(true);
            break;
        default:
            break;
    }
}

//3人目のキャラのスキル使用後の処理です
public void SkillActionCharacter2()
{
    // Fire and IceBrust wait for an enemy target, while 2 and 6 wait for a party target.
    switch (battleSubCommandActNum)
    {
        case (int)battleSubCommand.Fire:
            targetButtons.GetComponent<TargetButtonManager>().DispTargetButtonEnemy(true);
            break;
        case (int)battleSubCommand.IceBrust:
            targetButtons.GetComponent<TargetButtonManager>().DispTargetButtonEnemy(true);
            break;
        case 2:
            targetButtons.GetComponent<TargetButtonManager>().DispUseSkillTarget();
            break;
        case 3:
            // With skill level 3 or more at index 13, sub command 3 acts on the whole party; below
            // that it needs a single target.
            if (GameData.playerSkillList[2, 13] >= 3)
            {
                skillCommandManager.GetComponent<SkillCommandManager>().RefreshAllStep1();
            }
            else
            {
                targetButtons.GetComponent<TargetButtonManager>().DispUseSkillTarget();
            }
            break;
        case (int)battleSubCommand.FrameBurst:
            skillCommandManager.GetComponent<SkillCommandManager>().FlameBurstStep1();
            break;
        case 5:
            skillCommandManager.GetComponent<SkillCommandManager>().PartyHealStep1();
            break;
        case 6:
            targetButtons.GetComponent<TargetButtonManager>().DispUseSkillTarget();
            break;
        default:
            break;
    }
}

//プレイヤーの時間ごと出血ダメージ処理です
private void BleedingDamage()
{
    // Runs every 9th pass: each bleeding slot loses 3 HP only while above 3 HP, so bleeding alone
    // cannot take a slot below 1; 5 HP becomes 2 and then stops.
    for (int x = 0; x < 3; x++)
    {
        if (GameData.characterCondition[x, 6] > 0 && GameData.characterParameter[x, 0] > 3)
        {
            GameData.characterParameter[x, 0] -= 3;
            DispPlayerStatus();
        }
    }
}

//敵の時間ごと火傷ダメージ処理です
private void BurnDamage()
{
    // Same rule for burning enemies: 3 HP every 9th pass, never below 1 from burn alone.
    for (int x = 0; x < 5; x++)
    {
        if (GameData.enemyParameter[x, 10] > 0 && GameData.enemyParameter[x, 0] > 3)
        {
            GameData.enemyParameter[x, 0] -= 3;
            enemyStatus.GetComponent<EnemyStatusManager>().DispEnemyHPBar();
        }
    }
}

//敵の自然回復処理です
private void EnemyHPAutoRecovery()
{
    // Only the first enemyCount slots heal.
    for (int x = 0; x < GameData.enemyCount; x++)
    {
        // Heal per 9th pass is the pool at index 13 divided by 200, rounded down; a pool of 1000
        // heals 5 HP and stops once the pool falls under 200.
        int enemyHealNum = GameData.enemyParameter[x, 13] / 200;
        if (enemyHealNum > 0 && GameData.enemyParameter[x, 9] == 1 && GameData.enemyParameter[x, 0] < GameData.enemyParameter[x, 1])
        {
            GameData.enemyParameter[x, 0] += enemyHealNum;
            // Healing is capped at maximum HP.
            if (GameData.enemyParameter[x, 0] > GameData.enemyParameter[x, 1])
            {
                GameData.enemyParameter[x, 0] = GameData.enemyParameter[x, 1];
            }
            enemyStatus.GetComponent<EnemyStatusManager>().DispEnemyHPBar();
        }
    }
}
}
