/*
 * Handles the end of a run and the score tables around it. Bomb_All destroys every enemy on screen
 * for points, and updateshield turns an empty shield bar into a game-over condition by setting
 * endflag to 2. GameOver stops the loop, clears the screen through Bomb_All, works out a time
 * bonus and fades to the end screen. show_details then adds the bonus, fills in the statistics and
 * either offers name entry or shows a death message. Entering a name downloads the shared XML
 * table, whose completion handler may wipe, insert into and upload the daily and all-time top-ten
 * arrays (indexed 1 to 10, highest first) before the all-time table is drawn.
 */
using System;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Collections.Generic;
using System.IO.IsolatedStorage;
using System.Xml;
using System.Xml.Schema;
using System.IO;

namespace Webgame
{
    public partial class MainPage : UserControl
    {

        /// <summary>
        /// Clears every enemy surface at once around the ship. Each destroyed or hit enemy adds
        /// multi * 100 and then raises multi by one, so the chain keeps growing across all surfaces
        /// in turn: with multi at 3 and two surfers on screen, they add 300 and 400 and leave multi
        /// at 5. Totals and labels are refreshed once at the end rather than per enemy.
        /// </summary>
        private void Bomb_All()
        {
	    // The explosion is placed at the ship's current canvas position; ExpStoryboard3_Completed
	    // hides it again when its animation ends.
	    ExplosionSurface3.Visibility = Visibility.Visible;
            Canvas.SetLeft(ExplosionSurface3, Canvas.GetLeft(ship));
            Canvas.SetTop(ExplosionSurface3, Canvas.GetTop(ship));
            ExpStoryboard3.Begin();

	    // Every loop walks children from the last index down to 0, so removing child i never moves
	    // an unvisited child to a lower index.
	    int i = SurfSurface.Children.Count - 1;
            while (i > -1)
            {
                removeSurfer(i);
                score += multi * 100;
                multi++;
		bombkills++;
                i--;
            }

	    i = MicroSurface.Children.Count - 1;
            while (i > -1)
            {
                microhit(i);
		score += multi * 100;
                multi++;
		bombkills++;
                i--;
            }

	    i = MiniSurface.Children.Count - 1;
            while (i > -1)
            {
                minihit(i);
		score += multi * 100;
                multi++;
		bombkills++;
                i--;
            }

	    i = ClusterSurface.Children.Count - 1;
            while (i > -1)
            {
                clusterhit(i);
		score += multi * 100;
                multi++;
		bombkills++;
                i--;
            }


	    // Baddies are removed directly here, with a star spawned 10 pixels right of and below the
	    // removed child's position, and each one also raises badlevel.
	    i = BaddieSurface.Children.Count - 1;
            while (i > -1)
            {
	
           	add_minstar(Canvas.GetLeft(BaddieSurface.Children[i]) + 10, Canvas.GetTop(BaddieSurface.Children[i]) + 10);
                    BaddieSurface.Children.Remove(BaddieSurface.Children[i]);

		score += multi * 100;
                multi++;
		badlevel++;
		bombkills++;
                i--;
            }

	    // Nasties take one hit per bomb rather than dying outright; nHitCount and the other
	    // n-prefixed arrays are parallel to NastieSurface.Children by index.
	    i = NastieSurface.Children.Count - 1;
            while (i > -1)
            {

		// Hit counts 1 to 6 each pick their own sound, 24 to 29.
		nHitCount[i]++;

                if (nHitCount[i] == 1)
                {
                    sound(24);
                }
                if (nHitCount[i] == 2)
                {
                    sound(25);
                }
                if (nHitCount[i] == 3)
                {
                    sound(26);
                }
                if (nHitCount[i] == 4)
                {
                    sound(27);
                }
                if (nHitCount[i] == 5)
                {
                    sound(28);
                }
                if (nHitCount[i] == 6)
                {
                    sound(29);
                }


                // On the sixth hit the nastie dies. Its per-nastie state is shifted down one slot
                // from i upward, so the arrays stay aligned with the children after the removal
                // below. Because the walk is backward, only entries already visited move.
                if (nHitCount[i] >= 6)
                {
                    for (int iMove = i; iMove < NastieSurface.Children.Count; iMove++)
                    {
                        nMoveX[iMove] = nMoveX[iMove + 1];
                        nMoveY[iMove] = nMoveY[iMove + 1];
                        nLastFire[iMove] = nLastFire[iMove + 1];
                        nStartMove[iMove] = nStartMove[iMove + 1];
                        nNextFire[iMove] = nNextFire[iMove + 1];
                        nEndMove[iMove] = nEndMove[iMove + 1];
                        nHitCount[iMove] = nHitCount[iMove + 1];
                        nType[iMove] = nType[iMove + 1];

                    }

		// The star appears 30 right of and 15 below the nastie's position, which is read before
		// the child is removed.
		add_minstar(Canvas.GetLeft(NastieSurface.Children[i]) + 30, Canvas.GetTop(NastieSurface.Children[i]) + 15);
                    NastieSurface.Children.Remove(NastieSurface.Children[i]);
                }

		// Points and a bomb kill are counted for every nastie hit, whether or not this hit
		// destroyed it.
		score += multi * 100;
                multi++;
		bombkills++;
                i--;
            }


	 update_score();
	 multibox.Text = multi.ToString();
         badfire = DateTime.Now;
         // bombbox shows smartbombs as it stands; this method does not change that count.
         bombbox.Text = smartbombs.ToString();

         // killtarget rises by one per call, however many enemies were cleared.
         killtarget++;
        }


