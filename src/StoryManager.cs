/*
 * Runs the story scene. Start fills the static storyMessageArray through StoryTextScript. Update
 * types the current line out one character at a time, and each tap calls SetNextLine. Once the
 * last line is reached, messageDidRead is set and DispMainCommand slides the command buttons in
 * from the right. The static fields (line pointer, read flag, command choice, area, background
 * number) live as long as the program runs, so they survive scene loads. That is how the scene
 * resumes at command selection after returning from another scene. The class also saves progress
 * to PlayerPrefs, applies per-chapter effects when an event is skipped, and has debug buttons that
 * change GameData.chapterNum.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StoryManager : MonoBehaviour
{
    public GameObject buttonToBattle;    //戦闘画面遷移ボタンの取得
    public GameObject buttonToCustomize;    //カスタマイズ画面遷移ボタンの取得
    public GameObject buttonToOption;    //オプション画面遷移ボタン
    public GameObject buttonDebug;    //デバッグモード用のボタンの取得
    public GameObject buttonDebugSub;
    public GameObject buttonSkip;
    public GameObject buttonSave;
    public GameObject buttonCancel;     //キャンセルボタンの取得
    public GameObject textDebug;        //デバッグモード用のオブジェクトの取得
    public GameObject messageTapArea;   //メッセージタップエリアの取得
    public GameObject imageNextIcon;    //次のメッセージアイコンの取得
    public GameObject imageBack;        //背景画像の取得
    public GameObject imageTopLayer;    //トップレイヤー用のオブジェクトの取得
    public GameObject imageTopLayerSub;    //トップレイヤー用のオブジェクトの取得
    public GameObject buttonToTitle;    //最初に戻るボタンの取得

    public GameObject imageLoadStar;    //ローディング中のアニメーション

    public Text textMessage;            //メッセージテキストを表示
    /// <summary>
    /// The code indexes these arrays 0 to 2 (one slot per party member), so each array needs at
    /// least three entries wherever it is assigned.
    /// </summary>
    public GameObject[] textPlayerStatus = new GameObject[3];   //キャラクターステータスを表示
    public GameObject[] imagePlayerHPbar = new GameObject[3];       //ゲージ画像オブジェクトをそれぞれ取得
    public GameObject[] imagePlayerHPbarBack = new GameObject[3];    //ゲージ背景画像オブジェクトをそれぞれ取得
    public GameObject[] imagePlayerMPbar = new GameObject[3];
    /// <summary>
    /// Slots 0 to 2 are the left column and slots 3 and 4 the right column of the slide-in layout
    /// used by Update and DispMainCommand.
    /// </summary>
    public GameObject[] buttonMainCommand = new GameObject[5];      //メインコマンドボタンをそれぞれ取得
    public GameObject[] buttonSubCommand = new GameObject[2];       //サブコマンドボタンをそれぞれ取得
    public GameObject[] buttonTarget = new GameObject[3];   //使用対象ボタンをそれぞれ取得
    public GameObject[] imagePlayerFace = new GameObject[3];    //キャラクター顔画像オブジェクトをそれぞれ取得
    public GameObject characterLayer;
    public Sprite[] pictureCharacterFace = new Sprite[3];   //キャラクター顔グラフィックを取得
    public Sprite pictureToBattle;

    /// <summary>
    /// Holds a value for other code; nothing here reads or writes it.
    /// </summary>
    public int totalMessageLine;    //セリフが何行あるか

    /// <summary>
    /// The full text of the line being typed. Update shows a growing prefix of it in textMessage.
    /// </summary>
    private string currentText = string.Empty;  //実際に画面に表示される文字
    /// <summary>
    /// How long typing the whole line takes: its length times GameData.intervalForCharacterDisplay.
    /// Setting it to 0 makes the whole line show at once.
    /// </summary>
    private float timeUntilDisplay = 0;         //文字が表示完了するまでの時間
    private float timeElapsed = 1f;             //文字列の表示を開始した時間
    /// <summary>
    /// Starts at -1 so the first Update after SetNextLine always redraws, because the character
    /// count is never negative.
    /// </summary>
    private int lastUpdateCharacter = -1;       //表示中の文字数

    //ボタン移動用の定数
    private float[] commandPosX = new float[5] { 0, 0, 0, 0, 0 };        //初期値
    /// <summary>
    /// The Y values match the start positions set in DispMainCommand, so buttons move only along X.
    /// Slots 3 and 4 reuse the heights of slots 0 and 1.
    /// </summary>
    private float[] commandPosY = new float[5] { -2.15f, -3.125f, -4.125f, -2.15f, -3.125f };      //固定値
    /// <summary>
    /// X position of the loading star. Update moves it right every frame.
    /// </summary>
    private float starPosX = -8.0f; //ロードのアニメーション

    //ストーリーテキスト
    public static string[] storyMessageArray;

    //コマンド　行動
    public static int commandActionNum = 0;    //0:行動なし 1:アイテム 2:スキル
    /// <summary>
    /// An index into GameData.ITEM_NAME or GameData.MAP_SKILL_NAME, depending on commandActionNum.
    /// </summary>
    public static int subCommandNum = 0;    //アイテムの種類またはスキル番号

    //その他
    public static bool isMainCommandAnime = false;
    /// <summary>
    /// True once the final line has been reached or the event was skipped. Start then goes straight
    /// to command selection instead of the text.
    /// </summary>
    public static bool messageDidRead = false;   //メッセージを読み終えたかどうか
    /// <summary>
    /// Points at the next line to show, not the one on screen, because SetNextLine moves it forward
    /// after reading. A value of 0 means the opening line is shown whole and the typewriter in
    /// Update is idle.
    /// </summary>
    public static int currentMessageLine = 0;   //表示中のメッセージの行数を表示
    public static int backImageNumber;           //表示されている背景画像の番号
    /// <summary>
    /// Set by DispSmallMapWithChapterNum and kept across scene loads. Chapters outside its ranges
    /// leave the old value in place.
    /// </summary>
    public static int currentArea;               //マップ画像の位置
    public static bool jumpChapterFlag = false;

    //他のスクリプト
    GameObject storyText;       //StoryTextObjectの取得
    /// <summary>
    /// Filled by name lookups in Start. If an object with that exact name is missing, the field is
    /// null and the later GetComponent calls throw.
    /// </summary>
    GameObject itemManager;     //ItemManagerObjectの取得
    GameObject characterManager;
    GameObject backGroundManager;

    /// <summary>
    /// Also called directly by PushDebugButton to rebuild the scene after the chapter number
    /// changes.
    /// </summary>
    void Start()
    {
        Input.multiTouchEnabled = false;    //タッチ点数の制御

        //オブジェクトの取得
        storyText = GameObject.Find("StoryTextObject");
        itemManager = GameObject.Find("ItemManagerObject");
        characterManager = GameObject.Find("CharacterManager");
        backGroundManager = GameObject.Find("BackGroundManager");


        //表示を非表示に
        DispMainCommand(false);
        // Everything interactive starts hidden. The branches below then turn on either the text
        // flow or the command buttons.
        DispTargetButtons(false);
        buttonCancel.SetActive(false);
        buttonToTitle.SetActive(false);

        //ストーリーファイルを配列に格納
        storyText.GetComponent<StoryTextScript>().LoadStoryMessage();

        //キャラクター画面の初期化
        DispCharacterStatus();

        //サブ背景の非表示
        imageTopLayerSub.SetActive(false);


        //戦闘画面から戻ってきた時（メッセージ読み終わった後）
        if (messageDidRead == false)
        {
            //メッセージを進めない状態
            if (currentMessageLine == 0 && jumpChapterFlag == false)
            {
                textMessage.text = storyMessageArray[currentMessageLine];
            }
            else
            {
                // Resumes mid-story at the stored pointer, or performs the one advance a chapter
                // jump needs.
                SetNextLine();  //メッセージをすすめる
            }
        }
        else
        {
            //コマンド選択画面
            DispMainCommand(true);
            // The story has already been read, so the mini map is shown and the portraits and name
            // plate stay hidden behind the commands.
            characterManager.GetComponent<CharacterManagerScript>().DispSmallMap();
            characterManager.GetComponent<CharacterManagerScript>().imageCharacterRight.SetActive(false);
            characterManager.GetComponent<CharacterManagerScript>().imageCharacterLeft.SetActive(false);
            characterManager.GetComponent<CharacterManagerScript>().imageNamePlate.SetActive(false);
        }

        //デバッグモード用のオブジェクト初期化
        buttonDebug.SetActive(GameData.debugModeFlag);
        // All three debug objects follow the same GameData.debugModeFlag.
        buttonDebugSub.SetActive(GameData.debugModeFlag);
        textDebug.SetActive(GameData.debugModeFlag);

        //エフェクト表示をオフにする
        characterManager.GetComponent<CharacterManagerScript>().imageEventLayer.SetActive(false);

        //第95節のスキップボタンを消す
        if (GameData.chapterNum >= 94) { buttonSkip.SetActive(false); }

        // Runs last, so currentArea is updated for the current chapter before the mini map is
        // drawn.
        DispSmallMapWithChapterNum();   //章番号から小マップを表示

    }


    /// <summary>
    /// True once the typing time has passed. For example, if a line started at Time.time 10 with 20
    /// characters at an interval of 0.05, typing takes 1.0 s and this turns true after 11.0.
    /// </summary>
    public bool IsCompleteDisplayText
    {
        get { return Time.time > timeElapsed + timeUntilDisplay; }
    }

    /// <summary>
    /// Each frame this types the current line while a story line past 0 is active, slides the
    /// command buttons while their animation flag is set, and moves the loading star.
    /// </summary>
    void Update()
    {

        //テキストを画面に表示している時間
        if (messageDidRead == false && currentMessageLine != 0)
        {
            //文字の表示が完了しているなら クリック時に次の行を表示
            if (IsCompleteDisplayText)
            {
                if (currentMessageLine < storyMessageArray.Length)
                {
                    if (Input.GetMouseButtonDown(0))
                    {
                    }
                }
            }
            else if (Input.GetMouseButtonDown(0))
            {
                //文字の表示が完了していないならクリック時に全部の文字を表示
                timeUntilDisplay = 0;
            }



            // The fraction of the typing time that has passed, times the line length, gives the
            // prefix length. With 20 characters, 1.0 s and 0.5 s elapsed, 10 characters show.
            // After a tap sets the duration to 0, a positive elapsed time divided by 0 is
            // +Infinity, which clamps to 1, so the whole line shows.
            int displayCharacterCount = (int)(Mathf.Clamp01((Time.time - timeElapsed) / timeUntilDisplay) * currentText.Length);
            // Redraws only when the count changes, so the text is not rebuilt every frame.
            if (displayCharacterCount != lastUpdateCharacter)
            {
                textMessage.text = currentText.Substring(0, displayCharacterCount);
                lastUpdateCharacter = displayCharacterCount;
                // Hides the next-line icon while characters are still appearing.
                imageNextIcon.SetActive(false);
            }

            // Requiring a non-zero count keeps the icon hidden for an empty line, where 0 would
            // equal the length.
            if (displayCharacterCount != 0 && displayCharacterCount == currentText.Length)
            {
                imageNextIcon.SetActive(true);
            }

        }

        //コマンドを戦うメッセージの下に整列
        if (isMainCommandAnime == true)
        {
            //それぞれのボタンを移動
            for (int i = 0; i < 3; i++)
            {
                // Left-column buttons move 0.4 per frame until they reach 3.575. From a start of
                // 10, 16 steps give 3.6 and the 17th gives 3.2, which is clamped to 3.575.
                if (commandPosX[i] > 3.575f)
                {
                    commandPosX[i] -= 0.4f;
                    //変化後の位置がしきい値以下ならしきい値代入
                    if (commandPosX[i] <= 3.575f) { commandPosX[i] = 3.575f; }
                    //ボタンの新しい座標を設定
                    buttonMainCommand[i].GetComponent<Transform>().position = new Vector3(commandPosX[i], commandPosY[i], 0);
                }
            }
            // Right-column buttons stop at 6.375 instead. From 10 that takes 10 frames, and from
            // 11 it takes 12.
            for (int j = 3; j < 5; j++)
            {
                if (commandPosX[j] > 6.375f)
                {
                    commandPosX[j] -= 0.4f;
                    //変化後の位置がしきい値以下ならしきい値代入
                    if (commandPosX[j] <= 6.375f) { commandPosX[j] = 6.375f; }
                    //ボタンの新しい座標を設定
                    buttonMainCommand[j].GetComponent<Transform>().position = new Vector3(commandPosX[j], commandPosY[j], 0);
                }
            }
            
            // Exact float comparison works here because each coordinate is set to the same literal
            // when clamped.
            if (
                commandPosX[0] == 3.575f &&
                commandPosX[1] == 3.575f &&
                commandPosX[2] == 3.575f &&
                commandPosX[3] == 6.375f &&
                commandPosX[4] == 6.375f 
                )
            {
                // Ends the slide, so later frames stop rewriting button positions.
                isMainCommandAnime = false;
            }

        }

        //星の動き
        if (starPosX < 8.0f)
        {
            // Moves 0.25 per frame from -8 to 8, then wraps to -9. This runs every frame whether
            // or not the star is visible.
            starPosX += 0.25f;
            imageLoadStar.GetComponent<Transform>().position = new Vector3(starPosX, 0, 1);
        }
        else{ starPosX = -9.0f; }
    }


    //メッセージを次の行に進める
    void SetNextLine()
    {
        if (currentMessageLine == 0)
        {
            currentMessageLine = 1;
        }

        // Reads the line the pointer indicates. The pointer is moved forward below, so it always
        // leads the displayed line by one.
        currentText = storyMessageArray[currentMessageLine];

        // The typing time grows with line length. Setting timeElapsed to now restarts the
        // typewriter for this line.
        timeUntilDisplay = currentText.Length * GameData.intervalForCharacterDisplay;
        timeElapsed = Time.time;

        //キャラクター画像を削除して読み込む
        characterManager.GetComponent<CharacterManagerScript>().DispCharaImage();

        // On the last line the pointer stays put and messageDidRead is set. From then on Update no
        // longer types, and DispMainCommand replaces the message text with the command prompt.
        if (currentMessageLine < storyMessageArray.Length - 1)
        {
            currentMessageLine += 1;
        }
        else
        {
            messageDidRead = true;  //メッセージを最後まで読んだ
            // In chapter 99 the commands and the next icon are left unchanged after the last line.
            if (GameData.chapterNum != 99)
            {
                //コマンドを表示する
                DispMainCommand(true);

                //次のメッセージへのポインターをオフ
                imageNextIcon.SetActive(false);
            }
        }

        //ジャンプボタンから来た場合
        if (jumpChapterFlag == true)
        {   //最初にジャンプ
            currentMessageLine = 0;
            textMessage.text = storyMessageArray[0];
            jumpChapterFlag = false;
        }

        // Forces Update to redraw the new line from its first character.
        lastUpdateCharacter = -1;

    }

    //デバッグモードボタン(1節進める)
    public void PushDebugButton()
    {
        //SE再生
        SoundManager.Instance.PlaySE(13);

        //スキルポイント回復
        GameData.skillPoint[0] += 1;
        // Adds 1 SP to each of the three characters, then refreshes the status panel so the change
        // shows.
        GameData.skillPoint[1] += 1;
        GameData.skillPoint[2] += 1;
        DispCharacterStatus();

        // Moves forward one chapter. For example, 99 becomes 100, which wraps to 0 below.
        GameData.chapterNum += 1;
        characterManager.GetComponent<CharacterManagerScript>().DispSmallMap();

        //表示
        textMessage.text = "1節進めます。";

        // Wraps at 100 so the chapter number stays in 0 to 99.
        if (GameData.chapterNum >= 100)
        {
            GameData.chapterNum = 0;

            //表示
            textMessage.text = "最初に戻ります";
        }

        //章番号表示テキスト更新
        textDebug.GetComponent<Text>().text = "章番号" + GameData.chapterNum;

        //新しい章の準備
        currentMessageLine = 0;
        // Turns portraits and the tap area back on and resets the line pointer before Start runs
        // again for the new chapter.
        characterManager.GetComponent<CharacterManagerScript>().imageCharacterLeft.SetActive(true);
        characterManager.GetComponent<CharacterManagerScript>().imageCharacterRight.SetActive(true);
        characterManager.GetComponent<CharacterManagerScript>().imageNamePlate.SetActive(true);

        messageTapArea.SetActive(true);
        characterManager.GetComponent<CharacterManagerScript>().DispCharaImage();
        // Start reloads the story lines and redraws the scene. It reads messageDidRead before that
        // flag is cleared on the next lines, so a chapter whose story was already read takes
        // Start's command-selection branch.
        Start();
        // Turned on after Start, so the battle button stays visible even when Start has just
        // hidden the commands.
        buttonToBattle.SetActive(true);

        messageDidRead = false;
    }

    //デバッグモードボタン(10節進める)
    public void PushDebugButtonSub()
    {
        //SE再生
        SoundManager.Instance.PlaySE(13);

        //表示
        textMessage.text = "10節進めます。";

        // Only the chapter number and its label change here. For example, 95 + 10 = 105, which
        // wraps to 0 and not to 5.
        GameData.chapterNum += 10;

        if (GameData.chapterNum >= 100)
        {
            GameData.chapterNum = 0;

            //表示
            textMessage.text = "最初に戻ります";
        }

        //章番号表示テキスト更新
        textDebug.GetComponent<Text>().text = "章番号" + GameData.chapterNum;
    }

    //戦うボタン
    public void pushButtonToBattle()
    {
        // Hides the commands and stops the music before the fade, so no input is taken during the
        // transition.
        DispMainCommand(false);

        //BGMを停止
        SoundManager.Instance.StopBGM();

        //SE再生
        SoundManager.Instance.PlaySE(16);

        //ボタンを非表示に
        buttonToBattle.SetActive(false);

        messageDidRead = false;

        currentMessageLine = 0;

        //コマンド初期化
        commandActionNum = 0;
        subCommandNum = 0;
        isMainCommandAnime = false;

        //フェードアウトを再生
        imageTopLayer.SetActive(true);
        // The trigger name must match a parameter on imageTopLayer's Animator, or the fade does
        // not play.
        imageTopLayer.GetComponent<Animator>().SetTrigger("isBattleFadeOut");

        // Timeline: fade at 0 s, loading star and battle image at 0.5 s, scene load at 2.5 s.
        // Invoke finds methods by name string, so renaming StartLoadStar or GoToBattleScene
        // silently breaks this.
        Invoke("StartLoadStar", 0.5f);

        //2.5秒待機後バトルシーン
        Invoke("GoToBattleScene", 2.5f);



    }

    //フェードアウト後ローディング開始
    void StartLoadStar()
    {
        //ローディング開始
        imageLoadStar.SetActive(true);
        // Restarts the star from the left edge for each transition.
        starPosX = -8.0f;
        //サブ背景表示
        imageTopLayerSub.SetActive(true);
        imageTopLayerSub.GetComponent<Image>().sprite = pictureToBattle;

        // Set before SetBackImageFromBackNum is called, so the value is already in place when that
        // method runs.
        backImageNumber = 17;
        backGroundManager.GetComponent<BackGroundManager>().SetBackImageFromBackNum();

    }

    //シーン遷移
    void GoToBattleScene()
    {
        // The scene named here must be in the build's scene list for LoadScene to find it.
        SceneManager.LoadScene("BattleScene");
    }


    //カスタマイズ画面への遷移ボタン
    public void pushButtonToCustomize()
    {
        //SE再生
        SoundManager.Instance.PlaySE(13);

        //ボタンを非表示に
        buttonToBattle.SetActive(false);

        //コマンド操作画面を非表示
        DispMainCommand(false);

        //カスタマイズ画面へ遷移
        SceneManager.LoadScene("CustomizeScene");
    }

    //オプション画面への遷移ボタン
    public void pushButtonToOption()
    {
        //SE再生
        SoundManager.Instance.PlaySE(13);

        //ボタンを非表示に
        buttonToOption.SetActive(false);

        //コマンド操作画面を非表示
        DispMainCommand(false);

        //オプション画面へ遷移
        SceneManager.LoadScene("SceneOption");
    }


    //コマンドボタンの表示・非表示を切り替える
    public void DispMainCommand(bool isON)
    {
        // In chapter 1 after the story is read, the five commands stay hidden and only the battle
        // button and a prompt show. Forcing isON to false also skips the slide setup below.
        if (GameData.chapterNum == 1 && messageDidRead == true)
        {
            textMessage.text = "「戦闘開始」をタップしてください。";
            buttonToBattle.SetActive(true);
            isON = false;
        }

        //それぞれのボタンをtrue,falseにセット
        for (int i = 0; i < 5; i++)
        {
            // Sets all five buttons first. Chapter gating further down may hide some of them
            // again.
            buttonMainCommand[i].SetActive(isON);
        }

        if (isON == true)
        {
            textMessage.text = "  行動を選択";

            //メッセージタップエリア・次のメッセージ表示タップボタンを非表示に
            messageTapArea.SetActive(false);
            imageNextIcon.SetActive(false);
            // With commands on, the tap area, next icon and skip button go away, so the text
            // cannot be advanced under the menu.
            buttonSkip.SetActive(false);    //スキップボタンを非表示
        }

        if (isON == true)
        {
            // Starts the slide that Update runs. Each button starts off-screen to the right, one
            // unit further out per row.
            isMainCommandAnime = true;
            //ボタンを新たにセットしなおす
            buttonMainCommand[0].GetComponent<Transform>().position = new Vector3(10f, -2.15f, 0);
            buttonMainCommand[1].GetComponent<Transform>().position = new Vector3(11f, -3.125f, 0);
            buttonMainCommand[2].GetComponent<Transform>().position = new Vector3(12f, -4.125f, 0);
            buttonMainCommand[3].GetComponent<Transform>().position = new Vector3(10f, -2.15f, 0);
            buttonMainCommand[4].GetComponent<Transform>().position = new Vector3(11f, -3.125f, 0);

            //配列を初期化
            commandPosX[0] = 10f;
            commandPosX[1] = 11f;
            commandPosX[2] = 12f;
            commandPosX[3] = 10f;
            commandPosX[4] = 11f;

            // This must come after the loop above. Called before it, the loop would turn the
            // chapter-locked buttons back on.
            DispMainCommandFromChapterNum();
            // The battle button appears 0.3 s after the commands start sliding.
            Invoke("DispBattleButton", 0.3f);
        }

    }

    void DispBattleButton()
    {
        buttonToBattle.SetActive(true);
    }

    //使用キャラクター決定ボタン（行動選択ボタン・使用対象ボタン）
    public void DispTargetButtons(bool isON)
    {

        for (int i = 0; i < 3; i++)
        {
            // Toggles all three character target buttons together.
            buttonTarget[i].SetActive(isON);
        }

    }

    //メイン選択ボタンを遅延して表示
    public IEnumerator DispMainCommandWithDelay(bool isON, float delayTime)
    {
        // Must be started with StartCoroutine. Unlike DispMainCommand, it neither resets the
        // button positions nor starts the slide, and it shows the battle button at once.
        yield return new WaitForSeconds(delayTime);

        for (int i = 0; i < 5; i++)
        {
            buttonMainCommand[i].SetActive(isON);
        }

        if (isON == true)
        {
            textMessage.text = "行動を選択";

            //メッセージタップエリア・次のメッセージ表示タップボタンを非表示に
            messageTapArea.SetActive(false);
            imageNextIcon.SetActive(false);
            buttonToBattle.SetActive(true);

        }

        // Runs even when isON is false, so from chapter 3 the item buttons (slots 0 and 1), and
        // from chapter 4 the skill buttons (slots 3 and 4), are turned back on by this call.
        DispMainCommandFromChapterNum();
    }

    //章番号に応じてメインコマンドを表示
    void DispMainCommandFromChapterNum()
    {
        //スキルを5章から使用可能
        if (GameData.chapterNum >= 4)
        {
            // Slots 3 and 4 are on from chapter 4. For example, in chapter 3 slots 0 and 1 show
            // and slots 3 and 4 stay hidden. Slot 2 is never touched here and keeps whatever its
            // caller set.
            buttonMainCommand[3].SetActive(true);
            buttonMainCommand[4].SetActive(true);
        }
        else
        {
            buttonMainCommand[3].SetActive(false);
            buttonMainCommand[4].SetActive(false);
        }
        //アイテムを3章から使用可能
        if (GameData.chapterNum >= 3)
        {
            buttonMainCommand[0].SetActive(true);
            buttonMainCommand[1].SetActive(true);
        }
        else
        {
            buttonMainCommand[0].SetActive(false);
            buttonMainCommand[1].SetActive(false);
        }
    }

    //スキップボタンを押下した
    public void PushSkipButton()
    {
        //SE再生
        SoundManager.Instance.PlaySE(13);

        //メッセージ・コマンド表示
        messageDidRead = true;
        // messageDidRead is set first so Start and DispMainCommand treat the story as read. In
        // chapter 1 that makes DispMainCommand show the battle prompt.
        DispMainCommand(true);
        // Replaces whatever prompt DispMainCommand just wrote.
        textMessage.text = "イベントをスキップしました。";


        //UI操作
        messageTapArea.SetActive(false);
        buttonSkip.SetActive(false);
        imageNextIcon.SetActive(false);

        // Runs after the UI changes. It may raise GameData.chapterNum, which the UI code above has
        // already read.
        SkipButtonEvent();  //その章ごとの処理
    }

    //HP・MPを全回復（スキップ用）
    public void recoveryAll()
    {
        for (int i = 0; i < 3; i++)
        {
            // Column 0 is current HP and column 1 maximum HP, and columns 2 and 3 are MP, matching
            // how DispCharacterStatus formats them. Copying maximum into current fully restores
            // both.
            GameData.characterParameter[i, 0] = GameData.characterParameter[i, 1];
            GameData.characterParameter[i, 2] = GameData.characterParameter[i, 3];
        }
        //アイテムも回復
        GameData.itemList[0] = 9;       //ヒールミストｘ９
        // Counts are set outright, not added, so a stock above these values is lowered to them.
        GameData.itemList[1] = 9;       //マインドミストｘ９
        GameData.itemList[2] = 7;       //ヒールビーンズｘ７
        GameData.itemList[3] = 5;     //マインドビーンズｘ５

        // The panel refreshes after 1.2 s. SkipButtonEvent also schedules a refresh with the same
        // delay, so the panel is redrawn twice.
        Invoke("DispCharacterStatus", 1.2f);
    }

    public void pushMessageTapArea()
    {
        // Advances first and then plays the tap sound, which chapter 99 leaves out.
        SetNextLine();

        //99は例外
        if (GameData.chapterNum != 99)
        {
            //SE再生
            SoundManager.Instance.PlaySE(13);
        }


    }

    //次の行が存在している場合には次のメッセージアイコンを表示、それ以外は非表示にする
    void DispNextIcon(bool isOn)
    {
        imageNextIcon.SetActive(isOn);
    }

    //ゲージアニメーションのみを遅延表示
    public void DispCharacterStatusWithDelay(float delayTime)
    {
        // Delays the status panel refresh by delayTime seconds through a string-based Invoke.
        Invoke("DispCharacterStatus", delayTime);
    }

    //キャラクター画面の描画
    public void DispCharacterStatus()
    {
        //キャラクターステータスを表示
        for (int i = 0; i < 3; i++)
        {
            // Builds four lines per character (name, HP current/max, MP current/max, SP) from
            // GameData.
            textPlayerStatus[i].GetComponent<Text>().text =

            GameData.characterName[i] + System.Environment.NewLine +
            "HP:" + GameData.characterParameter[i, 0] + "/" + GameData.characterParameter[i, 1] + System.Environment.NewLine +
            "MP:" + GameData.characterParameter[i, 2] + "/" + GameData.characterParameter[i, 3] + System.Environment.NewLine +
            "SP: " + GameData.skillPoint[i];

        }

        //画像でゲージを表示
        for (int i = 0; i < 3; i++)
        {
            // The cast to float avoids integer division. For example, 30/60 fills half the bar
            // instead of 0.
            imagePlayerHPbar[i].GetComponent<Image>().fillAmount =
                (float)GameData.characterParameter[i, 0] / GameData.characterParameter[i, 1];

            imagePlayerMPbar[i].GetComponent<Image>().fillAmount =
                (float)GameData.characterParameter[i, 2] / GameData.characterParameter[i, 3];
        }


        //顔画像を表示
        for (int i = 0; i < 3; i++)
        {
            imagePlayerFace[i].GetComponent<Image>().sprite = pictureCharacterFace[i];
        }

        //オブジェクトを有効化
        for (int i = 0; i < 3; i++)
        {
            // Turns on every part of each character's panel, so the panel shows even if it started
            // hidden.
            textPlayerStatus[i].SetActive(true);
            imagePlayerFace[i].SetActive(true);
            imagePlayerHPbar[i].SetActive(true);
            imagePlayerMPbar[i].SetActive(true);
            imagePlayerHPbarBack[i].SetActive(true);
        }

    }

    //キャンセルボタン
    public void PushButtonCancel()
    {
        //SE再生
        SoundManager.Instance.PlaySE(13);

        //行動選択に戻る
        DispMainCommand(true);
        // Goes back to the main command menu (with the slide animation) and hides the sub-choices,
        // the targets and this button.
        DispSubCommandButton(false);
        DispTargetButtons(false);
        buttonCancel.SetActive(false);
    }




    //サブコマンドを表示
    public void DispSubCommandButton(bool isOn)
    {
        // Only two sub-command buttons exist, matching subCommandNum values 0 and 1.
        buttonSubCommand[0].SetActive(isOn);
        buttonSubCommand[1].SetActive(isOn);
    }

    //サブコマンド0番を押下
    public void PushSubCommandButton0()
    {
        // Stores the choice in a static before the shared handler reads it.
        subCommandNum = 0;
        SubCommandButtonEvent();
    }

    //サブコマンド1番を押下
    public void PushSubCommandButton1()
    {
        subCommandNum = 1;
        SubCommandButtonEvent();
    }

    //サブコマンドボタンイベント
    public void SubCommandButtonEvent()
    {
        //SE再生
        SoundManager.Instance.PlaySE(13);

        // commandActionNum is 1 after PushButtonItem and 2 after PushButtonSkill. Any other value
        // leaves the prompt text unchanged.
        if (commandActionNum == 1)
        {
            textMessage.text = GameData.ITEM_NAME[subCommandNum] + "を使うキャラクターを選択";
        }
        if (commandActionNum == 2)
        {
            textMessage.text = GameData.MAP_SKILL_NAME[subCommandNum] + "を使うキャラクターを選択";
        }

        //他ボタンの非表示
        DispSubCommandButton(false);
        // Swaps the sub-choices for the three character targets, which are the next step of the
        // command flow.
        DispTargetButtons(true);

        //キャンセルボタンを下に移動
        buttonCancel.GetComponent<Transform>().position = new Vector3(6.375f, -4.125f, 0);

    }






    //アイテムボタンを押下
    public void PushButtonItem()
    {
        //戦闘開始ボタン非表示
        buttonToBattle.SetActive(false);

        // Records the item path so SubCommandButtonEvent uses the item name table.
        commandActionNum = 1;

        //SE再生
        SoundManager.Instance.PlaySE(13);

        // ItemManagerScript builds the item sub-menu. The static commandActionNum set above
        // carries the choice into it.
        itemManager.GetComponent<ItemManagerScript>().DispItemCommandView();
    }

    //スキルボタンを押下
    public void PushButtonSkill()
    {
        //戦闘開始ボタン非表示
        buttonToBattle.SetActive(false);

        // Records the skill path so SubCommandButtonEvent uses the map skill name table.
        commandActionNum = 2;

        //SE再生
        SoundManager.Instance.PlaySE(13);

        itemManager.GetComponent<ItemManagerScript>().DispSkillCommandView();
    }

    /// <summary>
    /// Applies skip effects for the current chapter. The recovery checks read the chapter number
    /// before it is remapped. For example, skipping chapter 24 restores HP and MP and then moves to
    /// 41.
    /// </summary>
    void SkipButtonEvent()
    {
        //章番号に合わせてスキップイベント

        //第2章のみに実行
        if (GameData.chapterNum == 2)
        {
            // Chapter 2 only refills items; HP and MP are not restored.
            GameData.itemList[0] = 9;       //ヒールミストｘ９
            GameData.itemList[1] = 9;       //マインドミストｘ９
            GameData.itemList[2] = 7;       //ヒールビーンズｘ７
            GameData.itemList[3] = 5;     //マインドビーンズｘ５
            DispCharacterStatus();
        }
        //HP・MPを全回復する章
        if (GameData.chapterNum == 14
            || GameData.chapterNum == 24
            || GameData.chapterNum == 41
            || GameData.chapterNum == 52
            || GameData.chapterNum == 61
            || GameData.chapterNum == 62
            || GameData.chapterNum == 63
            || GameData.chapterNum == 75
            || GameData.chapterNum == 82
            || GameData.chapterNum == 93
            )
        {
            // Restores HP, MP and items, and schedules the panel refresh.
            recoveryAll();
            DispCharacterStatusWithDelay(1.2f);
        }


        //章番号の調整
        if (GameData.chapterNum == 24) { GameData.chapterNum = 41; }
        // This check and the next are sequential, so 60 becomes 61 and then 70.
        if (GameData.chapterNum == 60) { GameData.chapterNum = 61; }
        // Chapters 61 to 64 all jump to 70. Chapters 61, 62 and 63 also got full recovery above.
        if (GameData.chapterNum >= 61 && GameData.chapterNum <= 64) { GameData.chapterNum = 70; }
        if (GameData.chapterNum == 75) { GameData.chapterNum = 80; }
        if (GameData.chapterNum == 82) { GameData.chapterNum = 91; }


        //キャラクター表示をオフにする
        characterManager.GetComponent<CharacterManagerScript>().imageCharacterRight.SetActive(false);
        // Hides portraits and the name plate, because the skip leaves the scene on the command
        // menu.
        characterManager.GetComponent<CharacterManagerScript>().imageCharacterLeft.SetActive(false);
        characterManager.GetComponent<CharacterManagerScript>().imageNamePlate.SetActive(false);
    }

    //セーブボタン
    public void PushButtonSave()
    {
        // Set to 1 before the writes below, so the stored save flag records that a save exists.
        GameData.saveDataIsOnMoblie = 1;
        //SE再生
        SoundManager.Instance.PlaySE(16);
        textMessage.text = "　セーブしました。";
        //ボタンを非表示にして制御
        buttonSave.SetActive(false);

        //int型
        PlayerPrefs.SetInt("章番号", GameData.chapterNum);
        // The string keys here are the only link to the stored values. Any loading code must use
        // the same keys exactly.
        PlayerPrefs.SetInt("難易度", GameData.gameDifficulty);
        PlayerPrefs.SetInt("総ターン数", GameData.battleTurnCountAll);
        PlayerPrefs.SetFloat("メッセージ表示速度", GameData.intervalForCharacterDisplay);
        PlayerPrefs.SetInt("セーブデータの有無", GameData.saveDataIsOnMoblie);
        PlayerPrefs.SetInt("戦闘回数（簡単）", GameData.batteResult[0, 0]);
        PlayerPrefs.SetInt("勝利回数（簡単）", GameData.batteResult[0, 1]);
        PlayerPrefs.SetInt("敗北回数（簡単）", GameData.batteResult[0, 2]);
        PlayerPrefs.SetInt("戦闘回数（普通）", GameData.batteResult[1, 0]);
        PlayerPrefs.SetInt("勝利回数（普通）", GameData.batteResult[1, 1]);
        PlayerPrefs.SetInt("敗北回数（普通）", GameData.batteResult[1, 2]);
        PlayerPrefs.SetInt("戦闘回数（難しい）", GameData.batteResult[2, 0]);
        PlayerPrefs.SetInt("勝利回数（難しい）", GameData.batteResult[2, 1]);
        PlayerPrefs.SetInt("敗北回数（難しい）", GameData.batteResult[2, 2]);
        // Each character has 18 skill slots, indexes 0 to 17, stored under one key per slot.
        PlayerPrefs.SetInt("フォルテのスキルリスト0", GameData.playerSkillList[0, 0]);
        PlayerPrefs.SetInt("フォルテのスキルリスト1", GameData.playerSkillList[0, 1]);
        PlayerPrefs.SetInt("フォルテのスキルリスト2", GameData.playerSkillList[0, 2]);
        PlayerPrefs.SetInt("フォルテのスキルリスト3", GameData.playerSkillList[0, 3]);
        PlayerPrefs.SetInt("フォルテのスキルリスト4", GameData.playerSkillList[0, 4]);
        PlayerPrefs.SetInt("フォルテのスキルリスト5", GameData.playerSkillList[0, 5]);
        PlayerPrefs.SetInt("フォルテのスキルリスト6", GameData.playerSkillList[0, 6]);
        PlayerPrefs.SetInt("フォルテのスキルリスト7", GameData.playerSkillList[0, 7]);
        PlayerPrefs.SetInt("フォルテのスキルリスト8", GameData.playerSkillList[0, 8]);
        PlayerPrefs.SetInt("フォルテのスキルリスト9", GameData.playerSkillList[0, 9]);
        PlayerPrefs.SetInt("フォルテのスキルリスト10", GameData.playerSkillList[0, 10]);
        PlayerPrefs.SetInt("フォルテのスキルリスト11", GameData.playerSkillList[0, 11]);
        PlayerPrefs.SetInt("フォルテのスキルリスト12", GameData.playerSkillList[0, 12]);
        PlayerPrefs.SetInt("フォルテのスキルリスト13", GameData.playerSkillList[0, 13]);
        PlayerPrefs.SetInt("フォルテのスキルリスト14", GameData.playerSkillList[0, 14]);
        PlayerPrefs.SetInt("フォルテのスキルリスト15", GameData.playerSkillList[0, 15]);
        PlayerPrefs.SetInt("フォルテのスキルリスト16", GameData.playerSkillList[0, 16]);
        PlayerPrefs.SetInt("フォルテのスキルリスト17", GameData.playerSkillList[0, 17]);
        PlayerPrefs.SetInt("フレアのスキルリスト0", GameData.playerSkillList[1, 0]);
        PlayerPrefs.SetInt("フレアのスキルリスト1", GameData.playerSkillList[1, 1]);
        PlayerPrefs.SetInt("フレアのスキルリスト2", GameData.playerSkillList[1, 2]);
        PlayerPrefs.SetInt("フレアのスキルリスト3", GameData.playerSkillList[1, 3]);
        PlayerPrefs.SetInt("フレアのスキルリスト4", GameData.playerSkillList[1, 4]);
        PlayerPrefs.SetInt("フレアのスキルリスト5", GameData.playerSkillList[1, 5]);
        PlayerPrefs.SetInt("フレアのスキルリスト6", GameData.playerSkillList[1, 6]);
        PlayerPrefs.SetInt("フレアのスキルリスト7", GameData.playerSkillList[1, 7]);
        PlayerPrefs.SetInt("フレアのスキルリスト8", GameData.playerSkillList[1, 8]);
        PlayerPrefs.SetInt("フレアのスキルリスト9", GameData.playerSkillList[1, 9]);
        PlayerPrefs.SetInt("フレアのスキルリスト10", GameData.playerSkillList[1, 10]);
        PlayerPrefs.SetInt("フレアのスキルリスト11", GameData.playerSkillList[1, 11]);
        PlayerPrefs.SetInt("フレアのスキルリスト12", GameData.playerSkillList[1, 12]);
        PlayerPrefs.SetInt("フレアのスキルリスト13", GameData.playerSkillList[1, 13]);
        PlayerPrefs.SetInt("フレアのスキルリスト14", GameData.playerSkillList[1, 14]);
        PlayerPrefs.SetInt("フレアのスキルリスト15", GameData.playerSkillList[1, 15]);
        PlayerPrefs.SetInt("フレアのスキルリスト16", GameData.playerSkillList[1, 16]);
        PlayerPrefs.SetInt("フレアのスキルリスト17", GameData.playerSkillList[1, 17]);
        PlayerPrefs.SetInt("タウルのスキルリスト0", GameData.playerSkillList[2, 0]);
        PlayerPrefs.SetInt("タウルのスキルリスト1", GameData.playerSkillList[2, 1]);
        PlayerPrefs.SetInt("タウルのスキルリスト2", GameData.playerSkillList[2, 2]);
        PlayerPrefs.SetInt("タウルのスキルリスト3", GameData.playerSkillList[2, 3]);
        PlayerPrefs.SetInt("タウルのスキルリスト4", GameData.playerSkillList[2, 4]);
        PlayerPrefs.SetInt("タウルのスキルリスト5", GameData.playerSkillList[2, 5]);
        PlayerPrefs.SetInt("タウルのスキルリスト6", GameData.playerSkillList[2, 6]);
        PlayerPrefs.SetInt("タウルのスキルリスト7", GameData.playerSkillList[2, 7]);
        PlayerPrefs.SetInt("タウルのスキルリスト8", GameData.playerSkillList[2, 8]);
        PlayerPrefs.SetInt("タウルのスキルリスト9", GameData.playerSkillList[2, 9]);
        PlayerPrefs.SetInt("タウルのスキルリスト10", GameData.playerSkillList[2, 10]);
        PlayerPrefs.SetInt("タウルのスキルリスト11", GameData.playerSkillList[2, 11]);
        PlayerPrefs.SetInt("タウルのスキルリスト12", GameData.playerSkillList[2, 12]);
        PlayerPrefs.SetInt("タウルのスキルリスト13", GameData.playerSkillList[2, 13]);
        PlayerPrefs.SetInt("タウルのスキルリスト14", GameData.playerSkillList[2, 14]);
        PlayerPrefs.SetInt("タウルのスキルリスト15", GameData.playerSkillList[2, 15]);
        PlayerPrefs.SetInt("タウルのスキルリスト16", GameData.playerSkillList[2, 16]);
        PlayerPrefs.SetInt("タウルのスキルリスト17", GameData.playerSkillList[2, 17]);



        //配列型
        PlayerPrefsX.SetIntArray("スキルポイント", GameData.skillPoint);
        // Whole arrays are stored under single keys through PlayerPrefsX, separately from the
        // per-value PlayerPrefs calls.
        PlayerPrefsX.SetIntArray("陣形経験値", GameData.formationExp);
        PlayerPrefsX.SetIntArray("アイテムリスト", GameData.itemList);



        //各キャラクターのHP、MP、オーバードライブゲージのみ
        PlayerPrefs.SetInt("フォルテのHP", GameData.characterParameter[0, 0]);
        PlayerPrefs.SetInt("フォルテのMP", GameData.characterParameter[0, 2]);
        // Column 9 is saved along with HP (0) and MP (2). Maximum HP and MP (1 and 3) are not
        // written here.
        PlayerPrefs.SetInt("フォルテのODP",GameData.characterParameter[0, 9]);
        PlayerPrefs.SetInt("フレアのHP", GameData.characterParameter[1, 0]);
        PlayerPrefs.SetInt("フレアのMP", GameData.characterParameter[1, 2]);
        PlayerPrefs.SetInt("フレアのODP",GameData.characterParameter[1, 9]);
        PlayerPrefs.SetInt("タウルのHP", GameData.characterParameter[2, 0]);
        PlayerPrefs.SetInt("タウルのMP", GameData.characterParameter[2, 2]);
        PlayerPrefs.SetInt("タウルのODP",GameData.characterParameter[2, 9]);


    }

    //章番号に伴って位置をサジェストする
    public void DispSmallMapWithChapterNum()
    {
        //first area
        if (GameData.chapterNum >= 1 && GameData.chapterNum <= 4) { currentArea = 0; }
        // These are independent ifs over separate ranges, so at most one sets the area. For
        // chapters such as 0, 5 to 9 or 15 to 20, none match and currentArea keeps its previous
        // value.
        if (GameData.chapterNum >= 10 && GameData.chapterNum <= 13) { currentArea = 1; }
        if (GameData.chapterNum == 14) { currentArea = 13; }
        if (GameData.chapterNum == 21) { currentArea = 4; }
        if (GameData.chapterNum >= 22 && GameData.chapterNum <= 25) { currentArea = 5; }
        if (GameData.chapterNum == 41) { currentArea = 2; }
        if (GameData.chapterNum >= 42 && GameData.chapterNum <= 44) { currentArea = 6; }
        if (GameData.chapterNum == 52) { currentArea = 3; }
        if (GameData.chapterNum == 53) { currentArea = 12; }
        if (GameData.chapterNum >= 54 && GameData.chapterNum <= 56) { currentArea = 8; }
        if (GameData.chapterNum == 57) { currentArea = 0; }
        if (GameData.chapterNum == 61 || GameData.chapterNum == 62) { currentArea = 5; }
        if (GameData.chapterNum == 64) { currentArea = 13; }
        if (GameData.chapterNum >= 70 && GameData.chapterNum <= 75) { currentArea = 7; }
        if (GameData.chapterNum >= 80 && GameData.chapterNum <= 82) { currentArea = 2; }
        if (GameData.chapterNum >= 91 && GameData.chapterNum <= 93) { currentArea = 8; }
        // Every chapter from 94 up shows area 14.
        if (GameData.chapterNum >= 94) { currentArea = 14; }


        // Drawn after currentArea is set, so the map reflects the area chosen above.
        characterManager.GetComponent<CharacterManagerScript>().DispSmallMap();



    }
}
