/*
 * Each test drives one Session the way a player would, by clicks and keys, or reaches into
 * MainPage fields and methods by name. It then polls with WaitFor until the game has reacted, and
 * only then asserts on what the page shows. Tests that need no score traffic pass false, so no
 * server is started. One score-table test shares a server across two sessions to show that what
 * one game uploads, another reads back. Another stops its session's own server midway to reach the
 * failure messages.
 */
using System.Windows.Controls;
using Xunit;

namespace Webgame.Tests
{
    // The rules that play rests on.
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
                // Polling until the missile surface is empty lets the shot leave play before the
                // score and multiplier are read.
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
                // Moving beginTime five minutes back makes the game treat that time as already
                // spent, so oxygen runs out without real minutes of play.
                game.Set("beginTime", DateTime.Now.AddMinutes(-5));
                game.WaitFor(() => game.Shown("endDetails"));
                Assert.Equal("Bad Luck! You ran out of oxygen.", game.Text("endmessage"));
                // The oxygen bar is drawn at zero width once the supply is gone.
                Assert.Equal(0, game.Element("oxybox").Width);
            }
        }

        [Fact]
        public void AScore_GoesInAtItsRankInBothTables_AndIsReadBackAsWritten()
        {
            // One server outlives both sessions: neither is built as its owner, so disposing them
            // leaves it running, and the finally block stops it.
            var server = Session.StartServer();
            try
            {
                using (var game = new Session(server))
                {
                    game.Set("score", 20000);
                    // The name is typed into the box before the score is inserted, so the inserted
                    // entries carry it.
                    game.On(page => ((TextBox)page.FindName("finalnamebox")).Text = "Zed");
                    game.Call("insertScore");
                    game.Call("inserttodayScore");
                    game.Call("uploadscoretable");
                    // Upload is asynchronous, so the test waits until the stored XML holds Zed
                    // under both EightName and tOneName.
                    game.WaitFor(() => server.Table.Contains("<EightName>Zed</EightName>") && server.Table.Contains("<tOneName>Zed</tOneName>"));
                }
                // A fresh session downloads the table when it is constructed, so what it shows is
                // what the server stored, not the first session's state.
                using (var game = new Session(server))
                {
                    // At 20000, Zed sits eighth, between Gale and the 15000 entry now in ninth
                    // place.
                    Assert.Equal(new[] { "Gale", "Zed", "Hawk", "Iris" }, new[] { 7, 8, 9, 10 }.Select(i => game.Text("tablename" + i)));
                    Assert.Equal(new[] { "20000", "15000" }, new[] { game.Text("tablescore8"), game.Text("tablescore9") });
                    game.Run("enter n8");
                    Assert.Equal(new[] { "Zed", "1" }, new[] { game.Text("detailname"), game.Text("detailzone") });
                    Assert.NotEqual("", game.Text("detailquote"));
                    // changetable switches the display to the other table, where Zed ranks first.
                    game.Run("click changetable");
                    Assert.Equal(new[] { "Zed", "20000" }, new[] { game.Text("tablename1"), game.Text("tablescore1") });
                }
            }
            finally { server.Stop(); }
        }

        [Fact]
        public void AnAnonymousScore_IsSavedWithTheQuoteTypedBracesAndAll_AndAFailedSaveSaysSo()
        {
            // This session owns its server, so stopping it below cuts the game off for the failure
            // half of the test.
            using (var game = new Session())
            {
                game.Set("score", 60000);
                game.Set("endflag", 3);
                // inserttodayScore runs before any quote is typed, so the today entry gets the
                // game's own quote. insertScore runs afterwards and keeps the typed quote, brace
                // included.
                game.Call("inserttodayScore");
                game.On(page => ((TextBox)page.FindName("finalquotebox")).Text = "Bye :-}");
                game.Call("insertScore");
                game.Call("uploadscoretable");
                game.WaitFor(() => game.Server.Table.Contains("<OneName>Anonymous</OneName>") && game.Server.Table.Contains("<OneQuote>Bye :-}</OneQuote>"));
                Assert.Contains("<tOneName>Anonymous</tOneName>", game.Server.Table);
                Assert.Contains("<tOneQuote>Death by self destruction</tOneQuote>", game.Server.Table);
                game.WaitFor(() => game.Text("hscorebox") == "60000");

                // Once the server is stopped, the proxy points at a closed port, so the next
                // upload and download both fail.
                game.Server.Stop();
                game.Call("uploadscoretable");
                // A failed upload shows in the high-score box, while a failed download replaces
                // the end message.
                game.WaitFor(() => game.Text("hscorebox") == "SCORE NOT SAVED");
                game.Call("download_scoretable");
                game.WaitFor(() => game.Text("endmessage") == "The score table could not be reached - your score was not saved");
            }
        }

        [Fact]
        public void RammingTheLastBaddieOfAZoneBeyondTen_GoesOnToTheNextZone()
        {
            using (var game = new Session(false))
            {
                game.StartGame();
                // Zone 11 with a kill target of one makes the single baddie added below the last
                // of its zone.
                game.Set("level", 11);
                game.Set("killtarget", 1);
                // On needs a result, so the lambda returns a dummy 0.
                game.On(page => { ((Panel)page.FindName("BaddieSurface")).Children.Add(new Baddie(60, 180, 1)); return 0; });
                game.WaitFor(() => game.Field<int>("level") == 12);
                Assert.Equal("Zone 12", game.Text("line1"));
            }
        }

        [Fact]
        public void SixMinterceptorsFromTwoBoxes_LeaveNoHitsToTheNextGame_AndAllFallToTheSmartBomb()
        {
            using (var game = new Session(false))
            {
                // This runs twice below, so both games start from the same six-nastie state.
                Action sixMinterceptors = () =>
                {
                    game.StartGame();
                    foreach (var k in new[] { 1, 3 })
                    {
                        // The stubbed chance answers 28 for a 1–32 draw and k for a 1–4 draw, and
                        // every other draw gets its lower bound. With k taking 1 and then 3, the
                        // two bonus boxes together yield six nasties.
                        game.Set("random", new Chance((min, max) => min == 1 && max == 32 ? 28 : min == 1 && max == 4 ? k : min));
                        game.Call("New_Bonus");
                        game.Call("Bonus_Hit");
                    }
                    Assert.Equal(6, game.Count("NastieSurface"));
                };
                sixMinterceptors();
                game.Run("press Q");
                game.WaitFor(() => game.Shown("playagain"));
                game.Run("click playagainbutt");
                // Hit counts left over from the first game must all be reset by playing again.
                Assert.All(game.Field<int[]>("nHitCount"), hits => Assert.Equal(0, hits));

                sixMinterceptors();
                // Field hands back the game's own array, so setting these entries changes the hit
                // counts the smart bomb sees.
                var hitCounts = game.Field<int[]>("nHitCount");
                for (int i = 0; i < 6; i++) hitCounts[i] = 5;
                game.Run("press B");
                Assert.Equal(0, game.Count("NastieSurface"));
            }
        }

        [Fact]
        public void ShotsAtOtherEnemies_TouchNeitherASurferNorTheOtherMissilesCourse()
        {
            using (var game = new Session(false))
            {
                // Lowest makes every draw take its lower bound, so the spawns are repeatable.
                game.Set("random", Chance.Lowest);
                game.Call("add_surfmin");
                game.Call("add_microcluster", 400, 200, 0);
                game.On(page => { ((Panel)page.FindName("MissleSurface")).Children.Add(new Missle(400, 200)); return 0; });
                // specials resolves the missile against both targets: the micro cluster is gone,
                // while the surfer remains.
                game.Call("specials");
                Assert.Equal(new[] { 0, 1 }, new[] { game.Count("MicroSurface"), game.Count("SurfSurface") });

                game.On(page =>
                {
                    ((Panel)page.FindName("ClusterSurface")).Children.Add(new Cluster(400, 200));
                    var missiles = ((Panel)page.FindName("NastMissleSurface")).Children;
                    missiles.Add(new NastieMissle(405, 205, 1));
                    missiles.Add(new NastieMissle(100, 100, 2));
                    return 0;
                });
                // Markers 1 and 2 tag the two missiles' slots, so the test can tell which one was
                // removed.
                game.Field<double[]>("nMisX")[0] = 1;
                game.Field<double[]>("nMisX")[1] = 2;
                game.Call("clusteraction");
                Assert.Equal(1, game.Count("NastMissleSurface"));
                // Only the missile next to the cluster is removed, and the survivor's entry moves
                // down to slot 0, keeping the per-missile arrays in step with the surface's
                // children.
                Assert.Equal(2, game.Field<double[]>("nMisX")[0]);
            }
        }
    }
}
