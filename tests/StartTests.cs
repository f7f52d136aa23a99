using Xunit;

public class StartTests
{
	[Fact]
	public void FirstRunOpensTheLanguagePicker()
	{
		Play.Start();
		Assert.Contains("scene menuLANGUAGE", Play.Show());
	}

	[Fact]
	public void TwoPlayersPlayE4()
	{
		Play.Start("OnLoadLang=0");
		Play.Do("click 0.15 0.42", "click 0.6 0.8", "wait 3");
		Play.Move("e2", "e4");
		Assert.Equal("rnbqkbnr/pppppppp/......../......../....P.../......../PPPP.PPP/RNBQKBNR", Play.Board());
		Assert.Equal(-1, Play.Script<Scriptings>("Script2").C0.c0_sidemoves);
	}
}
