/*
 * Shows touch feedback only while the "Lobby" scene is loaded. Each frame it reads the first touch
 * and converts it to world space through touchCamera. On a single-touch begin it moves the sprite
 * there and replays its scale tween and burst particle. While the touch is held, particleBase
 * follows the finger and is started once per press, and a single-touch end stops it. With no
 * touch, activeFalse stays active only while a particle is still playing.
 */
using UnityEngine;
using System.Collections.Generic;

public class TouchParticle : MonoBehaviour
{
	/// <summary>カメラ</summary>
	public Camera touchCamera;
	public GameObject activeFalse;

	/// <summary>タッチ位置に移動するオブジェクト</summary>
	public GameObject move;
	public UISprite sprite;
	public TweenScale tweenScale;
	public ParticleSystem particle;
	public ParticleSystem particleBase;
	/// <summary>タッチ位置</summary>
	private Vector3 touchPos;
	/// <summary>タッチしているかどうか</summary>
	private bool touchFlag;
	/// <summary>タッチしている（下だけ）かどうか</summary>
	private bool touchDownFlag;
	/// <summary>タッチを外したかどうか</summary>
	private bool touchUpFlag;

	private float timer;

	private List<ParticleSystem> particleList = new List<ParticleSystem>();

	private int index;
	/// <summary>パーティクルの最大数</summary>
	private const int ParticleMax = 1;

	private  Touch touch ;

	private  bool particleflag;
	// Use this for initialization
	void Start () 
	{

		particleList.Clear();
		particleBase.gameObject.SetActive (true);
		particleList.Add (particleBase);

		particleBase.name = "Particle_0";
	
	}
	
	// Update is called once per frame
	void Update () 
	{


		if (Application.loadedLevelName != "Lobby") {
			return;

		}
		// 初期化
		touchFlag = false;
		touchDownFlag = false;
		touchUpFlag = false;


		// タッチを取る
		if (Input.touchCount > 0) {
			touch = Input.GetTouch (0);
			touchFlag = true;
			touchPos = touch.position;
			// Began and Ended are honoured only when exactly one finger is down. With more
			// fingers, the first touch still moves the position.
			if (Input.touchCount == 1 && touch.phase == TouchPhase.Began) {
					touchDownFlag = true;
			} else if (Input.touchCount == 1 && touch.phase == TouchPhase.Ended) {

					touchUpFlag = true;
					particleflag = false;
					particleBase.Stop ();
			}
		}

		// 座標変更
		if (touchFlag || touchDownFlag) {
			touchPos = touchCamera.ScreenToWorldPoint (touchPos);
		} else {

			// パーティクル再生中か調べます
			bool b = particle.isPlaying;
			// particleList holds particleBase from Start, and null entries are skipped.
			for (int i = 0, imax = particleList.Count; i < imax; ++i) {
				if (particleList [i] == null) {
					continue;
				}
				if (particleList [i].isPlaying) {
					b = true;
					break;
				}
			}
			// アクティブを切り替える
			activeFalse.SetActive (b);
		}
	
		// タッチしたら
		if (touchDownFlag) {
			// 移動する、有効にする
			move.transform.position = touchPos;
			activeFalse.SetActive (true);
			sprite.alpha = 0.75f;
			tweenScale.ResetToBeginning ();
			tweenScale.PlayForward ();

			particle.Clear ();
			particle.Play ();
		}

		// タッチし続けていたら
		if (touchFlag && !touchUpFlag) {
				particleBase.transform.position = touchPos;
				// particleflag makes Play run once per press instead of every frame. The Ended
				// branch clears it.
				if (!particleflag) {
				particleBase.Play ();
					particleflag = true;
				}
		}
			

	}

	public void EndTween()
	{
		// アルファを0にする
		sprite.alpha = 0.0f;
	}
}
