/*
 * Runs the party's battle skills as chains of timed steps. A public entry method posts a message
 * and charges MP from GameData.characterParameter column 2; most entry methods also call
 * UseTurnWait. Later steps are scheduled with Invoke by string name, and they play sounds and
 * animations and change GameData. Steps pass data through BattleManager statics such as
 * targetEnemy, targetCharacterBySystem, activeCharacter and damageToEnemy, and through this
 * component's fields. Most chains end by starting BattleManager's TurnWaitRestart coroutine. Fire,
 * Ice Blast, Rage Slash and a single-enemy Infinity Sword instead leave damageToEnemy for
 * BattleManager.NormalAttackStep2. Start must run first, because every step reaches the managers
 * through the objects it finds.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillCommandManager : MonoBehaviour
{
    /// <summary>
    /// Manager objects found by name in Start. Each step fetches the needed component with
    /// GetComponent at the moment of use, so nothing here is cached beyond the GameObject.
    /// </summary>
    private GameObject battleManager;
    /// <summary>
    /// Used only by the target-selection methods, which switch on per-character buttons in
    /// TargetButtonManager.buttonTargetPlayer.
    /// </summary>
    private GameObject targetButtonManager;
    private GameObject damageManager;
    private GameObject formationManager;
    //ヒール時のHP回復量
    private float hpRecovery;
    //ダブルアッタックで使用
    private int doubleAttackCount;
    /// <summary>
    /// Kept as a field rather than a local, so when AutoTargetSelectDoubleAttack calls itself
    /// again, the outer call returns the index drawn by the innermost call.
    /// </summary>
    private int doubleAttackTarget;
    //フレイムバーストで対象敵のターゲット数
    private int flameBurstCount;

    /// <summary>
    /// Holds the amount DispValueDownEnemyTW subtracts from the target enemy's turn-wait gauge. It
    /// is set by the skill-level switch or by overdrive.
    /// </summary>
    private int turnSpikeShave;

    /// <summary>
    /// Computed once in InfinitySwordStep1. Every later Infinity Sword step copies this value into
    /// damageToEnemy without recomputing it.
    /// </summary>
    private int infinitySwordDamage;

    // Start is called before the first frame update
    void Start()
    {
        // GameObject.Find only returns active objects, so each of these managers must be active in
        // the scene when this component starts, or every skill step will fail on a null object.
        battleManager = GameObject.Find("BattleManager");
        targetButtonManager = GameObject.Find("TargetButtonManager");
        damageManager = GameObject.Find("DamageManager");
        formationManager = GameObject.Find("FormationManager");
    }

    // Update is called once per frame
    void Update()
    {

    }

    //引数で指定したキャラにフラッシュ周辺エフェクトを発動させる
    public void FlashPlayerLayer(int playerNum)
    {
        // The layer is activated before it is positioned and animated, because an inactive
        // GameObject's Animator does not play.
        battleManager.GetComponent<BattleManager>().imagePlayerLayer.SetActive(true);
        // Characters sit 4.125 units apart starting at x = -5.925, so playerNum 0, 1 and 2 put the
        // layer at x = -5.925, -1.8 and 2.325.
        battleManager.GetComponent<BattleManager>().imagePlayerLayer.GetComponent<Transform>().position = new Vector3(-5.925f + 4.125f * playerNum, -4.275f, 1.0f);
        AnimatorStateInfo stateInfo = battleManager.GetComponent<BattleManager>().imagePlayerLayer.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
        // If the flash state is already running, Play with normalized time 0 restarts it from the
        // beginning. Otherwise the isFlash trigger moves the Animator into it; a trigger set while
        // already in the state would not restart it.
        if (stateInfo.fullPathHash == Animator.StringToHash("Base Layer.flash@playerLayer"))
        {
            battleManager.GetComponent<BattleManager>().imagePlayerLayer.GetComponent<Animator>().Play(stateInfo.fullPathHash, 0, 0);
        }
        else
        {
            battleManager.GetComponent<BattleManager>().imagePlayerLayer.GetComponent<Animator>().SetTrigger("isFlash");
        }
    }

    //引数で指定したキャラにヒール周辺エフェクトを発動させる
    private void HealPlayerLayer(int playerNum)
    {
        // Same placement as FlashPlayerLayer, but it drives the heal state and the isHeal trigger
        // on the same shared imagePlayerLayer. A heal and a flash cannot show at once.
        battleManager.GetComponent<BattleManager>().imagePlayerLayer.SetActive(true);
        battleManager.GetComponent<BattleManager>().imagePlayerLayer.GetComponent<Transform>().position = new Vector3(-5.925f + 4.125f * playerNum, -4.275f, 1.0f);
        AnimatorStateInfo stateInfo = battleManager.GetComponent<BattleManager>().imagePlayerLayer.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);


        // Restart-or-trigger: a heal already playing is rewound to time 0 so that back-to-back
        // heals each show a full effect.
        if (stateInfo.fullPathHash == Animator.StringToHash("Base Layer.heal@playerLayer"))
        {
            battleManager.GetComponent<BattleManager>().imagePlayerLayer.GetComponent<Animator>().Play(stateInfo.fullPathHash, 0, 0);
        }
        else
        {
            battleManager.GetComponent<BattleManager>().imagePlayerLayer.GetComponent<Animator>().SetTrigger("isHeal");
        }
    }

    //ファイヤー攻撃
    public void FireStep1()
    {
        // Sound, message, turn wait, animation and MP cost all happen in the same frame. Only the
        // hand-off to NormalAttackStep2 and the message clear are delayed.
        SoundManager.Instance.PlaySE((int)SoundManager.SE.Fire);
        battleManager.GetComponent<BattleManager>().textMessage.GetComponent<Text>().text = "タウルはファイアを使った！";
        battleManager.GetComponent<BattleManager>().UseTurnWait();
        FireAnimation();
        // Row 2 is the caster and column 2 is current MP. NecessaryMPList row 2 holds that
        // caster's costs, one column per skill, and column 0 is read here.
        GameData.characterParameter[2, 2] -= GameData.NecessaryMPList[2, 0];
        battleManager.GetComponent<BattleManager>().DispPlayerStatus();
        // CalculateDamageOfMagic picks skill level and resistance column from
        // BattleManager.battleSubCommandActNum, so that static must already be Fire. The result
        // stays in the shared static for the step GoNormalAttackStep2 starts.
        BattleManager.damageToEnemy = CalculateDamageOfMagic();
        //もし敵が炎の属性に弱い場合には、攻撃が敵を倒せるダメージでなければバーンのチェック判定に進む
        if (GameData.enemyParameter[BattleManager.targetEnemy, 6] < 600 && BattleManager.damageToEnemy < GameData.enemyParameter[BattleManager.targetEnemy, 0])
        {
            // Example: with enemy column 6 at 80 and column 0 at 120, a 90-damage hit goes on to
            // the burn roll, while a 130-damage hit skips it. Column 6 at 600 or more skips the
            // roll for any damage.
            JudgeBurn();
        }
        // The text clears 0.2 s after the hand-off, so the next step starts while the skill's
        // message is still on screen.
        Invoke("GoNormalAttackStep2", 0.6f);
        Invoke("ClearBattleTextMessage", 0.8f);
    }

    //ファイヤー攻撃後にバトルマネージャーの通常攻撃のプログラムを呼び出す
    private void GoNormalAttackStep2()
    {
        // The delayed Invoke calls need this private wrapper because they can only target methods
        // on this component by name.
        battleManager.GetComponent<BattleManager>().NormalAttackStep2();
    }

    //ファイヤーのアニメーション
    private void FireAnimation()
    {
        // Takes the world position of the targeted enemy card, so targetEnemy must be set before
        // the animation is called.
        Vector3 enemyPosition = battleManager.GetComponent<BattleManager>().imageEnemyCard[BattleManager.targetEnemy].GetComponent<Transform>().position;
        //アニメーションレイヤーに敵の座標情報を入力する
        battleManager.GetComponent<BattleManager>().animationCardLayer.GetComponent<Transform>().position = enemyPosition;
        battleManager.GetComponent<BattleManager>().animationCardLayer.GetComponent<Animator>().SetTrigger("isFireAnime");
    }

    //バトルメッセージを初期化する
    private void ClearBattleTextMessage()
    {
        battleManager.GetComponent<BattleManager>().textMessage.GetComponent<Text>().text = string.Empty;
    }

    private void JudgeBurn()
    {
        // Random.Range with int arguments excludes the upper bound, so the roll is 0, 1, 2 or 3.
        int probability = Random.Range(0, 4);
        // The roll succeeds when it is at most the Fire level: level 1 hits on 0 or 1 (50%), level
        // 2 on 0 to 2 (75%), and level 3 on any roll.
        if (probability <= GameData.playerSkillList[2, 1])
        {
            // The flag is only ever raised here, never lowered.
            if (!BattleManager.firstBadConditionFlagToEnemy) BattleManager.firstBadConditionFlagToEnemy = true;
            // Writes 50 + 50 × level into the enemy's column 10: level 1 gives 100, level 2 gives
            // 150, level 3 gives 200. This overwrites any value already there.
            GameData.enemyParameter[BattleManager.targetEnemy, 10] = 50 + 50 * GameData.playerSkillList[2, 1];
        }
    }

    //アイスブラスト
    public void IceBlastStep1()
    {
        // Mirrors FireStep1 but charges NecessaryMPList[2, 1]. battleSubCommandActNum must be
        // IceBrust for the damage to use the Ice Blast level and column 7.
        SoundManager.Instance.PlaySE((int)SoundManager.SE.Ice);
        battleManager.GetComponent<BattleManager>().textMessage.GetComponent<Text>().text = "タウルはアイスブラストを使った！";
        battleManager.GetComponent<BattleManager>().UseTurnWait();
        IceBlastAnimation();
        GameData.characterParameter[2, 2] -= GameData.NecessaryMPList[2, 1];
        battleManager.GetComponent<BattleManager>().DispPlayerStatus();
        // Damage is computed after the MP is paid and the status redrawn, but before the frostbite
        // check that reads it.
        BattleManager.damageToEnemy = CalculateDamageOfMagic();
        //もし敵が氷の属性に弱い場合には、攻撃が敵を倒せるダメージでなければ凍傷のチェック判定に進む
        if (GameData.enemyParameter[BattleManager.targetEnemy, 7] < 600 && BattleManager.damageToEnemy < GameData.enemyParameter[BattleManager.targetEnemy, 0])
        {
            // Column 7 is the resistance column that CalculateDamageOfMagic divides by for Ice
            // Blast. The frostbite roll is skipped when it is 600 or more, or when the hit reaches
            // the enemy's column 0.
            JudgeFrostbite();
        }
        Invoke("GoNormalAttackStep2", 0.6f);
        Invoke("ClearBattleTextMessage", 0.8f);
    }

    //アイスブラストのアニメーション
    private void IceBlastAnimation()
    {
        Debug.Log("氷の魔法のアニメ");
        Vector3 enemyPosition = battleManager.GetComponent<BattleManager>().imageEnemyCard[BattleManager.targetEnemy].GetComponent<Transform>().position;
        //アニメーションレイヤーに敵の座標情報を入力する
        battleManager.GetComponent<BattleManager>().animationCardLayer.GetComponent<Transform>().position = enemyPosition;
        // Scales the shared animation layer to 3 × 3 before triggering. The other animations in
        // this file set only the layer's position.
        battleManager.GetComponent<BattleManager>().animationCardLayer.GetComponent<Transform>().localScale = new Vector3(3.0f, 3.0f, 1.0f);
        battleManager.GetComponent<BattleManager>().animationCardLayer.GetComponent<Animator>().SetTrigger("isIceAnime");
    }

    //凍傷スキルの判定
    private void JudgeFrostbite()
    {
        // Same odds as JudgeBurn, using the Ice Blast level from playerSkillList[2, 4]: level 1
        // gives 50%, level 2 gives 75%, level 3 gives 100%.
        int probability = Random.Range(0, 4);
        if (probability <= GameData.playerSkillList[2, 4])
        {
            if (!BattleManager.firstBadConditionFlagToEnemy) BattleManager.firstBadConditionFlagToEnemy = true;
            // Writes 50 + 50 × level into enemy column 11, so level 2 stores 150. Any earlier
            // value is replaced.
            GameData.enemyParameter[BattleManager.targetEnemy, 11] = 50 + 50 * GameData.playerSkillList[2, 4];
        }
    }

    //魔法系のダメージ算出
    private int CalculateDamageOfMagic()
    {
        // Builds the magic damage by multiplying a base value through several optional factors.
        // Encourage, skill level, formation, resistance, critical and overdrive are applied in
        // that order, then the result is truncated.
        float damageOfMagic = 0;
        //魔力の合計値を求める
        int totalMagicValue = GameData.characterParameter[2, 6] + GameData.playerSkillList[2, 0];
        //魔力に係数をかけて整数に丸める
        damageOfMagic = totalMagicValue * totalMagicValue / 10.0f;
        // The square is taken in int before dividing by 10.0f: magic 40 plus skill level 2 gives
        // 42 × 42 = 1764, which becomes 176.4.
        Debug.Log("基本ダメージ" + damageOfMagic);

        //鼓舞ステート有効な場合
        if (GameData.characterCondition[2, 3] > 0)
        {
            // Encourage is read from character 2's condition column 3, not from activeCharacter.
            // With playerSkillList[0, 10] at 2 the factor is 12/10, so 176.4 becomes 211.68.
            damageOfMagic = damageOfMagic * (10.0f + GameData.playerSkillList[0, 10]) / 10.0f;
            Debug.Log("鼓舞補正ダメージ" + damageOfMagic);
        }

        //スキルレベルによる係数計算
        int skillLevel = 0;
        // Flame Burst calls this method once per enemy, so battleSubCommandActNum has to stay on
        // FrameBurst until that chain ends, or later enemies use a different level.
        switch (BattleManager.battleSubCommandActNum)
        {
            case (int)BattleManager.battleSubCommand.Fire:
                skillLevel = GameData.playerSkillList[2, 1];
                break;
            case (int)BattleManager.battleSubCommand.IceBrust:
                skillLevel = GameData.playerSkillList[2, 4];
                break;
            case (int)BattleManager.battleSubCommand.FrameBurst:
                skillLevel = GameData.playerSkillList[2, 2];
                break;
        }
        // Each skill level above 1 adds 30%. Level 1 gives 1.0, level 2 gives 1.3 and level 3
        // gives 1.6. Any other sub-command leaves skillLevel at 0, which gives a factor of 0.7.
        float factorOfSkill = 1.0f + (skillLevel - 1) * 0.3f;
        damageOfMagic *= factorOfSkill;
        Debug.Log("係数:" + factorOfSkill + " スキルレベル補正ダメージ:" + damageOfMagic);

        //六芒の陣であるか調査
        if (BattleManager.currentFormationNum == 3)
        {
            // Formation 3 bonus: with formationLevel[3] at 2 and playerSkillList[1, 9] at 1, the
            // bonus is 1.2 × 1.05 = 1.26. The same two-part bonus is used by every heal in this
            // file.
            float bonus = (10.0f + GameData.formationLevel[3]) / 10.0f;
            // The skill level times 5 is an int product, and dividing by 100.0f turns it into a
            // fraction, so level 1 adds 5%.
            bonus *= 1.0f + GameData.playerSkillList[1, 9] * 5 / 100.0f;
            Debug.Log("六芒の陣によるダメージ補正：" + bonus);
            damageOfMagic *= bonus;
        }

        Debug.Log("魔法耐性前ダメージ" + damageOfMagic);
        // Flame Burst divides by the same column 6 as Fire, while Ice Blast uses column 7. A
        // column value of 100 leaves the damage unchanged, 50 doubles it and 200 halves it.
        switch (BattleManager.battleSubCommandActNum)
        {
            case (int)BattleManager.battleSubCommand.Fire:
                damageOfMagic *= 100.0f / GameData.enemyParameter[BattleManager.targetEnemy, 6];
                Debug.Log("魔法耐性後ダメージ" + damageOfMagic);
                break;
            case (int)BattleManager.battleSubCommand.IceBrust:
                damageOfMagic *= 100.0f / GameData.enemyParameter[BattleManager.targetEnemy, 7];
                Debug.Log("魔法耐性後ダメージ" + damageOfMagic);
                break;
            case (int)BattleManager.battleSubCommand.FrameBurst:
                damageOfMagic *= 100.0f / GameData.enemyParameter[BattleManager.targetEnemy, 6];
                Debug.Log("魔法耐性後ダメージ" + damageOfMagic);
                break;
        }
        // The critical roll comes from DamageManagerScript. Its result is also left in
        // BattleManager.critical, so the same roll is visible outside this method.
        BattleManager.critical = damageManager.GetComponent<DamageManagerScript>().JudgeCritical();

        if (BattleManager.critical)
        {
            damageOfMagic *= 1.8f;
            Debug.Log("クリティカル補正あり");
        }

        //オーバードライブステートが有効か確認
        if (GameData.characterCondition[BattleManager.activeCharacter, 13] == 1)
        {
            // Critical and overdrive stack multiplicatively, so a critical hit under overdrive
            // deals 1.8 × 1.8 = 3.24 times the earlier value.
            Debug.Log("オーバードライブ補正あり");
            damageOfMagic *= 1.8f;
            //オーバードライブは一回の攻撃で解除される
            GameData.characterCondition[BattleManager.activeCharacter, 13] = 0;
        }
        Debug.Log("魔法最終ダメージ値：" + damageOfMagic);
        // Example for Fire at level 2: 176.4 × 1.3 = 229.32. With no encourage, formation,
        // critical or overdrive and column 6 at 100, the cast truncates this to 229.
        return (int)damageOfMagic;
    }

    //ヒール攻撃
    public void HealStep1()
    {
        // The heal effect starts at once on the chosen character, while the sound is delayed 0.3 s
        // through RecoverySE.
        HealPlayerLayer(BattleManager.targetCharacterBySystem);
        Invoke("RecoverySE", 0.3f);
        battleManager.GetComponent<BattleManager>().textMessage.GetComponent<Text>().text = "タウルはヒールを使った！";
        battleManager.GetComponent<BattleManager>().UseTurnWait();
        // Charges NecessaryMPList[2, 2] from character 2. The target, taken from
        // targetCharacterBySystem, must already be chosen before this runs.
        GameData.characterParameter[2, 2] -= GameData.NecessaryMPList[2, 2];
        battleManager.GetComponent<BattleManager>().DispPlayerStatus();
        // Base heal is 35 + 15 × level: level 1 gives 50, level 2 gives 65, level 3 gives 80.
        // HealStep2 reads this field 0.7 s later, and PartyHealStep4 and HealingWindStep1 write
        // the same field.
        hpRecovery = 35 + GameData.playerSkillList[2, 10] * 15;
        Debug.Log("HP回復量（基本値35 + ヒールLV（1〜3）×15）:" + (int)hpRecovery);
        Invoke("HealStep2", 0.7f);
    }

    /// <summary>
    /// Applies the formation and overdrive factors to the stored amount, adds it to the target's HP
    /// in column 0, and caps it at column 1.
    /// </summary>
    private void HealStep2()
    {
        //六芒の陣であるか調査
        if (BattleManager.currentFormationNum == 3)
        {
            // Example: 65 × 1.26 = 81.9. If overdrive is also active it becomes 147.42, and the
            // int cast adds 147 HP.
            float bonus = (10.0f + GameData.formationLevel[3]) / 10.0f;
            bonus *= 1.0f + GameData.playerSkillList[1, 9] * 5 / 100.0f;
            hpRecovery = hpRecovery * bonus;
        }

        //オーバードライブステートが有効か確認
        if (GameData.characterCondition[BattleManager.activeCharacter, 13] == 1)
        {
            Debug.Log("オーバードライブ補正あり");
            // Overdrive is checked on activeCharacter, the caster, and is consumed by this heal.
            hpRecovery *= 1.8f;
            //オーバードライブは一回の攻撃で解除される
            GameData.characterCondition[BattleManager.activeCharacter, 13] = 0;
        }
        // Adds the truncated amount first and caps afterwards. A target at 90/100 healed by 65
        // ends at 100 and gets the full-recovery message.
        GameData.characterParameter[BattleManager.targetCharacterBySystem, 0] += (int)hpRecovery;
        Debug.Log("HP回復量（最終値）:" + hpRecovery);
        if (GameData.characterParameter[BattleManager.targetCharacterBySystem, 0] >= GameData.characterParameter[BattleManager.targetCharacterBySystem, 1])
        {
            GameData.characterParameter[BattleManager.targetCharacterBySystem, 0] = GameData.characterParameter[BattleManager.targetCharacterBySystem, 1];
            battleManager.GetComponent<BattleManager>().textMessage.GetComponent<Text>().text = GameData.characterName[BattleManager.targetCharacterBySystem] + "のHPが全快！";
        }
        else battleManager.GetComponent<BattleManager>().textMessage.GetComponent<Text>().text = GameData.characterName[BattleManager.targetCharacterBySystem] + "のHPが" + hpRecovery + "回復！";
        battleManager.GetComponent<BattleManager>().DispPlayerStatus();
        Invoke("ClearBattleTextMessage", 1.0f);
        // The coroutine is started on BattleManager by name, so it belongs to that component, and
        // 1.2 is passed to it as its argument.
        battleManager.GetComponent<BattleManager>().StartCoroutine("TurnWaitRestart", 1.2f);
    }

    //回復サウンド
    private void RecoverySE()
    {
        SoundManager.Instance.PlaySE((int)SoundManager.SE.Recovery);
    }
    //リフレッシュ攻撃
    public void RefleshStep1()
    {
        // Same target and effect as a heal but with no sound. The status change itself waits 0.7 s
        // in RefreshStep2.
        HealPlayerLayer(BattleManager.targetCharacterBySystem);
        battleManager.GetComponent<BattleManager>().textMessage.GetComponent<Text>().text = "タウルはリフレッシュを使った！";
        battleManager.GetComponent<BattleManager>().UseTurnWait();
        // Uses cost column 3. RefreshAllStep1 charges the same NecessaryMPList[2, 3] entry.
        GameData.characterParameter[2, 2] -= GameData.NecessaryMPList[2, 3];
        battleManager.GetComponent<BattleManager>().DispPlayerStatus();
        Invoke("RefreshStep2", 0.7f);
    }
    private void RefreshStep2()
    {
        // Clears condition columns 6, 7 and 8 and sets column 2 to 1 on the target, whatever
        // column 1 holds. HealingWindStep1 and ElixirStep2 clear the same three columns.
        GameData.characterCondition[BattleManager.targetCharacterBySystem, 6] = 0;
        GameData.characterCondition[BattleManager.targetCharacterBySystem, 7] = 0;
        GameData.characterCondition[BattleManager.targetCharacterBySystem, 8] = 0;
        GameData.characterCondition[BattleManager.targetCharacterBySystem, 2] = 1;
        battleManager.GetComponent<BattleManager>().textMessage.GetComponent<Text>().text = GameData.characterName[BattleManager.targetCharacterBySystem] + "の状態異常が回復!";
        battleManager.GetComponent<BattleManager>().DispPlayerStatus();
        Invoke("ClearBattleTextMessage", 1.0f);
        battleManager.GetComponent<BattleManager>().StartCoroutine("TurnWaitRestart", 1.2f);
    }
    //リフレッシュオール
    public void RefreshAllStep1()
    {
        // No target is selected for a party-wide skill, so the cancel button is hidden at once.
        battleManager.GetComponent<BattleManager>().buttonCancel.SetActive(false);
        battleManager.GetComponent<BattleManager>().textMessage.GetComponent<Text>().text = "タウルはリフレッシュオールを使った！";
        battleManager.GetComponent<BattleManager>().UseTurnWait();
        GameData.characterParameter[2, 2] -= GameData.NecessaryMPList[2, 3];
        battleManager.GetComponent<BattleManager>().DispPlayerStatus();
        // Columns 6 to 8 are cleared for all three rows. Column 2 is set back to 1 only for rows
        // whose column 1 is 1 and column 2 is 0, so a row with column 1 at 0 keeps column 2 at 0.
        for (int i = 0; i < 3; i++)
        {
            GameData.characterCondition[i, 6] = 0;
            GameData.characterCondition[i, 7] = 0;
            GameData.characterCondition[i, 8] = 0;
            if (GameData.characterCondition[i, 1] == 1 && GameData.characterCondition[i, 2] == 0)
            {
                GameData.characterCondition[i, 2] = 1;
            }
        }
        // The state changes are already done. Steps 2 to 4 only play flashes and sounds across the
        // three slots, 0.6 s and then 0.4 s apart.
        Invoke("RefreshAllStep2", 0.6f);
    }
    //リフレッシュオールフラッシュ0
    private void RefreshAllStep2()
    {
        // Slot 0 flashes only if its column 1 is 1. Slot 1 is then either flashed by
        // RefreshAllStep3 or skipped by going straight to RefreshAllStep4, which plays for slot 2
        // with no check of its own.
        if (GameData.characterCondition[0, 1] == 1)
        {
            SoundManager.Instance.PlaySE((int)SoundManager.SE.Recovery);
            // This moves imagePlayerLayer without activating it, unlike HealPlayerLayer, so it
            // relies on the layer already being active.
            battleManager.GetComponent<BattleManager>().imagePlayerLayer.GetComponent<Transform>().position = new Vector3(-5.925f, -4.275f, 1.0f);
            AnimatorStateInfo stateInfo = battleManager.GetComponent<BattleManager>().imagePlayerLayer.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
            if (stateInfo.fullPathHash == Animator.StringToHash("Base Layer.heal@playerLayer"))
            {
                battleManager.GetComponent<BattleManager>().imagePlayerLayer.GetComponent<Animator>().Play(stateInfo.fullPathHash, 0, 0);
            }
            else
            {
                battleManager.GetComponent<BattleManager>().imagePlayerLayer.GetComponent<Animator>().SetTrigger("isHeal");
            }

        }
        if (GameData.characterCondition[1, 1] == 1)
        {
            Invoke("RefreshAllStep3", 0.4f);
        }
        else Invoke("RefreshAllStep4", 0.4f);
    }
    //リフレッシュオールフラッシュ1
    private void RefreshAllStep3()
    {
        // Slot 1 sits one 4.125 step right of slot 0, at x = -1.8.
        SoundManager.Instance.PlaySE((int)SoundManager.SE.Recovery);
        battleManager.GetComponent<BattleManager>().imagePlayerLayer.GetComponent<Transform>().position = new Vector3(-5.925f + 4.125f, -4.275f, 1.0f);
        AnimatorStateInfo stateInfo = battleManager.GetComponent<BattleManager>().imagePlayerLayer.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
        if (stateInfo.fullPathHash == Animator.StringToHash("Base Layer.heal@playerLayer"))
        {
            battleManager.GetComponent<BattleManager>().imagePlayerLayer.GetComponent<Animator>().Play(stateInfo.fullPathHash, 0, 0);
        }
        else
        {
            battleManager.GetComponent<BattleManager>().imagePlayerLayer.GetComponent<Animator>().SetTrigger("isHeal");
        }
        Invoke("RefreshAllStep4", 0.4f);
    }
    //リフレッシュオールフラッシュ2
    private void RefreshAllStep4()
    {
        // Slot 2 is at x = -5.925 + 8.25 = 2.325. This step also closes the chain, with the
        // message at 0.7 s and the clear and turn restart at 1.2 s.
        SoundManager.Instance.PlaySE((int)SoundManager.SE.Recovery);
        battleManager.GetComponent<BattleManager>().imagePlayerLayer.GetComponent<Transform>().position = new Vector3(-5.925f + 4.125f * 2, -4.275f, 1.0f);
        AnimatorStateInfo stateInfo = battleManager.GetComponent<BattleManager>().imagePlayerLayer.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
        if (stateInfo.fullPathHash == Animator.StringToHash("Base Layer.heal@playerLayer"))
        {
            battleManager.GetComponent<BattleManager>().imagePlayerLayer.GetComponent<Animator>().Play(stateInfo.fullPathHash, 0, 0);
        }
        else
        {
            battleManager.GetComponent<BattleManager>().imagePlayerLayer.GetComponent<Animator>().SetTrigger("isHeal");
        }
        Invoke("RefreshAllMessage", 0.7f);
        battleManager.GetComponent<BattleManager>().DispPlayerStatus();
        Invoke("ClearBattleTextMessage", 1.2f);
        battleManager.GetComponent<BattleManager>().StartCoroutine("TurnWaitRestart", 1.2f);
    }
    //リフレッシュオールの影響を受けた場合のテキスト
    private void RefreshAllMessage()
    {
        battleManager.GetComponent<BattleManager>().textMessage.GetComponent<Text>().text = "パーティ全体の状態異常が回復!";
    }

    //パーティヒール
    public void PartyHealStep1()
    {
        // Charges cost column 5. The party-wide HP change waits for PartyHealStep4.
        battleManager.GetComponent<BattleManager>().buttonCancel.SetActive(false);
        battleManager.GetComponent<BattleManager>().textMessage.GetComponent<Text>().text = "タウルはパーティヒールを使った！";
        battleManager.GetComponent<BattleManager>().UseTurnWait();
        GameData.characterParameter[2, 2] -= GameData.NecessaryMPList[2, 5];
        battleManager.GetComponent<BattleManager>().DispPlayerStatus();
        // The clear at 0.8 s removes the skill's message while the flashes are still running;
        // PartyHealMessage writes the result text later.
        Invoke("PartyHealStep2", 0.3f);
        Invoke("ClearBattleTextMessage", 0.8f);
    }
    //パーティヒールフラッシュ0
    private void PartyHealStep2()
    {
        // Skipped slots use Invoke with a delay of 0, which still defers the next step instead of
        // calling it directly, so the chain keeps its order.
        if (GameData.characterCondition[0, 1] == 1)
        {
            SoundManager.Instance.PlaySE((int)SoundManager.SE.Recovery);
            HealPlayerLayer(0);
            Invoke("PartyHealStep3", 0.3f);
        }
        else Invoke("PartyHealStep3", 0f);
    }
    //パーティヒールフラッシュ1
    private void PartyHealStep3()
    {
        if (GameData.characterCondition[1, 1] == 1)
        {
            SoundManager.Instance.PlaySE((int)SoundManager.SE.Recovery);
            HealPlayerLayer(1);
            Invoke("PartyHealStep4", 0.4f);
        }
        else Invoke("PartyHealStep4", 0f);
    }
    //パーティヒールフラッシュ2
    private void PartyHealStep4()
    {
        // Slot 2 always gets a flash here. The amount is computed once and then applied to each
        // included character.
        SoundManager.Instance.PlaySE((int)SoundManager.SE.Recovery);
        HealPlayerLayer(2);
        // Same 35 + 15 × level base as HealStep1, stored in the shared hpRecovery field.
        hpRecovery = 35 + GameData.playerSkillList[2, 10] * 15;
        Debug.Log("パーティヒールHP回復量（基本値35 + ヒールLV（1〜3）×15）:" + (int)hpRecovery);
        //六芒の陣であるか調査
        if (BattleManager.currentFormationNum == 3)
        {
            float bonus = (10.0f + GameData.formationLevel[3]) / 10.0f;
            bonus *= 1.0f + GameData.playerSkillList[1, 9] * 5 / 100.0f;
            // The formation bonus is applied once to the shared amount, so each member receives
            // the same number.
            hpRecovery = hpRecovery * bonus;
        }
        //オーバードライブステートが有効か確認
        if (GameData.characterCondition[BattleManager.activeCharacter, 13] == 1)
        {
            Debug.Log("オーバードライブ補正あり");
            // Overdrive is consumed once for the whole party, not once per member.
            hpRecovery *= 1.8f;
            //オーバードライブは一回の攻撃で解除される
            GameData.characterCondition[BattleManager.activeCharacter, 13] = 0;
        }
        // Only rows with column 1 at 1 gain HP. Each gain is truncated to int and then capped at
        // that row's column 1.
        for (int i = 0; i < 3; i++)
        {
            if (GameData.characterCondition[i, 1] == 1)
            {
                GameData.characterParameter[i, 0] += (int)hpRecovery;
                if (GameData.characterParameter[i, 0] >= GameData.characterParameter[i, 1])
                {
                    GameData.characterParameter[i, 0] = GameData.characterParameter[i, 1];
                }
            }
        }
        Invoke("PartyHealMessage", 0.7f);
    }
    //パーティ回復のメッセージ
    private void PartyHealMessage()
    {
        // The status is redrawn here, 0.7 s after the HP values changed, so the bars update
        // together with the message.
        battleManager.GetComponent<BattleManager>().DispPlayerStatus();
        battleManager.GetComponent<BattleManager>().textMessage.GetComponent<Text>().text = "パーティのHPが回復！";
        Invoke("ClearBattleTextMessage", 0.8f);
        battleManager.GetComponent<BattleManager>().StartCoroutine("TurnWaitRestart", 0.8f);
    }


    //リアクティブ
    public void ReactiveStep1()
    {
        battleManager.GetComponent<BattleManager>().textMessage.GetComponent<Text>().text = "タウルはリアクティブを使った！";
        battleManager.GetComponent<BattleManager>().UseTurnWait();
        // Charges cost column 6. Everything else waits 0.7 s for ReactiveStep2.
        GameData.characterParameter[2, 2] -= GameData.NecessaryMPList[2, 6];
        battleManager.GetComponent<BattleManager>().DispPlayerStatus();
        Invoke("ReactiveStep2", 0.7f);
    }
    private void ReactiveStep2()
    {
        // The target index is copied once, so the rest of the step uses the same character.
        int targetCharacter = BattleManager.targetCharacterBySystem;
        //リアクティブ使用
        HealPlayerLayer(targetCharacter);
        SoundManager.Instance.PlaySE((int)SoundManager.SE.Recovery);
        // Besides the MP paid in ReactiveStep1, this also takes one from GameData.itemList[3].
        GameData.itemList[3]--;
        // Sets columns 1 and 2 of the target to 1, the same pair ElixirStep2 sets for every row,
        // and then redraws the formation for the changed row.
        GameData.characterCondition[targetCharacter, 1] = 1;
        GameData.characterCondition[targetCharacter, 2] = 1;
        formationManager.GetComponent<FomationManagerScript>().DispFormation();
        battleManager.GetComponent<BattleManager>().DispPlayerStatus();
        //30+（LV×5）回復
        GameData.characterParameter[targetCharacter, 0] = 30 + GameData.playerSkillList[2, (int)PlayerSkillType.app] * 5;
        battleManager.GetComponent<BattleManager>().textMessage.GetComponent<Text>().text = GameData.characterName[targetCharacter] + "が戦列に復帰！";
        Invoke("ClearBattleTextMessage", 1.0f);
        battleManager.GetComponent<BattleManager>().StartCoroutine("TurnWaitRestart", 1.7f);
    }

    //ジャストガードを行わせる
    public void SetJustGuard()
    {
        // Character 0 sets its own stance, so no target step follows and the turn restarts 1.2 s
        // later.
        battleManager.GetComponent<BattleManager>().buttonCancel.SetActive(false);
        // Sets character 0's condition column 11 to 1. No code here clears it again.
        GameData.characterCondition[0, 11] = 1;
        battleManager.GetComponent<BattleManager>().textMessage.GetComponent<Text>().text = "フォルテはゆっくりと身構えた。";
        GameData.characterParameter[0, 2] -= GameData.NecessaryMPList[0, 0];
        battleManager.GetComponent<BattleManager>().DispPlayerStatus();
        battleManager.GetComponent<BattleManager>().UseTurnWait();
        Invoke("ClearBattleTextMessage", 0.7f);
        battleManager.GetComponent<BattleManager>().StartCoroutine("TurnWaitRestart", 1.2f);
    }

    //癒しの風のターゲット選択を表示させる
    public void DispHealingWindTarget()
    {
        // Only shows choices; no MP is spent and no turn wait starts until a heal step runs.
        SoundManager.Instance.PlaySE((int)SoundManager.SE.Select);
        battleManager.GetComponent<BattleManager>().textMessage.GetComponent<Text>().text = "癒しの風を使う対象を選択";
        for (int i = 0; i < 3; i++)
        {
            // Only rows with column 1 at 1 get a target button, so characters with column 1 at 0
            // cannot be chosen.
            if (GameData.characterCondition[i, 1] == 1)
            {
                targetButtonManager.GetComponent<TargetButtonManager>().buttonTargetPlayer[i].SetActive(true);
            }
        }
        battleManager.GetComponent<BattleManager>().buttonCancel.SetActive(true);
        // The cancel button is moved into place each time it is shown. The same position is used
        // by TurnSlideSelect.
        battleManager.GetComponent<BattleManager>().buttonCancel.GetComponent<Transform>().position = new Vector3(5.0f, -2.25f, 0);
    }

    //癒しの風の処理0
    public void HealingWindStep0()
    {
        // Waits 0.5 s before the actual cast, so a target chosen just before this call is what
        // HealingWindStep1 reads from targetCharacterBySystem.
        Invoke("HealingWindStep1", 0.5f);
    }
    //癒しの風の処理1
    private void HealingWindStep1()
    {
        // Character 0 pays NecessaryMPList[0, 1]. The heal effect shows on the chosen target right
        // away.
        SoundManager.Instance.PlaySE((int)SoundManager.SE.Spell);
        HealPlayerLayer(BattleManager.targetCharacterBySystem);
        battleManager.GetComponent<BattleManager>().textMessage.GetComponent<Text>().text = "フォルテは癒しの風を使った！";
        battleManager.GetComponent<BattleManager>().UseTurnWait();
        GameData.characterParameter[0, 2] -= GameData.NecessaryMPList[0, 1];
        battleManager.GetComponent<BattleManager>().DispPlayerStatus();

        // Base heal is 25 + 5 × playerSkillList[0, 3] + 5 × playerSkillList[0, 4]. For example,
        // levels 2 and 3 give 25 + 10 + 15 = 50.
        hpRecovery = 25 + GameData.playerSkillList[0, 3] * 5 + GameData.playerSkillList[0, 4] * 5;
        //癒しの風改だった場合、状態異常を解除
        if (GameData.playerSkillList[0, 4] == 3)
        {
            // Only when playerSkillList[0, 4] is exactly 3 does the heal also clear columns 6 to 8
            // and set column 2 to 1, the same change RefreshStep2 makes.
            GameData.characterCondition[BattleManager.targetCharacterBySystem, 6] = 0;
            GameData.characterCondition[BattleManager.targetCharacterBySystem, 7] = 0;
            GameData.characterCondition[BattleManager.targetCharacterBySystem, 8] = 0;
            GameData.characterCondition[BattleManager.targetCharacterBySystem, 2] = 1;
        }
        // The message clears at 0.6 s, just before HealingWindStep2 writes the result text at 0.7
        // s.
        Invoke("ClearBattleTextMessage", 0.6f);
        Invoke("HealingWindStep2", 0.7f);
    }

    /// <summary>
    /// Same finishing rules as HealStep2: formation bonus, then overdrive on the caster, then
    /// truncate, add and cap at the target's column 1.
    /// </summary>
    private void HealingWindStep2()
    {
        //六芒の陣であるか調査
        if (BattleManager.currentFormationNum == 3)
        {
            // Example: a base of 50 with the 1.26 formation bonus becomes 63.
            float bonus = (10.0f + GameData.formationLevel[3]) / 10.0f;
            bonus *= 1.0f + GameData.playerSkillList[1, 9] * 5 / 100.0f;
            hpRecovery = hpRecovery * bonus;
        }

        //オーバードライブステートが有効か確認
        if (GameData.characterCondition[BattleManager.activeCharacter, 13] == 1)
        {
            Debug.Log("オーバードライブ補正あり");
            hpRecovery *= 1.8f;
            //オーバードライブは一回の攻撃で解除される
            GameData.characterCondition[BattleManager.activeCharacter, 13] = 0;
        }
        // A target at 80/100 gaining 63 reaches 143 and is capped to 100, which selects the
        // full-recovery message.
        GameData.characterParameter[BattleManager.targetCharacterBySystem, 0] += (int)hpRecovery;
        Debug.Log("HP回復量（最終値）:" + hpRecovery);
        if (GameData.characterParameter[BattleManager.targetCharacterBySystem, 0] >= GameData.characterParameter[BattleManager.targetCharacterBySystem, 1])
        {
            GameData.characterParameter[BattleManager.targetCharacterBySystem, 0] = GameData.characterParameter[BattleManager.targetCharacterBySystem, 1];
            battleManager.GetComponent<BattleManager>().textMessage.GetComponent<Text>().text = GameData.characterName[BattleManager.targetCharacterBySystem] + "のHPが全快！";
        }
        else battleManager.GetComponent<BattleManager>().textMessage.GetComponent<Text>().text = GameData.characterName[BattleManager.targetCharacterBySystem] + "のHPが" + hpRecovery + "回復！";

        battleManager.GetComponent<BattleManager>().DispPlayerStatus();
        Invoke("ClearBattleTextMessage", 1.0f);
        // The turn restarts 1.2 s after this step, about 1.9 s after HealingWindStep1.
        battleManager.GetComponent<BattleManager>().StartCoroutine("TurnWaitRestart", 1.2f);
    }

    //風精の加護
    public void WindGuardStep1()
    {
        // Party buff: the counters are written now, and the flash steps only play effects.
        battleManager.GetComponent<BattleManager>().buttonCancel.SetActive(false);
        battleManager.GetComponent<BattleManager>().textMessage.GetComponent<Text>().text = "フォルテは風精の加護を使った！";
        battleManager.GetComponent<BattleManager>().UseTurnWait();
        GameData.characterParameter[0, 2] -= GameData.NecessaryMPList[0, 2];
        battleManager.GetComponent<BattleManager>().DispPlayerStatus();
        Invoke("ClearBattleTextMessage", 0.8f);

        // Counter value is 150 + 50 × playerSkillList[0, 7]: level 1 gives 200, level 3 gives 300.
        // It is written to condition column 4.
        int stateCount = 150 + 50 * GameData.playerSkillList[0, 7];
        GameData.characterCondition[0, 4] = stateCount;
        // Character 0, the caster, always receives the counter. Characters 1 and 2 receive it only
        // when their column 1 is 1.
        if (GameData.characterCondition[1, 1] == 1)
        {
            GameData.characterCondition[1, 4] = stateCount;
        }
        if (GameData.characterCondition[2, 1] == 1)
        {
            GameData.characterCondition[2, 4] = stateCount;
        }
        // The flash sequence starts 0.3 s after the counters are set.
        Invoke("WindGuardStep2", 0.3f);
    }

    //風精の加護フラッシュ0
    public void WindGuardStep2()
    {
        // Slot 0 always flashes. If slot 1 is left out, the chain jumps to WindGuardStep4, which
        // checks slot 2 again.
        SoundManager.Instance.PlaySE((int)SoundManager.SE.Spell);
        FlashPlayerLayer(0);
        // Slot 1 is flashed only if its column 1 is 1, the same test used when writing its
        // counter.
        if (GameData.characterCondition[1, 1] == 1)
        {
            Invoke("WindGuardStep3", 0.35f);
        }
        else Invoke("WindGuardStep4", 0.35f);
    }
    //風精の加護フラッシュ1
    public void WindGuardStep3()
    {
        // If slot 2 is left out, this step closes the chain itself: the message appears at 0.7 s,
        // and the clear and turn restart come at 1.6 s.
        SoundManager.Instance.PlaySE((int)SoundManager.SE.Spell);
        FlashPlayerLayer(1);
        if (GameData.characterCondition[2, 1] == 1)
        {
            Invoke("WindGuardStep4", 0.35f);
        }
        else
        {
            Invoke("WindGuardMessage", 0.7f);
            Invoke("ClearBattleTextMessage", 1.6f);
            battleManager.GetComponent<BattleManager>().StartCoroutine("TurnWaitRestart", 1.6f);
        }
    }
    //風精の加護フラッシュ2
    public void WindGuardStep4()
    {
        // Both branches end the chain on the same timing; only the flash and sound for slot 2
        // depend on its column 1.
        if (GameData.characterCondition[2, 1] == 1)
        {
            SoundManager.Instance.PlaySE((int)SoundManager.SE.Spell);
            FlashPlayerLayer(2);
            Invoke("WindGuardMessage", 0.7f);
            Invoke("ClearBattleTextMessage", 1.6f);
            battleManager.GetComponent<BattleManager>().StartCoroutine("TurnWaitRestart", 1.6f);
        }
        else
        {
            Invoke("WindGuardMessage", 0.7f);
            Invoke("ClearBattleTextMessage", 1.6f);
            battleManager.GetComponent<BattleManager>().StartCoroutine("TurnWaitRestart", 1.6f);
        }
    }
    //風精の加護でのメッセージ
    public void WindGuardMessage()
    {
        // Icons are redrawn here rather than when the counters were written, so the buff icons
        // appear together with the message.
        battleManager.GetComponent<BattleManager>().DispPlayerStatusIcon();
        battleManager.GetComponent<BattleManager>().textMessage.GetComponent<Text>().text = "パーティの物理防御力がアップ！";
    }

    //鼓舞
    public void EncourageStep1()
    {
        // Works like Wind Guard, but characters 1 and 2 are included when column 2 is 1 instead of
        // column 1.
        battleManager.GetComponent<BattleManager>().buttonCancel.SetActive(false);
        battleManager.GetComponent<BattleManager>().textMessage.GetComponent<Text>().text = "フォルテ「行くよ！」";
        battleManager.GetComponent<BattleManager>().UseTurnWait();
        GameData.characterParameter[0, 2] -= GameData.NecessaryMPList[0, 3];
        battleManager.GetComponent<BattleManager>().DispPlayerStatus();
        // The flashes are scheduled before the counters below are written. This works because
        // Invoke only runs them 0.3 s later, after this method returns.
        Invoke("EncourageStep2", 0.3f);
        Invoke("ClearBattleTextMessage", 0.8f);

        // Counter value is 150 + 50 × playerSkillList[0, 10] in column 3. Column 3 being above 0
        // is what the damage formulas test for the encourage factor (10 + level) / 10.
        int stateCount = 150 + 50 * GameData.playerSkillList[0, 10];
        GameData.characterCondition[0, 3] = stateCount;
        // The inclusion test here must match the ones in EncourageStep2 to Step4, so each flashed
        // slot is one that got the counter.
        if (GameData.characterCondition[1, 2] == 1)
        {
            GameData.characterCondition[1, 3] = stateCount;
        }
        if (GameData.characterCondition[2, 2] == 1)
        {
            GameData.characterCondition[2, 3] = stateCount;
        }
    }
    //鼓舞フラッシュ0
    public void EncourageStep2()
    {
        // Slot 0 flashes first. The chain then goes to slot 1 or straight to EncourageStep4 by the
        // same column 2 test.
        SoundManager.Instance.PlaySE((int)SoundManager.SE.Buff);
        FlashPlayerLayer(0);
        if (GameData.characterCondition[1, 2] == 1)
        {
            Invoke("EncourageStep3", 0.35f);
        }
        else Invoke("EncourageStep4", 0.35f);
    }
    //鼓舞フラッシュ1
    public void EncourageStep3()
    {
        // When slot 2 is left out, this step ends the chain with the message at 0.7 s, and the
        // clear and turn restart at 1.6 s.
        SoundManager.Instance.PlaySE((int)SoundManager.SE.Buff);
        FlashPlayerLayer(1);
        if (GameData.characterCondition[2, 2] == 1)
        {
            Invoke("EncourageStep4", 0.35f);
        }
        else
        {
            Invoke("EncourageMessage", 0.7f);
            Invoke("ClearBattleTextMessage", 1.6f);
            battleManager.GetComponent<BattleManager>().StartCoroutine("TurnWaitRestart", 1.6f);
        }
    }
    //鼓舞フラッシュ2
    public void EncourageStep4()
    {
        // Reached from either EncourageStep2 or Step3, so it checks slot 2 again before flashing.
        if (GameData.characterCondition[2, 2] == 1)
        {
            SoundManager.Instance.PlaySE((int)SoundManager.SE.Buff);
            FlashPlayerLayer(2);
            Invoke("EncourageMessage", 0.7f);
            Invoke("ClearBattleTextMessage", 1.6f);
            battleManager.GetComponent<BattleManager>().StartCoroutine("TurnWaitRestart", 1.6f);
        }
        else
        {
            Invoke("EncourageMessage", 0.7f);
            Invoke("ClearBattleTextMessage", 1.6f);
            battleManager.GetComponent<BattleManager>().StartCoroutine("TurnWaitRestart", 1.6f);
        }
    }
    //鼓舞でのメッセージ
    public void EncourageMessage()
    {
        // Redraws the status icons so the new column 3 counters show with the message.
        battleManager.GetComponent<BattleManager>().DispPlayerStatusIcon();
        battleManager.GetComponent<BattleManager>().textMessage.GetComponent<Text>().text = "パーティの攻撃力がアップ！";
    }

    //構へ（迎撃）を行わせる
    public void SetGuardCancel()
    {
        battleManager.GetComponent<BattleManager>().buttonCancel.SetActive(false);
        // Sets character 0's condition column 12 to 1. Like SetJustGuard, it needs no target and
        // ends the turn 1.2 s later.
        GameData.characterCondition[0, 12] = 1;
        battleManager.GetComponent<BattleManager>().textMessage.GetComponent<Text>().text = "フォルテは迎撃の構えをとった。";
        GameData.characterParameter[0, 2] -= GameData.NecessaryMPList[0, 4];
        battleManager.GetComponent<BattleManager>().DispPlayerStatus();
        battleManager.GetComponent<BattleManager>().UseTurnWait();
        Invoke("ClearBattleTextMessage", 0.7f);
        battleManager.GetComponent<BattleManager>().StartCoroutine("TurnWaitRestart", 1.2f);
    }

    //ウィンドクロス
    public void WindCrothStep1()
    {
        // Same structure as Wind Guard, writing condition column 5 instead of 4.
        battleManager.GetComponent<BattleManager>().buttonCancel.SetActive(false);
        battleManager.GetComponent<BattleManager>().textMessage.GetComponent<Text>().text = "フォルテはウィンドクロスを使った！";
        GameData.characterParameter[0, 2] -= GameData.NecessaryMPList[0, 5];
        battleManager.GetComponent<BattleManager>().DispPlayerStatus();
        battleManager.GetComponent<BattleManager>().UseTurnWait();

        // Counter value is 150 + 50 × playerSkillList[0, 8]; level 2 gives 250.
        int stateCount = 150 + 50 * GameData.playerSkillList[0, 8];
        GameData.characterCondition[0, 5] = stateCount;
        // Uses column 1 to decide inclusion, the same test its flash steps use.
        if (GameData.characterCondition[1, 1] == 1)
        {
            GameData.characterCondition[1, 5] = stateCount;
        }
        if (GameData.characterCondition[2, 1] == 1)
        {
            GameData.characterCondition[2, 5] = stateCount;
        }
        Invoke("WindCrothStep2", 0.3f);
        Invoke("ClearBattleTextMessage", 0.8f);
    }

    //ウィンドクロスフラッシュ0
    public void WindCrothStep2()
    {
        // Slot 0 always flashes. The chain continues to slot 1 or skips to WindCrothStep4.
        SoundManager.Instance.PlaySE((int)SoundManager.SE.Spell);
        FlashPlayerLayer(0);
        if (GameData.characterCondition[1, 1] == 1)
        {
            Invoke("WindCrothStep3", 0.35f);
        }
        else Invoke("WindCrothStep4", 0.35f);
    }
    //ウィンドクロスフラッシュ1
    public void WindCrothStep3()
    {
        SoundManager.Instance.PlaySE((int)SoundManager.SE.Spell);
        FlashPlayerLayer(1);
        if (GameData.characterCondition[2, 1] == 1)
        {
            Invoke("WindCrothStep4", 0.35f);
        }
        else
        {
            Invoke("WindCrothMessage", 0.7f);
            Invoke("ClearBattleTextMessage", 1.6f);
            battleManager.GetComponent<BattleManager>().StartCoroutine("TurnWaitRestart", 1.6f);
        }
    }
    //ウィンドクロスフラッシュ2
    public void WindCrothStep4()
    {
        // Final step for either path. It checks slot 2 itself and schedules the message, clear and
        // restart on a 1.6 s timing.
        if (GameData.characterCondition[2, 1] == 1)
        {
            SoundManager.Instance.PlaySE((int)SoundManager.SE.Spell);
            FlashPlayerLayer(2);
            Invoke("WindCrothMessage", 0.7f);
            Invoke("ClearBattleTextMessage", 1.6f);
            battleManager.GetComponent<BattleManager>().StartCoroutine("TurnWaitRestart", 1.6f);
        }
        else
        {
            Invoke("WindCrothMessage", 0.7f);
            Invoke("ClearBattleTextMessage", 1.6f);
            battleManager.GetComponent<BattleManager>().StartCoroutine("TurnWaitRestart", 1.6f);
        }
    }
    //ウィンドクロスでのメッセージ
    public void WindCrothMessage()
    {
        // Icons are refreshed so the column 5 counters appear with the message.
        battleManager.GetComponent<BattleManager>().DispPlayerStatusIcon();
        battleManager.GetComponent<BattleManager>().textMessage.GetComponent<Text>().text = "パーティの魔法防御力がアップ！";
    }

    //ターンスライドを使う対象を選択
    public void TurnSlideSelect()
    {
        // Only offers targets and moves the cancel button; no MP is spent here.
        SoundManager.Instance.PlaySE((int)SoundManager.SE.Select);
        battleManager.GetComponent<BattleManager>().textMessage.GetComponent<Text>().text = "ターンスライドを使う対象を選択";
        // The loop starts at 1, so character 0 is never offered as a target. Only characters with
        // column 2 at 1 get a button.
        for (int i = 1; i < 3; i++)
        {
            if (GameData.characterCondition[i, 2] == 1)
            {
                targetButtonManager.GetComponent<TargetButtonManager>().buttonTargetPlayer[i].SetActive(true);
            }
        }
        //フレアとタウルどちらも戦闘不能であることを確認
        if (GameData.characterCondition[1, 2] == 0 && GameData.characterCondition[2, 2] == 0)
        {
            battleManager.GetComponent<BattleManager>().textMessage.GetComponent<Text>().text = "スキルを使う対象がいません";
        }
        // The cancel button is shown even when no target exists, which leaves a way back from the
        // no-target message.
        battleManager.GetComponent<BattleManager>().buttonCancel.SetActive(true);
        battleManager.GetComponent<BattleManager>().buttonCancel.GetComponent<Transform>().position = new Vector3(5.0f, -2.25f, 0);
    }

    //ターンスライドスタート
    public void TurnSlideStart()
    {
        //バトルメッセージを消す
        ClearBattleTextMessage();
        //MPを消費する
        GameData.characterParameter[0, 2] -= GameData.NecessaryMPList[0, 6];
        // The status redraw shows character 0's MP after the cost is paid.
        battleManager.GetComponent<BattleManager>().DispPlayerStatus();
        //ターンスキルを使った後はターンウェイトゲージに1000溜まった状態で開始
        battleManager.GetComponent<BattleManager>().UseTurnWait();
        // Written after UseTurnWait, so the target's gauge is the last thing set. Filling it to
        // TURNWAIT_MAX lets the target act next.
        BattleManager.tw_Player[BattleManager.targetCharacterBySystem] = BattleManager.TURNWAIT_MAX;
        //サウンド
        SoundManager.Instance.PlaySE((int)SoundManager.SE.Buff);
        //アクティブ表示を非表示にしておく
        battleManager.GetComponent<BattleManager>().imageActiveText.SetActive(false);
        //背景にフラッシュ
        FlashPlayerLayer(BattleManager.targetCharacterBySystem);
        // Clears tw_comp and hands activeCharacter to the target, so the command menu opened in
        // TurnSlideStep2 acts for that character.
        BattleManager.tw_comp = false;
        // This chain does not start TurnWaitRestart. Control goes back to the command menu
        // instead.
        BattleManager.activeCharacter = BattleManager.targetCharacterBySystem;
        Invoke("TurnSlideStep2", 0.6f);
    }
    private void TurnSlideStep2()
    {
        // Shown 0.6 s after the flash, using the activeCharacter set in TurnSlideStart.
        battleManager.GetComponent<BattleManager>().DispMainCommand(true);
        battleManager.GetComponent<BattleManager>().DispTWBar();
        battleManager.GetComponent<BattleManager>().imageActiveText.SetActive(true);
        //ターンスライドの対象者の上へアクティブテキストを表示する
        float positionX = (-5.375f + BattleManager.activeCharacter * 4.125f);
        battleManager.GetComponent<BattleManager>().imageActiveText.GetComponent<Transform>().position = new Vector3(positionX, -3.75f, 0);
    }

    //フレアのレイジスラッシュ
    public void RageSlash()
    {
        // The animation plays before the damage is computed; both read the current targetEnemy.
        SoundManager.Instance.PlaySE((int)SoundManager.SE.Sword);
        RageSlashAnimation();
        battleManager.GetComponent<BattleManager>().textMessage.GetComponent<Text>().text = "フレアのレイジスラッシュ！";
        GameData.characterParameter[1, 2] -= GameData.NecessaryMPList[1, 0];
        battleManager.GetComponent<BattleManager>().DispPlayerStatus();
        battleManager.GetComponent<BattleManager>().UseTurnWait();
        // Damage is ready before the 0.5 s hand-off to NormalAttackStep2.
        BattleManager.damageToEnemy = GetDamageRageSlash();
        Invoke("GoNormalAttackStep2", 0.5f);
        Invoke("ClearBattleTextMessage", 0.7f);
    }

    //フレアのレイジスラッシュのアニメ
    private void RageSlashAnimation()
    {
        Vector3 enemyPosition = battleManager.GetComponent<BattleManager>().imageEnemyCard[BattleManager.targetEnemy].GetComponent<Transform>().position;
        //アニメーションレイヤーに敵の座標情報を入力する
        battleManager.GetComponent<BattleManager>().animationCardLayer.GetComponent<Transform>().position = enemyPosition;
        // The large variant is chosen from enemy row 0's column 14, whatever the targetEnemy is.
        // TurnSpikeStep2 uses the same test to place its gauge.
        if (GameData.enemyParameter[0, 14] >= 100)
        {
            battleManager.GetComponent<BattleManager>().animationCardLayer.GetComponent<Animator>().SetTrigger("isRageSlashLarge");
        }
        else
        {
            battleManager.GetComponent<BattleManager>().animationCardLayer.GetComponent<Animator>().SetTrigger("isRageSlash");
        }
    }

    //フレアレイジスラッシュのダメージ算出
    private int GetDamageRageSlash()
    {
        // Physical damage: attack and defence are combined first, then scaled by sword skill
        // levels, then by formation and overdrive, with a floor of 1.
        float damage = 0;
        int attack = 0;
        int defence = 0;

        //攻撃力合計値（Skillレベル上乗せ◆剣術レベル×1）
        attack = GameData.characterParameter[1, 4] + GameData.playerSkillList[1, 0];
        Debug.Log("基本攻撃力" + attack);
        //鼓舞ステート有効な場合
        if (GameData.characterCondition[BattleManager.activeCharacter, 3] > 0)
        {
            attack = (int)(attack * (10.0f + GameData.playerSkillList[0, 10]) / 10.0f);
            Debug.Log("鼓舞補正ありの攻撃力" + attack);
        }

        // Defence is the targeted enemy's column 5, and half of it is subtracted from 1.2 times
        // the attack.
        defence = GameData.enemyParameter[BattleManager.targetEnemy, 5];
        //（攻撃力1.2倍 − 敵防御力の半分）×剣聖係数
        damage = attack * 1.2f - defence / 2.0f;
        // Example: attack 50 + 2 = 52 against defence 20 gives 62.4 − 10 = 52.4. With
        // playerSkillList[1, 1] at 2 the factor is (10 + 10) / 10 = 2, giving 104.8.
        damage = damage * (10.0f + GameData.playerSkillList[1, 1] * 5) / 10;
        Debug.Log("レイジスラッシュ基本ダメージ" + damage);
        //（基本ダメージ+（レイジスラッシュ威力上昇×3％））
        damage = damage * (100.0f + GameData.playerSkillList[1, 0] * 3) / 100;
        Debug.Log("剣術レベル上乗せダメージ" + damage);

        //大剣の陣であるか調査
        if (BattleManager.currentFormationNum == 1)
        {
            float bonus = (10.0f + GameData.formationLevel[1]) / 10.0f;
            float skillBonus = 1.0f + GameData.playerSkillList[1, 9] * 5.0f / 100.0f;
            // Formation 1 uses the same two-part bonus as formation 3 in the magic code, and it
            // truncates to a whole number before overdrive.
            damage = (int)(damage * bonus * skillBonus);
        }
        //オーバードライブステートが有効か確認
        if (GameData.characterCondition[BattleManager.activeCharacter, 13] == 1)
        {
            // Overdrive is read and cleared on activeCharacter, so the next attack by that
            // character no longer gets the 1.8 factor.
            damage = (int)(damage * 1.8f);
            //オーバードライブは一回の攻撃で解除される
            GameData.characterCondition[BattleManager.activeCharacter, 13] = 0;
        }

        // Defence can exceed 1.2 times the attack. Attack 10 against defence 40 gives 12 − 20 =
        // −8, which is raised to 1.
        if (damage <= 0) damage = 1;
        return (int)damage;
    }

    //ダブルアタック
    public void DoubleAttackStep1()
    {
        // Double Attack needs no target choice; each hit picks its own enemy.
        battleManager.GetComponent<BattleManager>().buttonCancel.SetActive(false);
        // The hit counter starts at 2 and is lowered in DoubleAttackStep4.
        doubleAttackCount = 2;
        battleManager.GetComponent<BattleManager>().textMessage.GetComponent<Text>().text = "フレアのダブルアタック！";
        GameData.characterParameter[1, 2] -= GameData.NecessaryMPList[1, 1];
        battleManager.GetComponent<BattleManager>().DispPlayerStatus();
        battleManager.GetComponent<BattleManager>().UseTurnWait();
        // The first hit starts in the same frame; later hits are scheduled by DoubleAttackStep4.
        DoubleAttackStep2();
    }

    private void DoubleAttackStep2()
    {
        // Runs once per hit: it picks a target, plays the slash, and calls damage 0.5 s later.
        SoundManager.Instance.PlaySE((int)SoundManager.SE.Slash);
        // targetEnemy is overwritten for every hit, so the damage, message and HP bar steps that
        // follow all use the newly drawn enemy.
        BattleManager.targetEnemy = AutoTargetSelectDoubleAttack();
        battleManager.GetComponent<BattleManager>().SlashAnimation();
        Invoke("DoubleAttackStep3_1", 0.5f);
    }

    //ダブルアタック攻撃目標自動選択プログラム
    private int AutoTargetSelectDoubleAttack()
    {
        // Draws 0 to enemyCount − 1, so slots at or above enemyCount are never chosen.
        doubleAttackTarget = Random.Range(0, GameData.enemyCount);
        // A slot whose column 9 is 0 is redrawn by calling this method again until a slot with a
        // non-zero value comes up.
        if (GameData.enemyParameter[doubleAttackTarget, 9] == 0)
        {
            Debug.Log("その敵は存在しないのでループさせます");
            AutoTargetSelectDoubleAttack();
        }
        // Returns the field rather than a local, so the value from the last, accepted draw is what
        // reaches the caller.
        return doubleAttackTarget;
    }

    //ダブルアタックダメージ描写
    private void DoubleAttackStep3_1()
    {
        // Damage is computed at impact time, 0.5 s after the target was drawn.
        BattleManager.damageToEnemy = (int)GetDamageDoubleAttack();
        battleManager.GetComponent<BattleManager>().DispHitEffectToEnemy();
        // The damage digits appear at 0.3 s and the result step at 0.6 s, so the digits show
        // before the message.
        Invoke("DoubleAttackStep3_2", 0.3f);
        Invoke("DoubleAttackStep4", 0.6f);
    }

    private void DoubleAttackStep3_2()
    {
        battleManager.GetComponent<BattleManager>().DispEnemyDamageDigit();
    }

    private void DoubleAttackStep4()
    {
        //単体ダブルアタックであった場合にトドメをさすと存在しない敵がターゲットされるので防止策をたてる
        BattleManager.battleEndFlag = battleManager.GetComponent<BattleManager>().CheckBattleVictory();
        // The counter drops after the victory check, so 2 becomes 1 after the first hit and 0
        // after the second.
        doubleAttackCount--;
        battleManager.GetComponent<BattleManager>().textMessage.GetComponent<Text>().text = GameData.enemyNames[BattleManager.targetEnemy] + "に" + BattleManager.damageToEnemy + "のダメージ！";
        battleManager.GetComponent<BattleManager>().DispEnemyHPbar();
        Invoke("ClearBattleTextMessage", 0.6f);
        //生存敵数をカウント
        int enemyAliveCount = 0;
        // Counts all five enemy slots with column 9 at 1, regardless of enemyCount.
        for (int i = 0; i < 5; i++)
        {
            if (GameData.enemyParameter[i, 9] == 1) enemyAliveCount++;
        }
        // Another hit follows 0.75 s later only if the battle has not ended, hits remain, and an
        // enemy is still counted. Otherwise the turn restarts, so a won battle never gets a second
        // swing.
        if (!BattleManager.battleEndFlag && doubleAttackCount > 0 && enemyAliveCount > 0)
        {
            Invoke("DoubleAttackStep2", 0.75f);
        }
        else
        {
            battleManager.GetComponent<BattleManager>().StartCoroutine("TurnWaitRestart", 1.2f);
        }
    }

    //ダブルアタック用ダメージ算出
    private float GetDamageDoubleAttack()
    {
        // The shared damage is reset here. The caller then overwrites it with the value returned.
        BattleManager.damageToEnemy = 0;
        int attack = 0;
        int defence = 0;
        float damage = 0;

        //攻撃力合計値（Skillレベル上乗せ◆剣術レベル×1.5）
        attack = GameData.characterParameter[1, 4] + (int)(GameData.playerSkillList[1, 0] * 1.5f);
        // The encourage factor (10 + playerSkillList[0, 10]) / 10 applies to the attacker's own
        // column 3 and is truncated to int.
        if (GameData.characterCondition[BattleManager.activeCharacter, 3] > 0)
        {
            attack = (int)(attack * (10.0f + GameData.playerSkillList[0, 10]) / 10.0f);
        }

        // Defence comes from the enemy drawn for this hit, so the two hits can face different
        // defence values.
        defence = GameData.enemyParameter[BattleManager.targetEnemy, 5];
        //（攻撃力1.2倍 − 敵防御力の半分）
        damage = attack * 1.2f - defence / 2.0f;
        Debug.Log("ダブルアタック基本ダメージ：" + damage);

        //（基本ダメージ+（ダブルアタック威力上昇×10％））
        damage = damage * (100.0f + GameData.playerSkillList[1, 13] * 10) / 100;

        // Example: attack 50 + (int)(2 × 1.5) = 53 against defence 20 gives 63.6 − 10 = 53.6. With
        // playerSkillList[1, 13] at 2 that becomes 53.6 × 1.2 = 64.32, and the caller's cast makes
        // it 64.
        Debug.Log("ダブルアタックスキル加算ダメージ：" + damage);
        //大剣の陣であるか調査
        if (BattleManager.currentFormationNum == 1)
        {
            float bonus = (10.0f + GameData.formationLevel[1]) / 10.0f;
            float skillBonus = 1.0f + GameData.playerSkillList[1, 9] * 5.0f / 100.0f;
            // Unlike GetDamageRageSlash, the formation result is not truncated here.
            damage = damage * bonus * skillBonus;
        }
        //オーバードライブステートが有効か確認
        if (GameData.characterCondition[BattleManager.activeCharacter, 13] == 1)
        {
            // Overdrive is cleared on the first hit, so only one of the two hits gets the 1.8
            // factor.
            damage = (int)(damage * 1.8f);
            //オーバードライブは一回の攻撃で解除される
            GameData.characterCondition[BattleManager.activeCharacter, 13] = 0;
        }
        if (damage <= 0) damage = 1;

        // Returned as a float; the floor of 1 above means the caller never receives zero or less.
        return damage;
    }

    //MPを回復
    public void SwordSkillMPRecoveryStep1()
    {
        // No MP is charged, since this skill restores MP. The effect is applied in Step2 after 0.6
        // s.
        battleManager.GetComponent<BattleManager>().buttonCancel.SetActive(false);
        battleManager.GetComponent<BattleManager>().UseTurnWait();
        battleManager.GetComponent<BattleManager>().textMessage.GetComponent<Text>().text = "フレアは剣先に意識を集中させた。";
        // The message stays up until Step2 replaces it with the amount recovered.
        Invoke("SwordSkillMPRecoveryStep2", 0.6f);
    }
    private void SwordSkillMPRecoveryStep2()
    {
        // The flash is placed on slot 1, the character whose MP column 2 is restored.
        SoundManager.Instance.PlaySE((int)SoundManager.SE.Buff);
        FlashPlayerLayer(1);
        //回復量は剣士LV×6
        int recoveryValue = GameData.playerSkillList[1, 4] * 6;
        //オーバードライブステートが有効か確認
        if (GameData.characterCondition[BattleManager.activeCharacter, 13] == 1)
        {
            // Overdrive sets a fixed 18 instead of multiplying, so at level 3 (3 × 6 = 18) it
            // gives no extra MP.
            recoveryValue = 18;
            //オーバードライブは一回の攻撃で解除される
            GameData.characterCondition[BattleManager.activeCharacter, 13] = 0;
        }
        // Limits the gain to the room below the cap in column 3. At MP 45 of 50, a gain of 12
        // becomes 5, and 5 is also what the message reports.
        if (GameData.characterParameter[1, 3] - GameData.characterParameter[1, 2] <= recoveryValue)
        {
            recoveryValue = GameData.characterParameter[1, 3] - GameData.characterParameter[1, 2];
        }
        // After the limit above, this addition brings MP at most up to column 3.
        GameData.characterParameter[1, 2] += recoveryValue;

        if (GameData.characterParameter[1, 2] > GameData.characterParameter[1, 3])
        {
            GameData.characterParameter[1, 2] = GameData.characterParameter[1, 3];
        }
        // The reported number is the clamped gain, not the level-based amount.
        battleManager.GetComponent<BattleManager>().textMessage.GetComponent<Text>().text = "フレアのMPが" + recoveryValue + "回復!";
        battleManager.GetComponent<BattleManager>().DispPlayerStatus();
        Invoke("ClearBattleTextMessage", 1.0f);
        battleManager.GetComponent<BattleManager>().StartCoroutine("TurnWaitRestart", 1.5f);
    }

    //ターンスパイク
    public void TurnSpikeStep1()
    {
        // Charges NecessaryMPList[1, 4]. Nothing else happens until Step2 runs 0.7 s later.
        SoundManager.Instance.PlaySE((int)SoundManager.SE.Slash);
        battleManager.GetComponent<BattleManager>().textMessage.GetComponent<Text>().text = "フレアはターンスパイクを放った！";
        battleManager.GetComponent<BattleManager>().SlashAnimation();
        GameData.characterParameter[1, 2] -= GameData.NecessaryMPList[1, 4];
        battleManager.GetComponent<BattleManager>().DispPlayerStatus();
        battleManager.GetComponent<BattleManager>().UseTurnWait();

        // Both run at 0.7 s, so the message is cleared as the hit effect appears.
        Invoke("TurnSpikeStep2", 0.7f);
        Invoke("ClearBattleTextMessage", 0.7f);
    }

    //ターンスパイクfate用処理
    private void TurnSpikeStep2()
    {
        // Shows the hit and puts the targeted enemy's turn gauge on screen for about a second.
        battleManager.GetComponent<BattleManager>().DispHitEffectToEnemy();

        //ターンゲージを表示
        battleManager.GetComponent<BattleManager>().imageEnemyTWBar.SetActive(true);
        battleManager.GetComponent<BattleManager>().imageEnemyTWBarBack.SetActive(true);
        // The gauge is placed under the targeted enemy card. When enemy row 0's column 14 is 100
        // or more, it is placed at y = 0 instead.
        Vector3 enemyPosition = battleManager.GetComponent<BattleManager>().imageEnemyCard[BattleManager.targetEnemy].GetComponent<Transform>().position;
        if (GameData.enemyParameter[0, 14] >= 100)
        {
            battleManager.GetComponent<BattleManager>().imageEnemyTWBar.GetComponent<Transform>().position = new Vector3(enemyPosition.x, 0.0f, 1);
            battleManager.GetComponent<BattleManager>().imageEnemyTWBarBack.GetComponent<Transform>().position = new Vector3(enemyPosition.x, 0.0f, 1);
        }
        else
        {
            battleManager.GetComponent<BattleManager>().imageEnemyTWBar.GetComponent<Transform>().position = new Vector3(enemyPosition.x, enemyPosition.y - 1.4f, 1);
            battleManager.GetComponent<BattleManager>().imageEnemyTWBarBack.GetComponent<Transform>().position = new Vector3(enemyPosition.x, enemyPosition.y - 1.4f, 1);
        }

        // Both bars start at the current level. Only the front bar is lowered later, so the back
        // bar keeps showing how much was removed.
        battleManager.GetComponent<BattleManager>().imageEnemyTWBar.GetComponent<Image>().fillAmount = (float)BattleManager.tw_Enemy[BattleManager.targetEnemy] / BattleManager.TURNWAIT_MAX;
        battleManager.GetComponent<BattleManager>().imageEnemyTWBarBack.GetComponent<Image>().fillAmount = (float)BattleManager.tw_Enemy[BattleManager.targetEnemy] / BattleManager.TURNWAIT_MAX;

        // The gauge reduction waits 0.4 s so the bar is seen full before it drops.
        Invoke("DispValueDownEnemyTW", 0.4f);

        Invoke("DispTurnSpikeMessage", 1.0f);
        // The turn restarts at 2 s, after the message at 1.0 s has hidden both bars.
        battleManager.GetComponent<BattleManager>().StartCoroutine("TurnWaitRestart", 2f);
    }

    //ターンスパイクで対象の値を減らす
    private void DispValueDownEnemyTW()
    {

        // The amount removed depends on Turn Spike's level in playerSkillList[1, 7].
        switch (GameData.playerSkillList[1, 7])
        {
            // Level 1 removes half, using integer division: a gauge of 801 loses 400.
            case 1:
                turnSpikeShave = BattleManager.tw_Enemy[BattleManager.targetEnemy] / 2;
                break;
            // Level 2 divides before multiplying, so 802 / 4 = 200 and 200 × 3 = 600, leaving 202.
            case 2:
                turnSpikeShave = BattleManager.tw_Enemy[BattleManager.targetEnemy] / 4 * 3;
                break;
            // Level 3 removes the whole gauge, but never more than TURNWAIT_MAX when the gauge is
            // above it.
            case 3:
                turnSpikeShave = BattleManager.tw_Enemy[BattleManager.targetEnemy];
                if (turnSpikeShave > BattleManager.TURNWAIT_MAX) turnSpikeShave = BattleManager.TURNWAIT_MAX;
                break;
        }

        //オーバードライブステートが有効か確認
        if (GameData.characterCondition[BattleManager.activeCharacter, 13] == 1)
        {
            // Overdrive replaces the level-based amount with a full TURNWAIT_MAX, whatever the
            // gauge holds, and is consumed here.
            turnSpikeShave = BattleManager.TURNWAIT_MAX;
            GameData.characterCondition[BattleManager.activeCharacter, 13] = 0;
        }
        SoundManager.Instance.PlaySE((int)SoundManager.SE.Down);
        // Clears tw_comp_enemy before lowering the gauge.
        BattleManager.tw_comp_enemy = false;
        BattleManager.tw_Enemy[BattleManager.targetEnemy] -= turnSpikeShave;
        // Only the front bar is redrawn; the back bar stays at the earlier level.
        battleManager.GetComponent<BattleManager>().imageEnemyTWBar.GetComponent<Image>().fillAmount = (float)BattleManager.tw_Enemy[BattleManager.targetEnemy] / BattleManager.TURNWAIT_MAX;
    }

    //ターンスパイクのメッセージ
    private void DispTurnSpikeMessage()
    {
        // The message replaces whatever text is shown. The bars are hidden in the same call,
        // before the turn restart at 2 s.
        battleManager.GetComponent<BattleManager>().textMessage.GetComponent<Text>().text = GameData.enemyNames[BattleManager.targetEnemy] + "の動きを鈍らせた！";
        Invoke("ClearBattleTextMessage", 1.0f);
        battleManager.GetComponent<BattleManager>().imageEnemyTWBar.SetActive(false);
        battleManager.GetComponent<BattleManager>().imageEnemyTWBarBack.SetActive(false);
    }

    //デバイン・シールド
    public void DevineShieldStep1()
    {
        // No MP is charged and UseTurnWait is deferred to Step2, so the turn wait starts about 1.5
        // s after the skill is chosen.
        battleManager.GetComponent<BattleManager>().buttonCancel.SetActive(false);
        battleManager.GetComponent<BattleManager>().textMessage.GetComponent<Text>().text = "フォルテ「あたしが止めるんだ！」";
        Invoke("ClearBattleTextMessage", 0.8f);
        Invoke("DevineShieldAnime", 0.7f);
        // Character 0's condition column 9 is set to 80, or to 40 when gameDifficulty is 1.
        GameData.characterCondition[0, 9] = 80;
        if (GameData.gameDifficulty == 1) GameData.characterCondition[0, 9] = 40;
        // Step2 runs at 1.5 s, after the animation started at 0.7 s and the sub-layer cleared at
        // 1.7 s.
        Invoke("DevineShieldStep2", 1.5f);
    }

    //デバイン・シールドのアニメ
    private void DevineShieldAnime()
    {
        // Turns on both battlefield layers. Only the sub-layer is turned off again in this chain,
        // 1.0 s later.
        SoundManager.Instance.PlaySE((int)SoundManager.SE.Buff);
        battleManager.GetComponent<BattleManager>().ImageBattleFieldLayer.SetActive(true);
        battleManager.GetComponent<BattleManager>().ImageBattleFieldLayer.GetComponent<Animator>().SetTrigger("devineShieldOn");
        battleManager.GetComponent<BattleManager>().ImageBattleFieldLayerSub.SetActive(true);
        // The sub-layer is hidden by the shared ClearBattleFieldLayerSub helper, which
        // InfinitySwordAnime also uses.
        Invoke("ClearBattleFieldLayerSub", 1.0f);
    }

    //バトルフィールドレイヤーサブを消す
    private void ClearBattleFieldLayerSub()
    {
        battleManager.GetComponent<BattleManager>().ImageBattleFieldLayerSub.SetActive(false);
    }

    /// <summary>
    /// Ends the chain: the party layer is shown, then the turn wait starts and TurnWaitRestart runs
    /// 0.9 s later.
    /// </summary>
    private void DevineShieldStep2()
    {
        battleManager.GetComponent<BattleManager>().textMessage.GetComponent<Text>().text = "パーティの周囲に光の壁が出現した。";
        // playerLayerFull is only switched on here; no step in this file switches it off.
        battleManager.GetComponent<BattleManager>().playerLayerFull.SetActive(true);
        Invoke("ClearBattleTextMessage", 0.8f);
        // The turn wait starts here, at the end, not when the skill was chosen.
        battleManager.GetComponent<BattleManager>().UseTurnWait();
        battleManager.GetComponent<BattleManager>().StartCoroutine("TurnWaitRestart", 0.9f);
    }

    //秘蔵の神秘
    public void ElixirStep1()
    {
        // No MP is charged. The full restore happens in Step2, after 0.6 s.
        battleManager.GetComponent<BattleManager>().buttonCancel.SetActive(false);
        battleManager.GetComponent<BattleManager>().textMessage.GetComponent<Text>().text = "タウル「我が望むは神の奇跡……！」";
        // The restore runs at 0.6 s and the message clears at 0.9 s.
        Invoke("ElixirStep2", 0.6f);
        Invoke("ClearBattleTextMessage", 0.9f);
    }

    private void ElixirStep2()
    {
        // Activates the full-party layer before checking its Animator state, as the other effect
        // helpers do.
        battleManager.GetComponent<BattleManager>().playerLayerFull2.SetActive(true);
        AnimatorStateInfo stateInfo = battleManager.GetComponent<BattleManager>().playerLayerFull2.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
        // Same restart-or-trigger pattern, on playerLayerFull2 with the elixcerOn trigger.
        if (stateInfo.fullPathHash == Animator.StringToHash("Base Layer.elixer@playerLayer2"))
        {
            battleManager.GetComponent<BattleManager>().playerLayerFull2.GetComponent<Animator>().Play(stateInfo.fullPathHash, 0, 0);
        }
        else
        {
            battleManager.GetComponent<BattleManager>().playerLayerFull2.GetComponent<Animator>().SetTrigger("elixcerOn");
        }

        SoundManager.Instance.PlaySE((int)SoundManager.SE.Earthquake);
        // All three rows are set to columns 1 and 2 at 1, have columns 6 to 8 cleared, and get HP
        // and MP filled to their caps in columns 1 and 3, whatever their previous state.
        for (int i = 0; i < 3; i++)
        {
            GameData.characterCondition[i, 1] = 1;
            GameData.characterCondition[i, 2] = 1;
            GameData.characterCondition[i, 6] = 0;
            GameData.characterCondition[i, 7] = 0;
            GameData.characterCondition[i, 8] = 0;
            GameData.characterParameter[i, 0] = GameData.characterParameter[i, 1];
            GameData.characterParameter[i, 2] = GameData.characterParameter[i, 3];
        }
        // The new values are shown 1.5 s later, when Step3 hides the layer and redraws the status.
        Invoke("ElixirStep3", 1.5f);
    }
    private void ElixirStep3()
    {
        // The layer is hidden before the status redraw, so the new HP and MP appear once the
        // effect ends.
        battleManager.GetComponent<BattleManager>().playerLayerFull2.SetActive(false);
        battleManager.GetComponent<BattleManager>().DispPlayerStatus();

        battleManager.GetComponent<BattleManager>().textMessage.GetComponent<Text>().text = "パーティ全員のHP・MPが回復！";
        // With currentFormationNum at 0, the formation display is refreshed through
        // DispNoFormation.
        if (BattleManager.currentFormationNum == 0)
        {
            formationManager.GetComponent<FomationManagerScript>().DispNoFormation();
        }
        Invoke("ClearBattleTextMessage", 1.0f);
        // The turn wait starts only at the end, about 2.1 s after the skill was chosen.
        battleManager.GetComponent<BattleManager>().UseTurnWait();
        battleManager.GetComponent<BattleManager>().StartCoroutine("TurnWaitRestart", 1.4f);
    }

    //フレイムバースト
    public void FlameBurstStep1()
    {
        // Hits every enemy slot in order 0 to 4. battleSubCommandActNum must be FrameBurst for the
        // damage calls.
        battleManager.GetComponent<BattleManager>().buttonCancel.SetActive(false);
        battleManager.GetComponent<BattleManager>().textMessage.GetComponent<Text>().text = "タウルはフレイムバーストを使った！";
        SoundManager.Instance.PlaySE((int)SoundManager.SE.Fire);
        FlameBurstAnime();
        battleManager.GetComponent<BattleManager>().UseTurnWait();
        // Charges NecessaryMPList[2, 4] once for all targets.
        GameData.characterParameter[2, 2] -= GameData.NecessaryMPList[2, 4];
        battleManager.GetComponent<BattleManager>().DispPlayerStatus();

        //現時点の敵の数を確認しておき、順次減らしていく
        for (int i = 0; i < 5; i++)
        {
            if (GameData.enemyParameter[i, 9] == 1)
            {
                // Adds one for each enemy with column 9 at 1; each damage step subtracts one.
                flameBurstCount++;
            }
        }

        //敵の攻撃目標を0にしておく
        BattleManager.targetEnemy = 0;
        // The first damage step waits 0.8 s for the battlefield animation.
        Invoke("FlameBurstStep2", 0.8f);

        Invoke("ClearBattleTextMessage", 0.8f);
    }

    //フレイムバーストのアニメーション
    private void FlameBurstAnime()
    {
        // Activates the battlefield layer for the animation; FlameBurstStep2 deactivates it before
        // the first hit.
        battleManager.GetComponent<BattleManager>().ImageBattleFieldLayer.SetActive(true);
        battleManager.GetComponent<BattleManager>().ImageBattleFieldLayer.GetComponent<Animator>().SetTrigger("flameBurstOn");
    }

    //ターゲット時のダメージ表現用プログラム
    private void FlameBurstDispDamage()
    {
        // Hit effect now, damage digits at 0.3 s, and the message with the victory check at 0.5 s.
        battleManager.GetComponent<BattleManager>().DispHitEffectToEnemy();
        // InfinitySwordDispDamage schedules these same two helpers.
        Invoke("FlameBurstDispDamageDigit", 0.3f);
        Invoke("FlameBurstDamageMessage", 0.5f);
    }

    private void FlameBurstDispDamageDigit()
    {
        battleManager.GetComponent<BattleManager>().DispEnemyDamageDigit();
    }

    private void FlameBurstDamageMessage()
    {
        // The victory check runs before the message, so battleEndFlag is up to date by the time
        // FlameBurstStep7 reads it.
        BattleManager.battleEndFlag = battleManager.GetComponent<BattleManager>().CheckBattleVictory();
        battleManager.GetComponent<BattleManager>().textMessage.GetComponent<Text>().text = GameData.enemyNames[BattleManager.targetEnemy] + "に" + BattleManager.damageToEnemy + "のダメージ！";
        battleManager.GetComponent<BattleManager>().DispEnemyHPbar();
    }

    //ダメージを与える
    private void FlameBurstStep2()
    {
        // Each of Step2 to Step6 handles one fixed slot. A slot with column 9 at 1 gets its own
        // damage and display; any other slot goes straight to the next step in the same frame.
        battleManager.GetComponent<BattleManager>().ImageBattleFieldLayer.SetActive(false);
        BattleManager.targetEnemy = 0;
        if (GameData.enemyParameter[0, 9] == 1)
        {
            flameBurstCount--;
            // The damage is recomputed for each enemy, so each one has its own critical roll and
            // resistance. Overdrive applies only to the first enemy hit, since it is cleared
            // there.
            BattleManager.damageToEnemy = CalculateDamageOfMagic();
            FlameBurstDispDamage();
            // A hit that reaches the enemy's column 0 waits 1.8 s instead of 1.2 s before the next
            // slot.
            if (BattleManager.damageToEnemy >= GameData.enemyParameter[0, 0])
            {
                Invoke("FlameBurstStep3", 1.8f);
            }
            else
            {
                Invoke("FlameBurstStep3", 1.2f);
            }
        }
        else FlameBurstStep3();
    }
    private void FlameBurstStep3()
    {
        // Slot 1 follows the same rule as slot 0: damage only when column 9 is 1, and a longer
        // wait after a finishing hit.
        BattleManager.targetEnemy = 1;
        if (GameData.enemyParameter[1, 9] == 1)
        {
            flameBurstCount--;

            BattleManager.damageToEnemy = CalculateDamageOfMagic();
            FlameBurstDispDamage();
            if (BattleManager.damageToEnemy >= GameData.enemyParameter[1, 0])
            {
                Invoke("FlameBurstStep4", 1.8f);
            }
            else
            {
                Invoke("FlameBurstStep4", 1.2f);
            }
        }
        else FlameBurstStep4();
    }
    private void FlameBurstStep4()
    {
        // Slot 2, handled the same way with the same waits.
        BattleManager.targetEnemy = 2;
        if (GameData.enemyParameter[2, 9] == 1)
        {
            flameBurstCount--;

            BattleManager.damageToEnemy = CalculateDamageOfMagic();
            FlameBurstDispDamage();
            if (BattleManager.damageToEnemy >= GameData.enemyParameter[2, 0])
            {
                Invoke("FlameBurstStep5", 1.8f);
            }
            else
            {
                Invoke("FlameBurstStep5", 1.2f);
            }
        }
        else FlameBurstStep5();
    }
    private void FlameBurstStep5()
    {
        // Slot 3, handled the same way with the same waits.
        BattleManager.targetEnemy = 3;
        if (GameData.enemyParameter[3, 9] == 1)
        {
            flameBurstCount--;

            BattleManager.damageToEnemy = CalculateDamageOfMagic();
            FlameBurstDispDamage();
            if (BattleManager.damageToEnemy >= GameData.enemyParameter[3, 0])
            {
                Invoke("FlameBurstStep6", 1.8f);
            }
            else
            {
                Invoke("FlameBurstStep6", 1.2f);
            }
        }
        else FlameBurstStep6();
    }
    private void FlameBurstStep6()
    {
        // Slot 4 is the last. Every path here leads to FlameBurstStep7.
        BattleManager.targetEnemy = 4;
        if (GameData.enemyParameter[4, 9] == 1)
        {
            flameBurstCount--;

            BattleManager.damageToEnemy = CalculateDamageOfMagic();
            FlameBurstDispDamage();
            if (BattleManager.damageToEnemy >= GameData.enemyParameter[4, 0])
            {

                Invoke("FlameBurstStep7", 1.8f);
            }
            else
            {
                Invoke("FlameBurstStep7", 1.2f);
            }
        }
        else FlameBurstStep7();
    }

    private void FlameBurstStep7()
    {
        // The message is left up when the battle has ended; otherwise it is cleared 0.8 s later.
        if (!BattleManager.battleEndFlag)
        {
            Invoke("ClearBattleTextMessage", 0.8f);
        }
        // The turn restart is scheduled whether or not the battle ended.
        battleManager.GetComponent<BattleManager>().StartCoroutine("TurnWaitRestart", 0.8f);
    }

    //残像剣　会心剣ファイナルストライク
    public void InfinitySwordStep1()
    {
        // No MP is charged. Damage is computed now and dealt after 2.5 s.
        SoundManager.Instance.PlaySE((int)SoundManager.SE.Buff);
        battleManager.GetComponent<BattleManager>().textMessage.GetComponent<Text>().text = "フレア「これで決める！」";
        battleManager.GetComponent<BattleManager>().UseTurnWait();
        Invoke("ClearBattleTextMessage", 0.8f);
        // The animation at 0.7 s sets targetEnemy to 0, after the defence below has already been
        // read from the current target.
        Invoke("InfinitySwordAnime", 0.7f);

        // The damage is worked out once for all targets: the attack total minus defence, times 5,
        // divided among the living enemies.
        BattleManager.damageToEnemy = 0;
        float damage = 0;
        int attack = 0;
        int defence = 0;

        // Encourage is read from character 1's column 3, not from activeCharacter.
        attack = GameData.characterParameter[1, 4] + GameData.playerSkillList[1, 0];
        //鼓舞ステート有効な場合
        if (GameData.characterCondition[1, 3] > 0)
        {
            attack = (int)(attack * (10.0f + GameData.playerSkillList[0, 10]) / 10.0f);
            Debug.Log("鼓舞補正ありの攻撃力" + attack);
        }

        defence = GameData.enemyParameter[BattleManager.targetEnemy, 5];

        // Example: attack 60 against defence 20 gives 72 − 10 = 62, and 5 × 62 = 310.
        damage = attack * 1.2f - defence / 2.0f;

        //大剣の陣であるか調査
        if (BattleManager.currentFormationNum == 1)
        {
            float bonus = (10.0f + GameData.formationLevel[1]) / 10.0f;
            float skillBonus = 1.0f + GameData.playerSkillList[1, 9] * 5.0f / 100.0f;
            // Formation 1 bonus, truncated to int before the ×5.
            damage = (int)(damage * bonus * skillBonus);
        }
        damage *= 5;
        Debug.Log("残像剣基本ダメージ:" + damage);
        int enemyAliveCount = 0;
        for (int i = 0; i < 5; i++)
        {
            if (GameData.enemyParameter[i, 9] == 1) enemyAliveCount++;
        }
        // The total is shared: 310 with 3 living enemies gives 103.33, stored as 103.
        damage /= enemyAliveCount;
        Debug.Log("残り敵:" + enemyAliveCount + "・残像剣ダメージ:" + damage);
        //ストーリー上の問題でHP1000だとゲームオーバーになるため333をマックスにすることにした
        if (GameData.chapterNum == 74) damage = 333;
        // Truncated once here. Every multi-target step reuses this value for each slot.
        infinitySwordDamage = (int)damage;

        // With enemyCount at 1, the damage goes to the target through NormalAttackStep2; otherwise
        // the step chain hits each slot in turn.
        if (GameData.enemyCount == 1)
        {
            BattleManager.damageToEnemy = infinitySwordDamage;
            Invoke("GoNormalAttackStep2", 2.5f);
        }
        else Invoke("InfinitySwordStep2", 2.5f);
    }

    //マルチターゲット時のダメージ表現用プログラム
    private void DispInfinitySwordDamageMessage()
    {
        // Writes the per-target message like FlameBurstDamageMessage, and also schedules a clear
        // 0.6 s later.
        BattleManager.battleEndFlag = battleManager.GetComponent<BattleManager>().CheckBattleVictory();
        battleManager.GetComponent<BattleManager>().textMessage.GetComponent<Text>().text = GameData.enemyNames[BattleManager.targetEnemy] + "に" + BattleManager.damageToEnemy + "のダメージ！";
        battleManager.GetComponent<BattleManager>().DispEnemyHPbar();
        //バトルメッセージを消す
        Invoke("ClearBattleTextMessage", 0.6f);
    }

    //ターゲット時のダメージ表現用プログラム
    private void InfinitySwordDispDamage()
    {
        // Reuses Flame Burst's digit and message helpers, which read the targetEnemy and
        // damageToEnemy set by the calling step.
        battleManager.GetComponent<BattleManager>().DispHitEffectToEnemy();
        Invoke("FlameBurstDispDamageDigit", 0.3f);
        Invoke("FlameBurstDamageMessage", 0.5f);
    }

    private void InfinitySwordStep2()
    {
        // Same slot walk as Flame Burst, but damageToEnemy is copied from infinitySwordDamage
        // instead of recomputed.
        BattleManager.targetEnemy = 0;
        if (GameData.enemyParameter[0, 9] == 1)
        {
            // Every living enemy receives the same stored amount; there is no new critical roll or
            // defence read.
            BattleManager.damageToEnemy = infinitySwordDamage;
            InfinitySwordDispDamage();
            if (BattleManager.damageToEnemy >= GameData.enemyParameter[0, 0])
            {
                Invoke("InfinitySwordStep3", 1.8f);
            }
            else
            {
                Invoke("InfinitySwordStep3", 1.2f);
            }
        }
        else InfinitySwordStep3();
    }
    private void InfinitySwordStep3()
    {
        // Slot 1, with the same 1.8 s or 1.2 s wait depending on whether the hit reaches the
        // enemy's column 0.
        BattleManager.targetEnemy = 1;
        if (GameData.enemyParameter[1, 9] == 1)
        {
            BattleManager.damageToEnemy = infinitySwordDamage;
            InfinitySwordDispDamage();
            if (BattleManager.damageToEnemy >= GameData.enemyParameter[1, 0])
            {
                Invoke("InfinitySwordStep4", 1.8f);
            }
            else
            {
                Invoke("InfinitySwordStep4", 1.2f);
            }
        }
        else InfinitySwordStep4();
    }
    private void InfinitySwordStep4()
    {
        BattleManager.targetEnemy = 2;
        if (GameData.enemyParameter[2, 9] == 1)
        {
            BattleManager.damageToEnemy = infinitySwordDamage;
            InfinitySwordDispDamage();
            if (BattleManager.damageToEnemy >= GameData.enemyParameter[2, 0])
            {
                Invoke("InfinitySwordStep5", 1.8f);
            }
            else
            {
                Invoke("InfinitySwordStep5", 1.2f);
            }
        }
        else InfinitySwordStep5();
    }
    private void InfinitySwordStep5()
    {
        BattleManager.targetEnemy = 3;
        if (GameData.enemyParameter[3, 9] == 1)
        {
            BattleManager.damageToEnemy = infinitySwordDamage;
            InfinitySwordDispDamage();
            if (BattleManager.damageToEnemy >= GameData.enemyParameter[3, 0])
            {
                Invoke("InfinitySwordStep6", 1.8f);
            }
            else
            {
                Invoke("InfinitySwordStep6", 1.2f);
            }
        }
        else InfinitySwordStep6();
    }
    private void InfinitySwordStep6()
    {
        BattleManager.targetEnemy = 4;
        if (GameData.enemyParameter[4, 9] == 1)
        {
            BattleManager.damageToEnemy = infinitySwordDamage;
            InfinitySwordDispDamage();
            if (BattleManager.damageToEnemy >= GameData.enemyParameter[4, 0])
            {

                Invoke("InfinitySwordStep7", 1.8f);
            }
            else
            {
                Invoke("InfinitySwordStep7", 1.2f);
            }
        }
        else InfinitySwordStep7();
    }

    private void InfinitySwordStep7()
    {
        // As in FlameBurstStep7, the message stays when the battle has ended, and the turn restart
        // is scheduled either way.
        if (!BattleManager.battleEndFlag)
        {
            Invoke("ClearBattleTextMessage", 0.8f);
        }
        battleManager.GetComponent<BattleManager>().StartCoroutine("TurnWaitRestart", 0.8f);
    }

    //　残像剣　会心剣ファイナルストライクアニメ
    private void InfinitySwordAnime()
    {
        // Resets the target to slot 0, 0.7 s after the damage was computed, before the slot walk
        // begins at 2.5 s.
        BattleManager.targetEnemy = 0;
        battleManager.GetComponent<BattleManager>().ImageBattleFieldLayerSub.SetActive(true);
        battleManager.GetComponent<BattleManager>().ImageBattleFieldLayer.SetActive(true);
        // Same restart-or-trigger pattern, on ImageBattleFieldLayer with the infinitySwordOn
        // trigger.
        AnimatorStateInfo stateInfo = battleManager.GetComponent<BattleManager>().ImageBattleFieldLayer.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
        if (stateInfo.fullPathHash == Animator.StringToHash("Base Layer.InfinitySword@battleFieldLayer"))
        {
            battleManager.GetComponent<BattleManager>().ImageBattleFieldLayer.GetComponent<Animator>().Play(stateInfo.fullPathHash, 0, 0);
        }
        else
        {
            battleManager.GetComponent<BattleManager>().ImageBattleFieldLayer.GetComponent<Animator>().SetTrigger("infinitySwordOn");
        }
        battleManager.GetComponent<BattleManager>().ImageBattleFieldLayerSub.SetActive(true);
        // The sub-layer is hidden 1.1 s later; the main battlefield layer stays active.
        Invoke("ClearBattleFieldLayerSub", 1.1f);
        SoundManager.Instance.PlaySE((int)SoundManager.SE.Shine);
    }
}
