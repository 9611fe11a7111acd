/*
 * Fills the active character's battle skill sub-menu. It copies that character's skill levels from
 * GameData.playerSkillList into seven slots and resets the MP cost table, lowering the costs when
 * formation 7 is in use. It then turns on the button and both texts of each slot whose skill is
 * learned and affordable, and writes every slot's name and MP cost. The costs are written into the
 * shared GameData.NecessaryMPList, so the reduced values stay there after the call. Start must run
 * before DispSkillToSubCommand so the BattleManager object has been looked up.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillManagerScript : MonoBehaviour {
    /// <summary>
    /// Set by name lookup in Start. If no object named BattleManager exists it stays null, and
    /// every UI call in DispSkillToSubCommand throws a NullReferenceException.
    /// </summary>
    GameObject battleManager;

    //========================================
    //    それぞれのスキルのレベルを格納
    //    0 : ジャストガード   4 : ガードキャンセル  
    //    1 : 癒しの風         5 : ウインドクロス   
    //    2 : 風精の加護       6 : ターンスライド
    //    3 : 鼓舞
    //========================================
    int[] commandSkillLevel = new int[7];
    //========================================

    // Use this for initialization
    void Start() {
        battleManager = GameObject.Find("BattleManager");
    }

    // Update is called once per frame
    void Update() {
    }

    //スキルリストを表示
    public void DispSkillToSubCommand() {
        Debug.Log("スキルリストを表示");

        // Each character maps different playerSkillList columns onto the seven slots. Slot i
        // decides which button, texts and cost index i are used below. An activeCharacter outside
        // 0 to 2 matches no case, so the array keeps whatever an earlier call left in it.
        switch (BattleManager.activeCharacter) {
            case 0:
                commandSkillLevel[0] = GameData.playerSkillList[0, 1];
                commandSkillLevel[1] = GameData.playerSkillList[0, 4];
                commandSkillLevel[2] = GameData.playerSkillList[0, 7];
                commandSkillLevel[3] = GameData.playerSkillList[0, 10];
                commandSkillLevel[4] = GameData.playerSkillList[0, 2];
                commandSkillLevel[5] = GameData.playerSkillList[0, 8];
                commandSkillLevel[6] = GameData.playerSkillList[0, 16];
                break;
            case 1:
                commandSkillLevel[0] = GameData.playerSkillList[1, 1];
                commandSkillLevel[1] = GameData.playerSkillList[1, 13];
                commandSkillLevel[2] = GameData.playerSkillList[1, 4];
                // Character 1 has no skill in slots 3, 5 and 6. A level of 0 keeps those slots
                // hidden, because the check below needs at least level 1.
                commandSkillLevel[3] = 0;
                commandSkillLevel[4] = GameData.playerSkillList[1, 7];
                commandSkillLevel[5] = 0;
                commandSkillLevel[6] = 0;
                break;
            case 2:
                commandSkillLevel[0] = GameData.playerSkillList[2, 1];
                commandSkillLevel[1] = GameData.playerSkillList[2, 4];
                commandSkillLevel[2] = GameData.playerSkillList[2, 10];
                commandSkillLevel[3] = GameData.playerSkillList[2, 13];
                commandSkillLevel[4] = GameData.playerSkillList[2, 2];
                commandSkillLevel[5] = GameData.playerSkillList[2, 11];
                commandSkillLevel[6] = GameData.playerSkillList[2, 16];
                break;
        }

        int usableSkillCount = 0;

        //スキル使用に必要なMPを、陣形補正をかけて算出
        initNecessaryMPList();
        // initNecessaryMPList resets the costs first, so this reduction always starts from base
        // values and does not compound over repeated calls. Multiplying before the integer
        // division keeps precision, and the result truncates. With formationLevel[7] = 0, a cost
        // of 13 becomes 13 * 9 / 10 = 11, and at level 2 a cost of 5 becomes 5 * 7 / 10 = 3. Only
        // the active character's row is changed.
        if (BattleManager.currentFormationNum == 7) {
            for (int i = 0; i < 7; i++) {
                GameData.NecessaryMPList[BattleManager.activeCharacter, i] = GameData.NecessaryMPList[BattleManager.activeCharacter, i] * (10 - (GameData.formationLevel[7] + 1)) / 10;
            }
        }

        //使用可能なスキルを取得し表示を行う
        for (int i = 0; i < 7; i++) {    
            // A slot is shown only when its skill level is at least 1 and the active character's
            // parameter at index 2 is at least the possibly reduced cost, and equality counts as
            // enough. This loop only turns objects on and never turns any off.
            if (commandSkillLevel[i] >= 1 && GameData.characterParameter[BattleManager.activeCharacter, 2] >= GameData.NecessaryMPList[BattleManager.activeCharacter, i]) {
                battleManager.GetComponent<BattleManager>().buttonSubCommand[i].SetActive(true);
                battleManager.GetComponent<BattleManager>().textSubCommand[i].SetActive(true);
                battleManager.GetComponent<BattleManager>().textSubCommandMini[i].SetActive(true);
                usableSkillCount++;
            }
        }

        //使用できるスキルがないとき、メッセージウィンドウにてユーザーに通知
        if(usableSkillCount == 0) {
            // Written only when no slot passed the check above; otherwise the message text is left
            // unchanged.
            battleManager.GetComponent<BattleManager>().textMessage.GetComponent<Text>().text = "使用できるスキルがありません。";
        }

        //スキル情報を表示
        switch(BattleManager.activeCharacter) {
            // Text is written whether or not the slot was activated above. The MP shown is read
            // back from the table after the formation reduction, so it matches the value used in
            // the check.
            case 0:
                battleManager.GetComponent<BattleManager>().textSubCommand[0].GetComponent<Text>().text = "ジャストガード";
                battleManager.GetComponent<BattleManager>().textSubCommandMini[0].GetComponent<Text>().text = "HPを回復する防御 MP:" + GameData.NecessaryMPList[0, 0];

                battleManager.GetComponent<BattleManager>().textSubCommand[1].GetComponent<Text>().text = "癒しの風";
                battleManager.GetComponent<BattleManager>().textSubCommandMini[1].GetComponent<Text>().text = "味方一人のHPを回復 MP:" + GameData.NecessaryMPList[0, 1];

                battleManager.GetComponent<BattleManager>().textSubCommand[2].GetComponent<Text>().text = "風精の加護";
                battleManager.GetComponent<BattleManager>().textSubCommandMini[2].GetComponent<Text>().text = "味方全体の防御力が上昇 MP:" + GameData.NecessaryMPList[0, 2];

                battleManager.GetComponent<BattleManager>().textSubCommand[3].GetComponent<Text>().text = "鼓舞";
                battleManager.GetComponent<BattleManager>().textSubCommandMini[3].GetComponent<Text>().text = "味方全体の攻撃力が上昇 MP:" + GameData.NecessaryMPList[0, 3];

                battleManager.GetComponent<BattleManager>().textSubCommand[4].GetComponent<Text>().text = "ガードキャンセル";
                battleManager.GetComponent<BattleManager>().textSubCommandMini[4].GetComponent<Text>().text = "反撃する防御 MP:" + GameData.NecessaryMPList[0, 4];

                battleManager.GetComponent<BattleManager>().textSubCommand[5].GetComponent<Text>().text = "ウィンドクロス";
                battleManager.GetComponent<BattleManager>().textSubCommandMini[5].GetComponent<Text>().text = "全体の魔法防御が上昇 MP:" + GameData.NecessaryMPList[0, 5];

                battleManager.GetComponent<BattleManager>().textSubCommand[6].GetComponent<Text>().text = "ターンスライド";
                battleManager.GetComponent<BattleManager>().textSubCommandMini[6].GetComponent<Text>().text = "味方一人を即行動させる MP:" + GameData.NecessaryMPList[0, 6];
                break;
            // Only slots 0, 1, 2 and 4 are written for character 1. Slots 3, 5 and 6 keep their
            // earlier text, matching the zero levels that keep them hidden.
            case 1:
                battleManager.GetComponent<BattleManager>().textSubCommand[0].GetComponent<Text>().text = "レイジスラッシュ";
                battleManager.GetComponent<BattleManager>().textSubCommandMini[0].GetComponent<Text>().text = "敵1体に渾身の一撃 MP:" + GameData.NecessaryMPList[1, 0];

                battleManager.GetComponent<BattleManager>().textSubCommand[1].GetComponent<Text>().text = "ダブルアタック";
                battleManager.GetComponent<BattleManager>().textSubCommandMini[1].GetComponent<Text>().text = "ランダムに2回攻撃 MP:" + GameData.NecessaryMPList[1, 1];

                battleManager.GetComponent<BattleManager>().textSubCommand[2].GetComponent<Text>().text = "剣気集中";
                battleManager.GetComponent<BattleManager>().textSubCommandMini[2].GetComponent<Text>().text = "自分自身のMPを回復 MP:" + GameData.NecessaryMPList[1, 2];

                battleManager.GetComponent<BattleManager>().textSubCommand[4].GetComponent<Text>().text = "ターンスパイク";
                battleManager.GetComponent<BattleManager>().textSubCommandMini[4].GetComponent<Text>().text = "敵1体の行動を遅らせる MP:" + GameData.NecessaryMPList[1, 4];
                break;
            case 2:
                battleManager.GetComponent<BattleManager>().textSubCommand[0].GetComponent<Text>().text = "ファイア";
                battleManager.GetComponent<BattleManager>().textSubCommandMini[0].GetComponent<Text>().text = "敵1体に炎の魔法 MP:" + GameData.NecessaryMPList[2, 0];

                battleManager.GetComponent<BattleManager>().textSubCommand[1].GetComponent<Text>().text = "アイスブラスト";
                battleManager.GetComponent<BattleManager>().textSubCommandMini[1].GetComponent<Text>().text = "敵1体に氷の魔法 MP:" + GameData.NecessaryMPList[2, 1];

                battleManager.GetComponent<BattleManager>().textSubCommand[2].GetComponent<Text>().text = "ヒール";
                battleManager.GetComponent<BattleManager>().textSubCommandMini[2].GetComponent<Text>().text = "味方1人のHPを回復 MP:" + GameData.NecessaryMPList[2, 2];

                battleManager.GetComponent<BattleManager>().textSubCommand[3].GetComponent<Text>().text = "リフレッシュ";
                battleManager.GetComponent<BattleManager>().textSubCommandMini[3].GetComponent<Text>().text = "味方1人の状態異常を回復 MP:" + GameData.NecessaryMPList[2, 3];

                // Column 13 is the same level that was copied into slot 3 for this character. Only
                // when it equals exactly 3 are the slot 3 name and description replaced, and the
                // cost still comes from index 3.
                if (GameData.playerSkillList[2, 13] == 3) {
                    battleManager.GetComponent<BattleManager>().textSubCommand[3].GetComponent<Text>().text = "リフレッシュオール";
                    battleManager.GetComponent<BattleManager>().textSubCommandMini[3].GetComponent<Text>().text = "全員の状態異常を回復 MP:" + GameData.NecessaryMPList[2, 3];
                }

                battleManager.GetComponent<BattleManager>().textSubCommand[4].GetComponent<Text>().text = "フレイムバースト";
                battleManager.GetComponent<BattleManager>().textSubCommandMini[4].GetComponent<Text>().text = "敵全体に炎の魔法 MP:" + GameData.NecessaryMPList[2, 4];

                battleManager.GetComponent<BattleManager>().textSubCommand[5].GetComponent<Text>().text = "パーティヒール";
                battleManager.GetComponent<BattleManager>().textSubCommandMini[5].GetComponent<Text>().text = "味方全体のHPを回復 MP:" + GameData.NecessaryMPList[2, 5];
                
                    battleManager.GetComponent<BattleManager>().textSubCommand[6].GetComponent<Text>().text = "リアクティブ";
                battleManager.GetComponent<BattleManager>().textSubCommandMini[6].GetComponent<Text>().text = "味方1人の戦闘不能を回復 MP:" + GameData.NecessaryMPList[2, 6];
                break;
            // For any other character no text is written, so all labels keep their earlier values.
            default:
                break;
        }
    }

    /// <summary>
    /// Writes the base MP cost of all seven slots for characters 0 to 2 into the shared table,
    /// overwriting any reduction from an earlier call. The zero entries are the slots whose level
    /// is forced to 0 for character 1, so they stay 0 after any reduction.
    /// </summary>
    void initNecessaryMPList() {
        //アインの必要MP
        GameData.NecessaryMPList[0, 0] = 6;
        GameData.NecessaryMPList[0, 1] = 5;
        GameData.NecessaryMPList[0, 2] = 5;
        GameData.NecessaryMPList[0, 3] = 5;
        GameData.NecessaryMPList[0, 4] = 7;
        GameData.NecessaryMPList[0, 5] = 6;
        GameData.NecessaryMPList[0, 6] = 3;

        //ジンの必要MP
        GameData.NecessaryMPList[1, 0] = 7;
        GameData.NecessaryMPList[1, 1] = 8;
        GameData.NecessaryMPList[1, 2] = 0;
        GameData.NecessaryMPList[1, 3] = 0;
        GameData.NecessaryMPList[1, 4] = 7;
        GameData.NecessaryMPList[1, 5] = 0;
        GameData.NecessaryMPList[1, 6] = 0;

        //ゼノの必要MP
        GameData.NecessaryMPList[2, 0] = 5;
        GameData.NecessaryMPList[2, 1] = 5;
        GameData.NecessaryMPList[2, 2] = 5;
        GameData.NecessaryMPList[2, 3] = 6;
        GameData.NecessaryMPList[2, 4] = 13;
        GameData.NecessaryMPList[2, 5] = 12;
        GameData.NecessaryMPList[2, 6] = 8;
    }
}
