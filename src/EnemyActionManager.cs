/*
 * Runs the active enemy's turn in a three-member party battle, from choosing an action to handing
 * the turn back. EnemyActionBranch reads the enemy's type from column 14 of
 * GameData.enemyParameter and combines it with a 0–15 roll, the HP ratio and party state. From
 * these it sets BattleManager.enemyActionNum and calls that action's first step. Each action is a
 * chain of steps scheduled with Invoke by method name and a delay, and the steps share instance
 * fields such as targetCharacterByEnemy and damageToCharacter, so renaming a step silently breaks
 * its chain. Most chains end by starting BattleManager's TurnWaitRestart coroutine, and a hit that
 * leaves no one able to fight also schedules the GameOver steps, while Update only animates the
 * attacking card.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyActionManager : MonoBehaviour
{
		/// <summary>
		/// Looked up by name in Start and used by nearly every step to reach the BattleManager,
		/// FomationManagerScript and SkillCommandManager components. GameObject.Find returns null
		/// when no active object has the name, so every step depends on these scene objects
		/// existing.
		/// </summary>
		GameObject battleManager;
		GameObject formationManager;
		GameObject skillCommandManager;
		/// <summary>
		/// True only during EnemyMagicalAttack1's chain, and EnemyNormalAttackStep1 resets it.
		/// While it is true, DispDamageMessageToCharacter skips the guard-cancel roll.
		/// </summary>
		bool magicalAttackFlag = false;
		/// <summary>
		/// Set by EnemyBleedingAttack before it runs the normal attack. It switches the attack
		/// message and makes EnemyNormalAttackStep2 roll JudgeBleedingAttack. It is cleared in
		/// EnemyNormalAttackStep2, on a successful just guard, and on the shield path.
		/// </summary>
		bool bleedingAttackFlag = false;
		/// <summary>
		/// Set by EnemySacrificeAttack1. CalculateDamageToCharacter consumes it by raising the
		/// attack value and clearing it, and the shield path clears it when no damage is
		/// calculated.
		/// </summary>
		bool sacrificeAttackFlag = false;
		/// <summary>
		/// Raised when a bleed lands on a target whose column 6 was still 0, so the bleed message
		/// appears only for a new bleed and not a refreshed one. DispDamageMessageToCharacter uses
		/// and clears it, and a knockout also clears it.
		/// </summary>
		bool firstBadConditionFlag = false;
		/// <summary>
		/// Results of the three Judge methods. Each Judge resets its own flag to false before
		/// rolling, so a stale result never carries into the next roll.
		/// </summary>
		bool bleedingJudge = false;
		bool frostbiteJudge = false;
		bool sleepJudge = false;
		/// <summary>
		/// Set by JudgeGuardCancel. When it is true at the end of a normal hit, control goes to
		/// GuardCancelStep1 instead of restarting the turn timer there, and GuardCancelStep1 clears
		/// it on both of its branches.
		/// </summary>
		bool guardCancelFlag = false;
		/// <summary>
		/// Index of the enemy that started the attack, taken from BattleManager.activeEnemy.
		/// GuardCancelStep1 reads that enemy's type and makes it BattleManager.targetEnemy for the
		/// counterattack.
		/// </summary>
		int guardCancelTarget;
		/// <summary>
		/// Damage computed before the hit is shown, then held across the delayed steps for the
		/// digit, the message and the HP change. DispDamageToCharacter and JustGuardStep1 reset it
		/// to 0 once it has been used.
		/// </summary>
		int damageToCharacter;
		/// <summary>
		/// Party index 0–2 shared by every step of an action. The thunder and breath chains walk it
		/// upward from the first target to 2, hitting each member in turn.
		/// </summary>
		int targetCharacterByEnemy = 0;
		/// <summary>
		/// Card position captured when an attack starts. Update moves its y and writes it back to
		/// the card each frame.
		/// </summary>
		Vector3 AttackEnemyPos;
		/// <summary>
		/// Distance still to travel in each half of the card bob. EnemyNormalAttackStep1 sets
		/// attackEnemyPosYDown to 0.25, and Update counts both down in steps of 0.02.
		/// </summary>
		float attackEnemyPosYDown = 0;
		float attackEnemyPosYUp = 0;
		// Use this for initialization
		void Start ()
		{
				battleManager = GameObject.Find ("BattleManager");
				formationManager = GameObject.Find ("FormationManager");
				skillCommandManager = GameObject.Find ("SkillCommandManager");
		}
	
		// Update is called once per frame
		void Update ()
		{
				// Card bob. The card moves down 0.02 per frame until 0.25 has been used (about 13
				// frames). It then moves back up by the same amount, because reaching zero arms
				// attackEnemyPosYUp.
				if (attackEnemyPosYDown > 0) {
						AttackEnemyPos.y = AttackEnemyPos.y - 0.02f;
						// Position is written from AttackEnemyPos, not read back each frame.
						// AttackEnemyPos must therefore be captured before attackEnemyPosYDown is
						// set.
						battleManager.GetComponent<BattleManager> ().imageEnemyCard [BattleManager.activeEnemy].GetComponent<Transform> ().position = new Vector3 (AttackEnemyPos.x, AttackEnemyPos.y, 1);
						attackEnemyPosYDown = attackEnemyPosYDown - 0.02f;
						if (attackEnemyPosYDown <= 0) {
								attackEnemyPosYUp = 0.25f;
						}
				}
				if (attackEnemyPosYUp > 0) {
						AttackEnemyPos.y = AttackEnemyPos.y + 0.02f;
						battleManager.GetComponent<BattleManager> ().imageEnemyCard [BattleManager.activeEnemy].GetComponent<Transform> ().position = new Vector3 (AttackEnemyPos.x, AttackEnemyPos.y, 1);
						attackEnemyPosYUp = attackEnemyPosYUp - 0.02f;
						// Clamping stops the up phase and leaves both counters at zero, so Update
						// does nothing until the next attack sets attackEnemyPosYDown again.
						if (attackEnemyPosYUp <= 0) {
								attackEnemyPosYUp = 0;
						}
				}

		}

		////エネミーの行動決定

		public void EnemyActionBranch ()
		{
				// Current HP (column 0) over maximum HP (column 1) as a float, so 30 of 120 gives
				// 0.25. The cast is needed because integer division would give 0 for any HP below
				// the maximum.
				float enemyHPRate = (float)GameData.enemyParameter [BattleManager.activeEnemy, 0] / GameData.enemyParameter [BattleManager.activeEnemy, 1];
				Debug.Log ("敵の残り体力：" + enemyHPRate);
				//生存している味方の数を算出
				int activePlayerCounter = 0;
				// Counts members with column 8 at 0 and column 2 at 1. The sleep gas sets column 8
				// and clears column 2, so sleeping members are not counted, and several types use
				// the gas only when this count is 2 or more.
				for (int i = 0; i < 3; i++) {
						if (GameData.characterCondition [i, 8] == 0 && GameData.characterCondition [i, 2] == 1) {
								activePlayerCounter++;
						}
				}
				Debug.Log ("起きている味方：" + activePlayerCounter + "人");
				//行動決定乱数
				int actionRandom = Random.Range (0, 16);
				// Random.Range with int arguments excludes the upper bound, so actionRandom is
				// 0–15 and a test such as actionRandom < 4 passes 4 times in 16 (25%). A type with
				// no case in the next switch assigns no new enemyActionNum, so the dispatch switch
				// acts on whatever value it already holds.
				Debug.Log ("敵の行動取得用乱数:" + actionRandom);
		
				//行動選択
				switch (GameData.enemyParameter [BattleManager.activeEnemy, 14]) {
				//聖剣の剣士
				case 0:
						{

								// Type 0 has no choice to make and always attacks; types 3, 6, 10
								// and 480 behave the same way.
								BattleManager.enemyActionNum = 1;

				
								break;
						}
						//聖剣の弓兵
				case 1:
						{
								// 4 of 16 rolls (25%) only watch, and the other 12 attack.
								if (actionRandom < 4) {
										BattleManager.enemyActionNum = 0;
								} else {
										BattleManager.enemyActionNum = 1;	
								}
				
								break;
						}
						//聖剣の盾兵
				case 2:
						{
								// An even split: 8 of 16 rolls watch and 8 attack.
								if (actionRandom < 8) {
										BattleManager.enemyActionNum = 0;
								} else {
										BattleManager.enemyActionNum = 1;	
								}
				
								break;
						}
						//聖剣の腕輪
				case 3:
						{
								BattleManager.enemyActionNum = 1;
				
								break;
						}
						//聖剣の杖
				case 4:
						{
								// 14 of 16 rolls (87.5%) try the sleep gas, but only while at
								// least two members are awake. With one or no members awake, this
								// type attacks.
								if (actionRandom < 14) {
										if (activePlayerCounter >= 2) {
												BattleManager.enemyActionNum = 3;
										} else {
												BattleManager.enemyActionNum = 1;	
										}
								} else {
										BattleManager.enemyActionNum = 1;	
								}
				
								break;
						}
						//聖剣の守護者
				case 5:
						{
								if (actionRandom < 14) {
										// Ice breath (7) is chosen unless every member either
										// already has column 7 above 0 or has column 1 at 0, so it
										// is used only while some member counted as able lacks
										// column 7. For example, if members 0 and 2 have column 7
										// set and member 1 is clear and able, the enemy uses ice
										// breath.
										if ((GameData.characterCondition [0, 7] > 0 || GameData.characterCondition [0, 1] == 0) && (GameData.characterCondition [1, 7] > 0 || GameData.characterCondition [1, 1] == 0) && (GameData.characterCondition [2, 7] > 0 || GameData.characterCondition [2, 1] == 0)) {
												BattleManager.enemyActionNum = 1;
										} else {
												BattleManager.enemyActionNum = 7;
										}
								} else {
										BattleManager.enemyActionNum = 1;	
								}
				
								break;
						}
						//聖剣の杖 発展型
				case 6:
						{
								BattleManager.enemyActionNum = 1;
				
								break;
						}
						//猛る暗殺者
				case 7:
						{
								// 10 of 16 rolls (62.5%) consider guarding.
								if (actionRandom < 10) {
										// Only guards while column 5 is below 50.
										// EnemyGuardAction1 caps column 5 at 50, so once capped
										// this enemy always attacks.
										if (GameData.enemyParameter [BattleManager.activeEnemy, 5] < 50) {
												BattleManager.enemyActionNum = 8;
										} else {
												BattleManager.enemyActionNum = 1;
										}
				
								} else {
										BattleManager.enemyActionNum = 1;	
								}
				
								break;
						}
				
						//聖剣の亡霊
				case 8:
						{
								//第三章ラストバトル時
								if (GameData.chapterNum == 56) {
										// In chapter 56 this type only watches. Elsewhere, 6 of 16
										// rolls (37.5%) drain MP with action 9 and the rest
										// attack.
										BattleManager.enemyActionNum = 0;
								} else if (actionRandom < 6) {
										BattleManager.enemyActionNum = 9;
								} else {
										BattleManager.enemyActionNum = 1;		
								}
				
								break;
						}
						//聖剣の抜け殻			
				case 9:
						{
								// Types 9 and 800 only ever cast the magic attack, which never
								// triggers the guard-cancel roll.
								BattleManager.enemyActionNum = 10;
				
				
								break;
						}
						//王国兵			
				case 10:
						{
								Debug.Log ("一般兵の攻撃です");
								BattleManager.enemyActionNum = 1;
				
								break;
						}	
						//守護者
				case 11:
						{
				
								// Type 11 always uses the lock-on shot, and GuardCancelStep1
								// refuses to counter an enemy of this type.
								BattleManager.enemyActionNum = 14;
				
								break;
						}
						//暗殺者ラスト
				case 12:
						{
								// Below half HP this type switches to the sacrifice attack, whose
								// multiplier grows as HP falls (see CalculateDamageToCharacter).
								// At exactly 0.5 it still attacks normally.
								if (enemyHPRate < 0.5f) {
										BattleManager.enemyActionNum = 11;
								} else {
										BattleManager.enemyActionNum = 1;
								}
				
				
								break;
						}
						//一章闇騎士
				case 100:
						{
								if (actionRandom < 8) {
										// On 8 of 16 rolls this type powers up, but not while
										// already charged (column 12 is 1) and not above 80% HP,
										// so at 90% HP it always attacks. While charged it always
										// attacks, so it cannot charge on two turns running. Type
										// 400 below uses the same rule.
										if (GameData.enemyParameter [BattleManager.activeEnemy, 12] == 1 || enemyHPRate > 0.8) {
												BattleManager.enemyActionNum = 1;
										} else {
												BattleManager.enemyActionNum = 2;
										}
								} else {
										BattleManager.enemyActionNum = 1;	
								}
				
				
								break;
						}
						//二章剣士
				case 200:
						{
								// 12 of 16 rolls (75%) try the sleep gas when at least two members
								// are awake. Type 450 below uses the same test on 8 of 16 rolls.
								if (actionRandom < 12) {
										if (activePlayerCounter >= 2) {
												BattleManager.enemyActionNum = 3;
										} else {
												BattleManager.enemyActionNum = 1;
										}
								} else {
										BattleManager.enemyActionNum = 1;
								}
								break;
				
						}
						//二章ウィークデーモン
				case 300:
						{
								// Types 300 and 500 always use the bleeding attack, which is a
								// normal attack with a bleed roll added.
								BattleManager.enemyActionNum = 4;
				
								break;
						}
						//二章ナイトメア
				case 400:
						{
				
								if (actionRandom < 8) {
										if (GameData.enemyParameter [BattleManager.activeEnemy, 12] == 1 || enemyHPRate > 0.8) {
												BattleManager.enemyActionNum = 1;
										} else {
												BattleManager.enemyActionNum = 2;
										}
								} else {
										BattleManager.enemyActionNum = 1;	
								}
				
								break;
				
						}
						//二章アサシン
				case 450:
						{
								if (actionRandom < 8) {
										if (activePlayerCounter >= 2) {
												BattleManager.enemyActionNum = 3;
										} else {
												BattleManager.enemyActionNum = 1;
										}
								} else {
										BattleManager.enemyActionNum = 1;
								}
				
								break;
				
						}
						//二章アサシンラスト
				case 480:
						{
								BattleManager.enemyActionNum = 1;
				
								break;
				
						}
						//リベンジ　ウィークデーモン
				case 500:
						{
								BattleManager.enemyActionNum = 4;
				
								break;
						}
						//二章後半敵
				case 700:
						{
								// Type 700 spends its turn curing while column 10 or 11 is
								// nonzero. EnemyConditionRecoveryStep2 clears those two columns
								// for enemy row 0.
								if (GameData.enemyParameter [BattleManager.activeEnemy, 10] > 0 || GameData.enemyParameter [BattleManager.activeEnemy, 11] > 0) {
										BattleManager.enemyActionNum = 5;
								} else {
										BattleManager.enemyActionNum = 1;	
								}
				
								break;
				
						}
						//二章後半クラスのやられ役
				case 800:
						{
				
								BattleManager.enemyActionNum = 10;
				
								break;
						}
						//二章ウィークデーモン
				case 850:
						{
				
								//HPが３０％以下の時に回復行動を一定数行う			
								if (enemyHPRate < 0.3f) {
										// Below 30% HP, 8 of 16 rolls heal (12) and the rest use
										// thunder (13). At 30% HP or more, every turn is thunder.
										if (actionRandom < 8) {
												BattleManager.enemyActionNum = 12;
										} else {
												BattleManager.enemyActionNum = 13;
										}
				
								} else {
										BattleManager.enemyActionNum = 13;
								}
				
								break;
						}
						//三章ドラゴン
				case 999:
						{
								// A charged dragon (column 12 at 1) breathes. Above half HP, it
								// uses the bleeding attack every turn.
								if (GameData.enemyParameter [BattleManager.activeEnemy, 12] == 1) {///アイスブレス
										BattleManager.enemyActionNum = 6;	
								} else if (enemyHPRate > 0.5f) {
										BattleManager.enemyActionNum = 4;
								} else {
										// Below half HP, dragonActionNum alternates the turns.
										// Within this class, EnemyNormalAttackStep1 sets it to 1
										// and EnemyPowerUp sets it to 0. So after any attack the
										// next turn powers up, the charge then forces the breath,
										// and with the value now 0 the following turn attacks,
										// repeating attack, power up, breath.
										switch (BattleManager.dragonActionNum) {//通常攻撃⇔ブレス
										case 0:
												BattleManager.enemyActionNum = 1;	
												break;
										case 1:
												BattleManager.enemyActionNum = 2;	

												break;
										default:
												BattleManager.enemyActionNum = 1;	
												break;
										}
								}
								break;
						}
						
				
				
				
				
				}
				// Values 0–14 each map to one action's first step. Any other value does nothing
				// here, leaving no step scheduled to hand the turn back.
				switch (BattleManager.enemyActionNum) {
				case 0:
						EnemyWaitAndSee ();
						break;
				case 1:	
						EnemyNormalAttackStep1 ();	
						break;
				case 2:	
						EnemyPowerUp ();
						break;
				case 3:	
						EnemySleepingGasStep1 ();
						break;
				case 4:	
						EnemyBleedingAttack ();
						break;
				case 5:	
						EnemyConditionRecoveryStep1 ();
						break;
				case 6:	
						DragonBlessStep1 ();
						break;
				case 7:	
						EnemyIceBlessStep1 ();
						break;
				case 8:	
						EnemyGuardAction1 ();
						break;
				case 9:	
						EnemyMPgainAttack1 ();
						break;
				case 10:	
						EnemyMagicalAttack1 ();
						break;
				case 11:	
						EnemySacrificeAttack1 ();
						break;
				case 12:	
						EnemyHPrecoveryMagic1 ();
						break;
				case 13:	
						EnemyThunderAttackStep1 ();
						break;
				case 14:	
						EnemyLockOnAttackStep1 ();
						break;
		
				}
		
		
		
		}

		//敵カードに白レイヤーを重ねる
		public void DispEnemyCardLayerWhite ()
		{
				// Places the overlay on the active enemy's card. The trigger is chosen from enemy
				// row 0's type: 999 gets its own trigger, 100 and up get the large one, and lower
				// types get the flash.
				Vector3 enemyCardLayerPos = battleManager.GetComponent<BattleManager> ().imageEnemyCard [BattleManager.activeEnemy].GetComponent<Transform> ().position;
				battleManager.GetComponent<BattleManager> ().enemyCardLayer.GetComponent<Transform> ().position = enemyCardLayerPos;
				battleManager.GetComponent<BattleManager> ().enemyCardLayer.SetActive (true);
				////通常攻撃演出
				if (GameData.enemyParameter [0, 14] >= 100) {
						if (GameData.enemyParameter [0, 14] == 999) {
								battleManager.GetComponent<BattleManager> ().enemyCardLayer.GetComponent<Animator> ().SetTrigger ("isWhiteDragonOn");
						} else {
								battleManager.GetComponent<BattleManager> ().enemyCardLayer.GetComponent<Animator> ().SetTrigger ("isWhiteLargeOn");
						}

				} else {
						battleManager.GetComponent<BattleManager> ().enemyCardLayer.GetComponent<Animator> ().SetTrigger ("isWhiteFlashOn");

				}
		}

		//テキストメッセージを空にする
		void ClearBattleTextMessage ()
		{
				// Scheduled by name with Invoke after most messages. Each call only blanks the
				// text, so extra scheduled calls just blank it again.
				battleManager.GetComponent<BattleManager> ().textMessage.GetComponent<Text> ().text = string.Empty;
		}

		//敵の様子を見る(行動なし)
		void EnemyWaitAndSee ()
		{
				DispEnemyCardLayerWhite ();
				battleManager.GetComponent<BattleManager> ().textMessage.GetComponent<Text> ().text = GameData.enemyNames [BattleManager.activeEnemy] + "は様子を見ている。";
				// The clear is scheduled at 1.2 s, just before the 1.3 s delay passed to
				// TurnWaitRestart.
				Invoke ("ClearBattleTextMessage", 1.2f);
				battleManager.GetComponent<BattleManager> ().UseTurnWaitEnemy ();
				battleManager.GetComponent<BattleManager> ().StartCoroutine ("TurnWaitRestart", 1.3f);
		}
	
		//エネミー防御上昇
		void EnemyPowerUp ()
		{
				//定数初期化処理
				BattleManager.dragonActionNum = 0;
				SoundManager.Instance.PlaySE (7);
				battleManager.GetComponent<BattleManager> ().textMessage.GetComponent<Text> ().text = GameData.enemyNames [BattleManager.activeEnemy] + "は力を溜めている！";
				// Column 12 at 1 marks the charge. CalculateDamageToCharacter doubles the next
				// normal attack and clears it, while a charged dragon breathes instead.
				GameData.enemyParameter [BattleManager.activeEnemy, 12] = 1;

				DispEnemyCardLayerWhite ();

				BattleManager.tw_comp_enemy = false;
				// For a dragon (type 999 in row 0), the enemy turn-wait value is divided by 4
				// instead of being reset to zero as it is for other enemies.
				if (GameData.enemyParameter [0, 14] == 999) {

						BattleManager.tw_Enemy [0] = BattleManager.tw_Enemy [0] / 4;
				} else {
						BattleManager.tw_Enemy [BattleManager.activeEnemy] = 0;
				}
				Debug.Log ("敵のTW:" + BattleManager.tw_Enemy [BattleManager.activeEnemy]);

				battleManager.GetComponent<BattleManager> ().DispEnemyStatusIcon ();
				Invoke ("ClearBattleTextMessage", 1.3f);
				battleManager.GetComponent<BattleManager> ().StartCoroutine ("TurnWaitRestart", 1.3f);

		}

		//睡眠ブレス
		void EnemySleepingGasStep1 ()
		{	
				DispEnemyCardLayerWhite ();
				// Type 450 in row 0 gets a fixed message; every other type uses its name from
				// GameData.enemyNames.
				if (GameData.enemyParameter [0, 14] == 450) {
						battleManager.GetComponent<BattleManager> ().textMessage.GetComponent<Text> ().text = "アサシンは眠り粉を投げつけた！";
		
				} else {
						battleManager.GetComponent<BattleManager> ().textMessage.GetComponent<Text> ().text = GameData.enemyNames [BattleManager.activeEnemy] + "は催眠ガスを放った！";
		
				}
				//演出
				SoundManager.Instance.PlaySE (20);
		
				// The target comes from TargetCharacterSleepingGas, which steers away from members
				// already asleep.
				targetCharacterByEnemy = TargetCharacterSleepingGas ();
		
				// Member slots are 4.125 apart starting from x −5.925, so targets 0, 1 and 2 land
				// at −5.925, −1.8 and 2.325. The same layout recurs in every hit effect below.
				battleManager.GetComponent<BattleManager> ().imagePlayerLayer.GetComponent<Transform> ().position = new Vector3 (-5.925f + (4.125f * targetCharacterByEnemy), -4.275f, 1);
				AnimatorStateInfo smokeAnime = battleManager.GetComponent<BattleManager> ().imagePlayerLayer.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0);//animatorの情報を取得
				if (smokeAnime.fullPathHash == Animator.StringToHash("Base Layer.smoke@playerLayer")) {//アニメーションは特定の名前で判定
						battleManager.GetComponent<BattleManager> ().imagePlayerLayer.GetComponent<Animator> ().Play (smokeAnime.fullPathHash, 0, 0);//特定のアニメーションを第一引数（アニメ名、レイヤー番号、再生開始位置）
				} else {
						//アニメーターを介して、アニメーションを実行。「アニメーター名.Play(ステートマシンのクリップ名)」を実行して直接アニメを呼ぶことも可能
						battleManager.GetComponent<BattleManager> ().imagePlayerLayer.GetComponent<Animator> ().SetTrigger ("isSmoke");
				}
				// The 0.6 s delay lets the smoke play before the sleep roll and its message.
				Invoke ("EnemySleepingGasStep2", 0.6f);
		

		}

		int TargetCharacterSleepingGas ()
		{
				//対象決定
				targetCharacterByEnemy = TargetSelectByEnemy ();
				//気絶者・睡眠中を狙っていたら切り替える
				if (GameData.characterCondition [targetCharacterByEnemy, 8] > 0) {
						//生存者⇒睡眠はずれの順に
						targetCharacterByEnemy = 0;
						// If the first pick is already asleep (column 8 above 0), the code falls
						// back to the first of members 0 and 1 who is not asleep. Failing that, it
						// takes member 2 whether or not member 2 is asleep, so members 0 and 1
						// both asleep gives 2. Knocked-out members are not checked here.
						if (GameData.characterCondition [0, 8] > 0) {
								targetCharacterByEnemy = 1;

								if (GameData.characterCondition [1, 8] > 0) {
										targetCharacterByEnemy = 2;
								}
						}
				}
				return targetCharacterByEnemy;
		}

		void EnemySleepingGasStep2 ()
		{	
				JudgeSleeping ();

				if (sleepJudge) {
						// Column 8 gets 150 and columns 10, 11, 12, 6 and 7 are cleared, so sleep
						// replaces the target's other conditions, including bleed (6) and
						// frostbite (7).
						GameData.characterCondition [targetCharacterByEnemy, 8] = 150;	
						//すべての状態異常解除
						GameData.characterCondition [targetCharacterByEnemy, 10] = 0;	
						GameData.characterCondition [targetCharacterByEnemy, 11] = 0;	
						GameData.characterCondition [targetCharacterByEnemy, 12] = 0;	
						GameData.characterCondition [targetCharacterByEnemy, 6] = 0;	
						GameData.characterCondition [targetCharacterByEnemy, 7] = 0;	
						Invoke ("DispSleepingMessage", 0.5f);

				} else {
						Invoke ("DispAvoidBadStatusMessage", 0.5f);
				}
		}

		void DispSleepingMessage ()
		{
				SoundManager.Instance.PlaySE (21);
				//行動順を後ろにする
				BattleManager.tw_Player [targetCharacterByEnemy] = 0;
				battleManager.GetComponent<BattleManager> ().DispTWBar ();
				battleManager.GetComponent<BattleManager> ().DispPlayerStatus ();
				battleManager.GetComponent<BattleManager> ().textMessage.GetComponent<Text> ().text = GameData.characterName [targetCharacterByEnemy] + "は眠ってしまった！";
				// Column 2 at 0 removes the member from EnemyActionBranch's awake count. A later
				// enemy hit that leaves HP above zero sets it back to 1 and clears column 8.
				GameData.characterCondition [targetCharacterByEnemy, 2] = 0;	
				Invoke ("ClearBattleTextMessage", 0.8f);
				battleManager.GetComponent<BattleManager> ().UseTurnWaitEnemy ();
				battleManager.GetComponent<BattleManager> ().StartCoroutine ("TurnWaitRestart", 1.2f);
		}


		//エネミーアイスブレス
		void EnemyIceBlessStep1 ()
		{
				//定数初期化処理
				DispEnemyCardLayerWhite ();
				battleManager.GetComponent<BattleManager> ().textMessage.GetComponent<Text> ().text = GameData.enemyNames [BattleManager.activeEnemy] + "はアイスブレスを放った！";
				//演出
				SoundManager.Instance.PlaySE (26);
				// TargetCharacterIceBless picks by the same rule as the sleep gas, but steers away
				// from members whose column 7 is already above 0.
				targetCharacterByEnemy = TargetCharacterIceBless ();
				battleManager.GetComponent<BattleManager> ().imagePlayerLayer.GetComponent<Transform> ().position = new Vector3 (-5.925f + (4.125f * targetCharacterByEnemy), -4.275f, 1);
				AnimatorStateInfo smokeAnime = battleManager.GetComponent<BattleManager> ().imagePlayerLayer.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0);//animatorの情報を取得
				if (smokeAnime.fullPathHash == Animator.StringToHash("Base Layer.smoke@playerLayer")) {//アニメーションは特定の名前で判定
						battleManager.GetComponent<BattleManager> ().imagePlayerLayer.GetComponent<Animator> ().Play (smokeAnime.fullPathHash, 0, 0);//特定のアニメーションを第一引数（アニメ名、レイヤー番号、再生開始位置）
				} else {
						//アニメーターを介して、アニメーションを実行。「アニメーター名.Play(ステートマシンのクリップ名)」を実行して直接アニメを呼ぶことも可能
						battleManager.GetComponent<BattleManager> ().imagePlayerLayer.GetComponent<Animator> ().SetTrigger ("isSmoke");
				}
				Invoke ("EnemyIceBlessStep2", 0.6f);

		}

		int TargetCharacterIceBless ()
		{
				//対象決定
				targetCharacterByEnemy = TargetSelectByEnemy ();
				//凍傷の人・行動様子見を狙っていたら切り替える
				if (GameData.characterCondition [targetCharacterByEnemy, 7] > 0) {
						//生存者⇒凍らせない人の順に
						targetCharacterByEnemy = 0;
						// The fallback order is 0, then 1, then 2 regardless of member 2's column
						// 7. For example, if only member 0 is frostbitten, the target is 1.
						if (GameData.characterCondition [0, 7] > 0) {
								targetCharacterByEnemy = 1;
				
								if (GameData.characterCondition [1, 7] > 0) {
										targetCharacterByEnemy = 2;
								}
						}
				}
				return targetCharacterByEnemy;
		}

		void EnemyIceBlessStep2 ()
		{	
				JudgeFrostbiteAttack ();
		
				if (frostbiteJudge) {
						// Column 7 is set to 100; type 5's choice in EnemyActionBranch reads this
						// column.
						GameData.characterCondition [targetCharacterByEnemy, 7] = 100;	
						Invoke ("DispFrostbiteMessage", 0.5f);
				} else {
						Invoke ("DispAvoidBadStatusMessage", 0.5f);
				}
		}

		void DispFrostbiteMessage ()
		{
				battleManager.GetComponent<BattleManager> ().DispPlayerStatus ();
				battleManager.GetComponent<BattleManager> ().textMessage.GetComponent<Text> ().text = GameData.characterName [targetCharacterByEnemy] + "は凍傷になった！";
				Invoke ("ClearBattleTextMessage", 0.8f);
				battleManager.GetComponent<BattleManager> ().UseTurnWaitEnemy ();
				battleManager.GetComponent<BattleManager> ().StartCoroutine ("TurnWaitRestart", 1.2f);
		}

		//エネミー出血攻撃
		void EnemyBleedingAttack ()
		{
				//定数初期化処理
				bleedingAttackFlag = true;
				// The flag must be set before this call, because EnemyNormalAttackStep1 reads it
				// for the message and it survives into EnemyNormalAttackStep2.
				EnemyNormalAttackStep1 ();
		}

		//エネミー防御
		void EnemyGuardAction1 ()
		{
				//定数初期化処理
				battleManager.GetComponent<BattleManager> ().textMessage.GetComponent<Text> ().text = GameData.enemyNames [BattleManager.activeEnemy] + "は身を小さく屈めた。";
				DispEnemyCardLayerWhite ();
				//演出
				SoundManager.Instance.PlaySE (7);
				Invoke ("ClearBattleTextMessage", 0.8f);
				Debug.Log ("敵の防御力（増加前）:" + GameData.enemyParameter [BattleManager.activeEnemy, 5]);
				//防御増加の算出
				GameData.enemyParameter [BattleManager.activeEnemy, 5] = (int)(GameData.enemyParameter [BattleManager.activeEnemy, 5] * 1.5f);
				Debug.Log ("敵の防御力（増加後）" + GameData.enemyParameter [BattleManager.activeEnemy, 5]);
				// Defence (column 5) grows by half and is truncated, then capped at 50, so 20
				// becomes 30, then 45, then 67 capped to 50.
				if (GameData.enemyParameter [BattleManager.activeEnemy, 5] >= 50) {
						GameData.enemyParameter [BattleManager.activeEnemy, 5] = 50;
				}
				// The result message waits 1.2 s so the first message can clear at 0.8 s.
				Invoke ("EnemyGuardAction2", 1.2f);
		
		}

		void EnemyGuardAction2 ()
		{
				battleManager.GetComponent<BattleManager> ().textMessage.GetComponent<Text> ().text = GameData.enemyNames [BattleManager.activeEnemy] + "の防御力が上昇した！";
				Invoke ("ClearBattleTextMessage", 1f);
				battleManager.GetComponent<BattleManager> ().UseTurnWaitEnemy ();
				battleManager.GetComponent<BattleManager> ().StartCoroutine ("TurnWaitRestart", 1.3f);
		}

		//エネミーMP奪う
		void EnemyMPgainAttack1 ()
		{
				DispEnemyCardLayerWhite ();
				battleManager.GetComponent<BattleManager> ().textMessage.GetComponent<Text> ().text = GameData.enemyNames [BattleManager.activeEnemy] + "は不思議な声を発した！";
				SoundManager.Instance.PlaySE (35);
				//対象決定
				targetCharacterByEnemy = TargetSelectMPgainAttack ();
				Invoke ("EnemyMPgainAttack2", 0.3f);
		}

		int TargetSelectMPgainAttack ()
		{
				//MPが最大値のキャラにターゲットを合わせる
				int[] mpArray = new int[]{ GameData.characterParameter [0, 2], GameData.characterParameter [1, 2], GameData.characterParameter [2, 2] };
				// Mathf.Max runs over current MP (column 2), and the loop keeps the last match, so
				// ties go to the higher index: MP 12, 20, 20 targets member 2.
				int valueMaxInArray = Mathf.Max (mpArray);
				for (int i = 0; i < 3; i++) {
						if (GameData.characterParameter [i, 2] == valueMaxInArray) {
								targetCharacterByEnemy = i;
						}
				}
				return targetCharacterByEnemy;
		}

		void EnemyMPgainAttack2 ()
		{
				battleManager.GetComponent<BattleManager> ().imagePlayerLayer.GetComponent<Transform> ().position = new Vector3 (-5.925f + (4.125f * targetCharacterByEnemy), -4.275f, 1);
				AnimatorStateInfo mpDownAnime = battleManager.GetComponent<BattleManager> ().imagePlayerLayer.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0);//animatorの情報を取得
				if (mpDownAnime.fullPathHash == Animator.StringToHash("Base Layer.mpDown@playerLayer")) {//アニメーションは特定の名前で判定
						battleManager.GetComponent<BattleManager> ().imagePlayerLayer.GetComponent<Animator> ().Play (mpDownAnime.fullPathHash, 0, 0);//特定のアニメーションを第一引数（アニメ名、レイヤー番号、再生開始位置）
				} else {
						//アニメーターを介して、アニメーションを実行。「アニメーター名.Play(ステートマシンのクリップ名)」を実行して直接アニメを呼ぶことも可能
						battleManager.GetComponent<BattleManager> ().imagePlayerLayer.GetComponent<Animator> ().SetTrigger ("isMpDown");
				}
				// The drain is applied 1 s after the effect starts.
				Invoke ("DispMPgainMessage", 1);
		}

		void DispMPgainMessage ()
		{	
				// A member with 0 MP loses nothing; only the message differs.
				if (GameData.characterParameter [targetCharacterByEnemy, 2] == 0) {
						battleManager.GetComponent<BattleManager> ().textMessage.GetComponent<Text> ().text = GameData.characterName [targetCharacterByEnemy] + "には奪われるMPがなかった！";
		
				} else {
						// Up to 5 MP is taken, or everything that remains when less: 3 MP loses 3,
						// and 9 MP loses 5 and keeps 4. The drained MP is not added to the enemy.
						int mpGainNum = 5;
						//最大MPが５ならば
						if (GameData.characterParameter [targetCharacterByEnemy, 2] < 5) {
								mpGainNum = GameData.characterParameter [targetCharacterByEnemy, 2];
						}
						GameData.characterParameter [targetCharacterByEnemy, 2] = GameData.characterParameter [targetCharacterByEnemy, 2] - mpGainNum;
						battleManager.GetComponent<BattleManager> ().DispPlayerStatus ();
						battleManager.GetComponent<BattleManager> ().textMessage.GetComponent<Text> ().text = GameData.characterName [targetCharacterByEnemy] + "のMPが" + mpGainNum + "奪われた！";
				}
				Invoke ("ClearBattleTextMessage", 0.8f);
				battleManager.GetComponent<BattleManager> ().UseTurnWaitEnemy ();
				battleManager.GetComponent<BattleManager> ().StartCoroutine ("TurnWaitRestart", 1.2f);

		}


		//最後の守護者　捨て身の一撃
		void EnemySacrificeAttack1 ()
		{
				// The flag is set first so EnemyNormalAttackStep1 shows the sacrifice message and
				// CalculateDamageToCharacter applies the HP-based boost.
				sacrificeAttackFlag = true;
				EnemyNormalAttackStep1 ();
		}


		void EnemyLockOnAttackStep1 ()
		{
		
				DispEnemyCardLayerWhite ();
				SoundManager.Instance.PlaySE (11);
				// The guard-cancel check after the hit still uses this index, and GuardCancelStep1
				// then refuses to counter type 11.
				guardCancelTarget = BattleManager.activeEnemy;
		
				battleManager.GetComponent<BattleManager> ().textMessage.GetComponent<Text> ().text = GameData.enemyNames [BattleManager.activeEnemy] + "は狙い撃った！";
				Invoke ("ClearBattleTextMessage", 0.6f);
				// Aims at the highest-numbered member with column 1 at 1: member 2, else 1, else 0
				// regardless of member 0's state.
				if (GameData.characterCondition [2, 1] == 1) {
						targetCharacterByEnemy = 2;
				} else if (GameData.characterCondition [1, 1] == 1) {
						targetCharacterByEnemy = 1;	
				} else {
						targetCharacterByEnemy = 0;
				}
				// A shield on member 0 (column 9) blocks the shot whoever is targeted, and no
				// damage is calculated on that path. This attack goes straight to
				// EnemyNormalAttackStep2 with no just-guard roll.
				if (GameData.characterCondition [0, 9] > 0) {
						Invoke ("DevineShieldEffect1", 0.7f);
				} else {
						damageToCharacter = CalculateDamageToCharacter ();
						Invoke ("EnemyNormalAttackStep2", 0.9f);
				}
		}


		//エネミー通常攻撃
		void EnemyNormalAttackStep1 ()
		{
				//最大の魔法攻撃であることを判定するフラグをfalseに
				magicalAttackFlag = false;
				//ドラゴンの戦闘演出フラグを戻す
				BattleManager.dragonActionNum = 1;
				// magicalAttackFlag is cleared first so a normal hit can be guard-cancelled.
				// dragonActionNum at 1 makes a type 999 below half HP power up on its next
				// uncharged turn.
				SoundManager.Instance.PlaySE (11);
		
				//敵カード重複アニメーション
				Vector3 enemyCardLayerPos = battleManager.GetComponent<BattleManager> ().imageEnemyCard [BattleManager.activeEnemy].GetComponent<Transform> ().position;
				battleManager.GetComponent<BattleManager> ().enemyCardLayer.GetComponent<Transform> ().position = enemyCardLayerPos;
				// The three type ranges capture the same card position and start the same 0.25
				// bob, so every enemy type bobs on a normal attack.
				if (GameData.enemyParameter [0, 14] == 999) {
						AttackEnemyPos = battleManager.GetComponent<BattleManager> ().imageEnemyCard [BattleManager.activeEnemy].GetComponent<Transform> ().position;
						attackEnemyPosYDown = 0.25f;
				}
				if (GameData.enemyParameter [0, 14] >= 100 && GameData.enemyParameter [0, 14] != 999) {
						AttackEnemyPos = battleManager.GetComponent<BattleManager> ().imageEnemyCard [BattleManager.activeEnemy].GetComponent<Transform> ().position;
						attackEnemyPosYDown = 0.25f;
				}
				if (GameData.enemyParameter [0, 14] < 100) {
						AttackEnemyPos = battleManager.GetComponent<BattleManager> ().imageEnemyCard [BattleManager.activeEnemy].GetComponent<Transform> ().position;
						attackEnemyPosYDown = 0.25f;
				}
		
				if (bleedingAttackFlag) {
						battleManager.GetComponent<BattleManager> ().textMessage.GetComponent<Text> ().text = GameData.enemyNames [BattleManager.activeEnemy] + "の切り裂き攻撃！";
				} else if (sacrificeAttackFlag) {
						battleManager.GetComponent<BattleManager> ().textMessage.GetComponent<Text> ().text = GameData.enemyNames [BattleManager.activeEnemy] + "の捨て身の一撃！";
				} else {
						battleManager.GetComponent<BattleManager> ().textMessage.GetComponent<Text> ().text = GameData.enemyNames [BattleManager.activeEnemy] + "の攻撃！";
				}
				// guardCancelTarget records the attacker for the guard-cancel steps, which run
				// after several delays.
				guardCancelTarget = BattleManager.activeEnemy;
				Invoke ("ClearBattleTextMessage", 0.9f);
		
				// Shield path: the sacrifice and bleeding flags are dropped here because
				// CalculateDamageToCharacter and EnemyNormalAttackStep2, which normally clear them,
				// are not reached.
				if (GameData.characterCondition [0, 9] > 0) {
						//捨て身フラグを下ろす
						if (sacrificeAttackFlag) {
								sacrificeAttackFlag = false;
						}
						bleedingAttackFlag = false;
				
						Invoke ("DevineShieldEffect1", 0.7f);

				} else {

				
						//対象決定
						targetCharacterByEnemy = TargetSelectByEnemy ();
						damageToCharacter = CalculateDamageToCharacter ();
				
						// A just-guard roll is offered only when member 0 is the target and has
						// columns 2 and 11 at 1. Both branches wait 0.7 s, and damage is already
						// calculated so JustGuardStep1 can base its heal on it.
						if (targetCharacterByEnemy == 0 && GameData.characterCondition [0, 2] == 1 && GameData.characterCondition [0, 11] == 1) {
								Invoke ("JudgeJustGuard", 0.7f);
						} else {
								Invoke ("EnemyNormalAttackStep2", 0.7f);
						}
			
				}
		}

		//被攻撃対象を決める
		int TargetSelectByEnemy ()
		{
				//被攻撃対象を格納
				targetCharacterByEnemy = 0;
		
				// rndTarget is 0–99, so each threshold below reads directly as a percentage.
				int rndTarget = Random.Range (0, 100);
				Debug.Log ("ターゲット乱数" + rndTarget);
				int targetViceLocation = 0;
				int targetRearGuardLocation = 0;
		
				// The thresholds split the roll into member 2, then 1, then 0. Formation 1 gives
				// 25/50/25%, 2 gives 10/10/80%, 3 gives 50/25/25%, 5 gives 20/40/40%, and 6 and 7
				// give 15/35/50%. Any other formation leaves both thresholds at 0 and always picks
				// member 0 before the checks below.
				switch (BattleManager.currentFormationNum) {
				case 1:
						{
								targetViceLocation = 25;
								targetRearGuardLocation = 75;
				
								break;
						}
				case 2:
						{
								targetViceLocation = 10;
								targetRearGuardLocation = 20;
				
								break;
						}
						//六芒陣
				case 3:
						{
								targetViceLocation = 50;
								targetRearGuardLocation = 75;
				
								break;
						}
						//鶴翼の陣
				case 5:
						{
								targetViceLocation = 20;
								targetRearGuardLocation = 60;
				
								break;
						}
						//守りの陣
				case 6:
						{
								targetViceLocation = 15;
								targetRearGuardLocation = 50;
				
								break;
						}		
						//守りの陣
				case 7:
						{
								targetViceLocation = 15;
								targetRearGuardLocation = 50;
								break;
						}			
				}
		
				//前衛
				if (rndTarget < targetViceLocation) {
						targetCharacterByEnemy = 2;
				
				} else if (rndTarget < targetRearGuardLocation) {//後衛
						targetCharacterByEnemy = 1;
				
				} else {//戦士
						targetCharacterByEnemy = 0;
				}
		
		
				// With no formation, the roll is overridden by the highest current HP (column 0),
				// with ties going to the higher index: HP 40, 55, 55 targets member 2.
				if (BattleManager.currentFormationNum == 0) {
						int[] hpArray = new int[]{ GameData.characterParameter [0, 0], GameData.characterParameter [1, 0], GameData.characterParameter [2, 0] };
						int valueMaxInArray = Mathf.Max (hpArray);
						for (int i = 0; i < 3; i++) {
								if (GameData.characterParameter [i, 0] == valueMaxInArray) {
										targetCharacterByEnemy = i;
								}
						}
				
				
				}
		
				// Chapter 1 overrides everything and always targets member 0. Condition columns
				// are not read in this method, so callers that care adjust the pick afterwards.
				if (GameData.chapterNum == 1) {
						targetCharacterByEnemy = 0;
				}
		
				return targetCharacterByEnemy;
		
		}

		int CalculateDamageToCharacter ()
		{
				//戦士に与えるダメージの算出
				damageToCharacter = 0;
				int enemyAttack = 0;
				int characterDefence = 0;
				float calcDamageToCharacter = 0;
		
				// Reads the enemy's attack (column 4) and the target's defence (column 5);
				// targetCharacterByEnemy must be set before this call.
				enemyAttack = GameData.enemyParameter [BattleManager.activeEnemy, 4];
				characterDefence = GameData.characterParameter [targetCharacterByEnemy, 5];
		
				//バーサーク
				if (GameData.enemyParameter [BattleManager.activeEnemy, 12] == 1) {
						// A charged enemy (column 12 at 1) doubles its attack once. The charge and
						// its icon (statusIconEnemy 2) are cleared here, so the next attack is
						// normal.
						enemyAttack = enemyAttack * 2;
						GameData.enemyParameter [BattleManager.activeEnemy, 12] = 0;
						battleManager.GetComponent<BattleManager> ().statusIconEnemy [2].SetActive (false);

				}
				//捨て身の一撃
				if (sacrificeAttackFlag) {
						// The sacrifice multiplier is 1.5 plus the missing HP fraction, so at 25%
						// HP it is 2.25 and attack 40 becomes 90. At full HP it would be 1.5.
						float enemyHPRate = (float)GameData.enemyParameter [BattleManager.activeEnemy, 0] / GameData.enemyParameter [BattleManager.activeEnemy, 1];
						float sacrificeAttackPower = 1.5f + (1 - enemyHPRate);
						enemyAttack = (int)(enemyAttack * sacrificeAttackPower);
						sacrificeAttackFlag = false;				
				}			
								

				//基本ダメージの算出
				calcDamageToCharacter = enemyAttack * 1.2f - (characterDefence / 2f);
				// Base damage is attack × 1.2 minus half the defence, as a float: attack 30 and
				// defence 20 give 36 − 10 = 26.
				Debug.Log ("基本ダメージ：" + calcDamageToCharacter);
		
				//風精の加護でダメージ減
				if (GameData.characterCondition [targetCharacterByEnemy, 4] > 0) {
						// Column 4 above 0 scales the damage by (10 − skill level [0,7]) / 10 and
						// truncates it: level 2 turns 26 into 20.8, then 20.
						calcDamageToCharacter = (int)(calcDamageToCharacter * (10 - GameData.playerSkillList [0, 7]) / 10);
						Debug.Log ("風精の加護ダメージ：" + calcDamageToCharacter);
		
				}
				//ジャストガード
				if (GameData.characterCondition [targetCharacterByEnemy, 10] == 1
						|| GameData.characterCondition [targetCharacterByEnemy, 12] == 1) {
						// Column 10 or 12 at 1 halves the damage, or quarters it when column 13 is
						// also 1; column 13 is not cleared here.
						if (GameData.characterCondition [targetCharacterByEnemy, 13] == 1) {
								calcDamageToCharacter = calcDamageToCharacter / 4;
						} else {
								calcDamageToCharacter = calcDamageToCharacter / 2;
						}
				}
				//フォルテにはアーマースキル分のダメージ減
				if (targetCharacterByEnemy == 0) {
						// Member 0 also loses 6% per level of skill [0,9]: level 3 gives 0.82, so
						// 20 becomes 16.4.
						float armorSkillRate = (float)(100 - GameData.playerSkillList [0, 9] * 6) / 100;
						calcDamageToCharacter = calcDamageToCharacter * armorSkillRate;
				}
		
				//潜伏陣ならば被ダメージ減
				if (BattleManager.currentFormationNum == 2) {
						// Formation 2's cut is (formation level + 1) × 6%, scaled by 1 + 5% per
						// level of skill [1,9]. At level 2 with skill 0 it cuts 18% (× 0.82), and
						// with skill 4 it cuts 21.6% (× 0.784).
						float formationRate = 1f + (GameData.playerSkillList [1, 9] * 5f / 100);
						float cutRate = ((100 - (GameData.formationLevel [2] + 1) * 6 * formationRate) / 100);
				
						calcDamageToCharacter = calcDamageToCharacter * cutRate;
				}
		
				//最低値
				if (calcDamageToCharacter <= 0) {
						// Only values at or below 0 are lifted to 1. A value between 0 and 1
						// passes both checks and truncates to 0 at the end.
						calcDamageToCharacter = 1;
				}
				//最大値
				if (calcDamageToCharacter >= 100) {
						// Anything 100 or more becomes 99, so the result is always 99 at most.
						calcDamageToCharacter = 99;	
				}
		
				damageToCharacter = (int)calcDamageToCharacter;
				return damageToCharacter;
		
		}


		void EnemyNormalAttackStep2 ()
		{
				//出血攻撃
				if (bleedingAttackFlag) {
						// The bleed roll happens at hit time. A landed bleed resets column 6 to
						// 100 even if the target is already bleeding, but only a new bleed raises
						// firstBadConditionFlag. The flag is cleared whether or not the roll
						// succeeded.
						bleedingJudge = JudgeBleedingAttack ();
						if (bleedingJudge) {
								if (GameData.characterCondition [targetCharacterByEnemy, 6] == 0) {
										firstBadConditionFlag = true;
								}
								GameData.characterCondition [targetCharacterByEnemy, 6] = 100;			
						}
						bleedingAttackFlag = false;
				}
		
		
				SoundManager.Instance.PlaySE (3);
				battleManager.GetComponent<BattleManager> ().imagePlayerFace [targetCharacterByEnemy].GetComponent<Animator> ().SetTrigger ("isPlayerDamageOn");
				battleManager.GetComponent<BattleManager> ().imagePlayerLayer.GetComponent<Transform> ().position = new Vector3 (-5.925f + (4.125f * targetCharacterByEnemy), -4.275f, 1);
				battleManager.GetComponent<BattleManager> ().imagePlayerLayer.GetComponent<Animator> ().SetTrigger ("hitDamageOn");
				// The damage digit shows at 0.3 s, before DispDamageMessageToCharacter applies and
				// zeroes damageToCharacter at 0.6 s.
				Invoke ("DispPlayerDamageDigit", 0.3f);
				Invoke ("DispDamageMessageToCharacter", 0.6f);
		}

		//メッセージ
		void DispDamageMessageToCharacter ()
		{
				// The message embeds damageToCharacter before DispDamageToCharacter applies it and
				// sets it to 0, so every later comparison in this method sees 0.
				battleManager.GetComponent<BattleManager> ().textMessage.GetComponent<Text> ().text = GameData.characterName [targetCharacterByEnemy] + "に" + damageToCharacter + "のダメージ！";
				DispDamageToCharacter ();
				Invoke ("ClearBattleTextMessage", 0.6f);
		
		
				float delayForMessage = 0;
				//出血状態になった際の表記
				if (firstBadConditionFlag) {
						// A new bleed shows its message at 1 s and pushes the turn restart 0.8 s
						// later.
						delayForMessage += 0.8f;
						Invoke ("DispBadConditionMessageToCharacter", 1);
						firstBadConditionFlag = false;
				}
		
				//睡眠状態だったキャラに攻撃
				if (GameData.characterCondition [targetCharacterByEnemy, 8] > 0
						&& GameData.characterParameter [targetCharacterByEnemy, 0] > damageToCharacter) {
			
						//睡眠解除メッセージ
						GameData.characterCondition [targetCharacterByEnemy, 8] = 0;
						// Since damageToCharacter is already 0, this wakes any sleeping target
						// with HP left. Column 8 goes back to 0 and column 2 back to 1, and the
						// restart waits 0.6 s more.
						GameData.characterCondition [targetCharacterByEnemy, 2] = 1;
						delayForMessage += 0.6f;
						battleManager.GetComponent<BattleManager> ().DispPlayerStatus ();
						Invoke ("DispWakeUpMessage", 0.7f);	
						Invoke ("ClearBattleTextMessage", 1.2f);
				}
		
				//ガードキャンセル判定
				if (targetCharacterByEnemy == 0 && GameData.characterCondition [0, 12] == 1
						&& damageToCharacter < GameData.characterParameter [0, 0] && !magicalAttackFlag) {
						// Guard cancel is rolled only for member 0 with column 12 at 1, never on a
						// magic attack, and, with damage now 0, only if member 0 still has HP.
						guardCancelFlag = JudgeGuardCancel ();
				}
				// A guard cancel hands the rest of the turn to GuardCancelStep1. Otherwise the
				// restart waits 1.4 s plus the extras, for example 2.8 s after both a new bleed
				// and a wake-up.
				if (guardCancelFlag) {
						Invoke ("GuardCancelStep1", 0.7f);
				} else {
						battleManager.GetComponent<BattleManager> ().UseTurnWaitEnemy ();
						battleManager.GetComponent<BattleManager> ().StartCoroutine ("TurnWaitRestart", 1.4f + delayForMessage);
				}
		}


		void DispDamageToCharacter ()
		{
		
				//戦闘不能になる場合、戦闘終了フラグをたてる
				BattleManager.battleEndFlag = CheckBattleLose ();
						
				//キャラクターに与ダメ、被TWの増加
				GameData.characterParameter [targetCharacterByEnemy, 0] -= damageToCharacter;
				// CheckBattleLose runs above, before HP changes, because it compares the target's
				// HP with the pending damage. Column 9 then grows by the damage taken, capped at
				// BattleManager.OVERDRIVE_MAX.
				GameData.characterParameter [targetCharacterByEnemy, 9] += damageToCharacter;
				if (GameData.characterParameter [targetCharacterByEnemy, 9] >= BattleManager.OVERDRIVE_MAX) {
						GameData.characterParameter [targetCharacterByEnemy, 9] = BattleManager.OVERDRIVE_MAX;	
				}


				// Zeroed once applied, so a second call before a new calculation subtracts
				// nothing.
				damageToCharacter = 0;
				//キャラクター撃破
				if (GameData.characterParameter [targetCharacterByEnemy, 0] <= 0) {
						// A knockout floors HP at 0, clears columns 1 and 2, and drops the party
						// to formation 0. This changes how TargetSelectByEnemy picks targets from
						// then on.
						GameData.characterParameter [targetCharacterByEnemy, 0] = 0;
						firstBadConditionFlag = false;
						GameData.characterCondition [targetCharacterByEnemy, 1] = 0;
						GameData.characterCondition [targetCharacterByEnemy, 2] = 0;
						battleManager.GetComponent<BattleManager> ().textMessage.GetComponent<Text> ().text = GameData.characterName [targetCharacterByEnemy] + "は気絶した！";	
						BattleManager.currentFormationNum = 0;
						formationManager.GetComponent<FomationManagerScript> ().DispNoFormation ();
						Invoke ("ClearBattleTextMessage", 1.0f);
						SoundManager.Instance.PlaySE (12);
						//行動順を後ろにする
						BattleManager.tw_Player [targetCharacterByEnemy] = 0;
						battleManager.GetComponent<BattleManager> ().DispTWBar ();
						//対象の気絶者の状態異常を解除し、ステータスを０に 
						for (int i = 3; i < 14; i++) {
								GameData.characterCondition [targetCharacterByEnemy, i] = 0;	
						}


				}
		
				battleManager.GetComponent<BattleManager> ().DispPlayerStatus ();
		
				// The game-over chain starts 1.5 s later, and callers still schedule their own
				// next steps.
				if (BattleManager.battleEndFlag) {
				
						Invoke ("GameOverStep1", 1.5f);
				}
		}

		void DispWakeUpMessage ()
		{
				battleManager.GetComponent<BattleManager> ().textMessage.GetComponent<Text> ().text = GameData.characterName [targetCharacterByEnemy] + "は目を覚ました！";
		}
	
		//ジャストガード
		void JudgeJustGuard ()
		{
				// The roll is 0–6 minus skill [0,1], and success needs a value below 4. So level 0
				// succeeds 4 times in 7, and level 3 (rolls −3 to 3) always succeeds.
				int rndJustGuard = Random.Range (0, 7) - GameData.playerSkillList [0, 1];
		
		
				// Column 13 at 1 forces success and is consumed here.
				if (GameData.characterCondition [0, 13] == 1) {
						rndJustGuard = 0;	
						GameData.characterCondition [0, 13] = 0;
				}
				Debug.Log ("ジャストガード成功判定" + rndJustGuard);
				// On success the bleed is dropped and no damage is applied; damageToCharacter is
				// kept for the heal in JustGuardStep1.
				if (rndJustGuard < 4) {
						Debug.Log ("JD成功");
						bleedingAttackFlag = false;
						Invoke ("JustGuardStep0", 0.2f);
				} else {
						Debug.Log ("JD失敗");
						// A failed guard calls EnemyNormalAttackStep2 directly, since the 0.7 s
						// wait has already passed.
						EnemyNormalAttackStep2 ();		
				}
		}

		void JustGuardStep0 ()
		{
				SoundManager.Instance.PlaySE (5);


				battleManager.GetComponent<BattleManager> ().imagePlayerLayer.SetActive (true);
				// Fixed at member 0's slot, because only member 0 can reach a just guard.
				battleManager.GetComponent<BattleManager> ().imagePlayerLayer.GetComponent<Transform> ().position = new Vector3 (-5.925f, -4.275f, 1);
				AnimatorStateInfo justGuardAnime = battleManager.GetComponent<BattleManager> ().imagePlayerLayer.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0);//animatorの情報を取得
				if (justGuardAnime.fullPathHash == Animator.StringToHash("Base Layer.justGuard@playerLayer")) {//アニメーションは特定の名前で判定
						battleManager.GetComponent<BattleManager> ().imagePlayerLayer.GetComponent<Animator> ().Play (justGuardAnime.fullPathHash, 0, 0);//特定のアニメーションを第一引数（アニメ名、レイヤー番号、再生開始位置）
				} else {
						//アニメーターを介して、アニメーションを実行。「アニメーター名.Play(ステートマシンのクリップ名)」を実行して直接アニメを呼ぶことも可能
						battleManager.GetComponent<BattleManager> ().imagePlayerLayer.GetComponent<Animator> ().SetTrigger ("isJustGuard");
				}
		
		
				battleManager.GetComponent<BattleManager> ().textMessage.GetComponent<Text> ().text = "ジャストガード成功！";
				Invoke ("JustGuardStep1", 0.8f);
		}

		void JustGuardStep1 ()
		{
				//フォルテの体力回復
				int healingAmount = damageToCharacter / (5 - GameData.playerSkillList [0, 1]);
				// The heal is the blocked damage divided by (5 − skill [0,1]) using integer
				// division, so 26 damage at level 1 heals 6. Damage is then zeroed, and HP is
				// capped at the maximum in column 1.
				damageToCharacter = 0;
				battleManager.GetComponent<BattleManager> ().textMessage.GetComponent<Text> ().text = "フォルテの体力が" + healingAmount + "回復！";
				GameData.characterParameter [0, 0] += healingAmount;
				if (GameData.characterParameter [0, 0] >= GameData.characterParameter [0, 1]) {
						GameData.characterParameter [0, 0] = GameData.characterParameter [0, 1];
				}
				Invoke ("DispPlayerStatusWithDelay", 0.2f);
		
				Invoke ("ClearBattleTextMessage", 0.7f);
				battleManager.GetComponent<BattleManager> ().UseTurnWaitEnemy ();
				battleManager.GetComponent<BattleManager> ().StartCoroutine ("TurnWaitRestart", 1.2f);
		}

		void DispPlayerStatusWithDelay ()
		{
				battleManager.GetComponent<BattleManager> ().DispPlayerStatus ();
		
		}

		//ガードキャンセル
		bool JudgeGuardCancel ()
		{
				// The roll needs member 0's column 2 at 1. It uses the same rule as the just guard
				// (0–6 minus the level, below 4), but with skill [0,2] instead.
				guardCancelFlag = false;
				if (GameData.characterCondition [0, 2] == 1) {
						int rndGuardCancel = Random.Range (0, 7) - GameData.playerSkillList [0, 2];
						if (rndGuardCancel < 4) {
								Debug.Log ("GC成功");
								guardCancelFlag = true;
						} else {
								Debug.Log ("GC失敗");
								guardCancelFlag = false;
						}
				} else {
						guardCancelFlag = false;
				}
				//メサイアの賛歌でガードキャンセルフラグを取得
				if (GameData.characterCondition [0, 13] == 1) {
						// Column 13 forces the counter even when member 0's column 2 is 0, and is
						// consumed.
						guardCancelFlag = true;
						GameData.characterCondition [0, 13] = 0;
				}
				return guardCancelFlag;
		}

		//ガードキャンセルはユーザーターンの攻撃でする
		void GuardCancelStep1 ()
		{
				// An attacker of type 11 cannot be countered; the turn resumes after 1 s with no
				// damage.
				if (GameData.enemyParameter [guardCancelTarget, 14] == 11) {
			
						battleManager.GetComponent<BattleManager> ().textMessage.GetComponent<Text> ().text = "フォルテの反撃は届かない！";
						guardCancelFlag = false;
						Invoke ("ClearBattleTextMessage", 0.6f);
						battleManager.GetComponent<BattleManager> ().UseTurnWaitEnemy ();
						battleManager.GetComponent<BattleManager> ().StartCoroutine ("TurnWaitRestart", 1f);
				} else {
						// The counter targets the enemy recorded when the attack began.
						BattleManager.targetEnemy = guardCancelTarget;
						battleManager.GetComponent<BattleManager> ().imagePlayerLayer.GetComponent<Transform> ().position = new Vector3 (-5.925f, -4.275f, 1);
						skillCommandManager.GetComponent<SkillCommandManager> ().FlashPlayerLayer (0);
						SoundManager.Instance.PlaySE (4);
						guardCancelFlag = false;
						battleManager.GetComponent<BattleManager> ().textMessage.GetComponent<Text> ().text = "フォルテの反撃！";
						Invoke ("GuardCancelStep2", 0.7f);
						Invoke ("ClearBattleTextMessage", 0.7f);	
				}
		}

		void GuardCancelStep2 ()
		{
				// Counter damage is 15 + 10 per level of skill [0,2], then × (10 + skill [0,0]) /
				// 10, truncated. At level 2 with booster 3 this gives 35 × 1.3 = 45.5, so 45.
				BattleManager.damageToEnemy = 15 + GameData.playerSkillList [0, 2] * 10;
				//マイティブースター分のダメージ増加
				int boosterRate = (10 + GameData.playerSkillList [0, 0]);
				float calcBooster = (float)boosterRate / 10;
				BattleManager.damageToEnemy = (int)(BattleManager.damageToEnemy * calcBooster);

				battleManager.GetComponent<BattleManager> ().UseTurnWaitEnemy ();
				// BattleManager.NormalAttackStep2 applies damageToEnemy, so damageToEnemy must be
				// set first.
				battleManager.GetComponent<BattleManager> ().NormalAttackStep2 ();
		
		}
	
		//ダメージ量をキャラクター分表示
		void DispPlayerDamageDigit ()
		{
				//ターゲット位置に移動
				float damageDigitPositionX = -7.25f + (4.125f * targetCharacterByEnemy);
				// The digit sits 1.325 left of the hit layer for the same member, at x −7.25,
				// −3.125 and 1.0 for members 0–2.
				battleManager.GetComponent<BattleManager> ().textPlayerDamageDigit.GetComponent<Transform> ().position = new Vector3 (damageDigitPositionX, -4.625f, 1);
				battleManager.GetComponent<BattleManager> ().textPlayerDamageDigit.SetActive (true);
				battleManager.GetComponent<BattleManager> ().textPlayerDamageDigit.GetComponent<Text> ().text = damageToCharacter.ToString ();
				// The digit hides after 0.7 s regardless of later steps.
				Invoke ("ClearDamageDigit", 0.7f);
		}

		void ClearDamageDigit ()
		{
				battleManager.GetComponent<BattleManager> ().textPlayerDamageDigit.SetActive (false);
		
		}


		////戦闘不能になる場合、戦闘終了フラグをたてる
		public bool CheckBattleLose ()
		{
		
				//行動可能なキャラクターを確認=全滅フラグ用
				int activeCharacterNum = 0;
				// Counts members with column 1 at 1, the same column a knockout clears.
				for (int i = 0; i < 3; i++) {
						if (GameData.characterCondition [i, 1] == 1) {
								activeCharacterNum++;						
						}
				}
		
				Debug.Log ("戦闘可能な味方：" + activeCharacterNum);
		
				//戦闘不能になる場合、戦闘終了フラグをたてる
				if (activeCharacterNum == 1 && GameData.characterParameter [targetCharacterByEnemy, 0] <= damageToCharacter) {
						// A loss needs exactly one able member and damage at least equal to the
						// target's HP: a last member at 12 HP taking 12 damage sets the flag.
						BattleManager.battleEndFlag = true;	
						Debug.Log ("戦闘終了フラグON");
				}
				// This method only ever sets the static flag to true, so a true value from earlier
				// is returned unchanged.
				return BattleManager.battleEndFlag;
		}


		//全滅
		void GameOverStep1 ()
		{
				battleManager.GetComponent<BattleManager> ().textMessage.GetComponent<Text> ().text = "パーティは全滅した……。";
		
				SoundManager.Instance.PlayBGM (10);
		
				Invoke ("ClearBattleTextMessage", 1.5f);
				// GameOverStep2 runs at 1.5 s, the same moment the message clears.
				Invoke ("GameOverStep2", 1.5f);
		}


		void GameOverStep2 ()
		{
				// Shows the top-layer fade; GameOverStep3 sets the same trigger again 1.5 s later,
				// along with the retry button.
				battleManager.GetComponent<BattleManager> ().imageTopLayer.SetActive (true);
				battleManager.GetComponent<BattleManager> ().imageTopLayer.GetComponent<Animator> ().SetTrigger ("isFadeIn");
				Invoke ("GameOverStep3", 1.5f);
		}

		void GameOverStep3 ()
		{
				battleManager.GetComponent<BattleManager> ().imageTopLayer.SetActive (true);
				battleManager.GetComponent<BattleManager> ().imageTopLayer.GetComponent<Animator> ().SetTrigger ("isFadeIn");
				battleManager.GetComponent<BattleManager> ().battleTopLayerSub.SetActive (true);
				battleManager.GetComponent<BattleManager> ().buttonToStory.SetActive (true);
				battleManager.GetComponent<BattleManager> ().buttonToStory.GetComponentInChildren<Text> ().text = "もう一度戦う";
			
				// Item counts 0–3 are overwritten with fixed amounts.
				GameData.itemList [0] = 9;
				GameData.itemList [1] = 9;
				GameData.itemList [2] = 7;
				GameData.itemList [3] = 5;
		
				//HPを回復してやり直し(描写の切れ味が悪いので、やり直させる方針に)
				//HPMPをフィールドに移動後回復されていない問題発生。MPは消費しておらず５の時も切れ味悪くなるためMP回復

				

				
				for (int i = 0; i < 3; i++) {
						// Every member's HP and MP are set back to their maximums (columns 1 and
						// 3).
						GameData.characterParameter [i, 0] = GameData.characterParameter [i, 1];
						GameData.characterParameter [i, 2] = GameData.characterParameter [i, 3];
				}
		
				//死亡カウンターを増やす
				switch (GameData.gameDifficulty) {
				//保険ハード
				case -1:
						{
								// Difficulties −1, 0 and 1 add to rows 0, 1 and 2 of batteResult,
								// in columns 0 and 2; any other difficulty records nothing.
								GameData.batteResult [0, 0] = GameData.batteResult [0, 0] + 1;
								GameData.batteResult [0, 2] = GameData.batteResult [0, 2] + 1;
								break;
						}
				case 0:
						{
								GameData.batteResult [1, 0] = GameData.batteResult [1, 0] + 1;
								GameData.batteResult [1, 2] = GameData.batteResult [1, 2] + 1;
								break;
						}
				case 1:
						{
								GameData.batteResult [2, 0] = GameData.batteResult [2, 0] + 1;
								GameData.batteResult [2, 2] = GameData.batteResult [2, 2] + 1;
								break;
						}
				}
		
		}

		//出血判定
		bool JudgeBleedingAttack ()
		{
				bleedingJudge = false;
				// A 0–99 roll is compared with the target's resistance in column 4, and the bleed
				// lands only when the roll is strictly above it. So resistance 30 bleeds on 69 of
				// 100 rolls, and 99 or more never bleeds.
				int rndBleeding = Random.Range (0, 100);
				int bleedingRegist = GameData.characterParameter [targetCharacterByEnemy, 4];
				Debug.Log ("出血判定乱数" + rndBleeding + "・抵抗値" + bleedingRegist);
				//風精の加護で解除
				if (GameData.characterCondition [targetCharacterByEnemy, 4] > 0) {
						// Column 4 adds 7 per level of skill [0,7], and column 10 then doubles the
						// total, so 30 with level 2 and guard becomes (30 + 14) × 2 = 88.
						bleedingRegist = bleedingRegist + 7 * GameData.playerSkillList [0, 7];
						Debug.Log ("風精の加護LV" + GameData.playerSkillList [0, 7] + "・補正抵抗値" + bleedingRegist);
				}
				//防御補正
				if (GameData.characterCondition [targetCharacterByEnemy, 10] == 1) {
						bleedingRegist = bleedingRegist * 2;
						Debug.Log ("防御補正抵抗値" + bleedingRegist + "・出血判定乱数" + rndBleeding);
				}
		
				//判定
				if (rndBleeding > bleedingRegist) {
						bleedingJudge = true;
				}
		
				//差し替え
				if (BattleManager.currentFormationNum == 6 && bleedingJudge) {
						//基本０～５で陣形レベル以上のとき失敗とする
						int formationJudgeRnd = Random.Range (0, 6);
						// In formation 6, a landed status is undone when a second 0–5 roll is at
						// most the formation level. Level 2 cancels on 3 of 6 rolls, and level 5
						// or more cancels every time. JudgeFrostbiteAttack and JudgeSleeping end
						// with the same check.
						if (GameData.formationLevel [6] >= formationJudgeRnd) {
								bleedingJudge = false;
						}
				}	
				return bleedingJudge;
		}

		//凍傷判定
		bool JudgeFrostbiteAttack ()
		{
				frostbiteJudge = false;
				// A 0–29 roll against column 7 lands only when it is above the total. So
				// resistance 20 lands on 9 of 30 rolls, and 29 or more never lands.
				int rndFrostbite = Random.Range (0, 30);
				int frostbiteRegist = GameData.characterParameter [targetCharacterByEnemy, 7];
		
				//メルシィレベルを抵抗値に加算		
				if (targetCharacterByEnemy == 2) {
						// Member 2 adds its skill entry PlayerSkillType.app, and column 5 adds 3
						// per level of skill [0,8]. Column 10 then multiplies the total by 1.5,
						// truncated.
						frostbiteRegist += GameData.playerSkillList [2, (int)PlayerSkillType.app];	
				}
				Debug.Log ("抵抗値" + frostbiteRegist);
				//ウィンドクロスで解除
				if (GameData.characterCondition [targetCharacterByEnemy, 5] > 0) {
						frostbiteRegist = frostbiteRegist + GameData.playerSkillList [0, 8] * 3;
						Debug.Log ("ウィンドクロスによる抵抗値" + frostbiteRegist);
				}
				//防御補正
				if (GameData.characterCondition [targetCharacterByEnemy, 10] == 1) {
						frostbiteRegist = (int)(frostbiteRegist * 1.5f);
			
				}
		
				//判定
				if (rndFrostbite > frostbiteRegist) {
						frostbiteJudge = true;
				}
		
				//差し替え
				if (BattleManager.currentFormationNum == 6 && frostbiteJudge) {
						//基本０～５で陣形レベル以上のとき失敗とする
						int formationJudgeRnd = Random.Range (0, 6);
						if (GameData.formationLevel [6] >= formationJudgeRnd) {
								frostbiteJudge = false;
						}
				}
		
		
				return frostbiteJudge;
		}

		//睡眠判定
		bool JudgeSleeping ()
		{
				sleepJudge = false;
				int rndSleeping = 0;
				//闇の魔導士
				if (GameData.enemyParameter [0, 14] == 200) {
						// Type 200 in row 0 rolls 0–49 instead of 0–29, so at resistance 20 the
						// target falls asleep on 29 of 50 rolls instead of 9 of 30.
						rndSleeping = Random.Range (0, 50);
				} else {
						rndSleeping = Random.Range (0, 30);
				}
		
				Debug.Log ("眠り乱数 " + rndSleeping);
				// Resistance uses the same column 7 as frostbite, with the same member-2, column 5
				// and column 10 bonuses.
				int sleepingRegist = GameData.characterParameter [targetCharacterByEnemy, 7];//睡眠の抵抗値は混乱と共通
	
				//メルシィレベルを抵抗値に加算		
				if (targetCharacterByEnemy == 2) {
						sleepingRegist += GameData.playerSkillList [2, (int)PlayerSkillType.app];	
				}
				Debug.Log ("抵抗値" + sleepingRegist);
				//ウィンドクロスで解除
				if (GameData.characterCondition [targetCharacterByEnemy, 5] > 0) {
						sleepingRegist = sleepingRegist + GameData.playerSkillList [0, 8] * 3;
						Debug.Log ("ウィンドクロスによる抵抗値" + sleepingRegist);
				}
				//防御時の被状態異常付与がない判定
				if (GameData.characterCondition [targetCharacterByEnemy, 10] == 1) {
						sleepingRegist = (int)(sleepingRegist * 1.5f);
						Debug.Log ("防御ありの抵抗値" + sleepingRegist);
			
				}
		
				//判定
				if (rndSleeping > sleepingRegist) {
						sleepJudge = true;
				}
		
				//差し替え
				if (BattleManager.currentFormationNum == 6 && sleepJudge) {
						//基本０～５で陣形レベル以上のとき失敗とする
						int formationJudgeRnd = Random.Range (0, 6);
						if (GameData.formationLevel [6] >= formationJudgeRnd) {
								sleepJudge = false;
						}
				}					
				return sleepJudge;
		}

		void DispBadConditionMessageToCharacter ()
		{
				//出血メッセージ
				if (GameData.characterCondition [targetCharacterByEnemy, 1] == 1 && GameData.characterCondition [targetCharacterByEnemy, 6] > 0) {
						// Shown only if the target is still able (column 1) and bleeding; the
						// clear is scheduled either way.
						battleManager.GetComponent<BattleManager> ().textMessage.GetComponent<Text> ().text = GameData.characterName [targetCharacterByEnemy] + "は出血した！";
				}
				Invoke ("ClearBattleTextMessage", 0.8f);		
	
		}
	
		//状態異常を付与できなかった場合のメッセージ
		void DispAvoidBadStatusMessage ()
		{
				// Shared failure message for sleep and frostbite; it also hands the turn back.
				battleManager.GetComponent<BattleManager> ().textMessage.GetComponent<Text> ().text = GameData.characterName [targetCharacterByEnemy] + "には効果がなかった！";
				Invoke ("ClearBattleTextMessage", 0.8f);
				battleManager.GetComponent<BattleManager> ().UseTurnWaitEnemy ();
				battleManager.GetComponent<BattleManager> ().StartCoroutine ("TurnWaitRestart", 1.2f);
		}

		void EnemyMagicalAttack1 ()
		{
				// Set before anything else so the guard-cancel check in
				// DispDamageMessageToCharacter is skipped. This path also offers no just-guard
				// roll.
				magicalAttackFlag = true;
				DispEnemyCardLayerWhite ();
				battleManager.GetComponent<BattleManager> ().textMessage.GetComponent<Text> ().text = GameData.enemyNames [BattleManager.activeEnemy] + "は魔法を唱えた！";
				//演出
				targetCharacterByEnemy = TargetSelectByEnemy ();
				EnemyMagicAnimation ();
				// The shield check runs after the target is picked, so the shield effect appears
				// over the chosen member.
				if (GameData.characterCondition [0, 9] > 0) {
						Invoke ("DevineShieldEffect1", 1);
				} else {
						Invoke ("EnemyMagicalAttack2", 0.5f);
						Invoke ("ClearBattleTextMessage", 0.7f);
			
				}
		
		}

		void EnemyMagicAnimation ()
		{
				//ダメージを受けるキャラクター画像配置
				battleManager.GetComponent<BattleManager> ().playerLayerLarge.SetActive (true);//キャラクター画像はOFFにしているのでONにする
				// The large layer is switched on before it is positioned; its slots are 4.125
				// apart starting from x −7.
				battleManager.GetComponent<BattleManager> ().playerLayerLarge.GetComponent<Transform> ().position = new Vector3 (-7f + (4.125f * targetCharacterByEnemy), -3.75f, 1);

				battleManager.GetComponent<BattleManager> ().playerLayerLarge.GetComponent<Animator> ().SetTrigger ("magicOn");
				AnimatorStateInfo magicAnime = battleManager.GetComponent<BattleManager> ().playerLayerLarge.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0);//animatorの情報を取得
				if (magicAnime.fullPathHash == Animator.StringToHash("Base Layer.magic@playerLayerLarge")) {//アニメーションは特定の名前で判定
						battleManager.GetComponent<BattleManager> ().playerLayerLarge.GetComponent<Animator> ().Play (magicAnime.fullPathHash, 0, 0);//特定のアニメーションを第一引数（アニメ名、レイヤー番号、再生開始位置）
				} else {
						//アニメーターを介して、アニメーションを実行。「アニメーター名.Play(ステートマシンのクリップ名)」を実行して直接アニメを呼ぶことも可能
						battleManager.GetComponent<BattleManager> ().playerLayerLarge.GetComponent<Animator> ().SetTrigger ("magicOn");
				}
		
		}

		void EnemyMagicalAttack2 ()
		{
				SoundManager.Instance.PlaySE (27);
				//通常攻撃の反転。魔法であるとガードキャンセルが発動しない
				damageToCharacter = CalculateMagicDamageToCharacter ();
		
		
				// The magic damage is fixed at 0.5 s, and the shared hit sequence follows 0.8 s
				// later.
				Invoke ("EnemyNormalAttackStep2", 0.8f);
		}



		int CalculateMagicDamageToCharacter ()
		{
				//武器による与ダメ基礎値算出
				//暗黒の支配者１問目
				float DamageMasic = 300;
				// The base is 300, or 400 on difficulty 1 and 200 on −1, divided by the target's
				// column 7 as a float: 300 over 15 gives 20.
				if (GameData.gameDifficulty == 1) {
						DamageMasic = 400;
				}
				if (GameData.gameDifficulty == -1) {
						DamageMasic = 200;
				}
		
				//ＨＰ値比が大きいほどダメージが増加
				float damageMasicCalc = DamageMasic / GameData.characterParameter [targetCharacterByEnemy, 7];
				Debug.Log ("基本ダメージ:" + damageMasicCalc);
		
				//六芒の陣でダメージ減
				if (BattleManager.currentFormationNum == 3) {
						// Formation 3 and column 5 each cut 10% per level, as (10 − level) / 10,
						// and column 10 halves the result. Unlike physical damage, there is no
						// floor of 1.
						damageMasicCalc = damageMasicCalc * (10 - GameData.formationLevel [3]) / 10;
						Debug.Log ("六芒の陣でダメージ減:" + damageMasicCalc);
					
				}
				//ウィンドクロスでダメージ減
				if (GameData.characterCondition [targetCharacterByEnemy, 5] > 0) {
						damageMasicCalc = damageMasicCalc * (10 - GameData.playerSkillList [0, 8]) / 10;
						Debug.Log ("ウィンドクロスでダメージ減:" + damageMasicCalc);
					
				}
				//防御補正で被ダメ半減
				if (GameData.characterCondition [targetCharacterByEnemy, 10] == 1) {
						damageMasicCalc = damageMasicCalc / 2;
						Debug.Log ("防御補正:" + damageMasicCalc);
				
				}
		
				//基本ダメージの最大値
				if (damageMasicCalc > 99) {
						// The cap also covers a column 7 of 0, where float division gives infinity
						// and the result becomes 99.
						damageMasicCalc = 99;
				}						
		
				// Truncation turns 19.8 into 19.
				damageToCharacter = (int)damageMasicCalc;
		
				Debug.Log ("魔法ダメージ:" + damageToCharacter);			
				return damageToCharacter;
		}

		//聖剣の守護者状態異常回復
		void EnemyConditionRecoveryStep1 ()
		{
				battleManager.GetComponent<BattleManager> ().textMessage.GetComponent<Text> ().text = "聖剣の守護者「異常検知……回復シークエンス起動」";
		
				// The message shows 1.2 s before the cure and its sound.
				Invoke ("EnemyConditionRecoveryStep2", 1.2f);
		
		
		}
	
		void EnemyConditionRecoveryStep2 ()
		{
				SoundManager.Instance.PlaySE ((int)SoundManager.SE.Recovery);
				DispEnemyCardLayerWhite ();
		
				//眠り、凍結、混乱、攻撃ダウンの解除
				GameData.enemyParameter [0, 10] = 0;
				// Columns 10 and 11 of enemy row 0 are cleared; these are the two columns type
				// 700's choice in EnemyActionBranch reads.
				GameData.enemyParameter [0, 11] = 0;
				battleManager.GetComponent<BattleManager> ().textMessage.GetComponent<Text> ().text = "聖剣の守護者の状態異常が回復！";
		
				//表記を戦闘画面に反映する
				battleManager.GetComponent<BattleManager> ().DispEnemyStatusIcon ();
		
				Invoke ("ClearBattleTextMessage", 0.8f);
				battleManager.GetComponent<BattleManager> ().UseTurnWaitEnemy ();
				battleManager.GetComponent<BattleManager> ().StartCoroutine ("TurnWaitRestart", 1.2f);
		}
	
		//暗殺者ラストHP回復
	
		void EnemyHPrecoveryMagic1 ()
		{
				DispEnemyCardLayerWhite ();
				battleManager.GetComponent<BattleManager> ().textMessage.GetComponent<Text> ().text = GameData.enemyNames [BattleManager.activeEnemy] + "は回復の魔法を使った！";
				Invoke ("EnemyHPrecoveryMagic2", 1.3f);
		}

		void EnemyHPrecoveryMagic2 ()
		{
				// Heals a tenth of row 0's maximum HP by integer division, capped at the maximum:
				// a maximum of 250 heals 25, and a maximum of 9 heals 0.
				int hpRecovery = GameData.enemyParameter [0, 1] / 10;
				Debug.Log ("敵のHP回復量：" + hpRecovery);
				GameData.enemyParameter [0, 0] = GameData.enemyParameter [0, 0] + hpRecovery;
				if (GameData.enemyParameter [0, 0] > GameData.enemyParameter [0, 1]) {
						GameData.enemyParameter [0, 0] = GameData.enemyParameter [0, 1];
				}
				SoundManager.Instance.PlaySE ((int)SoundManager.SE.Recovery);
				battleManager.GetComponent<BattleManager> ().textMessage.GetComponent<Text> ().text = GameData.enemyNames [BattleManager.activeEnemy] + "のHPと状態異常が回復！";
		
				//眠り、炎上、氷結、混乱、攻撃ダウン、防御上昇の解除
				GameData.enemyParameter [0, 10] = 0;
				GameData.enemyParameter [0, 11] = 0;
		
				//表記をリアルタイム戦闘に反映する
				battleManager.GetComponent<BattleManager> ().DispEnemyHPbar ();
		
				Invoke ("ClearBattleTextMessage", 1.2f);
				battleManager.GetComponent<BattleManager> ().UseTurnWaitEnemy ();
				battleManager.GetComponent<BattleManager> ().StartCoroutine ("TurnWaitRestart", 1.3f);
		}

		//狙われキャラクターにシールド演出を付加する
		void DevineShieldEffect1 ()
		{
				// Reached when member 0's column 9 is above 0; it ends the action with no damage
				// and no status.
				ClearBattleTextMessage ();
				Debug.Log ("狙われ：" + GameData.characterName [targetCharacterByEnemy]);
		
				battleManager.GetComponent<BattleManager> ().playerLayerLarge.GetComponent<Transform> ().position = new Vector3 (-7 + (4.125f * targetCharacterByEnemy), -3.75f, 1);
				// Thunder (13) and breath (6) reach this before any target is chosen, so their
				// shield is drawn at the fixed x −2 rather than over a member.
				if (BattleManager.enemyActionNum == 13 || BattleManager.enemyActionNum == 6) {//背景に重ねて表示するもの
						battleManager.GetComponent<BattleManager> ().playerLayerLarge.GetComponent<Transform> ().position = new Vector3 (-2f, -3.75f, 1);
				}
				battleManager.GetComponent<BattleManager> ().playerLayerLarge.SetActive (true);
				AnimatorStateInfo shieldAnime = battleManager.GetComponent<BattleManager> ().playerLayerLarge.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0);//animatorの情報を取得
				if (shieldAnime.fullPathHash == Animator.StringToHash("Base Layer.shield@playerLayerLarge")) {//アニメーションは特定の名前で判定
						battleManager.GetComponent<BattleManager> ().playerLayerLarge.GetComponent<Animator> ().Play (shieldAnime.fullPathHash, 0, 0);//特定のアニメーションを第一引数（アニメ名、レイヤー番号、再生開始位置）
				} else {
						//アニメーターを介して、アニメーションを実行。「アニメーター名.Play(ステートマシンのクリップ名)」を実行して直接アニメを呼ぶことも可能
						battleManager.GetComponent<BattleManager> ().playerLayerLarge.GetComponent<Animator> ().SetTrigger ("devineShieldOn");
				}
		
				SoundManager.Instance.PlaySE (5);


		
				// Hides the shield at 0.4 s, and DevineShieldEffect2 then restarts the turn after
				// 0.7 s.
				Invoke ("DevineShieldEffect2", 0.4f);
		
		
		}

		void DevineShieldEffect2 ()
		{
				battleManager.GetComponent<BattleManager> ().playerLayerLarge.SetActive (false);
				battleManager.GetComponent<BattleManager> ().UseTurnWaitEnemy ();
				// The coroutine is started by name, so the delay must be a float.
				battleManager.GetComponent<BattleManager> ().StartCoroutine ("TurnWaitRestart", 0.7f);
		}
		//騎士団長　雷撃

		void EnemyThunderAttackStep1 ()
		{
		
				SoundManager.Instance.PlaySE (38);
				battleManager.GetComponent<BattleManager> ().ImageBattleFieldLayer.SetActive (true);
				battleManager.GetComponent<BattleManager> ().ImageBattleFieldLayer.GetComponent<Animator> ().SetTrigger ("isFlashOn");
		
		
				//エネミー攻撃メッセージ↓
		
				battleManager.GetComponent<BattleManager> ().textMessage.GetComponent<Text> ().text = GameData.enemyNames [BattleManager.activeEnemy] + "の雷撃！";
		
				//エネミー通常攻撃演出
				Invoke ("EnemyThunderAttackAnime", 0.5f);
		
				Invoke ("ClearBattleTextMessage", 0.8f);
				// UseTurnWaitEnemy is called here at the start, and the hit steps that follow do
				// not call it again.
				battleManager.GetComponent<BattleManager> ().UseTurnWaitEnemy ();//バトルマネージャーのタイマー再開用
		
				// The shield cancels the whole thunder, not just one hit.
				if (GameData.characterCondition [0, 9] > 0) {
						Invoke ("DevineShieldEffect1", 1);
				} else {
						//フォルテが戦闘可能ならフォルテをターゲットに
						if (GameData.characterCondition [0, 1] == 1) {
								// The first target is member 0 if able, else 1, else 2 even if
								// member 2 is not able. Its damage is fixed now, and later targets
								// are calculated in EnemyThunderAttackStep2.
								targetCharacterByEnemy = 0;
						} else {//不能ならばフェイ
								targetCharacterByEnemy = 1;
								//フェイ不能ならばメルシィ
								if (GameData.characterCondition [1, 1] == 0) {
										targetCharacterByEnemy = 2;
								}	
						}
						//戦闘可能な人が対象になったときダメージを与える-DispDamageToCharacter()
						damageToCharacter = CalculateThunderDamageToCharacter ();
						
						// The first hit follows 1.2 s after the flash, with
						// EnemyThunderAttackAnime playing at 0.5 s in between.
						Invoke ("EnemyThunderAttackStep3", 1.2f);	
		
				}
		}

		void EnemyThunderAttackAnime ()
		{
				SoundManager.Instance.PlaySE (27);
				battleManager.GetComponent<BattleManager> ().thunderLayer.SetActive (true);
		
				//animatorの情報を取得
				AnimatorStateInfo thunderAnime = battleManager.GetComponent<BattleManager> ().thunderLayer.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0);
				if (thunderAnime.fullPathHash == Animator.StringToHash("Base Layer.thunder@thunderLayer")) {//アニメーションは特定の名前で判定
						battleManager.GetComponent<BattleManager> ().thunderLayer.GetComponent<Animator> ().Play (thunderAnime.fullPathHash, 0, 0);//特定のアニメーションを第一引数（アニメ名、レイヤー番号、再生開始位置）
				} else {
						//アニメーターを介して、アニメーションを実行。「アニメーター名.Play(ステートマシンのクリップ名)」を実行して直接アニメを呼ぶことも可能
						battleManager.GetComponent<BattleManager> ().thunderLayer.GetComponent<Animator> ().SetTrigger ("thunderOn");
				}
		
		
				


		}


//雷撃の処理を別途実装

		void EnemyThunderAttackStep2 ()
		{
				Debug.Log ("雷撃のターゲット：" + targetCharacterByEnemy);
				// Reached from EnemyThunderAttackStep5 with target 1 or 2. An unable member 1
				// passes to 2, and an unable member 2 ends the chain with a turn restart, skipping
				// EnemyThunderAttackStep6.
				switch (targetCharacterByEnemy) {
				
				case 1://フェイ
						if (GameData.characterCondition [1, 1] == 0) {
								targetCharacterByEnemy = 2;
								EnemyThunderAttackStep2 ();		
						} else {
								damageToCharacter = CalculateThunderDamageToCharacter ();
								EnemyThunderAttackStep3 ();		
						}
						break;
				case 2:
						if (GameData.characterCondition [2, 1] == 0) {
								battleManager.GetComponent<BattleManager> ().StartCoroutine ("TurnWaitRestart", 0.5f);		
						} else {
								damageToCharacter = CalculateThunderDamageToCharacter ();
								EnemyThunderAttackStep3 ();		
						}
						break;
						
				default:
						break;
				}	
				
		}

		int CalculateThunderDamageToCharacter ()
		{
				//武器による与ダメ基礎値算出
				//暗黒の支配者１問目
				float DamageMasic = 500;
				// The base is 500, or 700 on difficulty 1 and 300 on −1, over column 7: 500 over
				// 25 gives 20.
				if (GameData.gameDifficulty == 1) {
						DamageMasic = 700;
				}
				if (GameData.gameDifficulty == -1) {
						DamageMasic = 300;
				}
		
				//ＨＰ値比が大きいほどダメージが増加
				float damageMasicCalc = DamageMasic / GameData.characterParameter [targetCharacterByEnemy, 7];
				Debug.Log ("ターゲット：" + GameData.characterName [targetCharacterByEnemy] + "・雷撃基本ダメージ:" + damageMasicCalc);
		
				//六芒の陣でダメージ減
				if (BattleManager.currentFormationNum == 3) {
						damageMasicCalc = damageMasicCalc * (10 - GameData.formationLevel [3]) / 10;
						Debug.Log ("六芒の陣でダメージ減:" + damageMasicCalc);
						
				}
				//ウィンドクロスでダメージ減
				if (GameData.characterCondition [targetCharacterByEnemy, 5] > 0) {
						damageMasicCalc = damageMasicCalc * (10 - GameData.playerSkillList [0, 8]) / 10;
						Debug.Log ("ウィンドクロスでダメージ減:" + damageMasicCalc);
						
				}
				//防御補正で被ダメ半減
				if (GameData.characterCondition [targetCharacterByEnemy, 10] == 1) {
						damageMasicCalc = damageMasicCalc / 2;
						Debug.Log ("防御補正:" + damageMasicCalc);
				
				}
		
		
				//コードチェックしていないため予防で最大値抑える
				if (damageMasicCalc > 99) {
						// The 99 cap also catches a column 7 of 0, where the division gives
						// infinity.
						damageMasicCalc = 99;
				}						
		
				damageToCharacter = (int)damageMasicCalc;
		
		
				Debug.Log ("魔法ダメージ" + damageToCharacter);			
				return damageToCharacter;
		}

		void EnemyThunderAttackStep3 ()
		{
				
				SoundManager.Instance.PlaySE (3);
				battleManager.GetComponent<BattleManager> ().imagePlayerFace [targetCharacterByEnemy].GetComponent<Animator> ().SetTrigger ("isPlayerDamageOn");
				battleManager.GetComponent<BattleManager> ().imagePlayerLayer.GetComponent<Transform> ().position = new Vector3 (-5.925f + (4.125f * targetCharacterByEnemy), -4.275f, 1);
				battleManager.GetComponent<BattleManager> ().imagePlayerLayer.GetComponent<Animator> ().SetTrigger ("hitDamageOn");
				Invoke ("DispPlayerDamageDigit", 0.3f);
				Invoke ("DispThunderDamageMessage", 0.6f);
		
		}

		void DispThunderDamageMessage ()
		{
				battleManager.GetComponent<BattleManager> ().textMessage.GetComponent<Text> ().text = GameData.characterName [targetCharacterByEnemy] + "に " + damageToCharacter + "のダメージ！";
				// HP changes 0.2 s after the message and the next target comes 0.6 s after it. The
				// digit shown at 0.3 s from EnemyThunderAttackStep3 has already read the damage.
				Invoke ("DispDamageToCharacter", 0.2f);
				Invoke ("EnemyThunderAttackStep5", 0.6f);
		}

		void EnemyThunderAttackStep5 ()
		{
				// Hits every able member in order: with all three able, it goes 0, 1, 2, then
				// Step6. Member 0 is never revisited.
				if (targetCharacterByEnemy < 2) {
						targetCharacterByEnemy += 1;
						EnemyThunderAttackStep2 ();	
				} else {
						EnemyThunderAttackStep6 ();	
				}
						
				
				
				
				
		}
	
		void EnemyThunderAttackStep6 ()
		{
				// The formation break runs once, after the last hit; with no formation the turn
				// simply restarts after 0.8 s.
				if (BattleManager.currentFormationNum > 0) {
						SoundManager.Instance.PlaySE (34);
						battleManager.GetComponent<BattleManager> ().textMessage.GetComponent<Text> ().text = "パーティは陣形を崩された！";
			
						//陣形無しにする	
						BattleManager.currentFormationNum = 0;
						formationManager.GetComponent<FomationManagerScript> ().DispNoFormation ();
			
						Invoke ("ClearBattleTextMessage", 0.8f);
			
						battleManager.GetComponent<BattleManager> ().StartCoroutine ("TurnWaitRestart", 1.2f);
			
				} else {
						Invoke ("ClearBattleTextMessage", 0.6f);
						battleManager.GetComponent<BattleManager> ().StartCoroutine ("TurnWaitRestart", 0.8f);
		
				}
		
		}
	
	
		void DragonBlessStep1 ()
		{
				//グラフをリセットし、ガード演出を解除
				GameData.enemyParameter [0, 12] = 0;
				// The breath uses up the charge set by EnemyPowerUp, so a type 999 goes back to
				// its attack/power-up alternation next turn.
				battleManager.GetComponent<BattleManager> ().DispEnemyStatusIcon ();
		
				//エネミー通常攻撃演出
				SoundManager.Instance.PlaySE (24);
				DragonBlessAnime ();
		
				// As with thunder, UseTurnWaitEnemy is called once at the start, and the hit steps
				// do not call it.
				battleManager.GetComponent<BattleManager> ().UseTurnWaitEnemy ();//バトルマネージャーのタイマー再開用
		
				//エネミー攻撃メッセージ↓
				battleManager.GetComponent<BattleManager> ().textMessage.GetComponent<Text> ().text = "マークドラゴンはブレスを吐いた！";
		
				// The shield cancels the whole breath.
				if (GameData.characterCondition [0, 9] > 0) {
						Invoke ("DevineShieldEffect1", 1.2f);
				} else {
						//フォルテが戦闘可能ならフォルテをターゲットに
						if (GameData.characterCondition [0, 1] == 1) {
								// Same first-target rule as thunder. Damage is calculated per hit
								// in DragonBlessStep3, which follows after 1 s.
								targetCharacterByEnemy = 0;
						} else {//不能ならばフェイ
								targetCharacterByEnemy = 1;
								//フェイ不能ならばメルシィ
								if (GameData.characterCondition [1, 1] == 0) {
										targetCharacterByEnemy = 2;
								}	
						}
						//ダメージになるまで粘る-DispDamageToCharacter()
						Invoke ("DragonBlessStep3", 1f);	
		
		
				}
				
				
		}

		void DragonBlessAnime ()
		{
				SoundManager.Instance.PlaySE (24);
				battleManager.GetComponent<BattleManager> ().ImageBattleFieldLayer.SetActive (true);
				battleManager.GetComponent<BattleManager> ().ImageBattleFieldLayer.GetComponent<Animator> ().SetTrigger ("isDragonBless");
				battleManager.GetComponent<BattleManager> ().ImageBattleFieldLayerSub.SetActive (true);
				// The sub layer is hidden after 1 s.
				Invoke ("ClearBattleFieldLayerSub", 1f);
		}

		void ClearBattleFieldLayerSub ()
		{
				battleManager.GetComponent<BattleManager> ().ImageBattleFieldLayerSub.SetActive (false);
		}

		void DragonBlessStep2 ()
		{
				// Same skipping rule as EnemyThunderAttackStep2: an unable member 1 passes to 2,
				// and an unable member 2 restarts the turn.
				switch (targetCharacterByEnemy) {
				
				case 1://フェイ
						if (GameData.characterCondition [1, 1] == 0) {
								targetCharacterByEnemy = 2;
								DragonBlessStep2 ();		
						} else {
								targetCharacterByEnemy = 1;
								DragonBlessStep3 ();		
						}
						break;
				case 2:
						if (GameData.characterCondition [2, 1] == 0) {
								battleManager.GetComponent<BattleManager> ().StartCoroutine ("TurnWaitRestart", 0.5f);		
						} else {
								DragonBlessStep3 ();		
						}
						break;
						
				default:
						break;
				}	
		}

		void DragonBlessStep3 ()
		{
		

				//戦闘可能な人が対象になったときダメージを与える-DispDamageToCharacter()
				damageToCharacter = CalculateDragonBlessDamageToCharacter ();
				
				SoundManager.Instance.PlaySE (3);
				battleManager.GetComponent<BattleManager> ().imagePlayerFace [targetCharacterByEnemy].GetComponent<Animator> ().SetTrigger ("isPlayerDamageOn");
				
				battleManager.GetComponent<BattleManager> ().imagePlayerLayer.GetComponent<Transform> ().position = new Vector3 (-5.925f + (4.125f * targetCharacterByEnemy), -4.275f, 1);
				battleManager.GetComponent<BattleManager> ().imagePlayerLayer.GetComponent<Animator> ().SetTrigger ("hitDamageOn");
				Invoke ("DispPlayerDamageDigit", 0.3f);
				Invoke ("DragonBlessStep4", 0.6f);
				
				
		}
	
		void DragonBlessStep4 ()
		{
				battleManager.GetComponent<BattleManager> ().textMessage.GetComponent<Text> ().text = GameData.characterName [targetCharacterByEnemy] + "に" + damageToCharacter + "のダメージ！";
				// HP changes 0.2 s after the message, and the next target comes 0.6 s after it.
				Invoke ("DispDamageToCharacter", 0.2f);
				Invoke ("DragonBlessStep5", 0.6f);
		}

		void DragonBlessStep5 ()
		{
				// After member 2 the turn restarts after 0.5 s; unlike thunder, the breath never
				// breaks the formation.
				if (targetCharacterByEnemy < 2) {
						targetCharacterByEnemy += 1;
						DragonBlessStep2 ();	
				} else {
						battleManager.GetComponent<BattleManager> ().StartCoroutine ("TurnWaitRestart", 0.5f);	
				}
	}
	
		int CalculateDragonBlessDamageToCharacter ()
		{
				//武器による与ダメ基礎値算出
				//暗黒の支配者１問目
				float DamageMasic = 900;
				// The base is 900, or 1000 on difficulty 1 and 700 on −1, over column 7: 900 over
				// 10 gives 90, halved by guard to 45. On normal difficulty, any column 7 of 9 or
				// less reaches the 99 cap unless the damage is reduced.
				if (GameData.gameDifficulty == 1) {
						DamageMasic = 1000;
				}
				if (GameData.gameDifficulty == -1) {
						DamageMasic = 700;
				}
		
				//ＨＰ値比が大きいほどダメージが増加
				float damageMasicCalc = DamageMasic / GameData.characterParameter [targetCharacterByEnemy, 7];
				Debug.Log ("ターゲット：" + GameData.characterName [targetCharacterByEnemy] + "・ブレス基本ダメージ:" + damageMasicCalc);
		
				//六芒の陣でダメージ減
				if (BattleManager.currentFormationNum == 3) {
						damageMasicCalc = damageMasicCalc * (10 - GameData.formationLevel [3]) / 10;
						Debug.Log ("六芒の陣でダメージ減:" + damageMasicCalc);
						
				}
				//ウィンドクロスでダメージ減
				if (GameData.characterCondition [targetCharacterByEnemy, 5] > 0) {
						damageMasicCalc = damageMasicCalc * (10 - GameData.playerSkillList [0, 8]) / 10;
						Debug.Log ("ウィンドクロスでダメージ減:" + damageMasicCalc);
						
				}
				//防御補正で被ダメ半減
				if (GameData.characterCondition [targetCharacterByEnemy, 10] == 1) {
						damageMasicCalc = damageMasicCalc / 2;
						Debug.Log ("防御補正:" + damageMasicCalc);
				}
		
		
				//コードチェックしていないため予防で最大値抑える
				if (damageMasicCalc > 99) {
						damageMasicCalc = 99;
				}						
		
				damageToCharacter = (int)damageMasicCalc;
		
		
				Debug.Log ("ドラゴンブレスのダメージ" + damageToCharacter);			
				return damageToCharacter;
		}
}
