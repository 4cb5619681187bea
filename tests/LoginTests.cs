using UnityEngine;
using Xunit;

public class LoginTests
{
	[Fact]
	public void StartShowsTheLoginOfTheChannel() => Isolated.Run(StartShowsTheLoginOfTheChannelBody);

	static void StartShowsTheLoginOfTheChannelBody()
	{
		Game game = new Game(channel: 0);
		Assert.True(game.IsOpen("Ctrl_Login"));
		Assert.True(game.Shows("loginGroup"));
		Assert.True(game.Shows("InputField1"));
		Assert.False(game.Shows("taptapGroup"));
		Assert.False(game.Shows("officialGroup"));

		// An empty uid sends nothing: no session is made and the login screen stays.
		game.Click("Button1");
		Assert.Empty(game.server.Sessions);
		Assert.True(game.IsOpen("Ctrl_Login"));
	}
}
