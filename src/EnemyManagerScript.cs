/*
 * Builds the enemy side of a battle from the static GameData state when the scene starts. Start
 * resets all five enemy slots in GameData.enemyParameter to defaults. SetEnemyGroupData then turns
 * GameData.chapterNum into a code per slot in column 14, counts the fighters into
 * GameData.enemyCount, flags them in column 9 and shows their card sprites. SetEnemyData turns
 * each code into a name and stats, applies GameData.gameDifficulty, copies HP into column 0 and
 * lays the cards out by count. SetEnemyName then overwrites some names with lettered ones, and
 * Start ends by enlarging boss cards; each step reads what the one before it wrote, so the order
 * of calls in Start is required.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The two sprite arrays are public, so Unity serializes them on the component. pictureEnemyCard is
/// indexed directly by a normal code, and the chapter table uses codes 0 to 12. pictureBossCard is
/// indexed by the 0 to 10 number that SetEnemyGroupData derives from a boss code. Both arrays must
/// keep at least those lengths, or showing a card runs past the end of the array.
/// </summary>
public class EnemyManagerScript : MonoBehaviour
{
    /// <summary>
    /// The scene object named "BattleManager", looked up once in Start. Every helper reaches the
    /// five enemy card objects through the imageEnemyCard array on its BattleManager component, so
    /// the helpers depend on this lookup having found the object.
    /// </summary>
    GameObject battleManager;
    //通常の絵
    public Sprite[] pictureEnemyCard = new Sprite[14];
    //ボスキャラの絵
    public Sprite[] pictureBossCard = new Sprite[11];

    // Start is called before the first frame update
    void Start()
    {
        // All five slots get the same defaults so that nothing left in the static GameData arrays
        // from earlier carries into this battle. Column 14 gets 98, which SetEnemyGroupData
        // replaces for every chapter it lists.
        for(int y=0;y<5;y++)
        {
            // Column 0 is the current value that SetEnemyData later copies from column 1 (HP).
            // Column 9 is the fight flag. Columns 2, 3 and 10 to 12 are written by no species
            // case, so these defaults are the only values they get here.
            GameData.enemyParameter[y, 0] = 10;
            GameData.enemyParameter[y, 1] = 10;
            GameData.enemyParameter[y, 2] = 0;
            GameData.enemyParameter[y, 3] = 0;
            GameData.enemyParameter[y, 4] = 5;
            GameData.enemyParameter[y, 5] = 5;
            GameData.enemyParameter[y, 6] = 50;
            GameData.enemyParameter[y, 7] = 50;
            GameData.enemyParameter[y, 8] = 5;
            GameData.enemyParameter[y, 9] = 0;
            GameData.enemyParameter[y, 10] = 0;
            GameData.enemyParameter[y, 11] = 0;
            GameData.enemyParameter[y, 12] = 0;
            GameData.enemyParameter[y, 13] = 0;
            //画像識別
            GameData.enemyParameter[y, 14] = 98;
        }

        // This must be found before the three helpers run, since each of them uses it right away.
        battleManager = GameObject.Find("BattleManager");

        //敵識別
        SetEnemyGroupData();

        //敵データ
        SetEnemyData();

        // This runs after SetEnemyData because that method writes each slot's species name.
        // SetEnemyName overwrites chosen slots with lettered names; if the two calls were swapped,
        // the letters would be lost.
        SetEnemyName();

        //大ボスのときは大きく表示する
        if (GameData.enemyParameter[0, 14] >= 100)
        {
            // Any boss code (100 and up) scales card 0 to 1.4. For code 999 the test below then
            // replaces this with 2, so the last assignment wins.
            battleManager.GetComponent<BattleManager>().imageEnemyCard[0].GetComponent<Transform>().localScale = new Vector3(1.4f, 1.4f, 1f);
        }
        // Only code 999 passes this test, because it is the highest boss code the chapter table
        // uses. It runs second so that its scale of 2 overrides the 1.4 set just above.
        if (GameData.enemyParameter[0, 14] >= 999)
        {
            battleManager.GetComponent<BattleManager>().imageEnemyCard[0].GetComponent<Transform>().localScale = new Vector3(2f, 2f, 1f);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    //章データを代入する処理とそれに伴い参加する敵の数を一緒にやる
    void SetEnemyGroupData()
    {
        // All five cards are hidden first. Only slots with a code below 98, and the boss slot, are
        // switched on again further down, so cards for empty slots stay hidden.
        for (int x = 0; x < 5; x++)
        {
            battleManager.GetComponent<BattleManager>().imageEnemyCard[x].SetActive(false);
        }

        // Each listed chapter writes column 14 for all five slots. Codes below 98 are normal
        // species and index pictureEnemyCard, 99 marks an empty slot, and 100 and above mark a
        // boss. A boss always goes in slot 0, with the other four set to 99. In every case,
        // fighters are packed from slot 0 upward, and the flag loop below relies on that.
        switch (GameData.chapterNum)
        {
            // One code-0 enemy alone. enemyCount becomes 1, so SetEnemyData uses the single-card
            // position.
            case 1:
                GameData.enemyParameter[0, 14] = 0;
                GameData.enemyParameter[1, 14] = 99;
                GameData.enemyParameter[2, 14] = 99;
                GameData.enemyParameter[3, 14] = 99;
                GameData.enemyParameter[4, 14] = 99;
                break;

            case 2:
                GameData.enemyParameter[0, 14] = 1;
                GameData.enemyParameter[1, 14] = 99;
                GameData.enemyParameter[2, 14] = 99;
                GameData.enemyParameter[3, 14] = 99;
                GameData.enemyParameter[4, 14] = 99;
                break;

            case 3:

                // Three slots of code 2, so enemyCount is 3 and the three-card layout applies.
                // SetEnemyName later names them A to C.
                GameData.enemyParameter[0, 14] = 2;
                GameData.enemyParameter[1, 14] = 2;
                GameData.enemyParameter[2, 14] = 2;
                GameData.enemyParameter[3, 14] = 99;
                GameData.enemyParameter[4, 14] = 99;
                break;

            case 4:

                       // Every slot gets code 0, giving enemyCount 5 and the five-card layout.
                       // Chapters 42, 53 and 81 also fill all five slots.
                       GameData.enemyParameter[0, 14] = 0;
                       GameData.enemyParameter[1, 14] = 0;
                       GameData.enemyParameter[2, 14] = 0;
                       GameData.enemyParameter[3, 14] = 0;
                       GameData.enemyParameter[4, 14] = 0;
                break;

            case 5:
                // The lowest boss code. The boss table maps 100 to pictureBossCard element 0, and
                // Start scales the card to 1.4.
                GameData.enemyParameter[0, 14] = 100;
                GameData.enemyParameter[1, 14] = 99;
                GameData.enemyParameter[2, 14] = 99;
                GameData.enemyParameter[3, 14] = 99;
                GameData.enemyParameter[4, 14] = 99;
                break;

            case 10:
                GameData.enemyParameter[0, 14] = 1;
                GameData.enemyParameter[1, 14] = 1;
                GameData.enemyParameter[2, 14] = 1;
                GameData.enemyParameter[3, 14] = 99;
                GameData.enemyParameter[4, 14] = 99;
                break;

            case 11:
                GameData.enemyParameter[0, 14] = 4;
                GameData.enemyParameter[1, 14] = 99;
                GameData.enemyParameter[2, 14] = 99;
                GameData.enemyParameter[3, 14] = 99;
                GameData.enemyParameter[4, 14] = 99;
                break;

            case 12:
                // A mixed group: code 1 in slot 0 and code 4 in slots 1 and 2, three fighters in
                // all.
                GameData.enemyParameter[0, 14] = 1;
                GameData.enemyParameter[1, 14] = 4;
                GameData.enemyParameter[2, 14] = 4;
                GameData.enemyParameter[3, 14] = 99;
                GameData.enemyParameter[4, 14] = 99;
                break;

            case 13:
                GameData.enemyParameter[0, 14] = 200;
                GameData.enemyParameter[1, 14] = 99;
                GameData.enemyParameter[2, 14] = 99;
                GameData.enemyParameter[3, 14] = 99;
                GameData.enemyParameter[4, 14] = 99;
                break;

            case 14:
                GameData.enemyParameter[0, 14] = 6;
                GameData.enemyParameter[1, 14] = 99;
                GameData.enemyParameter[2, 14] = 99;
                GameData.enemyParameter[3, 14] = 99;
                GameData.enemyParameter[4, 14] = 99;
                break;

            case 21:
                GameData.enemyParameter[0, 14] = 7;
                GameData.enemyParameter[1, 14] = 7;
                GameData.enemyParameter[2, 14] = 7;
                GameData.enemyParameter[3, 14] = 99;
                GameData.enemyParameter[4, 14] = 99;
                break;

            case 22:
                GameData.enemyParameter[0, 14] = 6;
                GameData.enemyParameter[1, 14] = 6;
                GameData.enemyParameter[2, 14] = 6;
                GameData.enemyParameter[3, 14] = 99;
                GameData.enemyParameter[4, 14] = 99;
                break;

            case 23:
                GameData.enemyParameter[0, 14] = 300;
                GameData.enemyParameter[1, 14] = 99;
                GameData.enemyParameter[2, 14] = 99;
                GameData.enemyParameter[3, 14] = 99;
                GameData.enemyParameter[4, 14] = 99;
                break;

            case 41:
                GameData.enemyParameter[0, 14] = 5;
                GameData.enemyParameter[1, 14] = 5;
                GameData.enemyParameter[2, 14] = 5;
                GameData.enemyParameter[3, 14] = 99;
                GameData.enemyParameter[4, 14] = 99;
                break;

            case 42:
                GameData.enemyParameter[0, 14] = 5;
                GameData.enemyParameter[1, 14] = 5;
                GameData.enemyParameter[2, 14] = 5;
                GameData.enemyParameter[3, 14] = 5;
                GameData.enemyParameter[4, 14] = 5;
                break;

            case 43:
                GameData.enemyParameter[0, 14] = 400;
                GameData.enemyParameter[1, 14] = 99;
                GameData.enemyParameter[2, 14] = 99;
                GameData.enemyParameter[3, 14] = 99;
                GameData.enemyParameter[4, 14] = 99;
                break;

            case 44:
                GameData.enemyParameter[0, 14] = 450;
                GameData.enemyParameter[1, 14] = 99;
                GameData.enemyParameter[2, 14] = 99;
                GameData.enemyParameter[3, 14] = 99;
                GameData.enemyParameter[4, 14] = 99;
                break;

            case 52:
                GameData.enemyParameter[0, 14] = 8;
                GameData.enemyParameter[1, 14] = 8;
                GameData.enemyParameter[2, 14] = 8;
                GameData.enemyParameter[3, 14] = 99;
                GameData.enemyParameter[4, 14] = 99;
                break;

            case 53:
                GameData.enemyParameter[0, 14] = 8;
                GameData.enemyParameter[1, 14] = 8;
                GameData.enemyParameter[2, 14] = 8;
                GameData.enemyParameter[3, 14] = 8;
                GameData.enemyParameter[4, 14] = 8;
                break;

            case 54:
                GameData.enemyParameter[0, 14] = 3;
                GameData.enemyParameter[1, 14] = 99;
                GameData.enemyParameter[2, 14] = 99;
                GameData.enemyParameter[3, 14] = 99;
                GameData.enemyParameter[4, 14] = 99;
                break;

            case 55:
                // Boss code 480 maps to pictureBossCard element 5. In SetEnemyData it is one of
                // two cases that give column 13 a nonzero value.
                GameData.enemyParameter[0, 14] = 480;
                GameData.enemyParameter[1, 14] = 99;
                GameData.enemyParameter[2, 14] = 99;
                GameData.enemyParameter[3, 14] = 99;
                GameData.enemyParameter[4, 14] = 99;
                break;

            case 56:
                GameData.enemyParameter[0, 14] = 8;
                GameData.enemyParameter[1, 14] = 99;
                GameData.enemyParameter[2, 14] = 99;
                GameData.enemyParameter[3, 14] = 99;
                GameData.enemyParameter[4, 14] = 99;
                break;

            case 57:
                GameData.enemyParameter[0, 14] = 3;
                GameData.enemyParameter[1, 14] = 3;
                GameData.enemyParameter[2, 14] = 3;
                GameData.enemyParameter[3, 14] = 99;
                GameData.enemyParameter[4, 14] = 99;
                break;

            case 70:
                GameData.enemyParameter[0, 14] = 9;
                GameData.enemyParameter[1, 14] = 99;
                GameData.enemyParameter[2, 14] = 99;
                GameData.enemyParameter[3, 14] = 99;
                GameData.enemyParameter[4, 14] = 99;
                break;

            case 71:
                GameData.enemyParameter[0, 14] = 9;
                GameData.enemyParameter[1, 14] = 9;
                GameData.enemyParameter[2, 14] = 9;
                GameData.enemyParameter[3, 14] = 99;
                GameData.enemyParameter[4, 14] = 99;
                break;

            case 72:
                GameData.enemyParameter[0, 14] = 500;
                GameData.enemyParameter[1, 14] = 99;
                GameData.enemyParameter[2, 14] = 99;
                GameData.enemyParameter[3, 14] = 99;
                GameData.enemyParameter[4, 14] = 99;
                break;

            case 73:
                // Chapters 73 and 74 both use boss code 700, so they share its stats,
                // pictureBossCard element 7 and the 1.4 scale.
                GameData.enemyParameter[0, 14] = 700;
                GameData.enemyParameter[1, 14] = 99;
                GameData.enemyParameter[2, 14] = 99;
                GameData.enemyParameter[3, 14] = 99;
                GameData.enemyParameter[4, 14] = 99;
                break;

            case 74:
                GameData.enemyParameter[0, 14] = 700;
                GameData.enemyParameter[1, 14] = 99;
                GameData.enemyParameter[2, 14] = 99;
                GameData.enemyParameter[3, 14] = 99;
                GameData.enemyParameter[4, 14] = 99;
                break;

            case 80:
                GameData.enemyParameter[0, 14] = 10;
                GameData.enemyParameter[1, 14] = 10;
                GameData.enemyParameter[2, 14] = 10;
                GameData.enemyParameter[3, 14] = 99;
                GameData.enemyParameter[4, 14] = 99;
                break;

            case 81:
                // Five fighters of three codes: 12 in slot 0, 10 in slots 1 and 2, and 11 in slots
                // 3 and 4.
                GameData.enemyParameter[0, 14] = 12;
                GameData.enemyParameter[1, 14] = 10;
                GameData.enemyParameter[2, 14] = 10;
                GameData.enemyParameter[3, 14] = 11;
                GameData.enemyParameter[4, 14] = 11;
                break;

            case 91:
                GameData.enemyParameter[0, 14] = 800;
                GameData.enemyParameter[1, 14] = 99;
                GameData.enemyParameter[2, 14] = 99;
                GameData.enemyParameter[3, 14] = 99;
                GameData.enemyParameter[4, 14] = 99;
                break;

            case 92:
                GameData.enemyParameter[0, 14] = 850;
                GameData.enemyParameter[1, 14] = 99;
                GameData.enemyParameter[2, 14] = 99;
                GameData.enemyParameter[3, 14] = 99;
                GameData.enemyParameter[4, 14] = 99;
                break;

            case 93:
                // 999 is the highest boss code. It maps to pictureBossCard element 10 and is the
                // only code that Start scales to 2.
                GameData.enemyParameter[0, 14] = 999;
                GameData.enemyParameter[1, 14] = 99;
                GameData.enemyParameter[2, 14] = 99;
                GameData.enemyParameter[3, 14] = 99;
                GameData.enemyParameter[4, 14] = 99;
                break;

            default:
                // A chapter not listed here writes nothing, so every slot keeps the 98 set in
                // Start. Because 98 is not 99, the count below becomes 5 and all five flags are
                // set. Because 98 fails the below-98 sprite test and matches no case in
                // SetEnemyData, all five cards stay hidden and the Start stats remain.
                Debug.Log("該当する章番号がありません！");
                break;
        }
        //戦う人数を数える
        GameData.enemyCount = 0;
        // This counts every slot whose code is not 99 and clears all five fight flags first, so
        // the next loop can set flags by position alone.
        for (int i = 0; i < 5; i++)
        {
            if (GameData.enemyParameter[i, 14] != 99)
            {
                GameData.enemyCount++;
            }
            GameData.enemyParameter[i, 9] = 0;
        }
        // This sets the flag on slots 0 through enemyCount-1. That matches the fighters only
        // because each chapter packs them from slot 0; for example, chapter 12 gives a count of 3
        // and flags slots 0, 1 and 2. The logs print the whole flag set on every pass, so they
        // show the flags filling in one by one.
        for (int i = 0; i < GameData.enemyCount; i++)
        {
            GameData.enemyParameter[i, 9] = 1; //戦闘可能フラグオン
            Debug.Log("敵の数：" + GameData.enemyCount);
            Debug.Log("敵0戦闘可能フラグ：" + GameData.enemyParameter[0, 9]);
            Debug.Log("敵1戦闘可能フラグ：" + GameData.enemyParameter[1, 9]);
            Debug.Log("敵2戦闘可能フラグ：" + GameData.enemyParameter[2, 9]);
            Debug.Log("敵3戦闘可能フラグ：" + GameData.enemyParameter[3, 9]);
            Debug.Log("敵4戦闘可能フラグ：" + GameData.enemyParameter[4, 9]);

        }

        // A card is shown for each normal code, using the code itself as the pictureEnemyCard
        // index; for example, code 4 shows element 4. The values 98 and 99 and every boss code
        // fail the test and are skipped.
        for (int i = 0; i < 5; i++)
        {
            if (GameData.enemyParameter[i, 14] < 98)
            {
                battleManager.GetComponent<BattleManager>().imageEnemyCard[i].SetActive(true);
                battleManager.GetComponent<BattleManager>().imageEnemyCard[i].GetComponent<Image>().sprite
                    = pictureEnemyCard[GameData.enemyParameter[i, 14]];
            }
        }

        //ボスの場合真ん中に表示させる
        int bossnumber = 0;
        // A boss code in slot 0 switches card 0 back on. The table below maps the eleven boss
        // codes, in ascending order, to pictureBossCard elements 0 to 10. A code missing from the
        // table leaves bossnumber at 0 and shows the first boss sprite.
        if (GameData.enemyParameter[0, 14] >= 100)
        {
            battleManager.GetComponent<BattleManager>().imageEnemyCard[0].SetActive(true);
            //ボスごとの番号割り出し
            switch (GameData.enemyParameter[0, 14])
            {
                case 100: bossnumber = 0; break;
                case 200: bossnumber = 1; break;
                case 300: bossnumber = 2; break;
                case 400: bossnumber = 3; break;
                case 450: bossnumber = 4; break;
                case 480: bossnumber = 5; break;
                case 500: bossnumber = 6; break;
                case 700: bossnumber = 7; break;
                case 800: bossnumber = 8; break;
                case 850: bossnumber = 9; break;
                // For example, chapter 93 sets 999, which gives index 10, the last of the eleven
                // elements pictureBossCard is created with.
                case 999: bossnumber = 10; break;
            }
            battleManager.GetComponent<BattleManager>().imageEnemyCard[0].GetComponent<Image>().sprite
                = pictureBossCard[bossnumber];
        }
    }

    //章フラグ（章ごとに設定）　敵の強さなどはここでやる
    void SetEnemyData()
    {
        //戦闘する敵の数だけ書く
        for (int i = 0; i < 5; i++)
        {
            // Each slot's column 14 code selects its name and its values in columns 1, 4 to 8 and
            // 13. Normal cases write to slot i, while boss cases write straight to slot 0. Both
            // give the same result, because SetEnemyGroupData only ever puts a boss code in slot
            // 0, so a boss case is reached only when i is 0.
            switch (GameData.enemyParameter[i, 14])
            {
                //敵の種類
                case 0://ゴブリン
                    GameData.enemyNames[i] = "ゴブリン";
                    // Column 1 is the HP that the copy loop near the end moves into column 0. That
                    // copy happens after the difficulty step, so the battle starts from the scaled
                    // value.
                    GameData.enemyParameter[i, 1] = 40;
                    GameData.enemyParameter[i, 4] = 20;
                    GameData.enemyParameter[i, 5] = 20;
                    GameData.enemyParameter[i, 6] = 100;
                    GameData.enemyParameter[i, 7] = 100;
                    //素早さ
                    GameData.enemyParameter[i, 8] = 10;
                    //変身後のID
                    GameData.enemyParameter[i, 13] = 0;
                    break;

                case 1://肉食ウサギ
                    GameData.enemyNames[i] = "肉食ウサギ";
                    //HP
                    GameData.enemyParameter[i, 1] = 100;
                    //攻撃力
                    GameData.enemyParameter[i, 4] = 25;
                    GameData.enemyParameter[i, 5] = 25;
                    GameData.enemyParameter[i, 6] = 80;
                    GameData.enemyParameter[i, 7] = 100;
                    //素早さ
                    GameData.enemyParameter[i, 8] = 16;
                    GameData.enemyParameter[i, 13] = 0;
                    break;

                case 2://ホーネット
                    GameData.enemyNames[i] = "ホーネット";
                    //HP
                    GameData.enemyParameter[i, 1] = 50;
                    //攻撃力
                    GameData.enemyParameter[i, 4] = 20;
                    GameData.enemyParameter[i, 5] = 15;
                    GameData.enemyParameter[i, 6] = 70;
                    GameData.enemyParameter[i, 7] = 100;
                    //素早さ
                    GameData.enemyParameter[i, 8] = 13;
                    GameData.enemyParameter[i, 13] = 0;
                    break;

                case 3://T-2ウルフ
                    // Code 3 is the only normal species with a nonzero column 13. Its value 800
                    // equals the boss code that this switch names "タリウス" further down.
                    GameData.enemyNames[i] = "T2ウルフ";
                    //HP
                    GameData.enemyParameter[i, 1] = 300;
                    //攻撃力
                    GameData.enemyParameter[i, 4] = 33;
                    GameData.enemyParameter[i, 5] = 25;
                    GameData.enemyParameter[i, 6] = 150;
                    GameData.enemyParameter[i, 7] = 150;
                    //素早さ
                    GameData.enemyParameter[i, 8] = 16;
                    //変身後のID
                    GameData.enemyParameter[i, 13] = 800;
                    break;

                case 4://催眠キノコ
                    GameData.enemyNames[i] = "催眠キノコ";
                    //HP
                    GameData.enemyParameter[i, 1] = 100;
                    //攻撃力
                    GameData.enemyParameter[i, 4] = 25;
                    GameData.enemyParameter[i, 5] = 18;
                    GameData.enemyParameter[i, 6] = 80;
                    GameData.enemyParameter[i, 7] = 100;
                    //素早さ
                    GameData.enemyParameter[i, 8] = 12;
                    GameData.enemyParameter[i, 13] = 0;
                    break;

                case 5://氷結コウモリ
                    GameData.enemyNames[i] = "氷結コウモリ";
                    //HP
                    GameData.enemyParameter[i, 1] = 80;
                    //攻撃力
                    GameData.enemyParameter[i, 4] = 18;
                    GameData.enemyParameter[i, 5] = 18;
                    GameData.enemyParameter[i, 6] = 150;
                    // At 999, this is the largest value any case writes to column 7; every other
                    // case stays at 400 or below.
                    GameData.enemyParameter[i, 7] = 999;
                    //素早さ
                    GameData.enemyParameter[i, 8] = 19;
                    GameData.enemyParameter[i, 13] = 0;
                    break;

                case 6://ゴロツキ
                    GameData.enemyNames[i] = "ゴロツキ";
                    //HP
                    GameData.enemyParameter[i, 1] = 200;
                    //攻撃力
                    GameData.enemyParameter[i, 4] = 31;
                    GameData.enemyParameter[i, 5] = 14;
                    GameData.enemyParameter[i, 6] = 80;
                    GameData.enemyParameter[i, 7] = 80;
                    //素早さ
                    GameData.enemyParameter[i, 8] = 11;
                    GameData.enemyParameter[i, 13] = 0;
                    break;

                case 7://鉄カブト
                    GameData.enemyNames[i] = "鉄カブト";
                    //HP
                    GameData.enemyParameter[i, 1] = 120;
                    //攻撃力
                    GameData.enemyParameter[i, 4] = 40;
                    GameData.enemyParameter[i, 5] = 30;
                    GameData.enemyParameter[i, 6] = 180;
                    GameData.enemyParameter[i, 7] = 70;
                    //素早さ
                    GameData.enemyParameter[i, 8] = 13;
                    GameData.enemyParameter[i, 13] = 0;
                    break;

                case 8://蠢く者
                    GameData.enemyNames[i] = "蠢く者";
                    //HP
                    GameData.enemyParameter[i, 1] = 170;
                    //攻撃力
                    GameData.enemyParameter[i, 4] = 27;
                    GameData.enemyParameter[i, 5] = 25;
                    GameData.enemyParameter[i, 6] = 200;
                    GameData.enemyParameter[i, 7] = 200;
                    //素早さ
                    GameData.enemyParameter[i, 8] = 14;
                    GameData.enemyParameter[i, 13] = 0;
                    break;

                case 9://レイス
                    GameData.enemyNames[i] = "レイス";
                    //HP
                    GameData.enemyParameter[i, 1] = 100;
                    //攻撃力
                    GameData.enemyParameter[i, 4] = 35;
                    GameData.enemyParameter[i, 5] = 55;
                    GameData.enemyParameter[i, 6] = 400;
                    GameData.enemyParameter[i, 7] = 400;
                    //素早さ
                    GameData.enemyParameter[i, 8] = 17;
                    GameData.enemyParameter[i, 13] = 0;
                    break;

                case 10://一般兵
                    GameData.enemyNames[i] = "一般兵";
                    //HP
                    GameData.enemyParameter[i, 1] = 220;
                    //攻撃力
                    GameData.enemyParameter[i, 4] = 22;
                    GameData.enemyParameter[i, 5] = 33;
                    GameData.enemyParameter[i, 6] = 120;
                    GameData.enemyParameter[i, 7] = 120;
                    //素早さ
                    GameData.enemyParameter[i, 8] = 13;
                    GameData.enemyParameter[i, 13] = 0;
                    break;

                case 11://弓兵
                    GameData.enemyNames[i] = "弓兵";
                    //HP
                    GameData.enemyParameter[i, 1] = 180;
                    //攻撃力
                    GameData.enemyParameter[i, 4] = 30;
                    GameData.enemyParameter[i, 5] = 23;
                    GameData.enemyParameter[i, 6] = 150;
                    GameData.enemyParameter[i, 7] = 150;
                    //素早さ
                    GameData.enemyParameter[i, 8] = 15;
                    GameData.enemyParameter[i, 13] = 0;
                    break;

                case 12://兵士長
                    GameData.enemyNames[i] = "兵士長";
                    //HP
                    GameData.enemyParameter[i, 1] = 300;
                    //攻撃力
                    GameData.enemyParameter[i, 4] = 32;
                    GameData.enemyParameter[i, 5] = 25;
                    GameData.enemyParameter[i, 6] = 130;
                    GameData.enemyParameter[i, 7] = 130;
                    //素早さ
                    GameData.enemyParameter[i, 8] = 14;
                    GameData.enemyParameter[i, 13] = 0;
                    break;

                case 99://戦闘不参加
                    // Empty slots get stats of 1 and have their fight flag cleared again. Because
                    // of this, the copy loop below skips them, and their column 0 keeps the 10 set
                    // in Start.
                    GameData.enemyNames[i] = "参加しません";
                    //HP
                    GameData.enemyParameter[i, 1] = 1;
                    //攻撃力
                    GameData.enemyParameter[i, 4] = 1;
                    GameData.enemyParameter[i, 5] = 1;
                    GameData.enemyParameter[i, 6] = 1;
                    GameData.enemyParameter[i, 7] = 1;
                    //素早さ
                    GameData.enemyParameter[i, 8] = 1;
                    //変身後のID
                    GameData.enemyParameter[i, 13] = 0;
                    GameData.enemyParameter[i, 9] = 0;
                    break;

                //以下ボス
                case 100://大ボス１
                    // Boss names go into enemyNames[0]. SetEnemyName lists no boss chapter, so
                    // these names are kept.
                    GameData.enemyNames[0] = "オーガ";
                    //HP
                    GameData.enemyParameter[0, 1] = 300;
                    //攻撃力
                    GameData.enemyParameter[0, 4] = 36;
                    GameData.enemyParameter[0, 5] = 26;
                    GameData.enemyParameter[0, 6] = 90;
                    GameData.enemyParameter[0, 7] = 80;
                    //素早さ
                    GameData.enemyParameter[0, 8] = 16;
                    GameData.enemyParameter[0, 13] = 0;
                    break;

                case 200://大ボス２
                    GameData.enemyNames[0] = "巨大キノコ";
                    //HP
                    GameData.enemyParameter[0, 1] = 500;
                    //攻撃力
                    GameData.enemyParameter[0, 4] = 45;
                    GameData.enemyParameter[0, 5] = 30;
                    GameData.enemyParameter[0, 6] = 80;
                    GameData.enemyParameter[0, 7] = 100;
                    //素早さ
                    GameData.enemyParameter[0, 8] = 14;
                    GameData.enemyParameter[0, 13] = 0;
                    break;

                case 300://大ボス3
                    GameData.enemyNames[0] = "ラヴィス";
                    //HP
                    GameData.enemyParameter[0, 1] = 350;
                    //攻撃力
                    GameData.enemyParameter[0, 4] = 40;
                    GameData.enemyParameter[0, 5] = 30;
                    GameData.enemyParameter[0, 6] = 100;
                    GameData.enemyParameter[0, 7] = 100;
                    //素早さ
                    GameData.enemyParameter[0, 8] = 18;
                    GameData.enemyParameter[0, 13] = 0;
                    break;

                case 400://大ボス4
                    GameData.enemyNames[0] = "オーク";
                    //HP
                    GameData.enemyParameter[0, 1] = 500;
                    //攻撃力
                    GameData.enemyParameter[0, 4] = 50;
                    GameData.enemyParameter[0, 5] = 30;
                    GameData.enemyParameter[0, 6] = 90;
                    GameData.enemyParameter[0, 7] = 90;
                    //素早さ
                    GameData.enemyParameter[0, 8] = 17;
                    GameData.enemyParameter[0, 13] = 0;
                    break;

                case 450://大ボス4.5
                    GameData.enemyNames[0] = "アサシン";
                    //HP
                    GameData.enemyParameter[0, 1] = 600;
                    //攻撃力
                    GameData.enemyParameter[0, 4] = 35;
                    GameData.enemyParameter[0, 5] = 35;
                    GameData.enemyParameter[0, 6] = 130;
                    GameData.enemyParameter[0, 7] = 130;
                    //素早さ
                    GameData.enemyParameter[0, 8] = 21;
                    GameData.enemyParameter[0, 13] = 0;
                    break;

                // The first form regenerates HP: column 13 starts at 2500.
                case 480://大ボス5の1形態目
                    // Codes 480 and 500 are labelled as two forms of one boss. SetEnemyGroupData
                    // gives 480 to chapter 55 and 500 to chapter 72, so each form is set up in its
                    // own battle.
                    GameData.enemyNames[0] = "ワーウルフ";
                    //HP
                    GameData.enemyParameter[0, 1] = 800;
                    //攻撃力
                    GameData.enemyParameter[0, 4] = 38;
                    GameData.enemyParameter[0, 5] = 20;
                    GameData.enemyParameter[0, 6] = 150;
                    GameData.enemyParameter[0, 7] = 150;
                    //素早さ
                    GameData.enemyParameter[0, 8] = 20;
                    GameData.enemyParameter[0, 13] = 2500;
                    break;

                case 500://大ボス5の2形態目
                    GameData.enemyNames[0] = "ガルーダ";
                    //HP
                    GameData.enemyParameter[0, 1] = 800;
                    //攻撃力
                    GameData.enemyParameter[0, 4] = 45;
                    GameData.enemyParameter[0, 5] = 25;
                    GameData.enemyParameter[0, 6] = 100;
                    GameData.enemyParameter[0, 7] = 90;
                    //素早さ
                    GameData.enemyParameter[0, 8] = 24;
                    GameData.enemyParameter[0, 13] = 0;
                    break;

                case 700://大ボス6
                    GameData.enemyNames[0] = "聖剣の守護者";
                    //HP
                    GameData.enemyParameter[0, 1] = 300;
                    //攻撃力
                    GameData.enemyParameter[0, 4] = 70;
                    GameData.enemyParameter[0, 5] = 80;
                    GameData.enemyParameter[0, 6] = 500;
                    GameData.enemyParameter[0, 7] = 300;
                    //素早さ
                    GameData.enemyParameter[0, 8] = 16;
                    GameData.enemyParameter[0, 13] = 0;
                    break;

                case 800:
                    // Codes 800 and 850 share the same name but differ in stats. Code 850 has 1500
                    // HP against 800, and attack 43 against 15.
                    GameData.enemyNames[0] = "タリウス";
                    //HP
                    GameData.enemyParameter[0, 1] = 800;
                    //攻撃力
                    GameData.enemyParameter[0, 4] = 15;
                    GameData.enemyParameter[0, 5] = 30;
                    GameData.enemyParameter[0, 6] = 200;
                    GameData.enemyParameter[0, 7] = 200;
                    //素早さ
                    GameData.enemyParameter[0, 8] = 17;
                    GameData.enemyParameter[0, 13] = 0;
                    break;

                case 850:
                    GameData.enemyNames[0] = "タリウス";
                    //HP
                    GameData.enemyParameter[0, 1] = 1500;
                    //攻撃力
                    GameData.enemyParameter[0, 4] = 43;
                    GameData.enemyParameter[0, 5] = 25;
                    GameData.enemyParameter[0, 6] = 250;
                    GameData.enemyParameter[0, 7] = 250;
                    //素早さ
                    GameData.enemyParameter[0, 8] = 18;
                    GameData.enemyParameter[0, 13] = 0;
                    break;

                case 999://大ボス10
                    // The highest HP of any case, and this is the only code that Start draws at
                    // double size.
                    GameData.enemyNames[0] = "マークドラゴン";
                    //HP
                    GameData.enemyParameter[0, 1] = 2600;
                    //攻撃力
                    GameData.enemyParameter[0, 4] = 70;
                    GameData.enemyParameter[0, 5] = 30;
                    GameData.enemyParameter[0, 6] = 100;
                    GameData.enemyParameter[0, 7] = 80;
                    //素早さ
                    GameData.enemyParameter[0, 8] = 17;
                    GameData.enemyParameter[0, 13] = 0;
                    break;

                default:
                    break;
            }
        }

        //難易度設定（高ならば攻撃力が上がる，低ならばHP・素早さ・攻撃力が下がる）
        if(GameData.gameDifficulty == 1)
        {
            for (int i = 0; i < 5; i++)
            {
                //攻撃力増加
                Debug.Log("攻撃力増加前" + GameData.enemyParameter[i, 4]);
                // The hard setting multiplies attack by 1.5 and the int cast truncates the result:
                // 25 becomes 37 and 33 becomes 49. The loop covers all five slots, empty ones too,
                // where 1 becomes 1.
                GameData.enemyParameter[i, 4] = (int)(GameData.enemyParameter[i, 4] * 1.5f);
                Debug.Log("攻撃力増加後" + GameData.enemyParameter[i, 4]);
            }
        }

        // The easy setting also runs over all five slots. Attack 25 becomes 17 after 17.5 is
        // truncated, and speed drops by a flat 2. An empty slot's stats of 1 become HP 0, attack 0
        // and speed -1. Only gameDifficulty values 1 and -1 change anything; any other value
        // leaves the stats as the cases wrote them.
        if (GameData.gameDifficulty == -1)
        {
            for (int i = 0; i < 5; i++)
            {
                //HP減少
                GameData.enemyParameter[i, 1] = (int)(GameData.enemyParameter[i, 1] * 0.7f);
                //素早さ減少
                GameData.enemyParameter[i, 8] -= 2;
                //攻撃力減少
                GameData.enemyParameter[i, 4] = (int)(GameData.enemyParameter[i, 4] * 0.7f);
            }
        }

        //敵現在値代入処理

        for (int i = 0; i < 5; i++)
        {
            // This copies HP, already scaled by difficulty, into column 0 for flagged slots only.
            // It must stay after the difficulty step, or column 0 would hold the unscaled value.
            if (GameData.enemyParameter[i,9] == 1)//戦闘可能な人だけ処理を行う
            {
                GameData.enemyParameter[i, 0] = GameData.enemyParameter[i, 1];
            }
        }

        // Cards are placed only for counts of 5, 3 and 1, the counts the chapter table produces.
        // Any other count leaves every card at the position it already had. The positions are
        // world coordinates set through Transform.position.
        switch (GameData.enemyCount)//人数分配置する
        {
            // Five cards in three rows: slot 0 lowest at x -3, slots 1 and 2 at y 1.25, and slots
            // 3 and 4 highest at y 3.25 and furthest apart in x. All five use z 1.
            case 5:
                Debug.Log("5体用の配置");
                battleManager.GetComponent<BattleManager>().imageEnemyCard[0].GetComponent<Transform>().position =
                    new Vector3(-3f,-0.25f, 1f);
                battleManager.GetComponent<BattleManager>().imageEnemyCard[1].GetComponent<Transform>().position =
                    new Vector3(-4.75f, 1.25f, 1f);
                battleManager.GetComponent<BattleManager>().imageEnemyCard[2].GetComponent<Transform>().position =
                    new Vector3(-1.25f, 1.25f, 1f);
                battleManager.GetComponent<BattleManager>().imageEnemyCard[3].GetComponent<Transform>().position =
                    new Vector3(-6.375f, 3.25f, 1f);
                battleManager.GetComponent<BattleManager>().imageEnemyCard[4].GetComponent<Transform>().position =
                    new Vector3(0.5f, 3.25f, 1f);
                break;
            // Three cards: slot 0 at x -3, and slots 1 and 2 three units to either side of it at y
            // 2.7. This layout uses z 0 instead of the z 1 used for five cards.
            case 3:
                Debug.Log("3体用の配置");
                battleManager.GetComponent<BattleManager>().imageEnemyCard[0].GetComponent<Transform>().position =
                   new Vector3(-3f, 0.25f, 0f);
                battleManager.GetComponent<BattleManager>().imageEnemyCard[1].GetComponent<Transform>().position =
                    new Vector3(-6f, 2.7f, 0f);
                battleManager.GetComponent<BattleManager>().imageEnemyCard[2].GetComponent<Transform>().position =
                    new Vector3(0f, 2.7f, 0f);

                break;
            // A lone enemy, boss or not, keeps the x of -3 that slot 0 has in the other layouts,
            // at y 1.25 and z 0.
            case 1:
                //ボスは簡単のため今回は真ん中配置
                battleManager.GetComponent<BattleManager>().imageEnemyCard[0].GetComponent<Transform>().position =
                    new Vector3(-3f, 1.25f, 0f);

                break;
            default:
                break;
        }
    }

    /// <summary>
    /// This overwrites GameData.enemyNames for chapters that repeat a species, adding letters so
    /// each slot can be told apart. It only writes slots the chapter fills, so empty slots keep
    /// "参加しません". Any chapter not listed keeps the names SetEnemyData wrote.
    /// </summary>
    void SetEnemyName()
    {
        switch (GameData.chapterNum)
        {
            case 3:
                GameData.enemyNames[0] = "ホーネットA";
                GameData.enemyNames[1] = "ホーネットB";
                GameData.enemyNames[2] = "ホーネットC";
                break;
            case 4:
                GameData.enemyNames[0] = "ゴブリンA";
                GameData.enemyNames[1] = "ゴブリンB";
                GameData.enemyNames[2] = "ゴブリンC";
                GameData.enemyNames[3] = "ゴブリンD";
                GameData.enemyNames[4] = "ゴブリンE";
                break;
            case 10:
                GameData.enemyNames[0] = "肉食ウサギA";
                GameData.enemyNames[1] = "肉食ウサギB";
                GameData.enemyNames[2] = "肉食ウサギC";
                break;
            case 12:
                // In chapter 12 only slots 1 and 2 hold code 4. Slot 0, with code 1, is not
                // touched and keeps its unlettered species name.
                GameData.enemyNames[1] = "催眠キノコA";
                GameData.enemyNames[2] = "催眠キノコB";
                break;
            case 21:
                GameData.enemyNames[0] = "鉄カブトA";
                GameData.enemyNames[1] = "鉄カブトB";
                GameData.enemyNames[2] = "鉄カブトC";
                break;
            case 22:
                GameData.enemyNames[0] = "ゴロツキA";
                GameData.enemyNames[1] = "ゴロツキB";
                GameData.enemyNames[2] = "ゴロツキC";
                break;
            case 41:
                GameData.enemyNames[0] = "氷結コウモリA";
                GameData.enemyNames[1] = "氷結コウモリB";
                GameData.enemyNames[2] = "氷結コウモリC";
                break;
            case 42:
                GameData.enemyNames[0] = "氷結コウモリA";
                GameData.enemyNames[1] = "氷結コウモリB";
                GameData.enemyNames[2] = "氷結コウモリC";
                GameData.enemyNames[3] = "氷結コウモリD";
                GameData.enemyNames[4] = "氷結コウモリE";
                break;
            case 52:
                GameData.enemyNames[0] = "蠢く者A";
                GameData.enemyNames[1] = "蠢く者B";
                GameData.enemyNames[2] = "蠢く者C";
                break;
            case 53:
                GameData.enemyNames[0] = "蠢く者A";
                GameData.enemyNames[1] = "蠢く者B";
                GameData.enemyNames[2] = "蠢く者C";
                GameData.enemyNames[3] = "蠢く者D";
                GameData.enemyNames[4] = "蠢く者E";
                break;
            case 57:
                GameData.enemyNames[0] = "T-2ウルフA";
                GameData.enemyNames[1] = "T-2ウルフB";
                GameData.enemyNames[2] = "T-2ウルフC";
                break;
            case 71:
                GameData.enemyNames[0] = "レイスA";
                GameData.enemyNames[1] = "レイスB";
                GameData.enemyNames[2] = "レイスC";
                break;
            case 80:
                GameData.enemyNames[0] = "一般兵A";
                GameData.enemyNames[1] = "一般兵B";
                GameData.enemyNames[2] = "一般兵C";
                break;
            case 81:
                // Slot 0 is rewritten with the same name SetEnemyData already gave code 12. Only
                // slots 1 to 4 actually change, and the two codes in them are lettered separately,
                // each starting from A.
                GameData.enemyNames[0] = "兵士長";
                GameData.enemyNames[1] = "一般兵A";
                GameData.enemyNames[2] = "一般兵B";
                GameData.enemyNames[3] = "弓兵A";
                GameData.enemyNames[4] = "弓兵B";
                break;

            default:
                break;
        }
    }




}
