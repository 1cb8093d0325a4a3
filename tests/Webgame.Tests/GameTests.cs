/*
 * Plays the game end to end, one test per feature, by sending a Session the host's command words
 * (click, enter, leave, move, press, down, up, type, wait). Each test then checks the visibility,
 * text, size and Canvas position of named elements, fields of the game and, for a stored score,
 * the table held by the score server. Outcomes that depend on chance are pinned by setting the
 * "random" field to a Chance. Timed events are made due by backdating fields such as bonustime,
 * rndevent and beginTime before the key press that follows. Tests that touch the served tables
 * build Session with no argument; all others pass false.
 */
using System.Windows;
using System.Windows.Controls;
using Xunit;

namespace Webgame.Tests
{
    // One test for each thing a player does, played through the page as a user plays it.
    public class GameTests
    {
        [Fact]
        public void Launch_ShowsStartScreenWithTheServersScoreTable()
        {
            using (var game = new Session())
            {
                Assert.True(game.Shown("StartScreen") && game.Shown("Start_Game") && game.Shown("scoretable"));
                // This value is polled rather than asserted at once; the awaited 50000 is the same
                // score the first table row is then checked to hold.
                game.WaitFor(() => game.Text("hscorebox") == "50000");
                Assert.Equal("THE BEST OF THE BEST", game.Text("tabutxt"));
                Assert.Equal(new[] { "Ace", "50000", "Jet", "5000" }, new[] { game.Text("tablename1"), game.Text("tablescore1"), game.Text("tablename10"), game.Text("tablescore10") });
                Assert.False(game.Shown("endDetails") || game.Shown("levtext"));
            }
        }

        [Fact]
        public void StoryAndInstructions_OpenAndClose()
        {
            using (var game = new Session(false))
            {
                game.Run("click storybutt");
                Assert.True(game.Shown("story"));
                game.Run("click story_close");
                Assert.False(game.Shown("story"));

                // furtherbut opens furtherDetails alongside howtoplay, and instclose then closes
                // them one at a time: furtherDetails on the first click, howtoplay on the second.
                game.Run("click instructions", "click furtherbut");
                Assert.True(game.Shown("howtoplay") && game.Shown("furtherDetails"));
                game.Run("click instclose");
                Assert.True(game.Shown("howtoplay") && !game.Shown("furtherDetails"));
                game.Run("click instclose");
                Assert.False(game.Shown("howtoplay"));
            }
        }

        [Fact]
        public void SoundAndAutofireButtons_Toggle()
        {
            using (var game = new Session(false))
            {
                // Both toggles are clicked together, so every caption and field is checked after
                // one click, and again after a second click returns them to their starting state.
                game.Run("click soundbutt", "click autobutt");
                Assert.Equal("Sound : Off", game.Text("soundbuttxt"));
                Assert.Equal("Autofire : On", game.Text("autobuttxt"));
                Assert.True(game.Field<bool>("mute") && game.Field<bool>("auto"));
                game.Run("click soundbutt", "click autobutt");
                Assert.Equal("Sound : On", game.Text("soundbuttxt"));
                Assert.Equal("Autofire : Off", game.Text("autobuttxt"));
            }
        }

        [Fact]
        public void ScoreTables_SwitchAndShowARowsDetails()
        {
            using (var game = new Session())
            {
                // The first click switches to today's table, whose first score must then differ
                // from the all-time 50000; the second click switches back before row n2 is
                // entered.
                game.Run("click changetable");
                Assert.Equal("THE BEST OF TODAY", game.Text("tabutxt"));
                Assert.NotEqual("50000", game.Text("tablescore1"));
                game.Run("click changetable", "enter n2");
                Assert.Equal("THE BEST OF THE BEST", game.Text("tabutxt"));
                Assert.True(game.Shown("gamedetails"));
                // Entering row n2 shows that row's details (Blaze, 45000) and dims row n1 to 0.3
                // opacity until the mouse leaves.
                Assert.Equal(new[] { "Blaze", "45000" }, new[] { game.Text("detailname"), game.Text("detailscore") });
                Assert.Equal(0.3, game.Element("n1").Opacity);
                game.Run("leave n2");
                Assert.False(game.Shown("gamedetails"));
            }
        }

