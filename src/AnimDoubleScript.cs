using UnityEngine;

/// <summary>
/// Plays the double animation once per request; a request made while it is playing waits until
/// playback ends.
/// </summary>
public class AnimDoubleScript : MonoBehaviour {

	/// <summary>
	/// 作動フラグ(アニメーションを実行する)
	/// </summary>
	private bool doAnimation = false;

	/// <summary>
	/// アニメーションコンポーネント
	/// </summary>
	public Animation animation;
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {
	}

	/// <summary>
	/// 物理演算用Updateメソッドの実装
	/// </summary>
	void FixedUpdate () {
		// 作動フラグ又はアニメーションが実行中は出口
		if (!doAnimation || animation.isPlaying) {
			// The flag stays set while the clip plays, so the animation replays on the first
			// physics step after it finishes.
			return;
		}	

		// アニメーションを実行する
		animation.Play ();

		// 作動フラグをOFFにする
		doAnimation = false;
	}

	/// <summary>
	/// 作動フラグを設定する
	/// </summary>
	/// <param name="flag">If set to <c>true</c> flag.</param>
	public void setDoAnimation(bool flag){
		// Passing false cancels a request that has not started playing yet.
		doAnimation = flag;
	}
}
