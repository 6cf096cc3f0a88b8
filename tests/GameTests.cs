using UnityEngine;
using Xunit;

public class GameTests : Play
{
	[Fact]
	public void APerfectGameShowsItsIconAndPlayAgainEndsInAResultToo()
	{
		Do("scene Game", "wait 0.1");
		Bowl(10, 10, 10, 10, 10, 10, 10, 10, 10);
		Throw();
		Do("knock 1 2 3 4 5 6 7 8 9 10", "hit Pit", "wait 1.7");
		Assert.True(Find<Animation>("GuiTexture_Turkey").isPlaying);
		Do("wait 1.5");
		Bowl(10);
		Assert.False(Open("ResultWindow"));
		Bowl(10);
		Do("wait 0.1");
		Assert.True(Open("ResultWindow"));
		Assert.Equal("300", Find<UILabel>("ScoreLabel").text);
		Assert.NotNull(GameObject.Find("PerfectIcon"));
		Assert.Equal("X..=270", Board()[8]);
		Assert.Equal("XXX=300", Board()[9]);

		Do("button doGameEnd 1");
		Assert.False(Open("ResultWindow"));
		Assert.All(Board(), cell => Assert.Equal("...=", cell));
		Bowl(3, 4, 3, 4, 3, 4, 3, 4, 3, 4, 3, 4, 3, 4, 3, 4, 7);
		Throw();
		Knock(3);
		Do("hit Pit", "wait 1.7");
		Assert.True(Find<Animation>("GuiTexture_Spare").isPlaying);
		Do("wait 1.5");
		Throw();
		Do("hit GuterTrigger_R", "wait 3");
		Bowl(10, 10);
		Do("wait 0.1");
		Assert.True(Open("ResultWindow"));
		Assert.Equal("86", Find<UILabel>("ScoreLabel").text);
		Assert.Null(GameObject.Find("PerfectIcon"));
		Assert.Equal("7/.=66", Board()[8]);
		Assert.Equal("0/X=86", Board()[9]);
	}

	[Fact]
	public void QuitEndsTheApplication()
	{
		Do("scene Game", "wait 0.1", "button doGameEnd 0");
		Assert.True(Application.quitRequested);
	}
}