        /// <summary>
        /// Hides the bomb explosion once its storyboard finishes, so it is not left visible over
        /// the play area.
        /// </summary>
        private void ExpStoryboard3_Completed(object sender, EventArgs e)
        {
            ExplosionSurface3.Visibility = Visibility.Collapsed;
        }



        /// <summary>
        /// Starts a shield lasting a random 5 to 19 whole seconds, since Random.Next excludes its
        /// upper bound. The running shield animation is stopped first, so a new pickup restarts
        /// with the new length instead of continuing the old one. The ship's shop1 animation and
        /// anishield are given the same duration.
        /// </summary>
        private void Shield()
        {
            sound(30);
            ship.anishield.Stop();

            int shieldduration = random.Next(5, 20);

            ship.spath.Visibility = Visibility.Visible;
            Duration temp = new Duration(TimeSpan.FromSeconds(shieldduration));
            ship.shop1.Duration = temp;
            ship.anishield.Duration = temp;

            ship.anishield.Begin();

            GlobalVariable.shields = true;
        }


        /// <summary>
        /// Clamps shieldstrength and redraws the shield bar from it; call it after any change to
        /// shieldstrength.
        /// </summary>
        private void updateshield()
        {
            // Comparing against the bar's current width, before it is redrawn, detects a drop
            // since the last redraw and plays the damage flash.
            if (shieldstrength < shieldbox.Width)
            {
                dameu.Visibility = Visibility.Visible;
                dameusb.Begin();
            }
            // An empty shield ends play: the fire key handlers are detached so no more shots can
            // be fired, and endflag 2 records the cause for the end-of-game messages.
            if (shieldstrength <= 0)
            {
                shieldstrength = 0;
                this.KeyDown -= new KeyEventHandler(Fire_KeyDown);
                this.KeyUp -= new KeyEventHandler(Fire_KeyUp);
                endflag = 2;
            }
            else
            {
                // 224 is the bar's full width, so strength is capped at what the bar can show.
                if (shieldstrength > 224)
                {
                    shieldstrength = 224;
                }
                else
                {
                    // The low-shield warning is latched by slight. Its animation and sound 12
                    // start once when strength falls below 50 and stop once strength rises above
                    // 50; at exactly 50 the current state is kept.
                    if (shieldstrength < 50 && slight == false)
                    {
                        shieldlight.Visibility = Visibility.Visible;
                        slight = true;
                        lightani2.Begin();
                        sound(12);
                    }
                    else
                    {
                        if (shieldstrength > 50 && slight == true)
                        {
                            slight = false;
                            lightani2.Stop();
                            shieldlight.Visibility = Visibility.Collapsed;
                        }
                    }
                }
            }
            // The bar shrinks toward a fixed right edge at 129 + 224: at strength 100 it is 100
            // wide and its left edge is at 129 + 124 = 253.
            shieldbox.Width = shieldstrength;
            Canvas.SetLeft(shieldbox, 129 + (224 - shieldstrength));
        }

        /// <summary>
        /// Hides the damage flash once its storyboard finishes.
        /// </summary>
        private void dameusb_Completed(object sender, EventArgs e)
        {
            dameu.Visibility = Visibility.Collapsed;
        }




        /// <summary>
        /// Stops play and moves to the end screen. endflag must already hold the cause: 1 for
        /// oxygen, 2 for shields, 3 for self destruction, as the end messages use it.
        /// </summary>
        private void GameOver()
        {
            gameLoop.Stop();
            ship.Visibility = Visibility.Collapsed;
	    // Bomb_All clears the remaining enemies and adds their chain points to the final score.
	    Bomb_All();

            // calculate overall time.
            elapsed = now - beginTime;

            // The bar for the resource that ran out is emptied, so the end screen shows it at
            // zero.
            if (endflag == 1)
 	    {
		oxybox.Width = 0;
	    }

            if (endflag == 2)
 	    {
		shieldbox.Width = 0;
	    }

	    // Whole seconds survived, truncated, are worth 200 points each, so 95.7 seconds gives a
	    // bonus of 19000. The bonus is only displayed here; show_details adds it to score later.
	    finaltime = (int)elapsed.TotalSeconds;

	    timebonus = 200 * finaltime;

            // The background music is rewound as well as stopped, so the next run plays it from
            // the beginning.
            BGmusic.Stop();
            BGmusic.Position = TimeSpan.Zero;
            sound(31);
            FadeOut();
	}


