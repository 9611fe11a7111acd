/*
 * Drives the title screen through a test host: it presses TitleManager buttons by name, advances
 * time with Host.Wait, and checks visibility, sprites, scene names and GameData fields. The waits
 * in each test add up, so every assertion is tied to the total time elapsed so far.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TitleTests : GameTest
{
	[Fact]
	public void NewGameShowsTheLoadingGraphicsThenLoadsTheStory()
	{
		Host.Press("TitleManager", "PushStartButton");

		Assert.True(Obj("imageLoadStar").activeSelf);
		Assert.False(Obj("startButton").activeSelf);
		// The scene is unchanged at 0.9 seconds but changed by 1.1, so the load happens between
		// these waits.
		Host.Wait(0.9f);
		Assert.Equal("TitleScene", Engine.sceneName);
		Host.Wait(0.2f);
		Assert.Equal("StoryScene", Engine.sceneName);
		Assert.Equal(1, GameData.chapterNum);
	}

	[Fact]
	public void ContinueReadsTheSaveAndWithoutOneTheButtonIsHidden()
	{
		Assert.False(Obj("loadStartButton").activeSelf);

		// Each line is a tab-separated key and value, and each list has a count line followed by
		// indexed lines, matching the array lengths asserted below.
		File.WriteAllLines(prefsPath, new[] { "セーブデータの有無\t1", "章番号\t12", "難易度\t-1", "メッセージ表示速度\t0.02", "タウルのスキルリスト10\t2",
			"フレアのHP\t33", "アイテムリスト\t4", "アイテムリスト[0]\t3", "アイテムリスト[1]\t0", "アイテムリスト[2]\t1", "アイテムリスト[3]\t2",
			"スキルポイント\t3", "スキルポイント[0]\t1", "スキルポイント[1]\t0", "スキルポイント[2]\t5" });
		// Restart is needed because the title decides the button's visibility at startup, and it
		// was hidden before the file existed.
		Restart();
		Assert.True(Obj("loadStartButton").activeSelf);
		Host.Press("TitleManager", "PushLoadStartButton");

		Assert.Equal(12, GameData.chapterNum);
		Assert.Equal(-1, GameData.gameDifficulty);
		Assert.Equal(0.02f, GameData.intervalForCharacterDisplay);
		Assert.Equal(2, GameData.playerSkillList[2, 10]);
		Assert.Equal(33, GameData.characterParameter[1, 0]);
		Assert.Equal(new[] { 3, 0, 1, 2 }, GameData.itemList);
		Assert.Equal(new[] { 1, 0, 5 }, GameData.skillPoint);
		Host.Wait(1.1f);
		Assert.Equal("StoryScene", Engine.sceneName);
	}

	[Fact]
	public void OpeningFadesItsTextsAndPicturesThenShowsTheStartButton()
	{
		Host.Press("TitleManager", "PushOpeningButton");
		Assert.False(Obj("startButton").activeSelf);
		Assert.False(Obj("openingButton").activeSelf);

		Host.Wait(2.5f);
		Assert.True(Obj("imageOpText").activeSelf);
		Assert.Same(Get<TitleManager>("TitleManager").pictureOpText[0], Obj("imageOpText").GetComponent<Image>().sprite);
		// At 6 seconds in total, the text image is hidden and layer 0 shows the first event
		// picture.
		Host.Wait(3.5f);
		Assert.False(Obj("imageOpText").activeSelf);
		Assert.Same(Get<TitleManager>("TitleManager").pictureEventImage[0], Obj("imageEventLayer0").GetComponent<Image>().sprite);

		// The button is still hidden at 31 seconds and is shown by 31.6.
		Host.Wait(25f);
		Assert.False(Obj("startButton").activeSelf);
		Host.Wait(0.6f);
		Assert.True(Obj("startButton").activeSelf);
	}

	[Fact]
	public void DebugButtonTogglesTheFlagAndItsLabel()
	{
		Host.Press("TitleManager", "PushDebugButton");
		Assert.True(GameData.debugModeFlag);
		Assert.Equal("デバッグをOFF", TextOf("debugButton"));

		// A second press restores both the flag and the label, so the button toggles.
		Host.Press("TitleManager", "PushDebugButton");
		Assert.False(GameData.debugModeFlag);
		Assert.Equal("デバッグをON", TextOf("debugButton"));
	}
}
