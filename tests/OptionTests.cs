/*
 * Checks the option scene opened from section 3's story menu: difficulty, message speed, mute and
 * the way back, plus the easy-mode battle counter in the story. Settings are changed through
 * OptionManager handlers, then observed in GameData, in the PlayerPrefs file at prefsPath and in
 * scenes loaded later.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OptionTests : GameTest
{
	[Fact]
	public void EasyDifficultyIsShownUsedInBattleAndSaved()
	{
		PressOnStoryMenu("pushButtonToOption");
		Assert.StartsWith("難易度：普通", TextOf("textMessage"));
		Host.Press("OptionManager", "PushDifficultyButton0");
		// Easy is stored as -1, and saving writes that value as a tab-separated line.
		Assert.Equal(-1, GameData.gameDifficulty);
		Assert.StartsWith("難易度：簡単", TextOf("textMessage"));

		Host.Press("OptionManager", "PushButtonToStory");
		Host.Wait(0.1f);
		Host.Press("StoryManager", "PushButtonSave");
		Assert.Contains("難易度\t-1", File.ReadAllText(prefsPath));

		// On easy, section 1's enemy gets 28 in column 1 and 14 in column 4. After Restart, hard
		// gives 30 in column 4.
		LoadScene("BattleScene", 1);
		Assert.Equal(28, GameData.enemyParameter[0, 1]);
		Assert.Equal(14, GameData.enemyParameter[0, 4]);

		Restart();
		PressOnStoryMenu("pushButtonToOption");
		Host.Press("OptionManager", "PushDifficultyButton2");
		Assert.StartsWith("難易度：難しい", TextOf("textMessage"));
		LoadScene("BattleScene", 1);
		Assert.Equal(30, GameData.enemyParameter[0, 4]);
	}

	[Fact]
	public void FastMessageSpeedTypesTheStoryFaster()
	{
		PressOnStoryMenu("pushButtonToOption");
		Host.Press("OptionManager", "PushMessageSpeedButton2");
		// Fast is 0.02 seconds per character.
		Assert.Equal(0.02f, GameData.intervalForCharacterDisplay);
		Assert.Contains("文字の速さ：速い", TextOf("textMessage"));

		StoryManager.messageDidRead = false;
		LoadScene("StoryScene", 4);
		Host.Press("StoryManager", "pushMessageTapArea");
		string line = StoryManager.storyMessageArray[1];
		// The wait is the line's length times 0.02 plus a margin. For example, a 20-character line
		// needs 0.45 seconds.
		Host.Wait(line.Length * 0.02f + 0.05f);
		Assert.Equal(line, TextOf("textMessage"));
	}

	[Fact]
	public void MuteSilencesBgmAndSeUntilPressedAgain()
	{
		PressOnStoryMenu("pushButtonToOption");
		Host.Press("OptionManager", "PushMuteButton");
		Assert.Contains("音：ミュート", TextOf("textMessage"));
		SoundManager.Instance.PlaySE(13);
		// Every AudioSource on SoundManager stays at 0 volume, even for a sound effect played
		// after muting.
		Assert.All(Obj("SoundManager").GetComponents<AudioSource>(), source => Assert.Equal(0f, source.volume));

		Host.Press("OptionManager", "PushMuteButton");
		Assert.Contains("音：あり", TextOf("textMessage"));
		SoundManager.Instance.PlayBGM(6);
		Assert.All(Obj("SoundManager").GetComponents<AudioSource>(), source => Assert.Equal(1f, source.volume));
	}

	[Fact]
	public void BackReturnsToTheStoryMenu()
	{
		PressOnStoryMenu("pushButtonToOption");
		Host.Press("OptionManager", "PushButtonToStory");
		Host.Wait(0.1f);
		Assert.Equal("StoryScene", Engine.sceneName);
		Assert.Equal("  行動を選択", TextOf("textMessage"));
	}

	[Fact]
	public void EasyCounterCountsWonBattlesDownAndRecoversThePartyAtZero()
	{
		GameData.gameDifficulty = -1;
		LoadScene("StoryScene", 3);
		Assert.Equal("全回復まであと3戦", TextOf("textBattleCounter"));

		// With one battle left, the win takes the counter to 0.
		GameData.battleCountRest = 1;
		GameData.characterParameter[0, 8] = 15;
		LoadScene("BattleScene", 1);
		for (int e = 0; e < 5; e++) { GameData.enemyParameter[e, 0] = 1; }
		WaitUntil(() => TextOf("textMessage") == "行動を選択", 10f);
		Host.Press("BattleManager", "PushAttackButton");
		Host.Press("TargetButtonManager", "PushButtonTargetEnemy0");
		// The change of section to 2 marks the victory.
		WaitUntil(() => GameData.chapterNum == 2, 20f);
		Assert.Equal(0, GameData.battleCountRest);

		// Flare is left at 5 HP. Returning at a count of 0 brings her to 120 and resets the
		// counter text to 3.
		GameData.characterParameter[1, 0] = 5;
		Host.Press("BattleManager", "PushButtonToStory");
		Host.Wait(2.1f);
		Assert.Equal("StoryScene", Engine.sceneName);
		Assert.Equal("全回復まであと3戦", TextOf("textBattleCounter"));
		Host.Wait(0.6f);
		Assert.Equal(120, GameData.characterParameter[1, 0]);
	}
}
