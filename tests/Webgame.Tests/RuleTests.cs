using System.Windows.Controls;
using Xunit;

namespace Webgame.Tests
{
    // The rules the jobs rest on.
    public class RuleTests
    {
        [Fact]
        public void AMissedShot_Costs50AndResetsTheMultiplier()
        {
            using (var game = new Session(false))
            {
                game.StartGame();
                game.FlyTo(50, 11);
                game.Run("press Space");
                game.WaitFor(() => game.Count("MissleSurface") == 0);
                Assert.Equal("-50", game.Text("scorebox"));
                Assert.Equal("1", game.Text("multibox"));
            }
        }

        [Fact]
        public void RunningOutOfOxygen_EndsTheGameWithItsMessage()
        {
            using (var game = new Session(false))
            {
                game.StartGame();
                game.Set("beginTime", DateTime.Now.AddMinutes(-5));
                game.WaitFor(() => game.Shown("endDetails"));
                Assert.Equal("Bad Luck! You ran out of oxygen.", game.Text("endmessage"));
                Assert.Equal(0, game.Element("oxybox").Width);
            }
        }

        [Fact]
        public void AScore_GoesInAtItsRankInBothTables_AndIsReadBackAsWritten()
        {
            var server = Session.StartServer();
            try
            {
                using (var game = new Session(server))
                {
                    game.Set("score", 20000);
                    game.On(page => ((TextBox)page.FindName("finalnamebox")).Text = "Zed");
                    game.Call("insertScore");
                    game.Call("inserttodayScore");
                    game.Call("uploadscoretable");
                    game.WaitFor(() => server.Table.Contains("<EightName>Zed</EightName>") && server.Table.Contains("<tOneName>Zed</tOneName>"));
                }
                using (var game = new Session(server))
                {
                    Assert.Equal(new[] { "Gale", "Zed", "Hawk", "Iris" }, new[] { 7, 8, 9, 10 }.Select(i => game.Text("tablename" + i)));
                    Assert.Equal(new[] { "20000", "15000" }, new[] { game.Text("tablescore8"), game.Text("tablescore9") });
                    game.Run("enter n8");
                    Assert.Equal(new[] { "Zed", "1" }, new[] { game.Text("detailname"), game.Text("detailzone") });
                    Assert.NotEqual("", game.Text("detailquote"));
                    game.Run("click changetable");
                    Assert.Equal(new[] { "Zed", "20000" }, new[] { game.Text("tablename1"), game.Text("tablescore1") });
                }
            }
            finally { server.Stop(); }
        }
    }
}