        [Fact]
        public void StartGame_Zone1WithItsBaddieOxygenAndZoneBonus()
        {
            using (var game = new Session(false))
            {
                // The zone banner is checked right after the click, but the start screen hides
                // only later, so that step is awaited.
                game.Run("click Start_Game");
                Assert.True(game.Shown("levtext"));
                Assert.Equal("Zone 1", game.Text("line1"));
                game.WaitFor(() => !game.Shown("StartScreen"));
                Assert.True(game.Shown("ship"));
                Assert.Equal(1, game.Count("BaddieSurface"));
                Assert.Equal(10, game.Count("ParticSurface"));
                // Both the zone bonus text and the oxygen bar must fall over time, so the test
                // waits until the bonus is under 8000 and the bar is narrower than 224.
                game.WaitFor(() => int.Parse(game.Text("bonustxtbox")) < 8000 && game.Element("oxybox").Width < 224);
            }
        }

        [Fact]
        public void FlyTheShip_MovesWhileHeldThenDriftsToAStop()
        {
            using (var game = new Session(false))
            {
                game.StartGame();
                // Taking the reset position that PlayAgain asserts (left 50, top 180) as the
                // start, held > 100 means more than 50 units covered in about 400 ms of holding
                // Right.
                game.Run("down Right", "wait 400");
                double held = Canvas.GetLeft(game.Element("ship"));
                Assert.True(held > 100, "moved to " + held);
                game.Run("up Right");
                double released = Canvas.GetLeft(game.Element("ship"));
                // The ship keeps moving after release, so its position at release is compared with
                // the one 800 ms later; a further 200 ms with no change shows it has come to rest.
                game.Run("wait 800");
                double drifted = Canvas.GetLeft(game.Element("ship"));
                Assert.True(drifted > released, "drifted from " + released + " to " + drifted);
                game.Run("wait 200");
                Assert.Equal(drifted, Canvas.GetLeft(game.Element("ship")));
                // Holding K for 300 ms must leave the top under 150, that is, higher on screen
                // than the reset top of 180.
                game.Run("down K", "wait 300", "up K");
                Assert.True(Canvas.GetTop(game.Element("ship")) < 150);
            }
        }

        [Fact]
        public void Shoot_HitScoresAndRaisesTheMultiplier()
        {
            using (var game = new Session(false))
            {
                game.StartGame();
                // One press fires one shot; the hit is awaited through the multiplier reaching 2,
                // by which time the score is 150 and shotkills is 1.
                game.Run("press Space");
                Assert.Equal(1, game.Field<int>("shots"));
                game.WaitFor(() => game.Text("multibox") == "2");
                Assert.Equal("150", game.Text("scorebox"));
                Assert.Equal(1, game.Field<int>("shotkills"));
            }
        }

        [Fact]
        public void SmartBomb_ClearsTheScreenWhileBombsLast()
        {
            using (var game = new Session(false))
            {
                game.StartGame();
                // The counts trace two bombs: the first press leaves 1 and scores 100, the second
                // leaves 0, and the third finds none, so usedbombs stops at 2.
                game.Run("press B");
                Assert.Equal("1", game.Text("bombbox"));
                Assert.Equal("100", game.Text("scorebox"));
                game.Run("press B", "press B");
                Assert.Equal("0", game.Text("bombbox"));
                Assert.Equal(2, game.Field<int>("usedbombs"));
            }
        }

        [Fact]
        public void ClearAZone_NextZoneAtTheKillTargetWithItsBonuses()
        {
            using (var game = new Session(false))
            {
                // The Chance is set before StartGame, so any draw the start makes already uses it;
                // the first shot's kill is awaited before FlyTo(50, 11) moves the ship.
                game.Set("random", Chance.Lowest);
                game.StartGame();
                game.Run("press Space");
                game.WaitFor(() => game.Field<int>("shotkills") == 1);
                game.FlyTo(50, 11);
                // The condition itself shoots and waits, so each poll fires once more and pauses
                // 250 ms until level reads 2.
                game.WaitFor(() =>
                {
                    game.Run("press Space", "wait 250");
                    return game.Field<int>("level") == 2;
                }, 20000);
                // At level 2, the kills by shot, crossfire and ramming add up to 5; zone 2 then
                // raises killtarget to 8 and starts with two baddies.
                Assert.Equal(5, game.Field<int>("shotkills") + game.Field<int>("crossfirekills") + game.Field<int>("ramkills"));
                // The bonus lines give 1 second of oxygen and 1 percent of shield; the zone bonus
                // amount is left open, and only its label is checked.
                Assert.Equal(new[] { "Zone 2", "Oxygen Bonus: 1secs", "Shield Bonus: 1%" }, new[] { game.Text("line1"), game.Text("line3"), game.Text("line4") });
                Assert.StartsWith("Zone Bonus: ", game.Text("line2"));
                Assert.Equal(8, game.Field<int>("killtarget"));
                Assert.Equal(2, game.Count("BaddieSurface"));
            }
        }

