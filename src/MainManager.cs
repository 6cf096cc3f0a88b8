using UnityEngine;
using System;
using JALNEDOR.Ad;

/// <summary>
/// The manager that lives across scenes: music, sound effects, the exit window, ads and the user's id.
/// A second copy from a reloaded scene goes away (Cross.Singleton).
/// </summary>
public class MainManager : Cross.Singleton<MainManager> {

	public enum BgmType {
		Home,
		GamePlay,
	}

	public enum SoundType {
		BallThrow,
		Bowling_ball,
		SpeedUP,
		SpeedDown,
		Big,
		Minimum,
		Warp,
		Bowling_gutter,
		Cheer,
	}

	public static new MainManager instance { get { return Cross.Singleton<MainManager>.instance; } }

	/// <summary>One source for each BgmType and SoundType, in their order.</summary>
	public AudioSource[] bgmList;
	public AudioSource[] seList;

	public MessageWindow exitWindow;

	public AdmobBannerMediation admobBannerMediation;
	public RewardVideo rewardVideo;

	public float SEVolume { get { return SaveData.SettingSE ? 1.0f : 0.0f; } }

	/// <summary>The id sent with every log, made once and kept in the save.</summary>
	public static class User {
		public static string GenerateId {
			get {
				if (string.IsNullOrEmpty(SaveData.RegisterId)) {
					SaveData.RegisterId = Guid.NewGuid().ToString("N");
				}
				return SaveData.RegisterId;
			}
		}
	}

	protected override bool Awake()
	{
		if (base.Awake()) {
			return true;
		}
		DontDestroyOnLoad(gameObject);
		return false;
	}

	void Start()
	{
		// The game starts: the time away is counted from the logout time kept in the save.
		TimeManager.instance.InitTimer(DateTime.Now.Ticks);
	}

	void OnApplicationQuit()
	{
		TimeManager.instance.ApplicationQuit();
	}

	public void SetBGM(BgmType type)
	{
		for (int i = 0; i < bgmList.Length; i++) {
			bgmList[i].Stop();
		}
		if (SaveData.SettingBGM) {
			bgmList[(int)type].Play();
		}
	}

	public void PlaySound(SoundType type)
	{
		if (SaveData.SettingSE) {
			seList[(int)type].Play();
		}
	}

	public void StopSound(SoundType type)
	{
		seList[(int)type].Stop();
	}

	public void ExitWindow()
	{
		exitWindow.Open();
	}

	public void UpdateVideo()
	{
		if (!rewardVideo.IsReady && !rewardVideo.IsPlaying) {
			rewardVideo.Load();
		}
	}

	public bool VideoReady()
	{
		return rewardVideo.IsReady;
	}

	public void ShowVideo(Action onEnd)
	{
		rewardVideo.Show(onEnd);
	}
}
