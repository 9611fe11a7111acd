using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class CharacterManagerScript : MonoBehaviour
{

    //【デバッグ】チャプターをスキップ
    private void JumpChapter()
    {
        // Only the chapters listed below have a jump target; from any other chapter tmp stays 0
        // and the story is reset to chapter 0.
        int x = GameData.chapterNum;
        int tmp = 0;

        if (x == 24) { tmp = 41; }
        if (x == 44) { tmp = 51; }
        if (x == 75) { tmp = 80; }
        if (x == 82) { tmp = 91; }
        if (x == 94) { tmp = 95; }
        if (x == 61) { tmp = 62; }
        if (x == 62) { tmp = 64; }
        if (x == 64) { tmp = 70; }
        if (x == 95) { tmp = 97; }
        if (x == 97) { tmp= 99; }

        GameData.chapterNum = tmp;
        StoryManager.messageDidRead = false;
        // Resetting the read flag and line index before loading makes the new chapter start from
        // its first message line.
        StoryManager.currentMessageLine = 0;
        storyText.GetComponent<StoryTextScript>().LoadStoryMessage();
        Debug.Log("章ジャンプしました");
        StoryManager.jumpChapterFlag = true;
    }

}
