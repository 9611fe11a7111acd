/*
 * Runs the title screen. It shows or hides the continue button from a saved flag, toggles a debug
 * flag and plays a timed opening sequence. On start or continue, it shows a loading animation and
 * loads the story scene asynchronously. Every frame, Update scrolls a star and fades two overlay
 * images in or out, driven by their alpha values and clear flags, which the opening steps set
 * through DispEventGraphic, DispTextMessage and direct flag writes. The opening is a chain of
 * private steps, each scheduled by the one before through Invoke with a method name string, so
 * renaming a step without updating its string silently ends the chain.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TitleManager : MonoBehaviour
{
    //ボタンコマンドのゲームオブジェクト用
    public GameObject startButton;
    public GameObject loadStartButton;
    public GameObject openingButton;
    public GameObject debugButton;
    //背景のゲームオブジェクト用
    public GameObject imageBackGround;
    public GameObject imageEventLayer0;
    public GameObject imageLoadStar;
    public GameObject imageFolteRun;
    public GameObject imageLoadText;
    public GameObject imageOpText;
    //スタートボタンの選択音。供用したいのでPublic。
    public AudioClip soundEffect16;
    //ゲームのシーンの画像リスト
    public Sprite[] pictureBack = new Sprite[10];
    /// <summary>
    /// Indexed by DispEventGraphic's argument, 0 to 3 during the opening; pictureBack index 0 is
    /// the loading background and index 1 the opening background.
    /// </summary>
    public Sprite[] pictureEventImage = new Sprite[10];
    //オープニング用のスプライトと音声
    public Sprite[] pictureOpText = new Sprite[4];
    /// <summary>
    /// The opening text sprites above are indexed 0 to 3 by DispTextMessage.
    /// </summary>
    public AudioClip OpeningBGM;

    //シーン遷移準備
    private AsyncOperation async;
    //オーディオソース
    private AudioSource audioSource;

    /// <summary>
    /// Current opacity of the two overlays. Update changes it by 0.02 per frame, and it is reset to
    /// 0.3 whenever a new image is shown.
    /// </summary>
    private float eventLayerAlpha;
    private float textLayerAlpha;

    /// <summary>
    /// While true, Update fades the matching overlay out, then deactivates the image and sets the
    /// flag back to false once alpha reaches 0.
    /// </summary>
    private bool eventLayerIsClear;
    private bool textLayerIsClear;

    /// <summary>
    /// Horizontal position of the loading star, advanced in Update.
    /// </summary>
    private float starPosX = -8.0f;

    // Start is called before the first frame update
    void Start()
    {
        //ゲームの起動時にデバッグボタンを隠す
        debugButton.SetActive(false);
        //オーディオソースコンポーネントを取得
        audioSource = this.gameObject.GetComponent<AudioSource>();

        //マルチタッチを無効にする
        Input.multiTouchEnabled = false;
 
        //プレイヤー設定からセーブデータのフラグを読み込む
        GameData.saveDataIsOnMoblie = PlayerPrefs.GetInt("セーブデータの有無");
        Debug.Log("セーブデータフラグ：" + GameData.saveDataIsOnMoblie);

        // PlayerPrefs.GetInt returns 0 for a key never written, so on a first run the continue
        // button is hidden. It is shown only when the stored value is exactly 1.
        if(GameData.saveDataIsOnMoblie == 1)
        {
            loadStartButton.SetActive(true);
        }
        else
        {
            loadStartButton.SetActive(false);
        }

        imageOpText.SetActive(false);
        imageLoadStar.SetActive(false);
        imageLoadText.SetActive(false);
        imageFolteRun.SetActive(false);

        // The label names what a press would do, so it reads OFF while the flag is on.
        if(GameData.debugModeFlag == true)
        {
            debugButton.GetComponentInChildren<Text>().text = "デバッグをOFF";
        }
        else
        {
            debugButton.GetComponentInChildren<Text>().text = "デバッグをON";
        }

    }

    // Update is called once per frame
    void Update()
    {
        // The star moves right 0.2 units per frame from -8 and, after roughly 80 frames near x 8,
        // jumps back to -9 without moving that frame, so later passes start one unit further left.
        // This runs every frame, even while imageLoadStar is inactive.
        if(starPosX < 8.0f)
        {
            starPosX += 0.2f;
            imageLoadStar.GetComponent<Transform>().position = new Vector3(starPosX, -4.15f, 1.0f);
        }
        else
        {
            starPosX = -9.0f;
        }

        //通常状態
        if(eventLayerIsClear == false && eventLayerAlpha <= 1.0f)
        {
            // Fade-in runs whenever the flag is false and alpha is at most 1, so starting from 0
            // the event overlay fades in as the title opens. From the 0.3 set by DispEventGraphic,
            // alpha passes 1.0 after 36 frames (0.3 + 36 × 0.02 = 1.02) and stops. The step is per
            // frame, so fade time depends on frame rate.
            eventLayerAlpha += 0.02f;
            imageEventLayer0.GetComponent<Image>().color = new Color(1.0f,1.0f,1.0f,eventLayerAlpha);
        }
        //透明状態
        if(eventLayerIsClear == true && eventLayerAlpha > 0.0f)
        {
            // Fading out from about 1.02 takes about 51 frames. Only then is the flag reset, so an
            // image shown before that point keeps fading out.
            eventLayerAlpha -= 0.02f;
            imageEventLayer0.GetComponent<Image>().color = new Color(1.0f,1.0f,1.0f,eventLayerAlpha);
            if(eventLayerAlpha <= 0.0f)
            {
                imageEventLayer0.SetActive(false);
                eventLayerIsClear = false;
            }
        }

        //通常状態
        if(textLayerIsClear == false && textLayerAlpha <= 1.0f)
        {
            // The text overlay follows the same rules with its own alpha and flag, and its color
            // is written even while imageOpText is inactive.
            textLayerAlpha += 0.02f;
            imageOpText.GetComponent<Image>().color = new Color(1.0f,1.0f,1.0f,textLayerAlpha);
        }
        //透明状態
        if(textLayerIsClear == true && textLayerAlpha > 0.0f)
        {
            textLayerAlpha -= 0.02f;
            imageOpText.GetComponent<Image>().color = new Color(1.0f,1.0f,1.0f,textLayerAlpha);
            if(textLayerAlpha <= 0.0f)
            {
                imageOpText.SetActive(false);
                textLayerIsClear = false;
            }
        }


    }

    //押されたとき
    public void PushStartButton()
    {
        // Stop comes before PlayOneShot, so any playing opening music ends while the click sound
        // still plays.
        imageEventLayer0.SetActive(false);
        audioSource.Stop();
        audioSource.PlayOneShot(soundEffect16);
        //ボタンをすべて隠す
        ClearTitleButtons();
        imageBackGround.GetComponent<Image>().sprite = pictureBack[0];
        LoadNextScene();
    }

    //シーンのロード
    public void LoadNextScene()
    {
        imageLoadStar.SetActive(true);
        imageLoadText.SetActive(true);
        imageFolteRun.SetActive(true);

        // The load starts one second later through the method name, so the loading visuals appear
        // first.
        Invoke("GameStartStep0",1.0f);
    }

    private void GameStartStep0()
    {
        StartCoroutine(LoadScene());
    }
    /// <summary>
    /// Keeps the operation in async and yields one frame at a time until it reports isDone, while
    /// Update keeps animating the loading visuals.
    /// </summary>
    IEnumerator LoadScene()
    {
        async = SceneManager.LoadSceneAsync("StoryScene");

        while(!async.isDone)
        {
            yield return null;
        }
    }

    /// <summary>
    /// The debug button is not in this set, so it keeps its state.
    /// </summary>
    void ClearTitleButtons()
    {
        loadStartButton.SetActive(false);
        startButton.SetActive(false);
        openingButton.SetActive(false);
    }

    //デバッグボタンを押された時
    public void PushDebugButton()
    {
        audioSource.PlayOneShot(soundEffect16);
        // Flips the flag first; the label is then set from the new value.
        if(GameData.debugModeFlag == true)
        {
            GameData.debugModeFlag = false;
        }
        else
        {
            GameData.debugModeFlag = true;
        }
        if(GameData.debugModeFlag == true)
        {
            debugButton.GetComponentInChildren<Text>().text = "デバッグをOFF";
        }
        else
        {
            debugButton.GetComponentInChildren<Text>().text = "デバッグをON";
        }

    }

    public void PushLoadStartButton()
    {
        audioSource.PlayOneShot(soundEffect16);
        ClearTitleButtons();
        imageBackGround.GetComponent<Image>().sprite = pictureBack[0];

        //ゲームデータの読み込み
        GameData.chapterNum = PlayerPrefs.GetInt("章番号");
        // Keys never saved read as 0 from GetInt and 0.0 from GetFloat, so a missing entry gives
        // zero values instead of throwing.
        GameData.gameDifficulty = PlayerPrefs.GetInt("難易度");
        GameData.battleTurnCountAll = PlayerPrefs.GetInt("総ターン数");
        GameData.intervalForCharacterDisplay =  PlayerPrefs.GetFloat("メッセージ表示速度");

        GameData.batteResult[0,0] = PlayerPrefs.GetInt("戦闘回数（簡単）");
        GameData.batteResult[0,1] = PlayerPrefs.GetInt("勝利回数（簡単）");
        GameData.batteResult[0,2] = PlayerPrefs.GetInt("敗北回数（簡単）");
        GameData.batteResult[1,0] = PlayerPrefs.GetInt("戦闘回数（普通）");
        GameData.batteResult[1,1] = PlayerPrefs.GetInt("勝利回数（普通）");
        GameData.batteResult[1,2] = PlayerPrefs.GetInt("敗北回数（普通）");
        GameData.batteResult[2,0] = PlayerPrefs.GetInt("戦闘回数（難しい）");
        GameData.batteResult[2,1] = PlayerPrefs.GetInt("勝利回数（難しい）");
        GameData.batteResult[2,2] = PlayerPrefs.GetInt("敗北回数（難しい）");

        //フォルテのスキルリスト
        GameData.playerSkillList[0,0] = PlayerPrefs.GetInt("フォルテのスキルリスト0");
        // Each of the three characters has 18 skill-list slots, 0 to 17, each read from its own
        // key.
        GameData.playerSkillList[0,1] = PlayerPrefs.GetInt("フォルテのスキルリスト1");
        GameData.playerSkillList[0,2] = PlayerPrefs.GetInt("フォルテのスキルリスト2");
        GameData.playerSkillList[0,3] = PlayerPrefs.GetInt("フォルテのスキルリスト3");
        GameData.playerSkillList[0,4] = PlayerPrefs.GetInt("フォルテのスキルリスト4");
        GameData.playerSkillList[0,5] = PlayerPrefs.GetInt("フォルテのスキルリスト5");
        GameData.playerSkillList[0,6] = PlayerPrefs.GetInt("フォルテのスキルリスト6");
        GameData.playerSkillList[0,7] = PlayerPrefs.GetInt("フォルテのスキルリスト7");
        GameData.playerSkillList[0,8] = PlayerPrefs.GetInt("フォルテのスキルリスト8");
        GameData.playerSkillList[0,9] = PlayerPrefs.GetInt("フォルテのスキルリスト9");
        GameData.playerSkillList[0,10] = PlayerPrefs.GetInt("フォルテのスキルリスト10");
        GameData.playerSkillList[0,11] = PlayerPrefs.GetInt("フォルテのスキルリスト11");
        GameData.playerSkillList[0,12] = PlayerPrefs.GetInt("フォルテのスキルリスト12");
        GameData.playerSkillList[0,13] = PlayerPrefs.GetInt("フォルテのスキルリスト13");
        GameData.playerSkillList[0,14] = PlayerPrefs.GetInt("フォルテのスキルリスト14");
        GameData.playerSkillList[0,15] = PlayerPrefs.GetInt("フォルテのスキルリスト15");
        GameData.playerSkillList[0,16] = PlayerPrefs.GetInt("フォルテのスキルリスト16");
        GameData.playerSkillList[0,17] = PlayerPrefs.GetInt("フォルテのスキルリスト17");
        //フレアのスキルリスト
        GameData.playerSkillList[1,0] = PlayerPrefs.GetInt("フレアのスキルリスト0");
        GameData.playerSkillList[1,1] = PlayerPrefs.GetInt("フレアのスキルリスト1");
        GameData.playerSkillList[1,2] = PlayerPrefs.GetInt("フレアのスキルリスト2");
        GameData.playerSkillList[1,3] = PlayerPrefs.GetInt("フレアのスキルリスト3");
        GameData.playerSkillList[1,4] = PlayerPrefs.GetInt("フレアのスキルリスト4");
        GameData.playerSkillList[1,5] = PlayerPrefs.GetInt("フレアのスキルリスト5");
        GameData.playerSkillList[1,6] = PlayerPrefs.GetInt("フレアのスキルリスト6");
        GameData.playerSkillList[1,7] = PlayerPrefs.GetInt("フレアのスキルリスト7");
        GameData.playerSkillList[1,8] = PlayerPrefs.GetInt("フレアのスキルリスト8");
        GameData.playerSkillList[1,9] = PlayerPrefs.GetInt("フレアのスキルリスト9");
        GameData.playerSkillList[1,10] = PlayerPrefs.GetInt("フレアのスキルリスト10");
        GameData.playerSkillList[1,11] = PlayerPrefs.GetInt("フレアのスキルリスト11");
        GameData.playerSkillList[1,12] = PlayerPrefs.GetInt("フレアのスキルリスト12");
        GameData.playerSkillList[1,13] = PlayerPrefs.GetInt("フレアのスキルリスト13");
        GameData.playerSkillList[1,14] = PlayerPrefs.GetInt("フレアのスキルリスト14");
        GameData.playerSkillList[1,15] = PlayerPrefs.GetInt("フレアのスキルリスト15");
        GameData.playerSkillList[1,16] = PlayerPrefs.GetInt("フレアのスキルリスト16");
        GameData.playerSkillList[1,17] = PlayerPrefs.GetInt("フレアのスキルリスト17");
        //タウルのスキルリスト
        GameData.playerSkillList[2,0] = PlayerPrefs.GetInt("タウルのスキルリスト0");
        GameData.playerSkillList[2,1] = PlayerPrefs.GetInt("タウルのスキルリスト1");
        GameData.playerSkillList[2,2] = PlayerPrefs.GetInt("タウルのスキルリスト2");
        GameData.playerSkillList[2,3] = PlayerPrefs.GetInt("タウルのスキルリスト3");
        GameData.playerSkillList[2,4] = PlayerPrefs.GetInt("タウルのスキルリスト4");
        GameData.playerSkillList[2,5] = PlayerPrefs.GetInt("タウルのスキルリスト5");
        GameData.playerSkillList[2,6] = PlayerPrefs.GetInt("タウルのスキルリスト6");
        GameData.playerSkillList[2,7] = PlayerPrefs.GetInt("タウルのスキルリスト7");
        GameData.playerSkillList[2,8] = PlayerPrefs.GetInt("タウルのスキルリスト8");
        GameData.playerSkillList[2,9] = PlayerPrefs.GetInt("タウルのスキルリスト9");
        GameData.playerSkillList[2,10] = PlayerPrefs.GetInt("タウルのスキルリスト10");
        GameData.playerSkillList[2,11] = PlayerPrefs.GetInt("タウルのスキルリスト11");
        GameData.playerSkillList[2,12] = PlayerPrefs.GetInt("タウルのスキルリスト12");
        GameData.playerSkillList[2,13] = PlayerPrefs.GetInt("タウルのスキルリスト13");
        GameData.playerSkillList[2,14] = PlayerPrefs.GetInt("タウルのスキルリスト14");
        GameData.playerSkillList[2,15] = PlayerPrefs.GetInt("タウルのスキルリスト15");
        GameData.playerSkillList[2,16] = PlayerPrefs.GetInt("タウルのスキルリスト16");
        GameData.playerSkillList[2,17] = PlayerPrefs.GetInt("タウルのスキルリスト17");

        //配列データはPlayerPrefsXで読み込む
        GameData.skillPoint = PlayerPrefsX.GetIntArray("スキルポイント");
        // These three arrays are replaced whole by what PlayerPrefsX returns, unlike the
        // per-element copies above.
        GameData.formationExp = PlayerPrefsX.GetIntArray("陣形経験値");
        GameData.itemList = PlayerPrefsX.GetIntArray("アイテムリスト");

        //キャラクターのステータス
        GameData.characterParameter[0,0] = PlayerPrefs.GetInt("フォルテのHP");
        // Only columns 0, 2 and 9 of each character's row are restored, and the other columns of
        // GameData.characterParameter keep their current values.
        GameData.characterParameter[0,2] = PlayerPrefs.GetInt("フォルテのMP");
        GameData.characterParameter[0,9] = PlayerPrefs.GetInt("フォルテのODP");
        GameData.characterParameter[1,0] = PlayerPrefs.GetInt("フレアのHP");
        GameData.characterParameter[1,2] = PlayerPrefs.GetInt("フレアのMP");
        GameData.characterParameter[1,9] = PlayerPrefs.GetInt("フレアのODP");
        GameData.characterParameter[2,0] = PlayerPrefs.GetInt("タウルのHP");
        GameData.characterParameter[2,2] = PlayerPrefs.GetInt("タウルのMP");
        GameData.characterParameter[2,9] = PlayerPrefs.GetInt("タウルのODP");

        // Continuing takes the same loading path as a new game, once GameData has been filled.
        LoadNextScene();
    }

    private void GoToStoryScene()
    {
        SceneManager.LoadScene("StoryScene");

    }

    //イベントグラフィックを表示
    private void DispEventGraphic(int eventGraphicNum)
    {
        // Activates the overlay at 0.3 opacity and swaps its sprite; Update then fades it in until
        // a later step sets eventLayerIsClear.
        imageEventLayer0.SetActive(true);
        eventLayerAlpha = 0.3f;
        imageEventLayer0.GetComponent<Image>().color = new Color(1.0f,1.0f,1.0f,eventLayerAlpha);
        imageEventLayer0.GetComponent<Image>().sprite = pictureEventImage[eventGraphicNum];
    }

    private void DispTextMessage(int textNum)
    {
        imageOpText.SetActive(true);
        textLayerAlpha = 0.3f;
        imageOpText.GetComponent<Image>().color = new Color(1.0f,1.0f,1.0f,textLayerAlpha);
        imageOpText.GetComponent<Image>().sprite = pictureOpText[textNum];
    }

    public void PushOpeningButton()
    {
        // The title buttons stay hidden for the whole opening, and only OpeningStep13 brings back
        // startButton; the continue and opening buttons stay hidden.
        ClearTitleButtons();
        audioSource.PlayOneShot(soundEffect16);

        OpeningStep01();
    }

    private void OpeningStep01()
    {
        imageBackGround.GetComponent<Image>().sprite = pictureBack[1];
        // From this step, the delays add up to about 31.5 seconds before the start button returns:
        // 1.2 + 1.2 + 2.2 + 1.0 + 2.5 + 1.0 + 2.5 + 1.0 + 2.5 + 2.0 + 2.9 + 1.0 + 2.5 + 1.5 + 2.5
        // + 2.0 + 2.0.
        Invoke("OpeningStep02",1.2f);
    }

    private void OpeningStep02()
    {
        // PlayOneShot plays the music clip once without looping, and PushStartButton's Stop ends
        // it if the game is started.
        audioSource.PlayOneShot(OpeningBGM);
        Invoke("OpeningStep1",1.2f);
        imageBackGround.GetComponent<Image>().sprite = pictureBack[1];
    }

    private void OpeningStep1()
    {
        DispTextMessage(0);
        Invoke("OpeningStep1a",2.2f);
    }

    private void OpeningStep1a()
    {
        // Each text is held for its delay and then faded out. The 1.0 second gap before the next
        // image covers the 51-frame fade-out at 60 frames per second (about 0.85 seconds).
        textLayerIsClear = true;
        Invoke("OpeningStep2",1.0f);
    }

    private void OpeningStep2()
    {
        DispEventGraphic(0);
        Invoke("OpeningStep3",2.5f);
    }

    private void OpeningStep3()
    {
        eventLayerIsClear = true;
        Invoke("OpeningStep4",1.0f);
    }

    private void OpeningStep4()
    {
        DispTextMessage(1);
        Invoke("OpeningStep4a",2.5f);
    }

    private void OpeningStep4a()
    {
        textLayerIsClear = true;
        Invoke("OpeningStep5",1.0f);
    }

    private void OpeningStep5()
    {
        DispEventGraphic(1);
        Invoke("OpeningStep6",2.5f);
    }

    private void OpeningStep6()
    {
        eventLayerIsClear = true;
        Invoke("OpeningStep7",2.0f);
    }

    private void OpeningStep7()
    {
        DispTextMessage(2);
        Invoke("OpeningStep7a",2.9f);
    }

    private void OpeningStep7a()
    {
        textLayerIsClear = true;
        Invoke("OpeningStep8",1.0f);
    }

    private void OpeningStep8()
    {
        DispEventGraphic(2);
        Invoke("OpeningStep9",2.5f);
    }

    private void OpeningStep9()
    {
        eventLayerIsClear = true;
        Invoke("OpeningStep10",1.5f);
    }

    private void OpeningStep10()
    {
        DispTextMessage(3);
        Invoke("OpeningStep11",2.5f);
    }

    private void OpeningStep11()
    {
        textLayerIsClear = true;
        Invoke("OpeningStep12",2.0f);
    }

    private void OpeningStep12()
    {
        DispEventGraphic(3);
        Invoke("OpeningStep13",2.0f);
    }

    private void OpeningStep13()
    {
        // Ends the chain by showing only the start button again.
        startButton.SetActive(true);

    }

}
