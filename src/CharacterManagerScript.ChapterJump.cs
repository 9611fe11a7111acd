using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class CharacterManagerScript : MonoBehaviour
{

    //【デバッグ】チャプターをスキップ
    private void JumpChapter()
    {
        // Only the chapters listed below have a jump target; from any other chapter nextChapter stays 0
        // and the story is reset to chapter 0.
        int x = GameData.chapterNum;
        int nextChapter = 0;

        if (x == 24) { nextChapter = 41; }
        if (x == 44) { nextChapter = 51; }
        if (x == 75) { nextChapter = 80; }
        if (x == 82) { nextChapter = 91; }
        if (x == 94) { nextChapter = 95; }
        if (x == 61) { nextChapter = 62; }
        if (x == 62) { nextChapter = 64; }
        if (x == 64) { nextChapter = 70; }
        if (x == 95) { nextChapter = 97; }
        if (x == 97) { nextChapter= 99; }

        GameData.chapterNum = nextChapter;
        StoryManager.messageDidRead = false;
        // Resetting the read flag and line index before loading makes the new chapter start from
        // its first message line.
        StoryManager.currentMessageLine = 0;
        storyText.GetComponent<StoryTextScript>().LoadStoryMessage();
        Debug.Log("章ジャンプしました");
        StoryManager.jumpChapterFlag = true;
    }

}
