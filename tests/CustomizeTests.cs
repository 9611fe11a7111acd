/*
 * Checks the skill customize scene opened from section 3's story menu: choosing a character,
 * reading the level labels, learning or raising a skill, filling everything through debug, and
 * going back. Each test sets GameData.skillPoint and playerSkillList first, then presses
 * CustomizeManager handlers and reads labels and button visibility.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CustomizeTests : GameTest
{
	[Fact]
	public void ChoosingACharacterShowsItsPointsAndTree()
	{
		// The label shows character 0's points until another character is chosen: 2 at first, then
		// 1 for character 2.
		GameData.skillPoint = new[] { 2, 0, 1 };
		GameData.playerSkillList[2, 0] = 2;
		PressOnStoryMenu("pushButtonToCustomize");
		Assert.Equal("2", TextOf("skillPointLabel"));

		Host.Press("CustomizeManager", "CharacterSelect2Event");
		Assert.Equal("1", TextOf("skillPointLabel"));
		Assert.Equal(" Lv.2/ 5", TextOf("customizeLabels[0]"));
		Assert.Equal("習得可", TextOf("customizeLabels[1]"));
		Assert.Equal("習得可", TextOf("customizeLabels[9]"));
		// Skills that are not yet unlocked keep their buttons hidden.
		Assert.False(Obj("customizeButtons[4]").activeSelf);
		Assert.False(Obj("customizeButtons[3]").activeSelf);
		Assert.Equal("強化・習得するスキルを選択します。", TextOf("textMessage"));
	}

	[Fact]
	public void LearningSpendsAPointRaisesTheLevelAndOpensTheSkillsItUnlocks()
	{
		GameData.skillPoint = new[] { 1, 0, 2 };
		// Column 9 at 1 is the case that already counts as maxed.
		GameData.playerSkillList[2, 9] = 1;
		PressOnStoryMenu("pushButtonToCustomize");
		Host.Press("CustomizeManager", "CharacterSelect2Event");
		Assert.False(Obj("customizeButtons[1]").activeSelf);

		Host.Press("CustomizeManager", "CustomizeButton0");
		Assert.Equal("このスキルを習得しますか？", TextOf("textMessage"));
		Assert.Equal("習得する", TextOf("skillLevelupButton"));
		Host.Press("CustomizeManager", "SkillLevelupButtonEvent");
		Assert.Equal("スキル「魔力アップ」を習得しました。", TextOf("textMessage"));
		// Learning spends one point (2 to 1) and takes column 0 from 0 to 1.
		Assert.Equal(1, GameData.playerSkillList[2, 0]);
		Assert.Equal(1, GameData.skillPoint[2]);
		Host.Wait(0.8f);
		// After 0.8 seconds, column 1, whose button was hidden before, is 0 and shows the
		// learnable label.
		Assert.Equal(0, GameData.playerSkillList[2, 1]);
		Assert.Equal("習得可", TextOf("customizeLabels[1]"));
		Assert.Equal(" Lv.1/ 5", TextOf("customizeLabels[0]"));

		Host.Press("CustomizeManager", "CustomizeButton0");
		Assert.Equal("このスキルを強化しますか？", TextOf("textMessage"));
		// Cancel closes the skill layer and leaves both the level and the points unchanged.
		Host.Press("CustomizeManager", "cancelButtonEvent");
		Assert.False(Obj("skillImageLayer").activeSelf);
		Assert.Equal(1, GameData.playerSkillList[2, 0]);
		Assert.Equal(1, GameData.skillPoint[2]);

		Host.Press("CustomizeManager", "CustomizeButton9");
		Assert.Equal("このスキルは最大レベルに達しています。", TextOf("textMessage"));
		Assert.False(Obj("skillLevelupButton").activeSelf);
		Host.Press("CustomizeManager", "cancelButtonEvent");

		// Character 1 has 0 points, so the level-up button is hidden.
		Host.Press("CustomizeManager", "CharacterSelect1Event");
		Host.Press("CustomizeManager", "CustomizeButton0");
		Assert.Equal("スキルポイントが足りません。", TextOf("textMessage"));
		Assert.False(Obj("skillLevelupButton").activeSelf);
	}

	[Fact]
	public void DebugSetsEverySkillToItsMaximumAndAddsFormationExperience()
	{
		// Debug mode is switched on from the title.
		Host.Press("TitleManager", "PushDebugButton");
		PressOnStoryMenu("pushButtonToCustomize");
		Assert.True(Obj("buttonDebug").activeSelf);
		Host.Press("CustomizeManager", "PushButtonDebug");
		CustomizeManager customize = Get<CustomizeManager>("CustomizeManager");
		for (int i = 0; i < 3; i++)
		{
			// Every one of the 18 columns for each character equals skillLevelMax.
			for (int j = 0; j < 18; j++) { Assert.Equal(customize.skillLevelMax[i, j], GameData.playerSkillList[i, j]); }
		}
		// Formation 0 stays at 0 while formation 7 gets 8000.
		Assert.Equal(0, GameData.formationExp[0]);
		Assert.Equal(8000, GameData.formationExp[7]);
		Assert.Equal(" Lv.5/ 5", TextOf("customizeLabels[0]"));
	}

	[Fact]
	public void BackFadesOutAndReturnsToTheStoryMenu()
	{
		PressOnStoryMenu("pushButtonToCustomize");
		Host.Press("CustomizeManager", "PushButtonToStory");
		// The fade image appears at once and the scene changes within 0.4 seconds.
		Assert.True(Obj("imageOver").activeSelf);
		Host.Wait(0.4f);
		Assert.Equal("StoryScene", Engine.sceneName);
		Assert.Equal("  行動を選択", TextOf("textMessage"));
		Assert.True(Obj("buttonMainCommand[0]").activeSelf);
	}
}