        [Fact]
        public void MysteryBox_AppearsOnAKeyReleaseAndGivesItsEffect()
        {
            using (var game = new Session(false))
            {
                game.Set("random", Chance.Lowest);
                game.StartGame();
                // Backdating bonustime by a minute and pressing Left is enough for BonusArrive to
                // show and for one box to appear on BonusSurface; FlyTo(170, 12) then flies the
                // ship until the box is collected.
                game.Set("bonustime", DateTime.Now.AddMinutes(-1));
                game.Run("press Left");
                Assert.True(game.Shown("BonusArrive"));
                Assert.Equal(1, game.Count("BonusSurface"));
                game.FlyTo(170, 12);
                game.WaitFor(() => game.Field<int>("mysteryboxes") == 1);
                Assert.Equal(0, game.Count("BonusSurface"));
                // With this Chance in place, the box's effect is the 1000 score bonus.
                Assert.Equal(new[] { "1000", "SCORE BONUS" }, new[] { game.Text("line1"), game.Text("line2") });
            }
        }

        [Fact]
        public void RandomEvents_MeteorsMinterceptorsClustersThatSplitSurfersAndMinstars()
        {
            using (var game = new Session(false))
            {
                game.StartGame();
                foreach (var kind in new[] { 1, 2, 3, 4 })
                {
                    // The four passes answer the 1-to-5 draw with 1, 2, 3 and 4 in turn and every
                    // other draw with its minimum; backdating rndevent and pressing Left triggers
                    // each event, leaving a meteor, a nastie, a cluster and a surfer.
                    game.Set("random", new Chance((min, max) => min == 1 && max == 5 ? kind : min));
                    game.Set("rndevent", DateTime.Now.AddMinutes(-1));
                    game.Run("press Left");
                }
                Assert.True(game.Shown("MeteorSurface"));
                Assert.Equal(new[] { 1, 1, 1 }, new[] { game.Count("NastieSurface"), game.Count("ClusterSurface"), game.Count("SurfSurface") });
                // The cluster's split is awaited as any child appearing on MiniSurface or
                // MicroSurface.
                game.WaitFor(() => game.Count("MiniSurface") + game.Count("MicroSurface") > 0, 15000);

                game.Set("random", Chance.Lowest);
                // The minstar is added 135 units right of and 6 units below the ship, and the test
                // waits for angels to reach 1.
                game.Call("add_minstar", game.Field<double>("shipx") + 135, game.Field<double>("shipy") + 6);
                game.WaitFor(() => game.Field<int>("angels") == 1);
            }
        }

        [Fact]
        public void Damage_ShieldDrainsLightsWarnAndUltraShieldWearsOff()
        {
            using (var game = new Session(false))
            {
                // Every 1-to-32 draw answers 15 and every other draw its minimum; with this in
                // place, zone 1's damage brings shieldstrength to 194, and the later mystery box
                // gives ULTRA-SHIELD.
                game.Set("random", new Chance((min, max) => min == 1 && max == 32 ? 15 : min));
                game.StartGame();
                game.WaitFor(() => game.Element("shieldbox").Width < 224);
                Assert.Equal(194, game.Field<int>("shieldstrength"));

                // Backdating beginTime by 120 seconds and pressing Left is enough to show
                // oxylight.
                game.Set("beginTime", DateTime.Now.AddSeconds(-120));
                game.Run("press Left");
                Assert.True(game.Shown("oxylight"));

                game.Set("bonustime", DateTime.Now.AddMinutes(-1));
                game.Run("press Left");
                game.FlyTo(170, 12);
                game.WaitFor(() => game.Shown("spath"));
                Assert.Equal("ULTRA-SHIELD", game.Text("line1"));
                Assert.True(GlobalVariable.shields);
                // The ultra-shield must wear off by itself: spath hides and GlobalVariable.shields
                // turns false again within the 7000 given to WaitFor.
                game.WaitFor(() => !game.Shown("spath"), 7000);
                Assert.False(GlobalVariable.shields);
            }
        }

        [Fact]
        public void GameOver_QuitShowsTheFinalStatistics()
        {
            using (var game = new Session(false))
            {
                game.StartGame();
                // After one shot and Q, the statistics show zone 1, one kill and one shot, and the
                // final score repeats scorebox; name entry stays hidden in this Session built with
                // false.
                game.Run("press Space", "press Q");
                game.WaitFor(() => game.Shown("endDetails"));
                Assert.False(game.Shown("ship"));
                Assert.Equal("You Self Destructed!", game.Text("endmessage"));
                Assert.Equal(game.Text("scorebox"), game.Text("finalscorebox"));
                Assert.Equal(new[] { "1", "1", "1" }, new[] { game.Text("finalzonebox"), game.Text("finalkillbox"), game.Text("finalshotbox") });
                Assert.True(game.Shown("playagain") && !game.Shown("nameentry"));
            }
        }

