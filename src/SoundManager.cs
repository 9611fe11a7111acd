/*
 * Owns one kept object with two AudioSources, the first for looping music and the second for
 * one-shot effects, made on the first read of Instance. The SE values index seClips, and
 * ApplyVolume runs on each Update and before each play, so mute and volume changes take effect.
 */
using UnityEngine;

/// <summary>
/// BGMとSEを再生するクラス。Instanceで最初に呼ばれた時に作られ、シーンを切り替えても残る。
/// </summary>
public class SoundManager : MonoBehaviour
{
    //効果音の番号
    public enum SE
    {
        Select = 0,
        Sword = 1,
        Slash = 8,
        Fire = 9,
        Spell = 10,
        Buff = 14,
        Down = 15,
        Recovery = 18,
        Ice = 19,
        Earthquake = 22,
        Shine = 23,
    }

    //音声ファイル
    public AudioClip[] bgmClips = new AudioClip[17];
    public AudioClip[] seClips = new AudioClip[39];

    //音量
    public SoundVolume volume = new SoundVolume();

    private static SoundManager instance;
    private AudioSource bgmSource;
    private AudioSource seSource;
    // The track playing now, -1 for none.
    private int currentBgm = -1;

    public static SoundManager Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject soundManager = new GameObject("SoundManager");
                // Kept through LoadScene, so the same instance serves every scene.
                DontDestroyOnLoad(soundManager);
                instance = soundManager.AddComponent<SoundManager>();
                instance.bgmSource = soundManager.AddComponent<AudioSource>();
                instance.bgmSource.loop = true;
                instance.seSource = soundManager.AddComponent<AudioSource>();
                instance.volume.Init();
            }
            return instance;
        }
    }

    void Update()
    {
        ApplyVolume();
    }

    //ミュート時は両方とも音量0
    void ApplyVolume()
    {
        bgmSource.volume = volume.Mute ? 0f : volume.BGM;
        seSource.volume = volume.Mute ? 0f : volume.SE;
    }

    //BGMを再生（同じ曲が流れている時はそのまま）
    public void PlayBGM(int bgmNumber)
    {
        // Asking for the playing track again does not restart it; StopBGM resets to -1 so the
        // track can start again.
        if (currentBgm == bgmNumber) { return; }
        currentBgm = bgmNumber;
        ApplyVolume();
        // bgmNumber must lie in 0..16, the size of bgmClips.
        bgmSource.clip = bgmClips[bgmNumber];
        bgmSource.Play();
    }

    public void StopBGM()
    {
        currentBgm = -1;
        bgmSource.Stop();
    }

    public void PlaySE(int seNumber)
    {
        ApplyVolume();
        // seNumber must lie in 0..38, the size of seClips.
        seSource.PlayOneShot(seClips[seNumber]);
    }

    public void StopSE()
    {
        seSource.Stop();
    }
}
