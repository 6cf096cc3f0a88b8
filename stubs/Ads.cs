// Stand-ins for the ad and video services: the interstitial (AdLauncher), the banner
// (AdmobBannerMediation) and the rewarded video (RewardVideo). Each keeps and prints what it was
// asked to do, nothing more; no ad is fetched or shown.
using System;
using UnityEngine;

namespace JALNEDOR.Ad
{
	public class AdLauncher : MonoBehaviour
	{
		public int loadCount;
		public int showCount;
		public void LoadAd() { loadCount++; Debug.Log("[ad] interstitial loaded"); }
		public void ShowAd() { showCount++; Debug.Log("[ad] interstitial shown"); }
	}

	public class AdmobBannerMediation : MonoBehaviour
	{
		public bool shown = true;
		public void CloseAd() { shown = false; Debug.Log("[ad] banner closed"); }
	}

	/// <summary>Ready once loaded; Show plays it for length seconds of game time, then runs the callback.</summary>
	public class RewardVideo : MonoBehaviour
	{
		public float length = 1;
		public bool IsReady { get; private set; }
		public bool IsPlaying { get { return onEnd != null; } }
		Action onEnd;
		float left;

		public void Load() { IsReady = true; Debug.Log("[video] loaded"); }

		public void Show(Action onEnd)
		{
			IsReady = false;
			this.onEnd = onEnd;
			left = length;
			Debug.Log("[video] shown");
		}

		void Update()
		{
			if (onEnd == null) return;
			left -= Time.deltaTime;
			if (left > 0) return;
			Action done = onEnd;
			onEnd = null;
			Debug.Log("[video] ended");
			done();
		}
	}
}
