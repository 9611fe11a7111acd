/*
 * At Start, finds BattleManager, makes its battle background visible and sets that background's
 * sprite from pictureBattleBackImage. The sprite index is chosen by GameData.chapterNum, and
 * several chapters share one index.
 */
using UnityEngine;
using UnityEngine.UI;
public class battleBackImageScript : MonoBehaviour
{
	public Sprite pic;
	GameObject battleManager;
	/// <summary>
	/// Every index the switch can produce lies between 0 and 11, so all 12 slots must be filled for
	/// each chapter to show a picture.
	/// </summary>
	public Sprite[] pictureBattleBackImage = new Sprite[12];

	void Start ()
	{ 
		battleManager = GameObject.Find ("BattleManager");
		// The background object is activated before its sprite is assigned.
		battleManager.GetComponent<BattleManager> ().imageBattleBack.SetActive (true);
		SetBattleBackImage ();
	}


	void Update ()
	{
		
	}
	/// <summary>
	/// Maps the chapter to a sprite index. Unlisted chapters fall back to 0. Chapter 14 maps to 11,
	/// the last of the 12 sprites.
	/// </summary>
	public void SetBattleBackImage(){
		int imageNum;
		switch(GameData.chapterNum){
		case 0:
			imageNum = 0;
			break;
		case 1:
			imageNum = 0;
			break;
		case 2:
			imageNum = 0;
			break;
		case 3:
			imageNum = 0;
			break;
		case 4:
			imageNum = 0;
			break;
		case 5:
			imageNum = 0;
			break;
		case 10:
			imageNum = 1;
			break;
		case 11:
			imageNum = 1;
			break;
		case 12:
			imageNum = 1;
			break;
		case 13:
			imageNum = 1;
			break;
		case 14:
			imageNum = 11;
			break;
		case 21:
			imageNum = 6;
			break;
		case 22:
			imageNum = 4;
			break;
		case 23:
			imageNum = 4;
			break;
		case 41:
			imageNum = 2;
			break;
		case 42:
			imageNum = 2;
			break;
		case 43:
			imageNum = 2;
			break;
		case 44:
			imageNum = 8;
			break;
		case 51:
			imageNum = 8;
			break;
		case 52:
			imageNum = 10;
			break;
		case 53:
			imageNum = 10;
			break;
		case 54:
			imageNum = 3;
			break;
		case 55:
			imageNum = 3;
			break;
		case 56:
			imageNum = 10;
			break;
		case 57:
			imageNum = 4;
			break;
		case 70:
			imageNum = 5;
			break;
		case 71:
			imageNum = 5;
			break;
		case 72:
			imageNum = 5;
			break;
		case 73:
			imageNum = 5;
			break;
		case 74:
			imageNum = 5;
			break;
		case 80:
			imageNum = 7;
			break;
		case 81:
			imageNum = 7;
			break;
		case 91:
			imageNum = 3;
			break;
		case 92:
			imageNum = 3;
			break;
		case 93:
			imageNum = 9;
			break;
		default:
			imageNum = 0;
			break;
		}
		Debug.Log ("背景用インデックス" + imageNum);
		// Example: chapter 52 gives index 10 and chapter 91 gives 3. A chapter such as 60 is not
		// listed, so it falls to the default and gets 0.
		battleManager.GetComponent<BattleManager> ().imageBattleBack.GetComponent<Image> ().sprite = pictureBattleBackImage [imageNum];
	}
}
