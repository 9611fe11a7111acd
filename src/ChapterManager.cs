using UnityEngine;
using UnityEngine.UI;

public class ChapterManager : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Sets GameData.chapterNum to the chapter after the given one. Chapters 5, 14, 24, 44 and 57
    /// jump ahead, e.g. 14 gives 21; any other value just adds one, e.g. 7 gives 8.
    /// </summary>
    public void PlusChapterNum(int chapter)
    {
        switch (chapter)
        {
            case 5:
                chapter = 10;
                break;
            case 14:
                chapter = 21;
                break;
            case 24:
                chapter = 41;
                break;
            case 44:
                chapter = 52;
                break;
            case 57:
                chapter = 61;
                break;
            default:
                chapter++;
                break;
        }

        // Overwrites the shared chapter number in every case, so callers pass the current chapter
        // rather than reading it back afterwards.
        GameData.chapterNum = chapter;
    }
}
