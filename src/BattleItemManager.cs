/*
 * Runs the battle item command: it lists the items in stock as sub-command buttons and applies the
 * chosen item to a party member. Item counts come from GameData.itemList, where the labels mark
 * indices 0 to 3 as HP potion, MP potion, refresh and reactive. The target comes from
 * BattleManager.targetCharacterBySystem. UseBattleItem pauses turn waiting, then a coroutine
 * waits, writes the effect straight into GameData and flashes the target's panel. Invoke timers
 * then refresh the status display and clear the message, and BattleManager is asked to run
 * TurnWaitRestart.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
//本scriptはアイテムコマンドと、リフレ使用による戦闘復帰のみを扱います
public class BattleItemManager : MonoBehaviour
{
	/// <summary>
	/// Both references are found by object name in Start, so every method below needs Start to have
	/// run and both scene objects to exist.
	/// </summary>
	GameObject battleManager;
	GameObject formationManager;
	// Use this for initialization

	void Start ()
	{
		battleManager = GameObject.Find ("BattleManager");
		formationManager = GameObject.Find ("FormationManager");

	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	/// <summary>
	/// Called through Invoke after each item message, so the result text stays visible for a moment
	/// first.
	/// </summary>
	void ClearBattleTextMessage(){
		battleManager.GetComponent<BattleManager> ().textMessage.GetComponent<Text> ().text = string.Empty;
	}

	public void FlashPlayerLayer(int playerNum){
		battleManager.GetComponent<BattleManager> ().imagePlayerLayer.SetActive (true);
		// Slots are 4.125 apart: player 0 sits at x = -5.925, player 1 at -1.8, player 2 at 2.325
		// and player 3 at 6.45.
		battleManager.GetComponent<BattleManager> ().imagePlayerLayer.GetComponent<Transform>().position =
			new Vector3 (-5.925f+4.125f*playerNum, -4.275f, 1f);
		AnimatorStateInfo animeState;
		animeState = battleManager.GetComponent<BattleManager> ().imagePlayerLayer.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0);
		// If the flash state is already playing, Play restarts it from normalized time 0, so
		// back-to-back uses replay the flash instead of only setting the trigger.
		if (animeState.fullPathHash == Animator.StringToHash("Base Layer.flash@playerLayer")){
			battleManager.GetComponent<BattleManager> ().imagePlayerLayer.GetComponent<Animator> ().Play (animeState.fullPathHash,0,0f);
		}else{
			battleManager.GetComponent<BattleManager> ().imagePlayerLayer.GetComponent<Animator> ().SetTrigger ("isFlash");
		}
		// The recovery sound is delayed 0.3 s so it lands after the flash has begun.
		Invoke("RecoverySE", 0.3f);
	}

	void RecoverySE(){
		SoundManager.Instance.PlaySE ((int)SoundManager.SE.Recovery);
	}

	/// <summary>
	/// With all four counts at zero, only the message is shown. Otherwise each index with a count
	/// above 0 gets its button, label and caption turned on. Labels are written for all four
	/// indices, so hidden ones still hold text such as "HPポーション:0".
	/// </summary>
	public void DispItemCommandView(){
		if (GameData.itemList [0] == 0 && GameData.itemList [1] == 0 && GameData.itemList [2] == 0 && GameData.itemList [3] == 0) {
			battleManager.GetComponent<BattleManager> ().textMessage.GetComponent<Text> ().text = "使用できるアイテムがありません。";
		} else {
			battleManager.GetComponent<BattleManager> ().textMessage.GetComponent<Text> ().text = "使用するアイテムを選択";
			for (int i = 0; i < 4; i++) {
				if (GameData.itemList [i] > 0) {
					battleManager.GetComponent<BattleManager> ().buttonSubCommand [i].SetActive (true);
					battleManager.GetComponent<BattleManager> ().textSubCommand [i].SetActive (true);
					battleManager.GetComponent<BattleManager> ().textSubCommandMini [i].SetActive (true);
				}
			}
			battleManager.GetComponent<BattleManager> ().textSubCommand[0].GetComponent<Text> ().text = "HPポーション:" + GameData.itemList [0];
			battleManager.GetComponent<BattleManager> ().textSubCommandMini [0].GetComponent<Text> ().text = "HPを回復";
			battleManager.GetComponent<BattleManager> ().textSubCommand[1].GetComponent<Text> ().text = "MPポーション:" + GameData.itemList [1];
			battleManager.GetComponent<BattleManager> ().textSubCommandMini [1].GetComponent<Text> ().text = "MPを回復";
			battleManager.GetComponent<BattleManager> ().textSubCommand[2].GetComponent<Text> ().text = "リフレッシュ:" + GameData.itemList [2];
			battleManager.GetComponent<BattleManager> ().textSubCommandMini [2].GetComponent<Text> ().text = "状態異常を回復";
			battleManager.GetComponent<BattleManager> ().textSubCommand[3].GetComponent<Text> ().text = "リアクティブ:" + GameData.itemList [3];
			battleManager.GetComponent<BattleManager> ().textSubCommandMini [3].GetComponent<Text> ().text = "戦闘不能を回復";
		}
	}
	//System駆動の中段用アイテム使用司令塔関数
	public void UseBattleItem(){
		// Turn waiting is paused before any item resolves. A sub-command number outside 0 to 3
		// starts no coroutine.
		battleManager.GetComponent<BattleManager> ().UseTurnWait ();
		float waitTime = 0.5f;
		switch(BattleManager.battleSubCommandActNum){
		case 0:
			// Passing the coroutine by name with one argument forwards waitTime as its parameter.
			StartCoroutine ("UseHPPortion", waitTime);
			break;
		case 1:
			StartCoroutine ("UseMPPortion", waitTime);
			break;
		case 2:
			StartCoroutine ("UseReflesh", waitTime);
			break;
		case 3:
			StartCoroutine ("UseReactive", waitTime);
			break;
		default:
			break;
		}
	}
	/// <summary>
	/// System駆動のBattleItemを使う関数群集
	/// </summary>
	/// <returns>The HP portion.</returns>
	/// <param name="waitTime">Wait time.</param>

	public IEnumerator UseHPPortion(float waitTime){
		yield return new WaitForSeconds (waitTime);
		FlashPlayerLayer(BattleManager.targetCharacterBySystem);
		int HPRecovery;
		// Example: at skill level 3, 50 + 3 * 5 = 65 HP is restored.
		HPRecovery = 50+GameData.playerSkillList [2, (int)PlayerSkillType.app] * 5;
		GameData.itemList [0]--;
		GameData.characterParameter [BattleManager.targetCharacterBySystem, 0] += HPRecovery;
		// Parameters 0 and 1 are treated as current and maximum HP. Going over the maximum clamps
		// to it, and reaching the maximum exactly also reports full recovery.
		if(GameData.characterParameter[BattleManager.targetCharacterBySystem, 0] >= GameData.characterParameter[BattleManager.targetCharacterBySystem, 1]){
			GameData.characterParameter [BattleManager.targetCharacterBySystem, 0] = GameData.characterParameter [BattleManager.targetCharacterBySystem, 1];
			battleManager.GetComponent<BattleManager> ().textMessage.GetComponent<Text> ().text = GameData.characterName [BattleManager.targetCharacterBySystem] + "のHPが全快！";
		}else{
			battleManager.GetComponent<BattleManager> ().textMessage.GetComponent<Text> ().text = GameData.characterName [BattleManager.targetCharacterBySystem] + "のHPが"+HPRecovery+"回復！";
		}
		// These delays count from after the wait: status is redrawn at 0.5 s, the text is cleared
		// at 0.7 s, and turn waiting resumes at 1.2 s.
		Invoke ("DispCharacterStatusWithDelay", 0.5f);
		Invoke ("ClearBattleTextMessage", 0.7f);
		battleManager.GetComponent<BattleManager> ().StartCoroutine ("TurnWaitRestart",1.2f);
	}
	/// <summary>
	/// 固有アクション:ステータス表示遅延
	/// </summary>
	void DispCharacterStatusWithDelay(){
		battleManager.GetComponent<BattleManager> ().DispPlayerStatus ();
	}
	public IEnumerator UseMPPortion(float waitTime){
		yield return new WaitForSeconds (waitTime);
		FlashPlayerLayer(BattleManager.targetCharacterBySystem);
		int MPRecovery;
		// Example: at skill level 3, 12 + 3 * 4 = 24 MP. Parameters 2 and 3 act as current and
		// maximum MP, clamped the same way as HP.
		MPRecovery = 12+GameData.playerSkillList [2, (int)PlayerSkillType.app] * 4;
		GameData.itemList [1]--;
		GameData.characterParameter [BattleManager.targetCharacterBySystem, 2] += MPRecovery;
		if(GameData.characterParameter[BattleManager.targetCharacterBySystem, 2] >= GameData.characterParameter[BattleManager.targetCharacterBySystem, 3]){
			GameData.characterParameter [BattleManager.targetCharacterBySystem, 2] = GameData.characterParameter [BattleManager.targetCharacterBySystem, 3];
			battleManager.GetComponent<BattleManager> ().textMessage.GetComponent<Text> ().text = GameData.characterName [BattleManager.targetCharacterBySystem] + "のMPが全快！";
		}else{
			battleManager.GetComponent<BattleManager> ().textMessage.GetComponent<Text> ().text = GameData.characterName [BattleManager.targetCharacterBySystem] + "のMPが"+MPRecovery+"回復！";
		}
		Invoke ("DispCharacterStatusWithDelay", 0.5f);
		Invoke ("ClearBattleTextMessage", 0.7f);
		battleManager.GetComponent<BattleManager> ().StartCoroutine ("TurnWaitRestart",1.2f);
	}
	public IEnumerator UseReflesh(float waitTime){
		yield return new WaitForSeconds (waitTime);
		FlashPlayerLayer(BattleManager.targetCharacterBySystem);
		GameData.itemList [2]--;
		// Condition slots 6, 7 and 8 are zeroed and slot 2 is set to 1. The status is redrawn at
		// once here, not through the delayed Invoke.
		GameData.characterCondition [BattleManager.targetCharacterBySystem, 6] = 0;
		GameData.characterCondition [BattleManager.targetCharacterBySystem, 7] = 0;
		GameData.characterCondition [BattleManager.targetCharacterBySystem, 8] = 0;
		GameData.characterCondition [BattleManager.targetCharacterBySystem, 2] = 1;
		battleManager.GetComponent<BattleManager> ().textMessage.GetComponent<Text> ().text = GameData.characterName [BattleManager.targetCharacterBySystem] + "の状態異常が回復!";
		battleManager.GetComponent<BattleManager> ().DispPlayerStatus ();
		Invoke ("ClearBattleTextMessage", 0.7f);
		battleManager.GetComponent<BattleManager> ().StartCoroutine ("TurnWaitRestart",1.2f);
	}

	public IEnumerator UseReactive(float waitTime){
		// The flash plays before the wait. The target is copied into a local before the yield, so
		// any later change to targetCharacterBySystem does not redirect the revive.
		FlashPlayerLayer(BattleManager.targetCharacterBySystem);
		int targetCharacter = BattleManager.targetCharacterBySystem;
		yield return new WaitForSeconds (waitTime);
		GameData.itemList [3]--;
		GameData.characterCondition [targetCharacter, 1] = 1;
		GameData.characterCondition [targetCharacter, 2] = 1;
		formationManager.GetComponent<FomationManagerScript> ().DispFormation ();
		battleManager.GetComponent<BattleManager> ().DispPlayerStatus ();
		// HP is set rather than added: at skill level 2 the revived member has 30 + 2 * 5 = 40 HP.
		// DispPlayerStatus runs again below so the display shows this value.
		GameData.characterParameter [targetCharacter, 0] = 30+GameData.playerSkillList [2, (int)PlayerSkillType.app] * 5;
		battleManager.GetComponent<BattleManager> ().textMessage.GetComponent<Text> ().text =
			GameData.characterName [targetCharacter] + "が戦列に復帰！";
		battleManager.GetComponent<BattleManager> ().DispPlayerStatus ();
		// The revive uses longer timings, clearing the text at 1.0 s and resuming turns at 1.7 s.
		Invoke ("ClearBattleTextMessage", 1.0f);
		battleManager.GetComponent<BattleManager> ().StartCoroutine ("TurnWaitRestart",1.7f);
	}


}
