/*
 * Slides a loading star across the bottom of the screen every frame. It also holds a timed opening
 * sequence in which each step schedules the next with Invoke, switching narration text and
 * background sprites in between. OpeningStep0 heads the chain and OpeningStep13 ends it by
 * scheduling nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class EventManager : MonoBehaviour //ゲームコントロール専用クラス
{
    //// オブジェクト変数 ////////////////////////////////
    public Sprite[] pictureEventImage = new Sprite[10];//イベントレイヤー画像を格納する配列
    public GameObject imageEventLayer0;//イベントレイヤー０（背景）を格納する変数
    public GameObject textOpeningMessage;//会話テキストオブジェクト格納用
    public GameObject imageBackGround;
    public GameObject imageLoadStar;
    public GameObject imageLoadText;

    //// アクセス変数 //////////////////////////////////
    private AsyncOperation async;//非同期ロード用に格納
    /// <summary>
    /// X position of the loading star. It starts at -8 and is moved in Update.
    /// </summary>
    private float starPosX = -8f;

    void Start()
    {
        // スライド操作を無効にする
        Input.multiTouchEnabled = false;
    }

    void Update()
    {
        // The star moves 0.2 per frame rather than per second, so its speed follows the frame
        // rate. On reaching 8 it wraps to -9, so later passes begin slightly further left than the
        // first.
        if (starPosX <8f)
        {
            starPosX += 0.2f;
            imageLoadStar.GetComponent<RectTransform>().position = new Vector3(starPosX, -4.15f, 1f);
        }
        else
        {
            starPosX = -9f;
        }

    }

    private void OpeningStep0()
    {
        // Invoke finds the step by its string name, so renaming any step means updating the string
        // in the step before it. The delays add up to the pacing between text and images.
        Invoke("OpeningStep1", 0.5f);       
    }

    private void OpeningStep1()
    {
        textOpeningMessage.GetComponent<Text>().text = "「あたしは、大歓声の前にいた」";
        Invoke("OpeningStep1a", 2.2f);
    }

    private void OpeningStep1a()
    {
        Invoke("OpeningStep2", 1f);
    }

    private void OpeningStep2()
    {
        // The three background changes use pictureEventImage indices 0, 1 and 2 in order.
        imageEventLayer0.GetComponent<Image>().sprite = pictureEventImage[0];
        Invoke("OpeningStep3", 3f);
    }

    private void OpeningStep3()
    {
        Invoke("OpeningStep4", 1f);
    }

    private void OpeningStep4()
    {
        textOpeningMessage.GetComponent<Text>().text = "「これから、あたしたちは国を奪還する」";
        Invoke("OpeningStep4a", 2.5f);
    }

    private void OpeningStep4a()
    {
        Invoke("OpeningStep5", 1f);
    }

    private void OpeningStep5()
    {
        imageEventLayer0.GetComponent<Image>().sprite = pictureEventImage[1];
        Invoke("OpeningStep6", 2.5f);
    }

    private void OpeningStep6()
    {
        Invoke("OpeningStep7", 2f);
    }

    private void OpeningStep7()
    {
        textOpeningMessage.GetComponent<Text>().text = "「それはきっと、\nありふれた戦乱の歴史の中の———」";
        Invoke("OpeningStep7a", 2.9f);
    }

    private void OpeningStep7a()
    {
        Invoke("OpeningStep8", 1f);
    }

    private void OpeningStep8()
    {
        imageEventLayer0.GetComponent<Image>().sprite = pictureEventImage[2];
        Invoke("OpeningStep9", 3.5f);
    }

    private void OpeningStep9()
    {
        Invoke("OpeningStep10", 1.5f);
    }

    private void OpeningStep10()
    {
        textOpeningMessage.GetComponent<Text>().text = "「たった一つの物語」";
        Invoke("OpeningStep11", 2.5f);
    }

    private void OpeningStep11()
    {
        Invoke("OpeningStep12", 2f);
    }

    /// <summary>
    /// OpeningStep13 has an empty body, so the chain stops there.
    /// </summary>
    private void OpeningStep12()
    {
        Invoke("OpeningStep13", 2f);
    }

    private void OpeningStep13()
    {

    }
}
