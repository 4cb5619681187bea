using hotfix;
using Xunit;

public class HomeTests
{
	[Fact]
	public void UidLoginReachesHomeWithTheAccount() => Isolated.Run(UidLoginReachesHomeWithTheAccountBody);

	static void UidLoginReachesHomeWithTheAccountBody()
	{
		Game game = new Game();
		game.Login();
		Assert.True(game.IsOpen("Ctrl_Black"));
		Assert.False(game.IsOpen("Ctrl_Login"));
		Assert.Equal("1000", game.Text("Textgold"));
		Assert.Equal("30/30", game.Text("Textenergy"));
		Assert.Single(GData.playerlist);
	}
}
