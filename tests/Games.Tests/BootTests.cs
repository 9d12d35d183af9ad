/*
 * Starts a fresh Player and requires its loading chain to reach the login screen, with the
 * platform server address logged along the way.
 */
using Xunit;

namespace Games.Tests
{
    public class BootTests
    {
        [Fact]
        public void LoadingChainRunsFromTheServerListToTheLoginScreen()
        {
            using var player = new Player();
            Assert.True(player.Until("UIRoot/NormalRoot/UserInterface.LoginView/LoginMainUI"), player.Log.ToString());
            Assert.Contains("plat sever address:127.0.0.1", player.Log.ToString());
        }
    }
}
