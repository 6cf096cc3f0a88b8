/*
 * Runs fade transitions between scenes from one persistent instance. updateFunc holds the current
 * per-frame step (fade in, fade out, delayed fade out or nothing), and Update invokes it. Load
 * records the next scene and starts LoadCoroutine, which loads the scene asynchronously but holds
 * activation until the fade out sets sceneChangeTiming. It then activates the scene, waits for
 * completion, clears nextSceneName and switches to fade in. While nextSceneName is set, further
 * Load calls are ignored.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class SceneManager2 : MonoBehaviour {
	/// <summary>ローディング画像</summary>
	public GameObject loading;
	/// <summary>フェード用のスプライト</summary>
	public UIPanel fadeSprite;
	/// <summary>フェードにかかる時間</summary>
	public float fadeTime;

	public float fadeOutLateTime;

	public float fadeInLateTime;

	/// <summary>
	/// Counts the delay before a fade starts. It is shared by fade in and delayed fade out, and
	/// each of them resets it to 0 when done.
	/// </summary>
	public float lateTimer;

	/// <summary>現在のフェードの進捗度</summary>
	private float fadeTimer;
	/// <summary>フェード状態で使用する関数</summary>
	private Action updateFunc;
	/// <summary>次に読み込むシーンの名前</summary>
	private string nextSceneName;
	/// <summary>シーン遷移に使用する変数</summary>
	private AsyncOperation asyncOperation;

	public List<GameObject> helpList;



	/// <summary>シーンチェンジを行っているかどうか</summary>
	private bool sceneChangeTiming;

	
	// 初期化
	void Awake()
	{

		// 既に存在していたら自身を削除.
		if (instance != null) { Destroy(gameObject); return; }
		// Singleton.
		instance = this;
		
		// 別シーンでも残るように設定.
		DontDestroyOnLoad(gameObject);
		// 最初はフェードインから始める
		updateFunc = UpdateFadein;
		// 時間を変更
		fadeTimer = fadeTime;
		// The scene opens with fadeTimer at fadeTime, so the first UpdateFadein starts at alpha 1
		// and ramps down.
		if (!fadeSprite) { Debug.LogError("fadeSprite"); }
	}
	
	void Start()
	{

	}

	void Update()
	{
		// フェードのタイプの数だけUpdate関数がある.
		updateFunc();
	}
	
	/// <summary>何もしない</summary>
	void UpdateDummy()
	{
	}
	
	/// <summary>フェードアウトを行う</summary>
	void UpdateFadeout()
	{
		fadeTimer += Time.deltaTime;
		// Alpha is the elapsed fraction. With fadeTime 0.5, alpha is 0.5 after 0.25 seconds.
		// Reaching fadeTime releases LoadCoroutine.
		fadeSprite.alpha = fadeTimer / fadeTime;
		if(fadeTimer < fadeTime) { return; }
		
		// 時間はFadeTime以上にならないように
		fadeTimer = fadeTime;
		// 何もしない関数にする
		updateFunc = UpdateDummy;
		
		// シーンを遷移するタイミングに変更
		sceneChangeTiming = true;
	}

	void UpdateFadeoutLate()
	{
		lateTimer += Time.deltaTime;

		// Same ramp as UpdateFadeout, but only after fadeOutLateTime seconds. Both delay values
		// are reset afterwards so the next transition starts clean.
		if (fadeOutLateTime <= lateTimer)
		{
			fadeTimer += Time.deltaTime;
			fadeSprite.alpha = fadeTimer / fadeTime;

			if (fadeTimer < fadeTime) { return; }

			// 時間はFadeTime以上にならないように
			fadeTimer = fadeTime;
			// 何もしない関数にする
			updateFunc = UpdateDummy;

			// シーンを遷移するタイミングに変更
			sceneChangeTiming = true;
			fadeOutLateTime = 0.0F;
			lateTimer = 0.0F;
		}

	}
	
	/// <summary>フェードインを行う</summary>
	void UpdateFadein()
	{

		lateTimer += Time.deltaTime;

		// Waits fadeInLateTime, then ramps alpha back to 0. The loading image is hidden only once
		// the fade is complete.
		if (fadeInLateTime <= lateTimer)
		{
			fadeTimer -= Time.deltaTime;
			fadeSprite.alpha = fadeTimer / fadeTime;
			if (fadeTimer > 0.0F) { return; }

			fadeTimer = 0.0F;

			// 何もしない関数にする
			updateFunc = UpdateDummy;

			// ローディング画像を消す
			loading.SetActive(false);

			lateTimer = 0.0F;
		}
	}
	
	public void Load(string sceneName)
	{
		// 変更中に変更できないように.
		if (!string.IsNullOrEmpty(nextSceneName)) { return; }
		
		// 向きを戻す
		Screen.orientation = ScreenOrientation.Portrait;
		Time.timeScale = 1.0f;
		
		// 次読み込むシーン名を記録.
		nextSceneName = sceneName;
		
		// コルーチンでフェードするタイミングを計って遷移する
		StartCoroutine(LoadCoroutine());
		
		// Update関数をフェードアウトにする
		updateFunc = UpdateFadeout;
		
		// 画像をセット
		loading.SetActive(true);
		HelpChange();
	}

	public void Load(string sceneName, float time)
	{
		// 変更中に変更できないように.
		if (!string.IsNullOrEmpty(nextSceneName)) { return; }

		// 向きを戻す
		Screen.orientation = ScreenOrientation.Portrait;
		Time.timeScale = 1.0f;

		// 次読み込むシーン名を記録.
		nextSceneName = sceneName;

		// コルーチンでフェードするタイミングを計って遷移する
		StartCoroutine(LoadCoroutine());

		// The delay before the fade out begins, consumed by UpdateFadeoutLate.
		fadeOutLateTime = time;

		// Update関数をフェードアウトにする
		updateFunc = UpdateFadeoutLate;

		// 画像をセット
		loading.SetActive(true);
		HelpChange();
	}

	
	public IEnumerator LoadCoroutine()
	{
		// シーンの読み込み
		asyncOperation = Application.LoadLevelAsync(nextSceneName);
		// With activation held back, the new scene cannot replace the current one mid-fade, and
		// isDone stays false until activation is allowed.
		asyncOperation.allowSceneActivation = false;

		while (!sceneChangeTiming)
		{
			yield return null;
		}

		sceneChangeTiming = false;
		asyncOperation.allowSceneActivation = true;

		while (!asyncOperation.isDone)
		{
			yield return null;
		}

		// 次読み込むシーン名をクリア.
		nextSceneName = null;
		
		// フェードインを開始する
		updateFunc = UpdateFadein;


	}
	
	/// <summary>SceneManager2のインスタンスを取得します</summary>
	public static SceneManager2 instance { get; private set; }

	private void HelpChange() 
	{
		for (int i = 0; i < helpList.Count; i++)
		{
			helpList[i].SetActive(false);
		}

		// Hides every help object, then shows one at a random index. Random.Range with ints
		// excludes the maximum, so helpList needs at least one entry.
		helpList[UnityEngine.Random.Range(0, helpList.Count)].gameObject.SetActive(true);
	
	}
}
