/*
 * Drives the battle scene through its button handlers and checks the shared GameData and
 * BattleManager statics after each step. Each test loads a section's battle through LoadScene, and
 * StartBattle also zeroes every gauge but the acting character's so that turns come in a known
 * order. Buttons are pressed by object and method name through Host.Press, and time moves with
 * Host.Wait or WaitUntil, which runs frames. Message reads the battle narration so that assertions
 * can follow it. The tests write straight into GameData arrays before and during a battle and rely
 * on GameTest restoring those statics between tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BattleTests : GameTest
{
	// The battle of a section, loaded as the story loads it.
	static void LoadBattle(int chapter)
	{
		LoadScene("BattleScene", chapter);
	}

	// A battle where only the actor's gauge runs: the rest of the party and the enemies wait.
	static void StartBattle(int chapter, int actor)
	{
		// Party values are written before the scene loads. Rows 0 to 2 are the three members.
		for (int i = 0; i < 3; i++)
		{
			// Column 8 is 20 only for the actor and 0 for everyone else.
			GameData.characterParameter[i, 8] = i == actor ? 20 : 0;
			// 99 in columns 2 and 3 leaves room for every skill cost the tests subtract from
			// column 2. For example, Forte's seven skills cost 37 in total, which leaves 62.
			GameData.characterParameter[i, 2] = GameData.characterParameter[i, 3] = 99;
		}
		LoadBattle(chapter);
		// Enemy values are written after the load, because loading fills enemyParameter for the
		// section; the first test reads 40 in column 0 straight after loading. All five rows are
		// written even when fewer enemies appear.
		for (int e = 0; e < 5; e++)
		{
			GameData.enemyParameter[e, 8] = 0;
			// 5000 in columns 0 and 1 keeps the enemies alive through the skill tests, which
			// compare the remaining HP against 5000.
			GameData.enemyParameter[e, 0] = GameData.enemyParameter[e, 1] = 5000;
		}
		WaitForTurn(actor);
	}

	// Waits for the character's command menu and the buttons it shows after.
	static void WaitForTurn(int character)
	{
		// Polls frame by frame for up to 20 seconds. It needs both the prompt and a matching
		// BattleManager.activeCharacter, because the same prompt is also shown on another
		// character's turn.
		WaitUntil(() => Message == "行動を選択" && BattleManager.activeCharacter == character, 20f);
		Host.Wait(0.1f);
	}

	static string Message => TextOf("textMessage");

	static void UseSkill(int slot)
	{
		// The slot is the index of the sub command button, so which skill it holds depends on how
		// the skill menu lays out the learned skills.
		Host.Press("BattleManager", "PushSkillButton");
		Host.Press("SubCommandManager", "PushSubCommand_" + slot);
	}

	[Fact]
	public void BattleStartSetsTheEnemiesMusicAndPartyThenRunsTheGauges()
	{
		// Console output is captured because the music that plays is only visible as the lines
		// written to it, such as ♪ bgmClips[0].
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		LoadBattle(1);
		// Section 1 has a single enemy, so only the first enemy card is active.
		Assert.Equal(1, GameData.enemyCount);
		Assert.Equal("ゴブリン", GameData.enemyNames[0]);
		Assert.Equal(40, GameData.enemyParameter[0, 0]);
		Assert.True(Obj("imageEnemyCard[0]").activeSelf);
		Assert.False(Obj("imageEnemyCard[1]").activeSelf);
		// Which members fight is checked through characterCondition column 1 together with the
		// face image: section 1 leaves member 1 out, and section 5 sets member 2's column to 1.
		Assert.Equal(0, GameData.characterCondition[1, 1]);
		Assert.False(Obj("imagePlayerFace[1]").activeSelf);

		// The encounter message and the music start only after the battle's opening, about 2.3
		// seconds.
		Host.Wait(2.3f);
		Assert.Equal("ゴブリンとの戦闘！", Message);
		Assert.Contains("♪ bgmClips[0]", output.ToString());
		WaitForTurn(0);
		Assert.True(Obj("buttonMainCommand[0]").activeSelf);

		// Loading another section in the same test replaces the enemies and the music. Section 5
		// plays clip 2 instead of clip 0.
		LoadBattle(5);
		Assert.Equal("オーガ", GameData.enemyNames[0]);
		Host.Wait(2.1f);
		Assert.Contains("♪ bgmClips[2]", output.ToString());
		Assert.Equal(1, GameData.characterCondition[2, 1]);

		LoadBattle(14);
		// The sprites are compared by reference. Section 14 picks entry 11 of the background list
		// on BattleBackImage.
		Assert.Same(Get<battleBackImageScript>("BattleBackImage").pictureBattleBackImage[11], Obj("imageBattleBack").GetComponent<Image>().sprite);
	}

	[Fact]
	public void AttackDamagesTheEnemyAndItsBarAndKillsIt()
	{
		LoadBattle(1);
		// The enemy's gauge is stopped and its HP set after the load, so the damage is 100 minus
		// what remains and the bar fill is a plain fraction.
		GameData.enemyParameter[0, 8] = 0;
		GameData.enemyParameter[0, 0] = GameData.enemyParameter[0, 1] = 100;
		WaitForTurn(0);
		Host.Press("BattleManager", "PushAttackButton");
		Assert.Equal("攻撃対象を選択", Message);
		Host.Press("TargetButtonManager", "PushButtonTargetEnemy0");
		Assert.Equal("フォルテの攻撃！", Message);
		Host.Wait(1.05f);
		int damage = 100 - GameData.enemyParameter[0, 0];
		// The attack has two possible outcomes, 26 or 46, and the test accepts either one.
		Assert.Contains(damage, new[] { 26, 46 });
		Assert.Equal("ゴブリンに" + damage + "のダメージ！", Message);
		// The fill is the current HP over the maximum of 100 set above. For example, 26 damage
		// leaves 74, which gives 0.74.
		Assert.Equal(GameData.enemyParameter[0, 0] / 100f, Obj("barEnemyHitPoint[0]").GetComponent<Image>().fillAmount);

		// With 1 HP left, any hit is fatal. The longer wait covers the defeat message, after which
		// column 9 is 0 and the card hides a second later.
		GameData.enemyParameter[0, 0] = 1;
		WaitForTurn(0);
		Host.Press("BattleManager", "PushAttackButton");
		Host.Press("TargetButtonManager", "PushButtonTargetEnemy0");
		Host.Wait(1.75f);
		Assert.Equal("ゴブリンを倒した！", Message);
		Assert.Equal(0, GameData.enemyParameter[0, 9]);
		Host.Wait(1f);
		Assert.False(Obj("imageEnemyCard[0]").activeSelf);
	}

	[Fact]
	public void GuardTakesTheStanceAndPassesTheTurn()
	{
		StartBattle(2, 0);
		Host.Press("BattleManager", "PushGuradButton");
		Assert.Equal("フォルテは防御の構えをとった。", Message);
		// Guarding sets condition column 10 and resets her tw_Player entry to 0. The stance is
		// cleared by the time her next turn comes.
		Assert.Equal(1, GameData.characterCondition[0, 10]);
		Assert.Equal(0, BattleManager.tw_Player[0]);
		Assert.False(Obj("buttonMainCommand[0]").activeSelf);
		WaitForTurn(0);
		Assert.Equal(0, GameData.characterCondition[0, 10]);
	}

	[Fact]
	public void ForteSkillsSpendMpAndApplyTheirEffects()
	{
		// Learned skills are set in playerSkillList before loading. The slots pressed below reach
		// these seven skills by their place in the skill menu.
		foreach (int column in new[] { 1, 4, 7, 10, 2, 8, 16 }) { GameData.playerSkillList[0, column] = 1; }
		StartBattle(2, 0);

		UseSkill(0);
		Assert.Equal("フォルテはゆっくりと身構えた。", Message);
		// The first skill costs 6, so MP in column 2 goes from 99 to 93.
		Assert.Equal(93, GameData.characterParameter[0, 2]);
		Assert.Equal(1, GameData.characterCondition[0, 11]);

		WaitForTurn(0);
		// Flare is set to 50 HP, so a heal of 30 lands at 80. Forte's MP falls by this skill's
		// cost of 5, from 93 to 88.
		GameData.characterParameter[1, 0] = 50;
		UseSkill(1);
		Assert.Equal("癒しの風を使う対象を選択", Message);
		Host.Press("TargetButtonManager", "PushButtonTargetPlayer1");
		Host.Wait(1.3f);
		Assert.Equal("フレアのHPが30回復！", Message);
		Assert.Equal(80, GameData.characterParameter[1, 0]);
		Assert.Equal(88, GameData.characterParameter[0, 2]);

		WaitForTurn(0);
		UseSkill(2);
		Assert.Equal("フォルテは風精の加護を使った！", Message);
		// Support skills write 200 into a condition column of a party member: column 4 of member 1
		// here, and columns 3 and 5 of member 2 below.
		Assert.Equal(200, GameData.characterCondition[1, 4]);

		WaitForTurn(0);
		UseSkill(3);
		Assert.Equal("フォルテ「行くよ！」", Message);
		Assert.Equal(200, GameData.characterCondition[2, 3]);

		WaitForTurn(0);
		UseSkill(4);
		Assert.Equal("フォルテは迎撃の構えをとった。", Message);
		Assert.Equal(1, GameData.characterCondition[0, 12]);

		WaitForTurn(0);
		UseSkill(5);
		Assert.Equal("フォルテはウィンドクロスを使った！", Message);
		Assert.Equal(200, GameData.characterCondition[2, 5]);

		WaitForTurn(0);
		UseSkill(6);
		Assert.Equal("ターンスライドを使う対象を選択", Message);
		Host.Press("TargetButtonManager", "PushButtonTargetPlayer1");
		// After all seven skills, MP is 99 minus 37, which is 62. Turn Slide then hands the next
		// turn to Flare, even though her own gauge is 0.
		Assert.Equal(99 - 6 - 5 - 5 - 5 - 7 - 6 - 3, GameData.characterParameter[0, 2]);
		WaitForTurn(1);
	}

	[Fact]
	public void FlareSkillsStrikeRecoverAndSlowTheEnemy()
	{
		// Flare's skills are read from playerSkillList row 1. These four columns are set before
		// the battle loads.
		foreach (int column in new[] { 1, 13, 4, 7 }) { GameData.playerSkillList[1, column] = 1; }
		StartBattle(2, 1);

		UseSkill(0);
		Host.Press("TargetButtonManager", "PushButtonTargetEnemy0");
		Assert.Equal("フレアのレイジスラッシュ！", Message);
		// Costs are taken from Flare's column 2: 7 here (99 to 92), then 8 for the double attack
		// (92 to 84).
		Assert.Equal(92, GameData.characterParameter[1, 2]);
		Host.Wait(1.2f);
		// The expected damage is worked out again from 5000 minus her current HP.
		Assert.Equal("肉食ウサギに" + (5000 - GameData.enemyParameter[0, 0]) + "のダメージ！", Message);

		WaitForTurn(1);
		int hp = GameData.enemyParameter[0, 0];
		UseSkill(1);
		Assert.Equal("フレアのダブルアタック！", Message);
		Assert.Equal(84, GameData.characterParameter[1, 2]);
		Host.Wait(3f);
		Assert.True(GameData.enemyParameter[0, 0] < hp);

		WaitForTurn(1);
		// MP is set to 50, so the recovery of 6 lands at 56.
		GameData.characterParameter[1, 2] = 50;
		UseSkill(2);
		Assert.Equal("フレアは剣先に意識を集中させた。", Message);
		Host.Wait(0.7f);
		Assert.Equal("フレアのMPが6回復!", Message);
		Assert.Equal(56, GameData.characterParameter[1, 2]);

		WaitForTurn(1);
		// The enemy's tw_Enemy value is set to 600 and the spike lowers it to 300.
		BattleManager.tw_Enemy[0] = 600;
		UseSkill(4);
		Host.Press("TargetButtonManager", "PushButtonTargetEnemy0");
		Assert.Equal("フレアはターンスパイクを放った！", Message);
		Host.Wait(1.8f);
		Assert.Equal("肉食ウサギの動きを鈍らせた！", Message);
		Assert.Equal(300, BattleManager.tw_Enemy[0]);

		// In overdrive her spike takes a whole gauge.
		GameData.characterParameter[1, 9] = 200;
		WaitForTurn(1);
		// Overdrive needs column 9 at 200, set above. It takes about a second to come on before a
		// skill can be picked.
		Host.Press("BattleManager", "PushOverDriveButton");
		Host.Wait(1.1f);
		BattleManager.tw_Enemy[0] = 600;
		UseSkill(4);
		Host.Press("TargetButtonManager", "PushButtonTargetEnemy0");
		Host.Wait(1.2f);
		// In overdrive, 1000 comes off the same 600, which leaves -400, so the value can go below
		// zero. Condition column 13 is back to 0 once the spike has resolved.
		Assert.Equal(-400, BattleManager.tw_Enemy[0]);
		Assert.Equal(0, GameData.characterCondition[1, 13]);
	}

	[Fact]
	public void TaurSkillsCastSpellsHealCureAndRevive()
	{
		foreach (int column in new[] { 1, 4, 10, 13, 2, 11, 16 }) { GameData.playerSkillList[2, column] = 1; }
		// Section 10 is used because the area spell's assertion reads three enemies, and any enemy
		// not hit would still hold 5000.
		StartBattle(10, 2);

		UseSkill(0);
		Host.Press("TargetButtonManager", "PushButtonTargetEnemy0");
		Assert.Equal("タウルはファイアを使った！", Message);
		Host.Wait(1.3f);
		Assert.True(GameData.enemyParameter[0, 0] < 5000);

		WaitForTurn(2);
		UseSkill(1);
		Host.Press("TargetButtonManager", "PushButtonTargetEnemy1");
		Assert.Equal("タウルはアイスブラストを使った！", Message);
		Host.Wait(1.3f);
		Assert.True(GameData.enemyParameter[1, 0] < 5000);

		WaitForTurn(2);
		// Forte at 10 HP plus a heal of 50 gives 60, and the party heal later takes her to 100.
		GameData.characterParameter[0, 0] = 10;
		UseSkill(2);
		Assert.Equal("ヒールを使う対象を選択", Message);
		Host.Press("TargetButtonManager", "PushButtonTargetPlayer0");
		Assert.Equal("タウルはヒールを使った！", Message);
		Host.Wait(0.8f);
		Assert.Equal("フォルテのHPが50回復！", Message);
		Assert.Equal(60, GameData.characterParameter[0, 0]);

		WaitForTurn(2);
		// A nonzero condition column 6 gives Flare the ailment that Refresh clears back to 0.
		GameData.characterCondition[1, 6] = 100;
		UseSkill(3);
		Host.Press("TargetButtonManager", "PushButtonTargetPlayer1");
		Assert.Equal("タウルはリフレッシュを使った！", Message);
		Host.Wait(0.8f);
		Assert.Equal("フレアの状態異常が回復!", Message);
		Assert.Equal(0, GameData.characterCondition[1, 6]);

		WaitForTurn(2);
		UseSkill(4);
		Assert.Equal("タウルはフレイムバーストを使った！", Message);
		Host.Wait(4f);
		Assert.All(new[] { 0, 1, 2 }, e => Assert.True(GameData.enemyParameter[e, 0] < 5000));

		WaitForTurn(2);
		UseSkill(5);
		Assert.Equal("タウルはパーティヒールを使った！", Message);
		Host.Wait(1.8f);
		Assert.Equal("パーティのHPが回復！", Message);
		Assert.Equal(100, GameData.characterParameter[0, 0]);

		WaitForTurn(2);
		// Flare is knocked out by zeroing her HP and her condition columns 1 and 2. The revive
		// brings her back at 30 HP.
		GameData.characterCondition[1, 1] = GameData.characterCondition[1, 2] = 0;
		GameData.characterParameter[1, 0] = 0;
		UseSkill(6);
		Assert.Equal("リアクティブを使う対象を選択", Message);
		Host.Press("TargetButtonManager", "PushButtonTargetPlayer1");
		Assert.Equal("タウルはリアクティブを使った！", Message);
		Host.Wait(0.8f);
		Assert.Equal("フレアが戦列に復帰！", Message);
		Assert.Equal(30, GameData.characterParameter[1, 0]);
		// The seven costs add up to 54, so Taur's MP ends at 45.
		Assert.Equal(99 - 5 - 5 - 5 - 6 - 13 - 12 - 8, GameData.characterParameter[2, 2]);

		WaitForTurn(2);
		// Raising column 13 to level 3 turns slot 3 into its all-party form, which clears Forte's
		// column 8 without asking for a target.
		GameData.playerSkillList[2, 13] = 3;
		GameData.characterCondition[0, 8] = 150;
		UseSkill(3);
		Assert.Equal("リフレッシュオール", TextOf("textSubCommand[3]"));
		Assert.Equal("タウルはリフレッシュオールを使った！", Message);
		Assert.Equal(0, GameData.characterCondition[0, 8]);
	}

	[Fact]
	public void PotionHealsAndWithNoneTheMenuSaysSo()
	{
		// itemList holds a count for each item; here there is one HP potion and nothing else.
		GameData.itemList = new[] { 1, 0, 0, 0 };
		// 20 HP plus the potion's 50 gives 70.
		GameData.characterParameter[0, 0] = 20;
		StartBattle(2, 0);
		Host.Press("BattleManager", "PushItemButton");
		Assert.Equal("HPポーション:1", TextOf("textSubCommand[0]"));
		Host.Press("SubCommandManager", "PushSubCommand_0");
		Assert.Equal("HPポーションを使う対象を選択", Message);
		Host.Press("TargetButtonManager", "PushButtonTargetPlayer0");
		Host.Wait(0.6f);
		Assert.Equal("フォルテのHPが50回復！", Message);
		Assert.Equal(70, GameData.characterParameter[0, 0]);
		// With the count at 0, the next item press shows a message instead of the menu.
		Assert.Equal(0, GameData.itemList[0]);

		WaitForTurn(0);
		Host.Press("BattleManager", "PushItemButton");
		Assert.Equal("使用できるアイテムがありません。", Message);
		// Cancel brings the main commands back at once, but the prompt text returns only after a
		// short delay.
		Host.Press("BattleManager", "PushCancel");
		Assert.True(Obj("buttonMainCommand[0]").activeSelf);
		Host.Wait(0.4f);
		Assert.Equal("行動を選択", Message);
	}

	[Fact]
	public void OverdriveTurnsOnAndOffAndItsAttackHealsTheParty()
	{
		// Column 9 at 200 shows the overdrive button. Turning overdrive on moves that 200 out of
		// column 9 and sets condition column 13.
		GameData.characterParameter[2, 9] = 200;
		StartBattle(70, 2);
		Assert.True(Obj("buttonOverDriveOn").activeSelf);
		Host.Press("BattleManager", "PushOverDriveButton");
		Assert.Equal(1, GameData.characterCondition[2, 13]);
		Assert.Equal(0, GameData.characterParameter[2, 9]);
		Host.Wait(1.1f);
		Assert.Equal("OD解除", TextOf("buttonOverDriveOn"));
		Assert.Equal("エリクシア", TextOf("textODAttack"));
		Assert.True(Obj("buttonOverDriveAttack").activeSelf);

		// Turning it off again in the same turn restores 200 to column 9.
		Host.Press("BattleManager", "PushOverDriveButton");
		Assert.Equal(0, GameData.characterCondition[2, 13]);
		Assert.Equal(200, GameData.characterParameter[2, 9]);

		Host.Wait(0.5f);
		Host.Press("BattleManager", "PushOverDriveButton");
		// Touching the active text while overdrive is on also turns it off, with a message, and
		// also gives back the 200.
		Host.Press("BattleManager", "TouchActiveText");
		Assert.Equal("オーバードライブを解除しました。", Message);
		Assert.Equal(200, GameData.characterParameter[2, 9]);

		Host.Wait(0.5f);
		Host.Press("BattleManager", "PushOverDriveButton");
		Host.Wait(1.1f);
		// Forte is set to 1 HP so that Taur's overdrive attack can be seen bringing her to 100.
		GameData.characterParameter[0, 0] = 1;
		Host.Press("BattleManager", "PushOverDriveAttack");
		Assert.Equal("タウル「我が望むは神の奇跡……！」", Message);
		Host.Wait(2.2f);
		Assert.Equal("パーティ全員のHP・MPが回復！", Message);
		Assert.Equal(100, GameData.characterParameter[0, 0]);
	}

	[Fact]
	public void DivineShieldAbsorbsTheEnemiesAttacksAndTheBattleGoesOn()
	{
		GameData.characterParameter[0, 9] = 200;
		StartBattle(81, 0);
		Host.Press("BattleManager", "PushOverDriveButton");
		Host.Wait(1.1f);
		Host.Press("BattleManager", "PushOverDriveAttack");
		Assert.Equal("フォルテ「あたしが止めるんだ！」", Message);
		Host.Wait(1.6f);
		Assert.Equal("パーティの周囲に光の壁が出現した。", Message);
		// The shield sets Forte's condition column 9 to 80.
		Assert.Equal(80, GameData.characterCondition[0, 9]);

		// The enemy gauges are restarted at 30 so that enemies act. The test waits for the first
		// enemy attack message and then for the next prompt.
		for (int e = 0; e < 5; e++) { GameData.enemyParameter[e, 8] = 30; }
		WaitUntil(() => Message.EndsWith("の攻撃！") || Message.EndsWith("は狙い撃った！"), 20f);
		WaitUntil(() => Message == "行動を選択", 20f);
		// Each member's column 0 still equals column 1, so no attack did any damage.
		Assert.All(new[] { 0, 1, 2 }, i => Assert.Equal(GameData.characterParameter[i, 1], GameData.characterParameter[i, 0]));
	}

	[Fact]
	public void FormationChangeShowsTheNewFormation()
	{
		StartBattle(11, 0);
		Assert.True(Obj("buttonChangeFormation").activeSelf);
		Host.Press("FormationManager", "PushChangeFormation");
		Assert.Equal("陣形を選択", Message);
		Assert.Equal("魚鱗の陣［Lv.1]", TextOf("textSubCommand[0]"));
		Host.Press("SubCommandManager", "PushSubCommand_0");
		// Choosing the first entry in the list sets currentFormationNum to 1, not 0.
		Assert.Equal(1, BattleManager.currentFormationNum);
		Assert.Equal("魚鱗の陣　　Level.1", TextOf("textFormationName"));
		Assert.Equal("ATTACK UP", TextOf("textFormationEffect"));
		Assert.StartsWith("パーティの攻撃力が上昇", TextOf("textFormationDetail"));
	}

	[Fact]
	public void FormationExperienceFallsAsTheBattleGoesOn()
	{
		// No gauge moves, so the passes go on: 100 at 12, then 200 each at 6, 3 and 1, then none.
		for (int i = 0; i < 3; i++) { GameData.characterParameter[i, 8] = 0; }
		// Enemy gauges are zeroed after the load, because loading fills them.
		LoadBattle(1);
		for (int e = 0; e < 5; e++) { GameData.enemyParameter[e, 8] = 0; }
		BattleManager.currentFormationNum = 1;
		int exp = GameData.formationExp[1];
		Host.Wait(40f);
		// The expected gain is 1200 plus 1200 plus 600 plus 200, which is 3200 in total.
		Assert.Equal(exp + 100 * 12 + 200 * 6 + 200 * 3 + 200, GameData.formationExp[1]);
	}

	[Theory]
	[InlineData(11, "は眠ってしまった！", 8)]
	[InlineData(23, "は出血した！", 6)]
	[InlineData(41, "は凍傷になった！", 7)]
	[InlineData(92, "タリウスの雷撃！", -1)]
	[InlineData(93, "マークドラゴンはブレスを吐いた！", -1)]
	public void EnemyTurnsActOnTheParty(int chapter, string message, int condition)
	{
		for (int i = 0; i < 3; i++)
		{
			GameData.characterParameter[i, 8] = 0;
			// 9999 in both HP columns and stopped party gauges let enemies keep acting without
			// wiping out the party.
			GameData.characterParameter[i, 0] = GameData.characterParameter[i, 1] = 9999;
		}
		LoadBattle(chapter);
		// The dragon breathes once it is below half its HP.
		GameData.enemyParameter[0, 0] = GameData.enemyParameter[0, 1] * 2 / 5;
		// Each enemy acts at its own pace, so up to 200 seconds are allowed for the message to
		// appear.
		WaitUntil(() => Message.EndsWith(message), 200f);

		// A positive column means the message comes with an ailment, and at least one member must
		// hold it. -1 marks the damage-only cases.
		if (condition > 0)
		{
			Assert.Contains(new[] { 0, 1, 2 }, i => GameData.characterCondition[i, condition] > 0);
		}
		else
		{
			// The blast reaches each member in turn.
			Host.Wait(6f);
			Assert.All(new[] { 0, 1, 2 }, i => Assert.True(GameData.characterParameter[i, 0] < 9999));
		}
	}

	[Fact]
	public void VictoryGivesSkillPointsAndReturnsToTheNextSection()
	{
		LoadBattle(1);
		// With the enemy at 1 HP, the first attack wins the battle.
		GameData.enemyParameter[0, 0] = 1;
		WaitForTurn(0);
		Host.Press("BattleManager", "PushAttackButton");
		Host.Press("TargetButtonManager", "PushButtonTargetEnemy0");
		WaitUntil(() => Message == "ゴブリンとの戦いに勝利した。", 5f);
		Host.Wait(3.5f);
		Assert.Equal(new[] { 1, 1, 1 }, GameData.skillPoint);
		// The section moves on from 1 to 2 as part of the victory, before the story button is
		// pressed, and batteResult[1, 1] is set for section 1.
		Assert.Equal(2, GameData.chapterNum);
		Assert.Equal(1, GameData.batteResult[1, 1]);

		Host.Press("BattleManager", "PushButtonToStory");
		Host.Wait(2.1f);
		Assert.Equal("StoryScene", Engine.sceneName);
		Assert.Equal("「！！」", TextOf("textMessage"));
	}

	[Fact]
	public void DefeatOffersTheRetryWithTheSectionRestored()
	{
		// Forte at 1 HP with a running gauge, and no items, lets the party fall in section 1's
		// battle.
		GameData.characterParameter[0, 0] = 1;
		GameData.characterParameter[0, 8] = 1;
		GameData.itemList = new[] { 0, 0, 0, 0 };
		// The battle is reached from the title through the story's own flow.
		Host.Press("TitleManager", "PushStartButton");
		Host.Wait(1.2f);
		Host.Press("StoryManager", "pushButtonToBattle");
		Host.Wait(2.6f);
		Assert.Equal("BattleScene", Engine.sceneName);
		// The story button is hidden first, so its return shows that the defeat screen is up.
		Obj("buttonToStory").SetActive(false);
		WaitUntil(() => Message == "パーティは全滅した……。", 30f);
		Host.Wait(3.1f);
		Assert.True(Obj("buttonToStory").activeSelf);
		Assert.Equal("もう一度戦う", TextOf("buttonToStory"));
		// Defeat puts back the item counts and Forte's 100 HP, and batteResult[1, 2] records the
		// loss.
		Assert.Equal(new[] { 9, 9, 7, 5 }, GameData.itemList);
		Assert.Equal(100, GameData.characterParameter[0, 0]);
		Assert.Equal(1, GameData.batteResult[1, 2]);

		Host.Press("BattleManager", "PushButtonToStory");
		Host.Wait(2.1f);
		Assert.Equal("StoryScene", Engine.sceneName);
		// The section stays at 1, so the retry opens section 1 again on its first line with
		// background 0.
		Assert.Equal(1, GameData.chapterNum);
		Assert.Equal("「こらぁぁぁ！！\n　あたしの荷物返せぇぇー！！」", TextOf("textMessage"));
		Host.Wait(0.6f);
		Assert.Equal(0, StoryManager.backImageNumber);
		Assert.Same(Get<BackGroundManager>("BackGroundManager").pictureBackGround[0], Obj("imageBackGround").GetComponent<Image>().sprite);
	}

	[Fact]
	public void DebugButtonFillsTaursGaugeAndShowsTheStoryButtonFromTheSeventhPress()
	{
		GameData.debugModeFlag = true;
		LoadBattle(2);
		Obj("buttonToStory").SetActive(false);
		Assert.True(Obj("buttonDebug").activeSelf);
		// Six presses fill Taur's column 9 to 200 but leave the story button hidden. The seventh
		// press shows it.
		for (int press = 1; press <= 6; press++) { Host.Press("BattleManager", "PushDebugButton"); }
		Assert.Equal(200, GameData.characterParameter[2, 9]);
		Assert.False(Obj("buttonToStory").activeSelf);
		Host.Press("BattleManager", "PushDebugButton");
		Assert.True(Obj("buttonToStory").activeSelf);
	}
}
