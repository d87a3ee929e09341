using Xunit;

public class MenuTests
{
    [Fact]
    public void J1_PanelsMoveWithButtonsKeysAndEscape()
    {
        Session game = new Session();
        game.Do("load MainMenu", "frames 1", "call MenuScript MenuScript.ToLevelSelection");
        Assert.True(game.Active("LevelSelectionPanel"));
        Assert.False(game.Active("MainPanel"));
        game.Do("call MenuScript MenuScript.ToCarSelection");
        Assert.True(game.Active("CarSelectionPanel"));
        game.Do("key Escape", "frames 1");
        Assert.True(game.Active("LevelSelectionPanel"));
        game.Do("key Escape", "frames 2");
        Assert.True(game.Active("MainPanel"));
        game.Do("call MenuScript MenuScript.Back");
        Assert.True(game.Active("GameExitPanel"));
        game.Do("call MenuScript MenuScript.NotQuitGame");
        Assert.False(game.Active("GameExitPanel"));
        Assert.Contains("Application.Quit", game.Do("call MenuScript MenuScript.QuitGame"));
    }
}
