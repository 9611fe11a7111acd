/*
 * Keeps up to five enemy HP bars in step with GameData. SetEnemyHPbar decides which bars are
 * visible, where they sit for the current enemy count, and whether slot 0 gets a wider, lower
 * placement. DispEnemyHPBar only sets how full each bar is. Neither method calls the other, so a
 * change in which enemies are shown needs SetEnemyHPbar, and a change in HP needs DispEnemyHPBar.
 */
using UnityEngine;
using UnityEngine.UI;

//　敵ステータスの表示パネルに関する処理はここに書く
public class EnemyStatusManager : MonoBehaviour
{

    /// <summary>
    /// Fill bars, one per enemy slot 0–4. Both methods index all five slots on every call, so every
    /// element must be assigned.
    /// </summary>
    public GameObject[] barEnemyHitPoint = new GameObject[5];
    /// <summary>
    /// Red backing bar for the same slot index. It is shown, hidden, moved and scaled together with
    /// the matching fill bar, so the two always line up.
    /// </summary>
    public GameObject[] barEnemyHPBackRed = new GameObject[5];

    // Use this for initialization
    void Start()
    {
     
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void SetEnemyHPbar()
    {
        for (int i = 0; i < 5; i++)
        {
            // Column 9 equal to 1 shows the slot's pair of bars; any other value hides both.
            if (GameData.enemyParameter[i, 9] == 1)
            {
                barEnemyHitPoint[i].SetActive(true);
                barEnemyHPBackRed[i].SetActive(true);
            }
            else
            {
                barEnemyHitPoint[i].SetActive(false);
                barEnemyHPBackRed[i].SetActive(false);
            }
        }
        // Lowers every layout below by 1.8; for example, slot 0 in the five-enemy layout ends at y
        // = -0.25 + -1.8 = -2.05.
        float offset = -1.8f;
        // Only counts 5, 3 and 1 have layouts. Any other count moves nothing, so the bars keep
        // their previous positions.
        switch (GameData.enemyCount)
        {
            case 5:
                barEnemyHitPoint[0].GetComponent<RectTransform>().position = new Vector3(-3.0f, -0.25f + offset, 0f);
                barEnemyHPBackRed[0].GetComponent<RectTransform>().position = new Vector3(-3.0f, -0.25f + offset, 0f);
                barEnemyHitPoint[1].GetComponent<RectTransform>().position = new Vector3(-4.75f, 1.25f + offset, 0f);
                barEnemyHPBackRed[1].GetComponent<RectTransform>().position = new Vector3(-4.75f, 1.25f + offset, 0f);
                barEnemyHitPoint[2].GetComponent<RectTransform>().position = new Vector3(-1.25f, 1.25f + offset, 0f);
                barEnemyHPBackRed[2].GetComponent<RectTransform>().position = new Vector3(-1.25f, 1.25f + offset, 0f);
                barEnemyHitPoint[3].GetComponent<RectTransform>().position = new Vector3(-6.375f, 3.25f + offset, 0f);
                barEnemyHPBackRed[3].GetComponent<RectTransform>().position = new Vector3(-6.375f, 3.25f + offset, 0f);
                barEnemyHitPoint[4].GetComponent<RectTransform>().position = new Vector3(0.5f, 3.25f + offset, 0f);
                barEnemyHPBackRed[4].GetComponent<RectTransform>().position = new Vector3(0.5f, 3.25f + offset, 0f);
                break;
            case 3:
                barEnemyHitPoint[0].GetComponent<RectTransform>().position = new Vector3(-3.0f, 0.25f + offset, 0f);
                barEnemyHPBackRed[0].GetComponent<RectTransform>().position = new Vector3(-3.0f, 0.25f + offset, 0f);
                barEnemyHitPoint[1].GetComponent<RectTransform>().position = new Vector3(-6.0f, 2.7f + offset, 0f);
                barEnemyHPBackRed[1].GetComponent<RectTransform>().position = new Vector3(-6.0f, 2.7f + offset, 0f);
                barEnemyHitPoint[2].GetComponent<RectTransform>().position = new Vector3(0.0f, 2.7f + offset, 0f);
                barEnemyHPBackRed[2].GetComponent<RectTransform>().position = new Vector3(0.0f, 2.7f + offset, 0f);
                break;
            case 1:
                barEnemyHitPoint[0].GetComponent<RectTransform>().position = new Vector3(-3.0f, 1.25f + offset, 0f);
                barEnemyHPBackRed[0].GetComponent<RectTransform>().position = new Vector3(-3.0f, 1.25f + offset, 0f);
                break;
            default:
                break;
        }
        // Runs after the switch, so it overrides whatever layout slot 0 got. Column 14 of slot 0
        // at 100 or more, but not exactly 999, lowers that pair to y -1.2 and stretches it 1.4
        // times wide.
        if (GameData.enemyParameter[0, 14] >= 100 && GameData.enemyParameter[0, 14] != 999)
        {
            barEnemyHitPoint[0].GetComponent<RectTransform>().position = new Vector3(-3.0f, -1.2f, 0f);
            barEnemyHPBackRed[0].GetComponent<RectTransform>().position = new Vector3(-3.0f, -1.2f, 0f);
            barEnemyHitPoint[0].GetComponent<RectTransform>().localScale = new Vector3(1.4f,1f,1f);
            barEnemyHPBackRed[0].GetComponent<RectTransform>().localScale = new Vector3(1.4f,1f,1f);
        }
        // The value 999 puts slot 0 lower still and twice as wide. The previous condition excludes
        // 999, so at most one of these two blocks runs.
        if (GameData.enemyParameter[0, 14] == 999)
        {
            barEnemyHitPoint[0].GetComponent<RectTransform>().position = new Vector3(-3.0f, -2.025f, 0f);
            barEnemyHPBackRed[0].GetComponent<RectTransform>().position = new Vector3(-3.0f, -2.025f, 0f);
            barEnemyHitPoint[0].GetComponent<RectTransform>().localScale = new Vector3(2f, 1f, 1f);
            barEnemyHPBackRed[0].GetComponent<RectTransform>().localScale = new Vector3(2f, 1f, 1f);
        }
    }

    public void DispEnemyHPBar()
    {
        for (int i = 0; i < 5; i++)
        {
            // The float cast makes this a real division of current HP (column 0) by maximum HP
            // (column 1); for example 30 / 120 gives 0.25. The loop fills all five slots, hidden
            // ones included.
            barEnemyHitPoint[i].GetComponent<Image>().fillAmount = (float)GameData.enemyParameter[i, 0] / GameData.enemyParameter[i, 1];
        }
    }
}