        [Fact]
        public void EnterABestScore_NameGoesIntoTodaysTableAndToTheServer()
        {
            using (var game = new Session())
            {
                game.StartGame();
                // Unlike GameOver, this test plays for a second before Q, in a Session built with
                // no argument, and then name entry is shown.
                game.Run("wait 1000", "press Q");
                game.WaitFor(() => game.Shown("nameentry"));
                // The host splits a command into at most three words, so "type finalquotebox Hello
                // there" types the whole "Hello there", space included.
                game.Run("type finalnamebox Zed", "type finalquotebox Hello there", "click enterName");
                // The server's table is polled until the new name is in it; the quote is then
                // checked in the same table.
                game.WaitFor(() => game.Server.Table.Contains("<tOneName>Zed</tOneName>"));
                Assert.Contains("<tOneQuote>Hello there</tOneQuote>", game.Server.Table);
                // Playing again shows today's table, with the new name and the final score on its
                // first row.
                game.Run("click playagainbutt");
                Assert.Equal("THE BEST OF TODAY", game.Text("tabutxt"));
                Assert.Equal("Zed", game.Text("tablename1"));
                Assert.Equal(game.Text("finalscorebox"), game.Text("tablescore1"));
            }
        }

        [Fact]
        public void PlayAgain_ResetsAndAfterFourPlaysShowsRefresh()
        {
            using (var game = new Session(false))
            {
                // Each of the four plays starts, presses Right, quits and plays again. After every
                // reset the score is 0 and the ship is back at 50, 180, and only after the fourth
                // play does refresh show in place of Start_Game.
                for (int play = 1; play <= 4; play++)
                {
                    game.StartGame();
                    game.Run("press Right", "press Q");
                    game.WaitFor(() => game.Shown("playagain"));
                    game.Run("click playagainbutt");
                    Assert.True(game.Shown("StartScreen") && game.Shown("scoretable") && !game.Shown("endDetails"));
                    Assert.Equal("0", game.Text("scorebox"));
                    Assert.Equal(new[] { 50.0, 180.0 }, new[] { Canvas.GetLeft(game.Element("ship")), Canvas.GetTop(game.Element("ship")) });
                    Assert.Equal(play == 4, game.Shown("refresh"));
                    Assert.Equal(play < 4, game.Shown("Start_Game"));
                }
            }
        }

        [Fact]
        public void Sounds_PlayThroughTheirMediaElementsButNotWhenOff()
        {
            using (var game = new Session(false))
            {
                // intro.mp3 plays at launch, and switching tables prints "play multi2r.mp3" as the
                // last line.
                Assert.Contains("play intro.mp3", game.Output);
                game.Run("click changetable");
                Assert.EndsWith("play multi2r.mp3" + Environment.NewLine, game.Output);
                game.Run("click soundbutt");
                // Output is captured once sound is off and later compared whole, so any line
                // printed by the table switch, the hover, the start or the shot fails the test;
                // PlayCount must also stay 0.
                var before = game.Output;
                game.Run("click changetable", "enter storybutt", "click Start_Game");
                game.WaitFor(() => !game.Shown("StartScreen"));
                game.Run("press Space", "wait 300");
                Assert.Equal(before, game.Output);
                Assert.Equal(0, game.Field<int>("PlayCount"));
            }
        }

        [Fact]
        public void MenuCursor_FollowsTheMouseAndButtonsLightUp()
        {
            using (var game = new Session(false))
            {
                game.Run("move 200 100");
                // The cursor sits 7 units left of and above the mouse, so "move 200 100" puts it
                // at 193, 93.
                Assert.Equal(new[] { 193.0, 93.0 }, new[] { Canvas.GetLeft(game.Element("curs")), Canvas.GetTop(game.Element("curs")) });
                game.Run("enter Start_Game");
                Assert.Equal(1.0, game.Element("Start_Game").Opacity);
                game.Run("leave Start_Game");
                Assert.Equal(0.6, game.Element("Start_Game").Opacity);
                // Once the game starts the cursor hides and stops following the mouse, so a move
                // to 300 300 leaves it at left 193.
                game.Run("click Start_Game", "move 300 300");
                Assert.False(game.Shown("curs"));
                Assert.Equal(193.0, Canvas.GetLeft(game.Element("curs")));
            }
        }
    }
}
