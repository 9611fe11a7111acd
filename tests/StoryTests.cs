/*
 * Drives the story scene through StoryManager handlers and Host.Tap, checking the typed message,
 * portraits, backgrounds, menus and GameData.chapterNum. OpenSection loads a section, and
 * ReadSection taps until StoryManager.messageDidRead is set or the section changes; this is how
 * most tests reach a menu or the next section. Sprites are compared by reference against the
 * arrays on CharacterManager and BackGroundManager.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StoryTests : GameTest
{
	// Opens the story on a section, as the game does after a battle.
	void OpenSection(int chapter)
	{
		LoadScene("StoryScene", chapter);
	}

	// Taps through the section until its menu or the next section.
	static void ReadSection()
	{
		// The section is saved first, so the loop also stops when reading carries on into the next
		// section.
		int chapter = GameData.chapterNum;
		while (!StoryManager.messageDidRead && GameData.chapterNum == chapter)
		{
			Host.Press("StoryManager", "pushMessageTapArea");
			Host.Tap();
		}
	}

	static CharacterManagerScript Characters => Get<CharacterManagerScript>("CharacterManager");

	static Sprite SpriteOf(string name) => Obj(name).GetComponent<Image>().sprite;

	[Fact]
	public void NewGameReadsSectionOneLetterByLetterWithTitleCardMapAndPortraits()
	{
		// Starting from the title takes about 1.2 seconds to open section 1.
		Host.Press("TitleManager", "PushStartButton");
		Host.Wait(1.2f);
		Assert.Equal("「こらぁぁぁ！！\n　あたしの荷物返せぇぇー！！」", TextOf("textMessage"));
		Assert.True(Obj("imageChapterTitle").activeSelf);
		Assert.Same(Characters.pictureChapterTitle[0], SpriteOf("imageChapterTitle"));
		Assert.Equal("ゴブリンの森", TextOf("textCurrentArea"));
		Assert.Same(Characters.pictureCharacter0[0], SpriteOf("imageCharacterLeft"));
		Assert.Same(Characters.pictureCharacterNothing, SpriteOf("imageCharacterRight"));
		// After 4 seconds the title card is gone and background 0 is set.
		Host.Wait(4f);
		Assert.False(Obj("imageChapterTitle").activeSelf);
		Assert.Same(Get<BackGroundManager>("BackGroundManager").pictureBackGround[0], SpriteOf("imageBackGround"));

		// The first tap starts the typing, and 0.1 seconds later only one character shows.
		// Host.Tap then shows the rest of the line.
		Host.Press("StoryManager", "pushMessageTapArea");
		Host.Wait(0.1f);
		Assert.Equal("「", TextOf("textMessage"));
		Host.Tap();
		Assert.Equal("「！！」", TextOf("textMessage"));

		ReadSection();
		Assert.Equal("「戦闘開始」をタップしてください。", TextOf("textMessage"));
		Assert.True(Obj("buttonToBattle").activeSelf);
	}

	[Fact]
	public void SectionTwoEndsWithTheItemsAndTheMenuAndNarrationClearsThePortraits()
	{
		OpenSection(2);
		Assert.Same(Characters.pictureCharacter1[0], SpriteOf("imageCharacterRight"));

		ReadSection();
		// Reading section 2 sets the item counts to 9, 9, 7, 5 and clears the left portrait at the
		// menu.
		Assert.Equal(new[] { 9, 9, 7, 5 }, GameData.itemList);
		Assert.Equal("  行動を選択", TextOf("textMessage"));
		Assert.True(Obj("buttonMainCommand[2]").activeSelf);
		Assert.Same(Characters.pictureCharacterNothing, SpriteOf("imageCharacterLeft"));
	}

	[Fact]
	public void BlankLineInsideASectionFadesTheSceneAndLocksTheTapArea()
	{
		OpenSection(14);
		// Taps until the current line is the full-width space, then taps once more so that it
		// takes effect.
		while (StoryManager.storyMessageArray[StoryManager.currentMessageLine] != "　")
		{
			Host.Press("StoryManager", "pushMessageTapArea");
		}
		Host.Press("StoryManager", "pushMessageTapArea");

		Assert.Equal("isFadeOutToIn", Obj("imageTopLayer").GetComponent<Animator>().lastTrigger);
		Assert.False(Obj("messageTapArea").activeSelf);
		// The tap area stays off for about 3.8 seconds while the scene fades.
		Host.Wait(3.8f);
		Assert.True(Obj("messageTapArea").activeSelf);
	}

	[Fact]
	public void SkipShowsTheMenuAndAppliesTheSectionsRules()
	{
		OpenSection(2);
		Host.Press("StoryManager", "PushSkipButton");
		Assert.Equal("イベントをスキップしました。", TextOf("textMessage"));
		Assert.Equal(new[] { 9, 9, 7, 5 }, GameData.itemList);

		// Flare at 3 HP and Taur at 0 MP before section 14 is skipped. The skip sets them to 120
		// and 40, and the status text shows the new HP.
		GameData.characterParameter[1, 0] = 3;
		GameData.characterParameter[2, 2] = 0;
		OpenSection(14);
		Host.Press("StoryManager", "PushSkipButton");
		Host.Wait(1.3f);
		Assert.Equal(120, GameData.characterParameter[1, 0]);
		Assert.Equal(40, GameData.characterParameter[2, 2]);
		Assert.Contains("HP:120/120", TextOf("textPlayerStatus[1]"));
	}

	[Fact]
	public void SaveThenContinueRestoresTheGame()
	{
		// These values are written before saving so that Continue can be checked against them.
		GameData.itemList = new[] { 4, 3, 2, 1 };
		GameData.playerSkillList[2, 10] = 2;
		GameData.characterParameter[0, 0] = 44;
		GameData.characterParameter[2, 2] = 7;
		OpenSection(12);
		Host.Press("StoryManager", "PushButtonSave");
		Assert.Equal("　セーブしました。", TextOf("textMessage"));
		string saved = File.ReadAllText(prefsPath);
		Assert.Contains("章番号\t12", saved);
		Assert.Contains("セーブデータの有無\t1", saved);

		// Restart resets the statics but keeps prefsPath, so the saved file is still there for
		// Continue.
		Restart();
		Assert.True(Obj("loadStartButton").activeSelf);
		Host.Press("TitleManager", "PushLoadStartButton");
		Host.Wait(1.2f);
		Assert.Equal("StoryScene", Engine.sceneName);
		Assert.Equal(12, GameData.chapterNum);
		Assert.Equal(new[] { 4, 3, 2, 1 }, GameData.itemList);
		Assert.Equal(2, GameData.playerSkillList[2, 10]);
		// Column 1 of row 0 was not set here and loads as -1.
		Assert.Equal(-1, GameData.playerSkillList[0, 1]);
		Assert.Equal(44, GameData.characterParameter[0, 0]);
		Assert.Equal(7, GameData.characterParameter[2, 2]);
		Assert.Equal(0.05f, GameData.intervalForCharacterDisplay);
	}

	[Fact]
	public void ItemHealsTheChosenCharacterAndSpendsOne()
	{
		OpenSection(3);
		// The skip reaches the menu, where a fresh game has no items.
		Host.Press("StoryManager", "PushSkipButton");
		Host.Press("StoryManager", "PushButtonItem");
		Assert.Equal("使用できるアイテムがありません。", TextOf("textMessage"));

		GameData.itemList = new[] { 2, 0, 0, 0 };
		// Taur at 10 HP plus 50 gives 60. The second potion stops at 80 and reports a full heal.
		GameData.characterParameter[2, 0] = 10;
		Host.Press("StoryManager", "PushButtonItem");
		Assert.Equal("HPポーション:2", TextOf("buttonSubCommand[0]"));
		Assert.True(Obj("buttonSubCommand[0]").activeSelf);
		Assert.False(Obj("buttonSubCommand[1]").activeSelf);
		Host.Press("StoryManager", "PushSubCommandButton0");
		Host.Press("ItemManagerObject", "PushTargetButton2");
		Assert.Equal("タウルのHPが50回復！", TextOf("textMessage"));
		Assert.Equal(60, GameData.characterParameter[2, 0]);
		Assert.Equal(1, GameData.itemList[0]);
		Host.Wait(1.6f);
		Assert.Equal("行動を選択", TextOf("textMessage"));

		Host.Press("StoryManager", "PushButtonItem");
		Host.Press("StoryManager", "PushSubCommandButton0");
		Host.Press("ItemManagerObject", "PushTargetButton2");
		Assert.Equal("タウルのHPが全快！", TextOf("textMessage"));
		Assert.Equal(80, GameData.characterParameter[2, 0]);

		GameData.itemList = new[] { 0, 1, 0, 0 };
		// Forte's MP is set to 1 before the MP item restores 12.
		GameData.characterParameter[0, 2] = 1;
		Host.Press("StoryManager", "PushButtonItem");
		Host.Press("StoryManager", "PushSubCommandButton1");
		Host.Press("ItemManagerObject", "PushTargetButton0");
		Assert.Equal("フォルテのMPが12回復！", TextOf("textMessage"));

		Host.Press("StoryManager", "PushButtonItem");
		Assert.Equal("使用できるアイテムがありません。", TextOf("textMessage"));
		GameData.itemList[0] = 1;
		Host.Press("StoryManager", "PushButtonItem");
		Host.Press("StoryManager", "PushButtonCancel");
		Assert.Equal("  行動を選択", TextOf("textMessage"));
		Assert.False(Obj("buttonCancel").activeSelf);
	}

	[Fact]
	public void MapSkillsHealWithTheCastersMp()
	{
		OpenSection(5);
		Host.Press("StoryManager", "PushSkipButton");
		Host.Press("StoryManager", "PushButtonSkill");
		Assert.Equal("使用できるスキルがありません。", TextOf("textMessage"));

		// Learned skill columns for Taur and Forte fill the map skill menu. Both targets start at
		// 1 HP.
		GameData.playerSkillList[2, 10] = 2;
		GameData.playerSkillList[0, 4] = 1;
		GameData.playerSkillList[0, 3] = 2;
		GameData.characterParameter[0, 0] = 1;
		GameData.characterParameter[1, 0] = 1;
		Host.Press("StoryManager", "PushButtonSkill");
		Assert.True(Obj("buttonSubCommand[0]").activeSelf);
		Host.Press("StoryManager", "PushSubCommandButton0");
		Host.Press("ItemManagerObject", "PushTargetButton1");
		Assert.Equal("フレアのHPが65回復！", TextOf("textMessage"));
		Assert.Equal(35, GameData.characterParameter[2, 2]);

		Host.Press("StoryManager", "PushButtonSkill");
		Host.Press("StoryManager", "PushSubCommandButton1");
		Host.Press("ItemManagerObject", "PushTargetButton0");
		Assert.Equal("フォルテのHPが40回復！", TextOf("textMessage"));
		Assert.Equal(15, GameData.characterParameter[0, 2]);

		// A caster without the MP cannot use it.
		GameData.characterParameter[2, 2] = 4;
		Host.Press("StoryManager", "PushButtonSkill");
		// With Taur at 4 MP, slot 0 hides while Forte's slot 1 stays.
		Assert.False(Obj("buttonSubCommand[0]").activeSelf);
		Assert.True(Obj("buttonSubCommand[1]").activeSelf);
	}

	[Fact]
	public void ToBattleFadesShowsTheLoadingStarAndLoadsTheBattle()
	{
		OpenSection(3);
		Host.Press("StoryManager", "PushSkipButton");
		Host.Press("StoryManager", "pushButtonToBattle");
		Assert.Equal("isBattleFadeOut", Obj("imageTopLayer").GetComponent<Animator>().lastTrigger);
		Host.Wait(0.6f);
		Assert.True(Obj("imageLoadStar").activeSelf);
		Assert.Equal(17, StoryManager.backImageNumber);
		// The scene is still the story after 2.4 seconds and has become the battle by 2.6 seconds.
		Host.Wait(1.8f);
		Assert.Equal("StoryScene", Engine.sceneName);
		Host.Wait(0.2f);
		Assert.Equal("BattleScene", Engine.sceneName);
	}

	[Fact]
	public void CustomizeAndOptionsOpenTheirScenes()
	{
		PressOnStoryMenu("pushButtonToCustomize");
		Assert.Equal("CustomizeScene", Engine.sceneName);

		PressOnStoryMenu("pushButtonToOption");
		Assert.Equal("SceneOption", Engine.sceneName);
	}

	[Fact]
	public void DebugButtonsMoveOnOneOrTenSectionsAndWrapAtAHundred()
	{
		Host.Press("TitleManager", "PushDebugButton");
		OpenSection(3);
		// One press moves on one section (3 to 4) and shows its first line. The other press moves
		// on ten (4 to 14).
		Host.Press("StoryManager", "PushDebugButton");
		Assert.Equal(4, GameData.chapterNum);
		Assert.Equal("章番号4", TextOf("textDebug"));
		Assert.Equal(StoryManager.storyMessageArray[0], TextOf("textMessage"));
		Assert.Contains("フォルテも意外にやるじゃん", StoryManager.storyMessageArray[0]);

		Host.Press("StoryManager", "PushDebugButtonSub");
		Assert.Equal(14, GameData.chapterNum);
		Assert.Equal("10節進めます。", TextOf("textMessage"));
		GameData.chapterNum = 95;
		// From 95, moving on ten wraps to 0.
		Host.Press("StoryManager", "PushDebugButtonSub");
		Assert.Equal(0, GameData.chapterNum);
		Assert.Equal("最初に戻ります", TextOf("textMessage"));
	}

	[Fact]
	public void SectionsWithoutBattleGoOnToTheNextWithTitleCards()
	{
		OpenSection(61);
		Assert.Same(Characters.pictureChapterTitle[6], SpriteOf("imageChapterTitle"));
		ReadSection();
		Assert.Equal(62, GameData.chapterNum);
		Assert.Equal(0, StoryManager.currentMessageLine);
		Assert.Equal(StoryManager.storyMessageArray[0], TextOf("textMessage"));
		Assert.False(Obj("buttonMainCommand[0]").activeSelf);
		Host.Wait(1.5f);
		Assert.Equal(120, GameData.characterParameter[1, 0]);

		OpenSection(94);
		// Reading section 94 leads to 95, and reading 95 leads to 97.
		ReadSection();
		Assert.Equal(95, GameData.chapterNum);
		ReadSection();
		Assert.Equal(97, GameData.chapterNum);
		Assert.Equal("王城", TextOf("textCurrentArea"));
	}

	[Fact]
	public void EndingRunsTheStaffRollThenTheTitleButtonGoesBackToTheTitle()
	{
		OpenSection(97);
		// Reading 97 leads to 99, the ending, which first shows staff roll picture 7.
		ReadSection();
		Assert.Equal(99, GameData.chapterNum);
		Assert.True(Obj("imageTopLayerEnd").activeSelf);
		Host.Wait(2.1f);
		Assert.Same(Characters.pictureStaffRoll[7], SpriteOf("imageChapterTitle"));
		Host.Wait(14f);

		// For each of the six rolls, the loop taps until the line just passed is the full-width
		// space, then expects that roll's picture 1.1 seconds later.
		for (int roll = 1; roll <= 6; roll++)
		{
			do
			{
				Host.Press("StoryManager", "pushMessageTapArea");
			}
			while (StoryManager.storyMessageArray[StoryManager.currentMessageLine - 1] != "　");
			Host.Wait(1.1f);
			Assert.Same(Characters.pictureStaffRoll[roll], SpriteOf("imageChapterTitle"));
			Host.Wait(5f);
		}
		// The title button appears only after the last part has been read.
		Assert.False(Obj("buttonToTitle").activeSelf);
		ReadSection();
		Assert.True(Obj("buttonToTitle").activeSelf);
		Assert.False(Obj("buttonMainCommand[0]").activeSelf);

		Host.Press("CharacterManager", "PushGoToTitleButton");
		Host.Wait(1.1f);
		Assert.Equal("TitleScene", Engine.sceneName);
	}
}