        private void FadeOut()
        {
            // The screen is made visible at opacity 0 before endfade starts, so whatever endfade
            // animates begins from invisible rather than from the last opacity.
            StartScreen.Opacity = 0.0;
            StartScreen.Visibility = Visibility.Visible;

       	    line1.Text = "GAME OVER";
	    line2.Text = "";
 	    line3.Text = "Overall Time Bonus: " + timebonus.ToString();
	    line4.Text = "";

            endfade.Begin();
	    textfun.Begin();

          }


        /// <summary>
        /// Fills in the end-of-game statistics, settles the time bonus into the score and chooses
        /// between name entry and a plain death message.
        /// </summary>
        private void show_details(object sender, EventArgs e)
	{

            // The mouse handlers are attached again and the cursor is shown, so the player can use
            // the end screen's controls.
            this.MouseMove += new MouseEventHandler(Canvas_MouseMove);
            this.MouseEnter += new MouseEventHandler(Canvas_MouseEnter);
            this.MouseLeave += new MouseEventHandler(Canvas_MouseLeave);

	    curs.Visibility = Visibility.Visible;
	    curs.Opacity = 1.0;

		
		int tbextra;

	        // The bonus is moved rather than copied: timebonus is zeroed after it is added, so a
	        // second call would add nothing more.
	        tbextra = timebonus;
                timebonus = 0;
                score += tbextra;
                scorebox.Text = score.ToString();
	        bonustxtbox.Text = "0";

	        // Total kills combine four separately counted sources, including bombkills from
	        // Bomb_All, which also counts the enemies cleared by GameOver.
	        finalkill = shotkills + crossfirekills + ramkills + bombkills;

                finalacur = 0;

                // Accuracy is the truncated percentage of shots that killed, worked out in doubles
                // so the division does not round down to zero: 45 kills from 120 shots gives 37.
                // With no shot kills it stays 0.
                if (shotkills > 0)
                {
                    //accuracy is killed/shots
                    double d1 = shotkills;
                    double d2 = shots;
                    double d3 = 100 * (d1/d2);

                    finalacur = (int)d3;

                }
            finalscorebox.Text = score.ToString();
	    finalzonebox.Text = level.ToString();
	    finaltimebox.Text = finaltime.ToString();
	    finalkillbox.Text = finalkill.ToString();
	    finalmissbox.Text = lostbad.ToString();
	    finalshotbox.Text = shots.ToString();
	    finalacurbox.Text = finalacur.ToString();
	    finalmultibox.Text = maxmulti.ToString();
	    finalbombbox.Text = usedbombs.ToString();
	    finalsoulbox.Text = angels.ToString();
 	    finalbonusbox.Text = mysteryboxes.ToString();
	    endDetails.Visibility = Visibility.Visible;

	    submitAndShowHighScoreCtrlDemo("YOUR_APPLICATION_KEY", "YOUR_APPLICATION_SECRET", alsavio, "AlsavioHighScore", score, "MinSoulsCollected", angels);


	    // The download handler sets enterscore to the lowest entry of the daily table, so name
	    // entry is offered only to a score that beats it. Otherwise the cause from endflag is
	    // shown and play again is offered straight away.
	    if (score > enterscore)
	    {
	        nameentry.Visibility = Visibility.Visible;
	    }
	    else
	    {
		switch (endflag)
		    {
		   	case 1:
				endmessage.Text = "Bad Luck! You ran out of oxygen.";
				break;
		    	case 2:
				endmessage.Text = "Bad Luck! You ran out of shields.";
				break;
		    	case 3:
				endmessage.Text = "You Self Destructed!";
				break;
		    	}
		playagain.Visibility = Visibility.Visible;
	    }
	}

        public static void submitAndShowHighScoreCtrlDemo(string applicationKey, string applicationSecret, Panel parentPanel, string eventType, double highScoreValue, string eventType2, double highSoulValue)
        {
        }

        /// <summary>
        /// Hides name entry and starts the asynchronous score download. Insertion and upload happen
        /// later in downloader_ScoreTableCompleted, which reads finalnamebox and finalquotebox at
        /// that point. Play again is shown at once, without waiting for the download.
        /// </summary>
        private void enterName_Click(object sender, MouseEventArgs e)
        {
            nameentry.Visibility = Visibility.Collapsed;
            download_scoretable();

	    playagain.Visibility = Visibility.Visible;
        }
 
