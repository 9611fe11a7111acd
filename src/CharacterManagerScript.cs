/*
 * Drives the story screen's visuals as lines advance. DispCharaImage reads the line StoryManager
 * currently points at, runs the section opening on its first line, swaps portraits for spoken
 * lines, turns mid-section blank lines into fades or staff-roll cards and runs the section ending
 * on its last line. Timed sequences (chapter title, ending, staff roll, eye catch, recovery,
 * flash) are chained through Invoke by method name, so renaming a step breaks the chain without a
 * compile error. Update animates two alpha fades by fixed steps per frame, driven by flag and
 * alpha fields that the sequence methods set. Several sequences switch off StoryManager's
 * messageTapArea while they run and switch it back on at their end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public partial class CharacterManagerScript : MonoBehaviour
{
    public GameObject imageCharacterRight;
    public GameObject imageCharacterLeft;
    public GameObject imageNamePlate;
    public GameObject imageSmallMap;
    public GameObject imageChapterTitle;
    public GameObject textCurrentArea;
    public GameObject imageEventLayer;
    public GameObject imageEventLayerSub;
    public GameObject imageFlashLayer;
    public GameObject imagePlayerHidden;
    public GameObject textBattleCounter;
    public GameObject imageTopLayerEnd;

    /// <summary>
    /// Sprites are assigned in the Inspector, so these sizes are only defaults; every index used
    /// below must lie inside the array actually assigned.
    /// </summary>
    public Sprite[] pictureCharacter0 = new Sprite[18];
    public Sprite[] pictureCharacter1 = new Sprite[18];
    public Sprite[] pictureCharacter1dress = new Sprite[2];
    public Sprite[] pictureCharacter1end = new Sprite[3];
    public Sprite[] pictureCharacter2 = new Sprite[21];
    public Sprite[] pictureCharacter2end = new Sprite[14];
    public Sprite[] pictureCharacter3 = new Sprite[14];
    public Sprite[] pictureCharacter3fb = new Sprite[3];
    public Sprite[] pictureCharacter3end = new Sprite[4];
    public Sprite[] pictureCharacter4 = new Sprite[5];
    public Sprite[] pictureCharacter5 = new Sprite[5];
    public Sprite[] pictureCharacter6 = new Sprite[5];
    public Sprite[] pictureCharacterOthers = new Sprite[15];

    public Sprite pictureNothing;
    public Sprite pictureCharacterNothing;

    /// <summary>
    /// Indexed by chapter number divided by 10 in BeginSection, which reaches slots 0, 1, 2 and 4
    /// through 9.
    /// </summary>
    public Sprite[] pictureChapterTitle = new Sprite[10];
    /// <summary>
    /// Slots from 0 upward are staff cards stepped by staffRollNum; slots 7, 8 and 11 are used by
    /// the ending opening and slot 10 by the eye catch.
    /// </summary>
    public Sprite[] pictureStaffRoll = new Sprite[12];

    public Sprite[] imageEnemy0 = new Sprite[1];
    public Sprite[] imageEnemy2 = new Sprite[6];
    public Sprite[] imageEnemy4 = new Sprite[2];
    public Sprite[] imageTarius = new Sprite[7];
    public Sprite[] imageMark = new Sprite[5];
    public Sprite[] picturePlayerHidden = new Sprite[2];

    /// <summary>
    /// Indexed by the argument of DispEventGraphic.
    /// </summary>
    public Sprite[] pictureEvent = new Sprite[20];
    public Sprite[] pictureFlash = new Sprite[10];
    /// <summary>
    /// Indexed by StoryManager.currentArea in DispSmallMap; area 11 never reads it.
    /// </summary>
    public Sprite[] pictureSmallMaps = new Sprite[15];

    public Sprite[] namePlates = new Sprite[6];
    /// <summary>
    /// Slot 0 is the name plate set at startup.
    /// </summary>
    public Sprite[] namePlateOthers = new Sprite[20];

    GameObject backGroundManager;
    GameObject storyManager;
    GameObject storyText;

    /// <summary>
    /// Event-layer fade state, written by DispEventGraphic and ClearEventGraphic and advanced in
    /// Update.
    /// </summary>
    float eventLayerAlpha;
    bool eventLayerIsClear;

    /// <summary>
    /// Black end-layer fade state shared by the ending, staff roll and eye catch;
    /// topLayerAlphaChange is the alpha step per frame.
    /// </summary>
    bool topLayerEndFadeIn;
    bool topLayerEndFadeOut;
    float topLayerEndAlpha;
    float topLayerAlphaChange;

    /// <summary>
    /// Index into pictureStaffRoll for the current card: set to 0 at the end of the ending opening
    /// and raised by one for each blank line in chapter 99.
    /// </summary>
    int staffRollNum;



    // Use this for initialization
    void Start()
    {
        imageCharacterRight.GetComponent<Image>().sprite = pictureCharacterNothing;
        imageCharacterLeft.GetComponent<Image>().sprite = pictureCharacterNothing;
        imageNamePlate.GetComponent<Image>().sprite = namePlateOthers[0];

        // Managers are looked up by object name, so objects with exactly these names must exist in
        // the scene when Start runs.
        backGroundManager = GameObject.Find("BackGroundManager");
        storyManager = GameObject.Find("StoryManager");
        storyText = GameObject.Find("StoryTextObject");

        // Shows the line that is current at load; if its index is 0, the section opening also
        // runs.
        DispCharaImage();
    }


    // Update is called once per frame
    void Update()
    {
        // The counter appears only on difficulty -1 up to chapter 93; its text gives the number of
        // battles left until full recovery.
        if(GameData.gameDifficulty == -1 && GameData.chapterNum <= 93)
        {
            textBattleCounter.SetActive(true);
            textBattleCounter.GetComponent<Text>().text = "全回復まであと" + GameData.battleCountRest + "戦";
        }
        else
        {
            textBattleCounter.SetActive(false);
        }

        // Adds 0.015 per frame while alpha is at most 1.0: from the 0.3 set by DispEventGraphic,
        // it stops after about 47 frames at roughly 1.005, so the speed depends on frame rate.
        if (!eventLayerIsClear && eventLayerAlpha <= 1.0f)
        {
            eventLayerAlpha = eventLayerAlpha + 0.015f;
            imageEventLayer.GetComponent<Image>().color = new Color(1f, 1f, 1f, eventLayerAlpha);
        }

        // Subtracts 0.03 per frame, about 34 frames from full. At 0 the layer is hidden and the
        // flag is reset, so the next event picture fades in again.
        if (eventLayerIsClear && eventLayerAlpha > 0.0f)
        {
            eventLayerAlpha = eventLayerAlpha - 0.03f;
            imageEventLayer.GetComponent<Image>().color = new Color(1f, 1f, 1f, eventLayerAlpha);

            if (eventLayerAlpha <= 0.0f)
            {
                imageEventLayer.SetActive(false);
                eventLayerIsClear = false;
            }
        }

        // The end layer is black. A step of 0.02 takes about 50 frames to reach full, and a step
        // of 0.01 about 100.
        if(topLayerEndFadeIn && topLayerEndAlpha < 1.0f)
        {
            imageTopLayerEnd.SetActive(true);
            topLayerEndAlpha = topLayerEndAlpha + topLayerAlphaChange;
            imageTopLayerEnd.GetComponent<Image>().color = new Color(0.0f, 0.0f, 0.0f, topLayerEndAlpha);

            if (topLayerEndAlpha >= 1.0f)
            {
                topLayerEndFadeIn = false;
            }
        }

        // Fade-out stops once alpha is 0 or below; the layer object is left active.
        if(topLayerEndFadeOut && topLayerEndAlpha > 0.0f)
        {
            topLayerEndAlpha = topLayerEndAlpha - topLayerAlphaChange;
            imageTopLayerEnd.GetComponent<Image>().color = new Color(0.0f, 0.0f, 0.0f, topLayerEndAlpha);

            if (topLayerEndAlpha <= 0.0f)
            {
                imageTopLayerEnd.SetActive(true);
                topLayerEndFadeOut = false;
            }
        }
    }

    //表示中の行に合わせてキャラクター画像と演出を切り替える
    public void DispCharaImage()
    {
        // An index outside storyMessageArray throws here, so currentMessageLine must stay in range
        // before this is called.
        string line = StoryManager.storyMessageArray[StoryManager.currentMessageLine];
        bool isLastLine = StoryManager.currentMessageLine == StoryManager.storyMessageArray.Length - 1;

        //節の始まり（最初の行）
        if (StoryManager.currentMessageLine == 0) { BeginSection(); }

        //セリフ「」と心の声（）はキャラクターを表示、地の文と空行は消す
        bool isSpoken = line.StartsWith("「") || line.StartsWith("（");
        // On spoken lines, the left portrait is always the first pose of character 0; the right
        // portrait is added only from chapter 2 on.
        imageCharacterLeft.GetComponent<Image>().sprite = isSpoken ? pictureCharacter0[0] : pictureCharacterNothing;
        imageCharacterRight.GetComponent<Image>().sprite = isSpoken && GameData.chapterNum >= 2 ? pictureCharacter1[0] : pictureCharacterNothing;

        // Only reading on counts: a return from another scene shows the last line again.
        if (StoryManager.messageDidRead) { return; }

        //節の途中の空行は場面転換（第99節はスタッフロール）
        if (line.Trim() == "" && StoryManager.currentMessageLine > 0 && !isLastLine)
        {
            // Each blank line in chapter 99 advances the staff roll. After the ending leaves
            // staffRollNum at 0, the first blank line shows card 1, the next card 2, and so on.
            if (GameData.chapterNum == 99) { DispStaffRollStep1(staffRollNum + 1); }
            else { FadeOutAndIn(); }
        }

        // The ending effects run only when the line is first read, because the messageDidRead
        // return above skips them.
        if (isLastLine) { EndSection(); }
    }

    //節の始まり：背景・BGM・章タイトル・エンディング
    void BeginSection()
    {
        // Runs for the first line even when messageDidRead is true, since it is called before that
        // check. Only the chapter title guards itself; the other calls here do not.
        storyManager.GetComponent<StoryManager>().DispSmallMapWithChapterNum();
        // Set before the coroutine starts, so the value is already in place when the background
        // manager is called 0.5 s later.
        StoryManager.backImageNumber = StoryManager.currentArea;
        StartCoroutine(ChangeBackPictureWithDelay(0.5f));
        StartCoroutine(PlayStoryBGM(1.0f));

        int x = GameData.chapterNum;
        // These chapters open with a title card. Integer division picks the card: 1 gives 0, 21
        // gives 2, 91 gives 9.
        if (x == 1 || x == 10 || x == 21 || x == 41 || x == 52 || x == 61 || x == 70 || x == 80 || x == 91)
        {
            DispChapterTitleStep1(x / 10);
        }
        if (x == 99) { DispEndingStep1(); }

        //簡単：規定の戦闘数に達したら全回復
        if (GameData.gameDifficulty == -1 && GameData.battleCountRest == 0)
        {
            // On difficulty -1, once battleCountRest reaches 0, the party is recovered 0.5 s later
            // and the counter is refilled to 3.
            RecoveryAllStep1(0.5f);
            GameData.battleCountRest = 3;
        }
    }

    //節の最後の行：スキップした時と同じ処理
    void EndSection()
    {
        int x = GameData.chapterNum;
        if (x == 2)
        {
            // Chapter 2 ends by setting the item counts to the same 9, 9, 7 and 5 that
            // RecoveryAllStep2 restores, then redraws the status.
            GameData.itemList[0] = 9;
            GameData.itemList[1] = 9;
            GameData.itemList[2] = 7;
            GameData.itemList[3] = 5;
            storyManager.GetComponent<StoryManager>().DispCharacterStatus();
        }
        // These chapters end with a delayed full recovery; 41, 52 and 61 also open with a title
        // card.
        if (x == 14 || x == 24 || x == 41 || x == 52 || x == 61 || x == 62 || x == 63 || x == 75 || x == 82 || x == 93)
        {
            RecoveryAllStep1(0.5f);
        }
        if (x == 99) { DispTitleButton(); }

        //戦闘のない節は次の節へ
        if (x == 24 || x == 61 || x == 62 || x == 64 || x == 75 || x == 82 || x == 94 || x == 95 || x == 97)
        {
            // The redraw right after JumpChapter shows whatever line it leaves current, without
            // waiting for a tap. If that line is index 0, the next section's opening runs as well.
            JumpChapter();
            DispCharaImage();
        }
    }

    /// <summary>
    /// Blocks taps, plays the top layer's fade-out-to-in animation and gives taps back 3.75 s
    /// later.
    /// </summary>
    void FadeOutAndIn()
    {
        UnableMessageTapArea();

        storyManager.GetComponent<StoryManager>().imageTopLayer.SetActive(true);

        AnimatorStateInfo state = storyManager.GetComponent<StoryManager>().imageTopLayer.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);

        // If the animator is already in the fade state, Play at normalized time 0 rewinds it, so
        // back-to-back blank lines each get a full fade; otherwise the trigger starts the
        // transition. The state path must match the Animator Controller exactly.
        if (state.fullPathHash == Animator.StringToHash("Base Layer.fadeOutToIn@topLayer"))
        {
            storyManager.GetComponent<StoryManager>().imageTopLayer.GetComponent<Animator>().Play(state.fullPathHash, 0, 0);
        }
        else
        {
            storyManager.GetComponent<StoryManager>().imageTopLayer.GetComponent<Animator>().SetTrigger("isFadeOutToIn");
        }

        // Invoke finds the method by its name string, so this string must follow any rename.
        Invoke("EnableMessageTapArea", 3.75f);
    }

    void UnableMessageTapArea()
    {
        storyManager.GetComponent<StoryManager>().messageTapArea.SetActive(false);
    }

    void EnableMessageTapArea()
    {
        // Hides the top layer again before taps return.
        storyManager.GetComponent<StoryManager>().imageTopLayer.SetActive(false);
        storyManager.GetComponent<StoryManager>().messageTapArea.SetActive(true);
    }



    public void DispSmallMap()
    {
        // Any area other than 11 indexes pictureSmallMaps and GameData.areaName directly, so it
        // must be in range for both.
        if (StoryManager.currentArea == 11)
        {
            imageSmallMap.SetActive(false);
            textCurrentArea.SetActive(false);
        }
        else
        {
            imageSmallMap.SetActive(true);
            textCurrentArea.SetActive(true);
            imageSmallMap.GetComponent<Image>().sprite = pictureSmallMaps[StoryManager.currentArea];
            textCurrentArea.GetComponent<Text>().text = GameData.areaName[StoryManager.currentArea];
        }
    }


    IEnumerator ChangeBackPictureWithDelay(float waitTime)
    {
        // WaitForSeconds uses scaled time, so this delay stretches if Time.timeScale is lowered.
        yield return new WaitForSeconds(waitTime);
        backGroundManager.GetComponent<BackGroundManager>().SetBackImageFromBackNum();
    }


    IEnumerator PlayStoryBGM(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        SoundManager.Instance.PlayBGM(GameData.bgmNumber);
    }

    IEnumerator StopStoryBGM(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        SoundManager.Instance.StopBGM();
    }

    void DispChapterTitleStep1(int chapter)
    {
        // Skipped for lines already read, so returning to a section does not replay the title.
        // Otherwise taps stay off for 4 s while the card fades in over the top layer.
        if(!StoryManager.messageDidRead)
        {
            storyManager.GetComponent<StoryManager>().messageTapArea.SetActive(false);

            storyManager.GetComponent<StoryManager>().imageTopLayer.SetActive(true);
            storyManager.GetComponent<StoryManager>().imageTopLayer.GetComponent<Animator>().SetTrigger("isFadeIn");

            imageChapterTitle.SetActive(true);

            AnimatorStateInfo state = imageChapterTitle.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);

            // The same rewind-or-trigger choice as FadeOutAndIn, so consecutive titles restart the
            // clip.
            if (state.fullPathHash == Animator.StringToHash("Base Layer.fadeIn@chapterTilte"))
            {
                imageChapterTitle.GetComponent<Animator>().Play(state.fullPathHash, 0, 0);
            }
            else
            {
                imageChapterTitle.GetComponent<Animator>().SetTrigger("isFadeIn");
            }

            imageChapterTitle.GetComponent<Image>().sprite = pictureChapterTitle[chapter];

            Invoke("DispChapterTitleStep2", 4.0f);
        }
    }

    /// <summary>
    /// Clears the card and restores taps that Step1 turned off.
    /// </summary>
    void DispChapterTitleStep2()
    {
        imageChapterTitle.GetComponent<Image>().sprite = pictureNothing;
        imageChapterTitle.SetActive(false);

        storyManager.GetComponent<StoryManager>().imageTopLayer.SetActive(false);

        storyManager.GetComponent<StoryManager>().messageTapArea.SetActive(true);
    }

    /// <summary>
    /// Ending timeline: black fade at 0.02 per frame, card 7 at 2 s, card 8 at 6 s, card 11 at 9.75
    /// s, staffRollNum reset at 10.75 s and card 0 at 11.75 s. The staff-roll steps then fade back
    /// and restore taps at 16.25 s.
    /// </summary>
    void DispEndingStep1()
    {
        storyManager.GetComponent<StoryManager>().messageTapArea.SetActive(false);
        imageTopLayerEnd.SetActive(true);
        topLayerEndAlpha = 0.0f;
        topLayerAlphaChange = 0.02f;
        topLayerEndFadeIn = true;

        Invoke("DispEndingStep2", 2.0f);
    }

    void DispEndingStep2()
    {
        imageChapterTitle.SetActive(true);
        imageChapterTitle.GetComponent<Image>().sprite = pictureStaffRoll[7];
        imageChapterTitle.GetComponent<Animator>().SetTrigger("isFadeIn");

        Invoke("DispEndingStep3", 4.0f);
    }

    void DispEndingStep3()
    {
        AnimatorStateInfo state = imageChapterTitle.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);

        if (state.fullPathHash == Animator.StringToHash("Base Layer.fadeIn@chapterTilte"))
        {
            imageChapterTitle.GetComponent<Animator>().Play(state.fullPathHash, 0, 0);
        }
        else
        {
            imageChapterTitle.GetComponent<Animator>().SetTrigger("isFadeIn");
        }

        imageChapterTitle.GetComponent<Image>().sprite = pictureStaffRoll[8];

        Invoke("DispEndingStep4a", 3.75f);
    }

    void DispEndingStep4a()
    {
        // Card 11 replaces card 8 without a new fade trigger.
        imageChapterTitle.GetComponent<Image>().sprite = pictureStaffRoll[11];
        Invoke("DispEndingStep4b", 1.0f);
    }

    void DispEndingStep4b()
    {
        // Hands over to the staff roll at card 0; later cards come from blank lines through
        // DispStaffRollStep1.
        staffRollNum = 0;
        Invoke("DispStaffRollStep2", 1.0f);
    }

    /// <summary>
    /// For each staff card, taps go off and the black layer fades in. The card appears 1 s later
    /// for 4 s, then the layer fades out and taps return 0.5 s after that.
    /// </summary>
    void DispStaffRollStep1(int staffNum)
    {
        storyManager.GetComponent<StoryManager>().messageTapArea.SetActive(false);
        imageTopLayerEnd.SetActive(true);
        topLayerEndAlpha = 0.0f;
        topLayerAlphaChange = 0.02f;
        topLayerEndFadeIn = true;
        staffRollNum = staffNum;

        Invoke("DispStaffRollStep2", 1.0f);
    }

    void DispStaffRollStep2()
    {
        imageChapterTitle.SetActive(true);

        AnimatorStateInfo state = imageChapterTitle.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);

        if (state.fullPathHash == Animator.StringToHash("Base Layer.fadeIn@chapterTilte"))
        {
            imageChapterTitle.GetComponent<Animator>().Play(state.fullPathHash, 0, 0);
        }
        else
        {
            imageChapterTitle.GetComponent<Animator>().SetTrigger("isFadeIn");
        }

        // staffRollNum must stay below the length of pictureStaffRoll.
        imageChapterTitle.GetComponent<Image>().sprite = pictureStaffRoll[staffRollNum];

        Invoke("DispStaffRollStep3", 4.0f);
    }

    void DispStaffRollStep3()
    {
        imageChapterTitle.GetComponent<Image>().sprite = pictureNothing;
        imageChapterTitle.SetActive(false);
        // The rate is set again here because the eye catch shares this field with a step of 0.01.
        topLayerAlphaChange = 0.02f;
        topLayerEndFadeOut = true;

        Invoke("DispStaffRollStep4", 0.5f);
    }

    void DispStaffRollStep4()
    {
        storyManager.GetComponent<StoryManager>().messageTapArea.SetActive(true);
    }

    /// <summary>
    /// A slower fade at 0.01 per frame. After 2 s, card 10 is shown on StoryManager's sub top
    /// layer; after 4 s, the black layer starts fading out.
    /// </summary>
    void DispEyeCatchStep1()
    {
        Debug.Log("アイキャッチの表示");

        storyManager.GetComponent<StoryManager>().messageTapArea.SetActive(false);
        imageTopLayerEnd.SetActive(true);
        topLayerEndAlpha = 0.0f;
        topLayerAlphaChange = 0.01f;
        topLayerEndFadeIn = true;

        Invoke("DispEyeCatchStep2", 2.0f);
    }

    void DispEyeCatchStep2()
    {
        storyManager.GetComponent<StoryManager>().imageTopLayerSub.SetActive(true);
        storyManager.GetComponent<StoryManager>().imageTopLayerSub.GetComponent<Image>().sprite = pictureStaffRoll[10];

        Invoke("DispEyeCatchStep3", 2.0f);
    }

    void DispEyeCatchStep3()
    {
        topLayerAlphaChange = 0.01f;
        topLayerEndFadeOut = true;
    }

    /// <summary>
    /// Called when chapter 99 reaches its last line.
    /// </summary>
    void DispTitleButton()
    {
        storyManager.GetComponent<StoryManager>().buttonToTitle.SetActive(true);
    }

    /// <summary>
    /// Plays sound 16, stops the BGM and loads TitleScene one second later.
    /// </summary>
    public void PushGoToTitleButton()
    {
        SoundManager.Instance.PlaySE(16);
        SoundManager.Instance.StopBGM();

        Invoke("GoToTitleScene", 1.0f);
    }

    void GoToTitleScene()
    {
        // The name must match a scene included in the build settings.
        SceneManager.LoadScene("TitleScene");
    }

    /// <summary>
    /// Delays the recovery by delayTime seconds; the callers here pass 0.5.
    /// </summary>
    void RecoveryAllStep1(float delayTime)
    {
        Invoke("RecoveryAllStep2", delayTime);
    }

    void RecoveryAllStep2()
    {
        // For each of the first three characters, column 0 of characterParameter is set from
        // column 1 and column 2 from column 3.
        for(int i = 0; i < 3; i++)
        {
            GameData.characterParameter[i, 0] = GameData.characterParameter[i, 1];
            GameData.characterParameter[i, 2] = GameData.characterParameter[i, 3];
        }

        GameData.itemList[0] = 9;
        GameData.itemList[1] = 9;
        GameData.itemList[2] = 7;
        GameData.itemList[3] = 5;

        // Redraws after the data change so the status display matches it.
        storyManager.GetComponent<StoryManager>().DispCharacterStatus();
    }

    /// <summary>
    /// Hides both portraits and starts the event picture at alpha 0.3; Update then raises it to
    /// full.
    /// </summary>
    void DispEventGraphic(int eventGraphicNum)
    {
        imageCharacterRight.GetComponent<Image>().sprite = pictureCharacterNothing;
        imageCharacterLeft.GetComponent<Image>().sprite = pictureCharacterNothing;

        imageEventLayer.SetActive(true);

        eventLayerAlpha = 0.3f;
        imageEventLayer.GetComponent<Image>().color = new Color(1f, 1f, 1f, eventLayerAlpha);

        imageEventLayer.GetComponent<Image>().sprite = pictureEvent[eventGraphicNum];
    }

    /// <summary>
    /// Only raises the flag; Update performs the fade-out and hides the layer.
    /// </summary>
    void ClearEventGraphic()
    {
        eventLayerIsClear = true;
    }

    /// <summary>
    /// Clears the portraits and plays the flash picture through the FlashOn trigger. The layer is
    /// hidden after a fixed 0.4 s.
    /// </summary>
    void EventGraphicLayerFlash(int eventGraphicNum)
    {
        imageCharacterRight.GetComponent<Image>().sprite = pictureCharacterNothing;
        imageCharacterLeft.GetComponent<Image>().sprite = pictureCharacterNothing;

        imageFlashLayer.SetActive(true);
        imageFlashLayer.GetComponent<Image>().sprite = pictureFlash[eventGraphicNum];

        imageFlashLayer.GetComponent<Animator>().SetTrigger("FlashOn");

        Invoke("EventGraphicLayerFlashStep2", 0.4f);
    }

    void EventGraphicLayerFlashStep2()
    {
        imageFlashLayer.SetActive(false);
    }
}
