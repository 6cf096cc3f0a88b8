using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class SharedTests : Play
{
	[Fact]
	public void TitlePlaysItsMusicAndEscapeOpensTheExitWindow()
	{
		Assert.Equal("Title", Application.loadedLevelName);
		Assert.True(Find<AudioSource>("BGM_Home").isPlaying);
		Assert.False(Open("ExitWindow"));
		Do("key Escape");
		Assert.True(Open("ExitWindow"));
	}

	[Fact]
	public void MusicAndSoundsFollowTheSettings()
	{
		SaveData.SettingBGM = false;
		SaveData.SettingSE = false;
		Do("stage 1", "scene Stage", "wait 0.1");
		Assert.False(Find<AudioSource>("BGM_GamePlay").isPlaying);
		Assert.Equal(0f, Find<AudioSource>("pin_1").volume);
		Throw();
		Assert.False(Find<AudioSource>("SE_BallThrow").isPlaying);
	}

	[Fact]
	public void TheSaveOutlivesTheRunAndPadsItsItemLists()
	{
		SaveData.Pt_Weight = "1_1";
		SaveData.Pt_Color = "1_x";
		Restart();
		SaveData data = SaveData.instance;
		Assert.Equal(new[] { 1, 1, 0, 0, 0, 0, 0, 0, 0 }, data.data.pt_Weight);
		Assert.Equal(11, data.data.pt_Color.Count);
		Assert.Equal(0, data.data.pt_Color[0]);
		data.data.coin = 120;
		data.data.selectBall = 2;
		data.data.stageStar.AddRange(new[] { 3, 1 });
		data.data.ballSet.Add(new System.Collections.Generic.List<int> { 2, 3, 4, 5 });
		data.Save();
		Restart();
		data = SaveData.instance;
		Assert.Equal(120, data.data.coin);
		Assert.Equal(2, data.data.selectBall);
		Assert.Equal(new[] { 3, 1 }, data.data.stageStar);
		Assert.Equal(new[] { 2, 3, 4, 5 }, data.data.ballSet[1]);
		Assert.Equal("1_1_1_1&2_3_4_5", SaveData.BallSetting);
	}

	[Fact]
	public void TheLogoutTimeIsKeptAcrossRuns()
	{
		SaveData.logOutTime = new DateTime(2020, 1, 1).Ticks;
		Restart();
		Assert.True(TimeManager.firstflag);
		long login = SaveData.logOutTime;
		Assert.InRange(DateTime.Now.Ticks - login, 0, TimeSpan.TicksPerMinute);
		Do("wait 1", "pause on");
		long paused = SaveData.logOutTime;
		Assert.InRange(paused - login, 1, TimeSpan.TicksPerMinute);
		Do("pause off");
		Assert.Equal(paused, SaveData.logOutTime);
		Application.Quit();
		Assert.InRange(SaveData.logOutTime - login, 0, TimeSpan.TicksPerMinute);
	}

	[Fact]
	public void ASceneChangeFadesBehindTheLoadingScreenWithOneHelpPanel()
	{
		Do("wait 1");
		SceneManager2.instance.Load("Lobby");
		Do("wait 0.2");
		GameObject loading = SceneManager2.instance.loading;
		Assert.True(loading.activeSelf);
		Assert.Equal(1, SceneManager2.instance.helpList.Count(h => h.activeSelf));
		Assert.NotEqual(0f, loading.transform.eulerAngles.z);
		Assert.InRange(SceneManager2.instance.fadeSprite.alpha, 0.3f, 0.5f);
		Assert.Equal("Title", Application.loadedLevelName);
		Do("wait 0.4");
		Assert.Equal("Lobby", Application.loadedLevelName);
		Do("wait 0.6");
		Assert.False(loading.activeSelf);
		Assert.Equal(0f, SceneManager2.instance.fadeSprite.alpha, 3);
		Assert.NotNull(MainManager.instance);
		Assert.Null(GameObject.Find("Title"));
		Engine.Build(() => new GameObject("Copy").AddComponent<SceneManager2>());
		Assert.Null(GameObject.Find("Copy"));
	}

	[Fact]
	public void ATouchInTheLobbyShowsTheEffectAndItsTrail()
	{
		Do("scene Lobby", "touch 100 200 began");
		Assert.True(GameObject.Find("TouchEffect") != null);
		Assert.Equal(0.75f, Find<UISprite>("Tap").alpha);
		Assert.True(Find<ParticleSystem>("Ring").isPlaying);
		Assert.True(Find<ParticleSystem>("Particle_0").isPlaying);
		Vector3 at = Find<Camera>("TouchCamera").ScreenToWorldPoint(new Vector3(100, 200, 0));
		Assert.Equal(at.x, GameObject.Find("Tap").transform.position.x, 3);
		Do("wait 0.4");
		Assert.Equal(0f, Find<UISprite>("Tap").alpha);
		Do("touch 100 200 ended");
		Assert.False(Find<ParticleSystem>("Particle_0").isPlaying);
		Do("wait 0.2");
		Assert.Null(GameObject.Find("TouchEffect"));
	}

	[Fact]
	public void TheBallPushesAndSoundsAPinAndAnotherPinOnlySoundsIt()
	{
		Do("stage 1", "scene Stage", "wait 0.1");
		Throw();
		Do("knock 1");
		Rigidbody pin = Find<Rigidbody>("pin_1");
		Assert.Equal(-4f, pin.velocity.z, 3);
		Assert.False(pin.freezeRotation);
		Assert.True(Find<AudioSource>("pin_1").isPlaying);
		GameObject.Find("pin_2").SendMessage("OnCollisionEnter", new Collision(pin.gameObject, new Vector3(0, 0, -3)));
		Assert.Equal(Vector3.zero, Find<Rigidbody>("pin_2").velocity);
		Assert.True(Find<AudioSource>("pin_2").isPlaying);
	}

	[Fact]
	public void ABannerAskedForWhilePlayingWaitsItsTurn()
	{
		Do("stage 1", "scene Stage", "wait 0.1");
		AnimStrikeScript strike = Find<AnimStrikeScript>("GuiTexture_Strike");
		strike.setDoAnimation(true);
		Do("wait 0.1");
		strike.setDoAnimation(true);
		Do("wait 0.5");
		Assert.True(strike.animation.isPlaying);
		Do("wait 0.6");
		Assert.True(strike.animation.isPlaying);
		Do("wait 1");
		Assert.False(strike.animation.isPlaying);
	}

	[Fact]
	public void OnlyOneMainManagerIsKept()
	{
		MainManager first = MainManager.instance;
		Engine.Build(() => new GameObject("Copy").AddComponent<MainManager>());
		Assert.Same(first, MainManager.instance);
		Assert.Null(GameObject.Find("Copy"));
	}

	[Fact]
	public void AFailedPostGoesToTheFailureCallback()
	{
		string failure = null;
		Server.Dispose();
		new JALNEDOR.Json.JsonController<BowlingJson.LoginJson>(URL.InsertLogStage, null, e => failure = e, "stage_no", 1);
		Assert.NotNull(failure);
	}
}