        /// <summary>
        /// Inserts the finished run into the all-time arrays, using the name and quote typed on the
        /// end screen. Call it only when score beats scorearray[10], as the download handler does;
        /// entries 1 to 10 must already be ordered highest first.
        /// </summary>
        public void insertScore()
	    {
            name = "";
	    string quote = "";


	    // With no name, the entry is stored as Anonymous, and a missing quote is replaced by one
	    // naming the cause from endflag. An endflag value other than 1 to 3 leaves the quote
	    // empty.
	    if (finalnamebox.Text == "")
		{
		name = "Anonymous";
	        if (finalquotebox.Text == "")
		   {
		   switch (endflag)
		   {
		   case 1:
				quote = "Death by lack of oxygen";
				break;
		   case 2:
				quote = "Death by lack of shields";
				break;
		   case 3:
				quote = "Death by self destruction";
				break;
		   }
		   }
	        else
		   {
		   quote = finalquotebox.Text;
		   }
		}
	    else
		{
          	    name = finalnamebox.Text;
	                if (finalquotebox.Text == "")
		        {
                        // Random.Next(1, 27) yields 1 to 26, so every draw matches a case below.
                        // Cases 17 and 19 carry the same text, which makes that text twice as
                        // likely as any other.
                        switch (random.Next(1, 27))
   		        {
  	                    case 1:quote = "R.I.P.";
				break;
  	                    case 2:quote = "When will you ever learn?";
				break;
  	                    case 3:quote = "Say hello to Lumbergh for me";
				break;
  	                    case 4:quote = "P.C. Load Letter...";
				break;
  	                    case 5:quote = "Its not that I'm lazy. Its that I just dont care.";
				break;
  	                    case 6:quote = "Let off some steam bennet";
				break;
  	                    case 7:quote = "If I don't survive this tell my wife hello";
				break;
  	                    case 8:quote = "Kiss my shiny metal ass";
				break;
  	                    case 9:quote = "There is a new quest card at the guild for you, whats that?";
				break;
  	                    case 10:quote = "I didnt expect to see you again so SPOON";
				break;
  	                    case 11:quote = "1729";
				break;
  	                    case 12:quote = "That does not fempute";
				break;
  	                    case 13:quote = "Dont you worry about blank";
				break;
  	                    case 14:quote = "Blank? BLANK?";
				break;
  	                    case 15:quote = "Me want snoo snoo...";
				break;
  	                    case 16:quote = "We are not in Kansas anymore";
				break;
  	                    case 17:quote = "Looks like somebodys got a case of the Mondays...";
				break;
  	                    case 18:quote = "We need to talk about your TPS Reports";
				break;
  	                    case 19:quote = "Looks like somebodys got a case of the Mondays...";
				break;
  	                    case 20:quote = "Cheese it !";
				break;
  	                    case 21:quote = "All your base are belong to us !";
				break;
  	                    case 22:quote = "An excellent suggestion Sir with just two minor drawbacks...";
				break;
  	                    case 23:quote = "Smoke me a kipper I will be back for breakfast.";
				break;
  	                    case 24:quote = "We are talking jape of the decade.";
				break;
  	                    case 25:quote = "Purple alert !  Purple alert !";
				break;
  	                    case 26:quote = "Time for tea and cakes for tea and cake time";
				break;
			    }
		        }
		    else
		        {
		            quote = finalquotebox.Text;
		        }
		    }



	    // Each of these characters in name and quote is replaced by a space, so the length is
	    // unchanged and none of them reaches the stored table.
	    name = name.Replace("\'"," ");
	    name = name.Replace("/"," ");
	    name = name.Replace("<"," ");
	    name = name.Replace(">"," ");
	    name = name.Replace("^"," ");
	    name = name.Replace("."," ");
	    name = name.Replace("&"," ");
	    name = name.Replace("@"," ");
	    name = name.Replace("["," ");
	    name = name.Replace("]"," ");
	    name = name.Replace("\""," ");

	    quote = quote.Replace("\'"," ");
	    quote = quote.Replace("/"," ");
	    quote = quote.Replace("<"," ");
	    quote = quote.Replace(">"," ");
	    quote = quote.Replace("^"," ");
	    quote = quote.Replace("."," ");
	    quote = quote.Replace("&"," ");
	    quote = quote.Replace("@"," ");
	    quote = quote.Replace("["," ");
	    quote = quote.Replace("]"," ");
	    quote = quote.Replace("\""," ");




            // Scanning from 10 down to 1 leaves j at the highest-ranked slot whose score is
            // beaten. With 900, 700 and 500 in slots 1 to 3 and a run of 600, slots 10 down to 3
            // all match but slot 2 does not, so j ends at 3.
            int i = 10;
            int j = 0;
            while (i > 0)
            {
                if (score > scorearray[i])
                {
                    j = i;
                }
                i--;
            }


            // Entries j to 9 move down one slot, working from the bottom so nothing is overwritten
            // before it is copied; the old tenth entry is lost. Slot j itself is overwritten
            // below.
            i = 10;

            while (i > (j - 1))
            {
                scorearray[i] = scorearray[i - 1];
                namearray[i] = namearray[i - 1];
	        zonearray[i] = zonearray[i - 1];
	        timearray[i] = timearray[i - 1];
	        killarray[i] = killarray[i - 1];		
                acurarray[i] = acurarray[i - 1];
	        escapearray[i] = escapearray[i - 1];
	        shotsarray[i] = shotsarray[i - 1];
	        autoarray[i] = autoarray[i - 1];
	        multiarray[i] = multiarray[i - 1];
	        bombarray[i] = bombarray[i - 1];
	        blockarray[i] = blockarray[i - 1];
	        angelarray[i] = angelarray[i - 1];
	        quotearray[i] = quotearray[i - 1];
		codeatharray[i] = codeatharray[i - 1];
	        datearray[i] = datearray[i - 1];

                i--;
            }

// The auto setting is stored as 1 or 0 so that it fits the integer arrays read from the table.
int autoflag;

		if (auto == true)
		{
		autoflag = 1;
		}
		else
		{
		autoflag = 0;
		}

	        scorearray[j] = score;
	        namearray[j] = name;
	        zonearray[j] = level;
	        timearray[j] = finaltime;
	        killarray[j] = finalkill;		
	        acurarray[j] = finalacur;
	        escapearray[j] = lostbad;
	        shotsarray[j] = shots;
autoarray[j]=autoflag;
	        multiarray[j] = maxmulti;
	        bombarray[j] = usedbombs;
	        blockarray[j] = mysteryboxes;
	        angelarray[j] = angels;
	        quotearray[j] = quote;
		codeatharray[j] = endflag;
	        // The all-time table records the date of the run.
	        datearray[j] = DateTime.Now.ToShortDateString();

        }


