/*
 * Shows and changes the difficulty, the text speed and muting: each button writes one value
 * straight into GameData or SoundManager's volume and then redraws the settings line, and the back
 * button loads StoryScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// オプション画面：難易度・メッセージ表示速度・ミュートを設定する。
/// </summary>
public class OptionManager : MonoBehaviour
{
    public GameObject textMessage;  //現在の設定を表示するテキスト

    //難易度の表示名（-1:簡単 0:普通 1:難しい）
    private readonly string[] difficultyName = { "簡単", "普通", "難しい" };

    void Start()
    {
        DispSettings();
    }

    //現在の設定を表示
    void DispSettings()
    {
        // Values between the three choices fall to the lower name, so 0.07 shows 普通.
        string speed = GameData.intervalForCharacterDisplay >= 0.1f ? "遅い" : GameData.intervalForCharacterDisplay >= 0.05f ? "普通" : "速い";
        // Adding 1 turns difficulty -1..1 into index 0..2.
        textMessage.GetComponent<Text>().text = "難易度：" + difficultyName[GameData.gameDifficulty + 1]
            + "　文字の速さ：" + speed
            + "　音：" + (SoundManager.Instance.volume.Mute ? "ミュート" : "あり");
    }

    //難易度ボタン
    public void PushDifficultyButton0() { SetDifficulty(-1); }
    public void PushDifficultyButton1() { SetDifficulty(0); }
    public void PushDifficultyButton2() { SetDifficulty(1); }

    void SetDifficulty(int difficulty)
    {
        GameData.gameDifficulty = difficulty;
        DispSettings();
    }

    //メッセージ表示速度ボタン（1文字の間隔）
    public void PushMessageSpeedButton0() { SetMessageSpeed(0.1f); }
    public void PushMessageSpeedButton1() { SetMessageSpeed(0.05f); }
    public void PushMessageSpeedButton2() { SetMessageSpeed(0.02f); }

    void SetMessageSpeed(float interval)
    {
        GameData.intervalForCharacterDisplay = interval;
        DispSettings();
    }

    //ミュートの切り替え
    public void PushMuteButton()
    {
        // SoundManager applies the flag on its next Update or play.
        SoundManager.Instance.volume.Mute = !SoundManager.Instance.volume.Mute;
        DispSettings();
    }

    //ストーリー画面に戻る
    public void PushButtonToStory()
    {
        SoundManager.Instance.PlaySE(13);
        SceneManager.LoadScene("StoryScene");
    }
}
