using UnityEngine;

/// <summary>
/// BGM音量・Voice音量・SE音量を管理するクラス
/// </summary>
[System.Serializable]
public class SoundVolume {
	//BGM
	public float BGM = 1f;
	//Voice
	public float Voice = 1f;
	//SE
	public float SE = 1f;
	//ミュート用フラグ
	public bool Mute = false;

	/// <summary>
	/// Restores the same values the field initializers give.
	/// </summary>
	public void Init() {
		BGM = 1f;
		Voice = 1f;
		SE = 1f;
		Mute = false;
	}
}