        /// <summary>
        /// Performs the same steps as insertScore but on the daily, t-prefixed arrays, and likewise
        /// must be called only when score beats tscorearray[10].
        /// </summary>
        public void inserttodayScore()
	    {
		name = "";
	    string quote = "";


	    if (finalnamebox.Text == "")
		{
		name = "Anonymous";
	        if (finalquotebox.Text == "")
		   {
		   switch (endflag)
		   {
		   case 1:
				quote = "Death by lack of oxygen";
				break;
		   case 2:
				quote = "Death by lack of shields";
				break;
		   case 3:
				quote = "Death by self destruction";
				break;
		   }
		   }
	        else
		   {
		   quote = finalquotebox.Text;
		   }
		}
	    else
		{
          	    name = finalnamebox.Text;
	                if (finalquotebox.Text == "")
		        {
                        switch (random.Next(1, 27))
   		        {
  	                    case 1:quote = "R.I.P.";
				break;
  	                    case 2:quote = "When will you ever learn?";
				break;
  	                    case 3:quote = "Say hello to Lumbergh for me";
				break;
  	                    case 4:quote = "P.C. Load Letter...";
				break;
  	                    case 5:quote = "Its not that I'm lazy. Its that I just dont care.";
				break;
  	                    case 6:quote = "Let off some steam bennet";
				break;
  	                    case 7:quote = "If I don't survive this tell my wife hello";
				break;
  	                    case 8:quote = "Kiss my shiny metal ass!";
				break;
  	                    case 9:quote = "There is a new quest card at the guild for you, whats that?";
				break;
  	                    case 10:quote = "I didnt expect to see you again so SPOON";
				break;
  	                    case 11:quote = "1729";
				break;
  	                    case 12:quote = "That does not fempute";
				break;
  	                    case 13:quote = "Dont you worry about blank";
				break;
  	                    case 14:quote = "Blank? BLANK?";
				break;
  	                    case 15:quote = "Me want snoo snoo...";
				break;
  	                    case 16:quote = "We are not in Kansas anymore";
				break;
  	                    case 17:quote = "Looks like somebodys got a case of the Mondays...";
				break;
  	                    case 18:quote = "We need to talk about your TPS Reports";
				break;
  	                    case 19:quote = "Looks like somebodys got a case of the Mondays...";
				break;
  	                    case 20:quote = "Cheese it !";
				break;
  	                    case 21:quote = "All your base are belong to us!";
				break;
  	                    case 22:quote = "An excellent suggestion Sir with just two minor drawbacks...";
				break;
  	                    case 23:quote = "Smoke me a kipper I will be back for breakfast.";
				break;
  	                    case 24:quote = "We are talking jape of the decade.";
				break;
  	                    case 25:quote = "Purple alert !  Purple alert !";
				break;
  	                    case 26:quote = "Time for tea and cakes for tea and cake time";
				break;
			    }
		        }
		    else
		        {
		            quote = finalquotebox.Text;
		        }
		    }



	    name = name.Replace("\'"," ");
	    name = name.Replace("/"," ");
	    name = name.Replace("<"," ");
	    name = name.Replace(">"," ");
	    name = name.Replace("^"," ");
	    name = name.Replace("."," ");
	    name = name.Replace("&"," ");
	    name = name.Replace("@"," ");
	    name = name.Replace("["," ");
	    name = name.Replace("]"," ");
	    name = name.Replace("\""," ");

	    quote = quote.Replace("\'"," ");
	    quote = quote.Replace("/"," ");
	    quote = quote.Replace("<"," ");
	    quote = quote.Replace(">"," ");
	    quote = quote.Replace("^"," ");
	    quote = quote.Replace("."," ");
	    quote = quote.Replace("&"," ");
	    quote = quote.Replace("@"," ");
	    quote = quote.Replace("["," ");
	    quote = quote.Replace("]"," ");
	    quote = quote.Replace("\""," ");




            int i = 10;
	    int j = 0;
            while (i > 0)
            {
                if (score > tscorearray[i])
                {
                    j = i;
                }
                i--;
            }


            i = 10;

            while (i > (j - 1))
            {
                tscorearray[i] = tscorearray[i - 1];
                tnamearray[i] = tnamearray[i - 1];
	        tzonearray[i] = tzonearray[i - 1];
	        ttimearray[i] = ttimearray[i - 1];
	        tkillarray[i] = tkillarray[i - 1];		
                tacurarray[i] = tacurarray[i - 1];
	        tescapearray[i] = tescapearray[i - 1];
	        tshotsarray[i] = tshotsarray[i - 1];
	        tautoarray[i] = tautoarray[i - 1];
	        tmultiarray[i] = tmultiarray[i - 1];
	        tbombarray[i] = tbombarray[i - 1];
	        tblockarray[i] = tblockarray[i - 1];
	        tangelarray[i] = tangelarray[i - 1];
	        tquotearray[i] = tquotearray[i - 1];
		tcodeatharray[i] = tcodeatharray[i - 1];
	        tdatearray[i] = tdatearray[i - 1];

                i--;
            }

int autoflag;

		if (auto == true)
		{
		autoflag = 1;
		}
		else
		{
		autoflag = 0;
		}

	        tscorearray[j] = score;
	        tnamearray[j] = name;
	        tzonearray[j] = level;
	        ttimearray[j] = finaltime;
	        tkillarray[j] = finalkill;		
	        tacurarray[j] = finalacur;
	        tescapearray[j] = lostbad;
	        tshotsarray[j] = shots;
tautoarray[j]=autoflag;
	        tmultiarray[j] = maxmulti;
	        tbombarray[j] = usedbombs;
	        tblockarray[j] = mysteryboxes;
	        tangelarray[j] = angels;
	        tquotearray[j] = quote;
		tcodeatharray[j] = endflag;
	        // Unlike the all-time table, the daily entry records the time of day rather than the
	        // date; the day itself is held once, in day.
	        tdatearray[j] = DateTime.Now.ToShortTimeString();

        }





/// <summary>
/// Fetches the shared score table over HTTP; the result arrives later in
/// downloader_ScoreTableCompleted.
/// </summary>
public void download_scoretable()
{

        // The tick count makes each request URL different, so a repeated request is not answered
        // with an earlier cached copy.
        String urlFileSpec = string.Format("http://highscores.example/design/cv/cv6.xml?unused={0}", DateTime.Now.Ticks);
        Uri url = new Uri(urlFileSpec, UriKind.Absolute);
        WebClient wc = new WebClient();
        wc.OpenReadCompleted += new OpenReadCompletedEventHandler(downloader_ScoreTableCompleted);
        wc.OpenReadAsync(url);

}


/// <summary>
/// Reads both top-ten tables from the downloaded XML, places this run in them if it qualifies and
/// uploads the result, then shows the all-time table. On a download error the arrays keep their
/// previous values, but writescoretable still runs.
/// </summary>
private void downloader_ScoreTableCompleted(object sender, OpenReadCompletedEventArgs e)
{
        if (e.Error == null)
        {
            Stream xmlStream = e.Result;
            XmlReader xmlReader = XmlReader.Create(xmlStream);

            // The two Read calls step over the first two nodes. From there, every ReadStartElement
            // expects its exact element name in order, and XmlReader throws if an element is
            // missing or out of place.
            xmlReader.Read();
            xmlReader.Read();
            string tag = "One";

            // Each of the ten entries is sixteen elements named after its rank, One through Ten,
            // with suffixes such as Name, Zone and Time. They are read into slot i of the matching
            // arrays, so slot 0 is never filled here.
            for (int i = 1; i < 11; i++)
	    {

		if (i == 2)
		{
		    tag = "Two";
		}
		if (i == 3)
		{
		    tag = "Three";
		}
		if (i == 4)
		{
		    tag = "Four";
		}
		if (i == 5)
		{
		    tag = "Five";
		}
		if (i == 6)
		{
		    tag = "Six";
		}
		if (i == 7)
		{
		    tag = "Seven";
		}
		if (i == 8)
		{
		    tag = "Eight";
		}
		if (i == 9)
		{
		    tag = "Nine";
		}
		if (i == 10)
		{
		    tag = "Ten";
		}

                   xmlReader.ReadStartElement(tag);
                    scorearray[i] = xmlReader.ReadContentAsInt();
                    xmlReader.ReadEndElement();
                    xmlReader.ReadStartElement(tag + "Name");
                    namearray[i] = xmlReader.ReadContentAsString();
                    xmlReader.ReadEndElement();
                    xmlReader.ReadStartElement(tag + "Zone");
                    zonearray[i] = xmlReader.ReadContentAsInt();
                    xmlReader.ReadEndElement();
                    xmlReader.ReadStartElement(tag + "Time");
                    timearray[i] = xmlReader.ReadContentAsInt();
                    xmlReader.ReadEndElement();
                    xmlReader.ReadStartElement(tag + "Kill");
                    killarray[i] = xmlReader.ReadContentAsInt();
                    xmlReader.ReadEndElement();
                    xmlReader.ReadStartElement(tag + "Acur");
                    acurarray[i] = xmlReader.ReadContentAsInt();
                    xmlReader.ReadEndElement();
                    xmlReader.ReadStartElement(tag + "Escape");
                    escapearray[i] = xmlReader.ReadContentAsInt();
                    xmlReader.ReadEndElement();
                    xmlReader.ReadStartElement(tag + "Shots");
                    shotsarray[i] = xmlReader.ReadContentAsInt();
                    xmlReader.ReadEndElement();
                    xmlReader.ReadStartElement(tag + "Auto");
                    autoarray[i] = xmlReader.ReadContentAsInt();
                    xmlReader.ReadEndElement();
                    xmlReader.ReadStartElement(tag + "Multi");
                    multiarray[i] = xmlReader.ReadContentAsInt();
                    xmlReader.ReadEndElement();
                    xmlReader.ReadStartElement(tag + "Bomb");
                    bombarray[i] = xmlReader.ReadContentAsInt();
                    xmlReader.ReadEndElement();
                    xmlReader.ReadStartElement(tag + "Block");
                    blockarray[i] = xmlReader.ReadContentAsInt();
                    xmlReader.ReadEndElement();
                    xmlReader.ReadStartElement(tag + "Angel");
                    angelarray[i] = xmlReader.ReadContentAsInt();
                    xmlReader.ReadEndElement();
                    xmlReader.ReadStartElement(tag + "Quote");
                    quotearray[i] = xmlReader.ReadContentAsString();
                    xmlReader.ReadEndElement();
                    xmlReader.ReadStartElement(tag + "Death");
                    codeatharray[i] = xmlReader.ReadContentAsInt();
                    xmlReader.ReadEndElement();
                    xmlReader.ReadStartElement(tag + "Date");
                    datearray[i] = xmlReader.ReadContentAsString();
                    xmlReader.ReadEndElement();
            }

            // Extra is read and its value discarded, only to move the reader past it.
            xmlReader.ReadStartElement("Extra");
            xmlReader.ReadContentAsInt();
            xmlReader.ReadEndElement();

	    // The daily table follows, with the same sixteen fields under names prefixed with t.
	    tag = "tOne";

            for (int i = 1; i < 11; i++)
	    {

		if (i == 2)
		{
		    tag = "tTwo";
		}
		if (i == 3)
		{
		    tag = "tThree";
		}
		if (i == 4)
		{
		    tag = "tFour";
		}
		if (i == 5)
		{
		    tag = "tFive";
		}
		if (i == 6)
		{
		    tag = "tSix";
		}
		if (i == 7)
		{
		    tag = "tSeven";
		}
		if (i == 8)
		{
		    tag = "tEight";
		}
		if (i == 9)
		{
		    tag = "tNine";
		}
		if (i == 10)
		{
		    tag = "tTen";
		}

                   xmlReader.ReadStartElement(tag);
                    tscorearray[i] = xmlReader.ReadContentAsInt();
                    xmlReader.ReadEndElement();
                    xmlReader.ReadStartElement(tag + "Name");
                    tnamearray[i] = xmlReader.ReadContentAsString();
                    xmlReader.ReadEndElement();
                    xmlReader.ReadStartElement(tag + "Zone");
                    tzonearray[i] = xmlReader.ReadContentAsInt();
                    xmlReader.ReadEndElement();
                    xmlReader.ReadStartElement(tag + "Time");
                    ttimearray[i] = xmlReader.ReadContentAsInt();
                    xmlReader.ReadEndElement();
                    xmlReader.ReadStartElement(tag + "Kill");
                    tkillarray[i] = xmlReader.ReadContentAsInt();
                    xmlReader.ReadEndElement();
                    xmlReader.ReadStartElement(tag + "Acur");
                    tacurarray[i] = xmlReader.ReadContentAsInt();
                    xmlReader.ReadEndElement();
                    xmlReader.ReadStartElement(tag + "Escape");
                    tescapearray[i] = xmlReader.ReadContentAsInt();
                    xmlReader.ReadEndElement();
                    xmlReader.ReadStartElement(tag + "Shots");
                    tshotsarray[i] = xmlReader.ReadContentAsInt();
                    xmlReader.ReadEndElement();
                    xmlReader.ReadStartElement(tag + "Auto");
                    tautoarray[i] = xmlReader.ReadContentAsInt();
                    xmlReader.ReadEndElement();
                    xmlReader.ReadStartElement(tag + "Multi");
                    tmultiarray[i] = xmlReader.ReadContentAsInt();
                    xmlReader.ReadEndElement();
                    xmlReader.ReadStartElement(tag + "Bomb");
                    tbombarray[i] = xmlReader.ReadContentAsInt();
                    xmlReader.ReadEndElement();
                    xmlReader.ReadStartElement(tag + "Block");
                    tblockarray[i] = xmlReader.ReadContentAsInt();
                    xmlReader.ReadEndElement();
                    xmlReader.ReadStartElement(tag + "Angel");
                    tangelarray[i] = xmlReader.ReadContentAsInt();
                    xmlReader.ReadEndElement();
                    xmlReader.ReadStartElement(tag + "Quote");
                    tquotearray[i] = xmlReader.ReadContentAsString();
                    xmlReader.ReadEndElement();
                    xmlReader.ReadStartElement(tag + "Death");
                    tcodeatharray[i] = xmlReader.ReadContentAsInt();
                    xmlReader.ReadEndElement();
                    xmlReader.ReadStartElement(tag + "Date");
                    tdatearray[i] = xmlReader.ReadContentAsString();
                    xmlReader.ReadEndElement();
            }


	    // tDay holds the day of the year on which the daily table was last reset.
	    xmlReader.ReadStartElement("tDay");
            day = xmlReader.ReadContentAsInt();
            xmlReader.ReadEndElement();

            xmlReader.ReadStartElement("tExtra");
            xmlReader.ReadContentAsInt();
            xmlReader.ReadEndElement();

		// Closes the root element before the reader and stream are closed.
		xmlReader.ReadEndElement();
		xmlReader.Close();
		xmlStream.Close();


		// The table is used only if the first and tenth entries of both tables are nonzero;
		// otherwise nothing is inserted or uploaded, and enterscore is left unchanged.
		if ((scorearray[1] != 0) && (scorearray[10] != 0) && (tscorearray[1] != 0) && (tscorearray[10] != 0))
		{

		    hscorebox.Text = scorearray[1].ToString();

		    // On a new day of the year, the daily table is reset and uploaded before this run is
		    // compared with it. After the reset tscorearray[10] is 1, so any score above 1
		    // qualifies.
		    if (day != DateTime.Now.DayOfYear)
		    {
		        wipetodayscores();
		    }

		    // A score reaches the all-time table only if it first beats the daily table's lowest
		    // entry. The all-time message then replaces the daily one, and the table is uploaded
		    // once for both insertions.
		    if (score > tscorearray[10])
		    {

			inserttodayScore();

				switch (endflag)
				{
				case 1:
					endmessage.Text = "You ran out of oxygen! But congratulations you're on todays High Score Table";
					break;
				case 2:
					endmessage.Text = "You ran out of shields! But congratulations you're on todays High Score Table";
					break;
				case 3:
					endmessage.Text = "You Self Destructed! But congratulations you're on todays High Score Table";
					break;

			    	}


		        if (score > scorearray[10])
		        {
		            insertScore();

				switch (endflag)
				{
				case 1:
					endmessage.Text = "Just the job! You're now on the Best Of The Best Score Table";
					break;
				case 2:
					endmessage.Text = "No shields left! But who cares - You're now on the Best Of The Best Score Table";
					break;
				case 3:
					endmessage.Text = "Self Destruction - The best way to go! You're now on the Best Of The Best Score Table";
					break;
				}
		        }
		        uploadscoretable();
		    }

		    // enterscore is read after any insertion, so the next run's name-entry test uses the
		    // updated daily table.
		    enterscore = tscorearray[10];
		}

	}		
	else { endmessage.Text = "The score table could not be reached - your score was not saved"; }
	    writescoretable();
}



/// <summary>
/// Resets the daily table to ten placeholder entries named Min, with scores from 10 down to 1. This
/// keeps the table ordered highest first and nonzero, so the download handler's checks still pass.
/// It then records today's day of the year and uploads the reset table.
/// </summary>
private void wipetodayscores()
{
        for (int i = 1; i < 11; i++)
        {
        tnamearray[i] = "Min";
        tscorearray[i] = (11 - i);
        tzonearray[i] = 0;
        ttimearray[i] = 0;
        tkillarray[i]= 0;
        tshotsarray[i]= 0;
        tautoarray[i]= 0;
        tacurarray[i]= 0;
        tbombarray[i] = 0;
        tangelarray[i] = 0;
        tescapearray[i]= 0;
        tmultiarray[i] = 0;
        tblockarray[i] = 0;
        tquotearray[i]= "";
        tcodeatharray[i]= 0;
        tdatearray[i]= "";
        }

	day = DateTime.Now.DayOfYear;

        uploadscoretable();
}


/// <summary>
/// Shows the all-time table's ten scores and names in the table labels; the daily table is not
/// shown here.
/// </summary>
private void writescoretable()
{
    tablescore1.Text = scorearray[1].ToString();
    tablescore2.Text = scorearray[2].ToString();
    tablescore3.Text = scorearray[3].ToString();
    tablescore4.Text = scorearray[4].ToString();
    tablescore5.Text = scorearray[5].ToString();
    tablescore6.Text = scorearray[6].ToString();
    tablescore7.Text = scorearray[7].ToString();
    tablescore8.Text = scorearray[8].ToString();
    tablescore9.Text = scorearray[9].ToString();
    tablescore10.Text = scorearray[10].ToString();
    tablename1.Text = namearray[1];
    tablename2.Text = namearray[2];
    tablename3.Text = namearray[3];
    tablename4.Text = namearray[4];
    tablename5.Text = namearray[5];
    tablename6.Text = namearray[6];
    tablename7.Text = namearray[7];
    tablename8.Text = namearray[8];
    tablename9.Text = namearray[9];
    tablename10.Text = namearray[10];


	tabutxt.Text = "THE BEST OF THE BEST";
        // tableview is set to false once the all-time heading is written.
        tableview = false;
}



    }
}
