/*
 * Computes normal-attack damage for the active character against the targeted enemy and writes it
 * to BattleManager.damageToEnemy. Attack comes from character stats and skills, is reduced by half
 * the enemy's defense, then scaled by a critical roll, a formation bonus and a one-shot condition,
 * with a floor of 1 damage. JudgeCritical supplies the critical roll and widens the odds in
 * formation 6.
 */
using UnityEngine;
using UnityEngine.UI;

public class DamageManagerScript : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        // The returned roll is discarded; the visible effect is that BattleManager.critical is
        // cleared.
        JudgeCritical();
    }

    // Update is called once per frame
    void Update()
    {
    }

    //通常攻撃計算用メソッド
    public void GetDamageNormalAttack()
    {
        BattleManager.damageToEnemy = 0;

        int attackerValue = 0;
        int defenderValue = 0;
        int resultValue = 0;

        //攻撃者の攻撃力定数をセット
        switch (BattleManager.activeCharacter)
        {
            case 0:
                // Characters 0 and 1 add 1.5 per level of their slot 0 skill, truncated: stat 20
                // with level 3 gives 20 + 4 = 24; character 2 uses the stat alone.
                attackerValue = GameData.characterParameter[0, 4] + (int)(GameData.playerSkillList[0, 0] * 1.5f);
                break;
            case 1:
                attackerValue = GameData.characterParameter[1, 4] + (int)(GameData.playerSkillList[1, 0] * 1.5f);
                break;
            case 2:
                attackerValue = GameData.characterParameter[2, 4];
                break;
            default:
                break;
        }

        //条件：怒り状態で攻撃力アップ
        if (GameData.characterCondition[BattleManager.activeCharacter, 3] > 0)
        {
            // Scales by (10 + level of skill [0, 10]) / 10, so level 3 gives 24 × 1.3 = 31.
            attackerValue = (int)(attackerValue * (10f + GameData.playerSkillList[0, 10]) / 10f);

        }

        //防御者の防御力定数をセット
        defenderValue = GameData.enemyParameter[BattleManager.targetEnemy, 5];

        //暫定のダメージ計算（攻撃カスタムのみ）
        resultValue = (int)(attackerValue * 1.2f - defenderValue / 2f);

        //クリティカル判定
        BattleManager.critical = JudgeCritical();
        if (BattleManager.critical)
        {
            resultValue = (int)(resultValue * 1.8f);

            //クリティカル時、ODゲージを加算
            GameData.characterParameter[BattleManager.activeCharacter, 9] = GameData.characterParameter[BattleManager.activeCharacter, 9] + 30;
            // The +30 overdrive gain is clamped so the gauge never exceeds OVERDRIVE_MAX.
            if (GameData.characterParameter[BattleManager.activeCharacter, 9] >= BattleManager.OVERDRIVE_MAX)
            {
                GameData.characterParameter[BattleManager.activeCharacter, 9] = BattleManager.OVERDRIVE_MAX;
            }
        }

        //レイ用分析スキル
        if (BattleManager.currentFormationNum == 1)
        {
            // For example, formation level 2 gives bonus = 1.2, and skill [1,9] at level 2 gives
            // skillBonus = 1.1, so 23 becomes 30.
            float bonus = (10.0f + GameData.formationLevel[1]) / 10.0f;
            float skillBonus = 1 + GameData.playerSkillList[1, 9] * 5.0f / 100;
            resultValue = (int)(resultValue * bonus * skillBonus);
        }

        //属性補正
        //属性共通の処理
        if (GameData.characterCondition[BattleManager.activeCharacter, 13] == 1)
        {
            resultValue = (int)(resultValue * 1.8f);
            // Cleared after use, so this ×1.8 applies to one attack only.
            GameData.characterCondition[BattleManager.activeCharacter, 13] = 0;
        }

        BattleManager.damageToEnemy = resultValue;

        // Any zero or negative result, such as high defense against low attack, still deals 1.
        if (BattleManager.damageToEnemy <= 0)
        {
            BattleManager.damageToEnemy = 1;
        }

    }

    //クリティカル判定用メソッド
    public bool JudgeCritical()
    {
        BattleManager.critical = false;
        bool isCritical = false;
        int dice = 1;

        //レイの陣形：クリティカル率強化
        if (BattleManager.currentFormationNum == 6)
        {
            // Random.Range with ints excludes the maximum, so the chance is 1 in (7 − level):
            // level 2 gives 1 in 5, and level 6 gives Range(0, 1), always a critical.
            dice = Random.Range(0, 7 - GameData.formationLevel[6]);
        }
        else
        {
            // Values 0 to 11, so 1 in 12 outside formation 6.
            dice = Random.Range(0, 12);
        }
        if (dice == 0)
        {
            isCritical = true;
            Debug.Log("クリティカル判定：成功");
        }
        else
        {
            isCritical = false;
            Debug.Log("クリティカル判定：失敗");
        }

        return isCritical;
    }
}
