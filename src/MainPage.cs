/*
 * Runs the end-of-game and between-level bookkeeping for the game page. writetodayscoretable fills
 * the ten-row table from the t-prefixed arrays, and uploadscoretable turns both ten-entry score
 * sets into one XML document and posts it as a form to a score server without blocking.
 * OnProgressChanged and OnUploadCompleted report the upload's progress and outcome in hscorebox.
 * resetgame runs stopanimations, removeobjects, repositionobjects and variablevalues in that
 * order, and playagain_Click uses it before showing the start screen. nextlevel turns the leftover
 * baddies and zone bonus into score, raises the shield and difficulty values, and calls
 * baddielevelpositions.
 */
using System; 
using System.Windows; 
using System.Windows.Controls; 
using System.Windows.Input; 
using System.Windows.Media.Animation; 
using System.Windows.Browser;
using System.Net;
namespace Webgame 
{ 
    public partial class MainPage : UserControl 
    { 
        /// <summary>
        /// Copies entries 1 to 10 of tscorearray and tnamearray into the ten table text blocks;
        /// index 0 is never read, so both arrays must hold at least 11 elements. It also sets
        /// tableview.
        /// </summary>
        private void writetodayscoretable()
        {
            tablescore1.Text = tscorearray[1].ToString();
            tablescore2.Text = tscorearray[2].ToString();
            tablescore3.Text = tscorearray[3].ToString();
            tablescore4.Text = tscorearray[4].ToString();
            tablescore5.Text = tscorearray[5].ToString();
            tablescore6.Text = tscorearray[6].ToString();
            tablescore7.Text = tscorearray[7].ToString();
            tablescore8.Text = tscorearray[8].ToString();
            tablescore9.Text = tscorearray[9].ToString();
            tablescore10.Text = tscorearray[10].ToString();
            tablename1.Text = tnamearray[1];
            tablename2.Text = tnamearray[2];
            tablename3.Text = tnamearray[3];
            tablename4.Text = tnamearray[4];
            tablename5.Text = tnamearray[5];
            tablename6.Text = tnamearray[6];
            tablename7.Text = tnamearray[7];
            tablename8.Text = tnamearray[8];
            tablename9.Text = tnamearray[9];
            tablename10.Text = tnamearray[10];
            tabutxt.Text = "THE BEST OF TODAY";
            tableview = true;
        }
        private void OnUploadCompleted(object sender, UploadStringCompletedEventArgs e)
        {
            // A null Error means the POST finished without an exception, so the box goes back to
            // showing scorearray[1]. The server's reply text in e.Result is never checked, so a
            // rejection that still returns a response counts as saved.
            if (e.Error == null) { hscorebox.Text = scorearray[1].ToString(); }
            else { hscorebox.Text = "SCORE NOT SAVED"; }
        }
        private void OnProgressChanged(object sender, UploadProgressChangedEventArgs e)
        {
            // Shown on every progress event; OnUploadCompleted later overwrites it with the score
            // or the failure text.
            hscorebox.Text = "SAVING SCORE";
        }
        /// <summary>
        /// Serialises entries 1 to 10 of the plain and t-prefixed arrays, plus day and two derived
        /// values, into one string. It then starts an asynchronous POST and returns before the
        /// upload ends.
        /// </summary>
        private void uploadscoretable()
        {            
            // The Extra value is the sum of the ten scores divided by 15, cut to a whole number.
            // For example, a sum of 30000 gives 2000 and a sum of 100 gives 6.67, cut to 6.
            // Because the cast result goes back into a double, ToString later prints no fraction.
            double a = scorearray[1] + scorearray[2] + scorearray[3] + scorearray[4] + scorearray[5] + scorearray[6] + scorearray[7] + scorearray[8] + scorearray[9] + scorearray[10];
            a = a / 15;
            a = (int)a;
            
            // The XML is built by plain string joining under a single User root; each entry's
            // fields are written as sibling elements, not nested ones.
            String xmlString = "<User>\n";
            // The tag starts as "One" for i == 1, and each later pass swaps it for that index's
            // word. Element names come out as One, OneName, OneZone and so on up to TenDate.
            string tag = "One";
            for (int i = 1; i < 11; i++)
            {
                if (i == 2) { tag = "Two"; }
                if (i == 3) { tag = "Three"; }
                if (i == 4) { tag = "Four"; }
                if (i == 5) { tag = "Five"; }
                if (i == 6) { tag = "Six"; }
                if (i == 7) { tag = "Seven"; }
                if (i == 8) { tag = "Eight"; }
                if (i == 9) { tag = "Nine"; }
                if (i == 10) { tag = "Ten"; }
                // Text fields go through XmlText so markup characters cannot break the document;
                // numeric fields are written with their default ToString.
                xmlString += ("<" + tag + ">" + scorearray[i] + "</" + tag + ">\n<" + tag + "Name>" + XmlText(namearray[i]) + "</" + tag + "Name>\n<"
                    + tag + "Zone>" + XmlText(zonearray[i]) + "</" + tag + "Zone>\n<" + tag + "Time>" + timearray[i] + "</" + tag + "Time>\n<"
                    + tag + "Kill>" + killarray[i] + "</" + tag + "Kill>\n<" + tag + "Acur>" + acurarray[i] + "</" + tag + "Acur>\n<"
                    + tag + "Escape>" + escapearray[i] + "</" + tag + "Escape>\n<" + tag + "Shots>" + shotsarray[i] + "</" + tag + "Shots>\n<"
                    + tag + "Auto>" + autoarray[i] + "</" + tag + "Auto>\n<" + tag + "Multi>" + multiarray[i] + "</" + tag + "Multi>\n<"
                    + tag + "Bomb>" + bombarray[i] + "</" + tag + "Bomb>\n<" + tag + "Block>" + blockarray[i] + "</" + tag + "Block>\n<"
                    + tag + "Angel>" + angelarray[i] + "</" + tag + "Angel>\n<" + tag + "Quote>" + XmlText(quotearray[i]) + "</" + tag + "Quote>\n<"
                    + tag + "Death>" + XmlText(codeatharray[i]) + "</" + tag + "Death>\n<" + tag + "Date>" + XmlText(datearray[i]) + "</" + tag + "Date>\n");
            }

            xmlString += string.Format("<Extra>" + a.ToString() + "</Extra>\n");
            // The same sum / 15 / truncate rule is applied again to tscorearray, reusing a, and
            // its result goes into tExtra.
            a= tscorearray[1] + tscorearray[2] + tscorearray[3] + tscorearray[4] + tscorearray[5] + tscorearray[6] + tscorearray[7] + tscorearray[8] + tscorearray[9] + tscorearray[10];
            a = a / 15;
            a = (int)a;

            // The t prefix keeps the second block's element names (tOne, tOneName, ...) apart from
            // the first block's names inside the same root.
            tag = "tOne";
            for (int i = 1; i < 11; i++)
            {
                if (i == 2) { tag = "tTwo"; }
                if (i == 3) { tag = "tThree"; }
                if (i == 4) { tag = "tFour"; }
                if (i == 5) { tag = "tFive"; }
                if (i == 6) { tag = "tSix"; }
                if (i == 7) { tag = "tSeven"; }
                if (i == 8) { tag = "tEight"; }
                if (i == 9) { tag = "tNine"; }
                if (i == 10) { tag = "tTen"; }
                xmlString += ("<" + tag + ">" + tscorearray[i] + "</" + tag + ">\n<" + tag + "Name>" + XmlText(tnamearray[i]) + "</" + tag + "Name>\n<"
                    + tag + "Zone>" + XmlText(tzonearray[i]) + "</" + tag + "Zone>\n<" + tag + "Time>" + ttimearray[i] + "</" + tag + "Time>\n<"
                    + tag + "Kill>" + tkillarray[i] + "</" + tag + "Kill>\n<" + tag + "Acur>" + tacurarray[i] + "</" + tag + "Acur>\n<"
                    + tag + "Escape>" + tescapearray[i] + "</" + tag + "Escape>\n<" + tag + "Shots>" + tshotsarray[i] + "</" + tag + "Shots>\n<"
                    + tag + "Auto>" + tautoarray[i] + "</" + tag + "Auto>\n<" + tag + "Multi>" + tmultiarray[i] + "</" + tag + "Multi>\n<"
                    + tag + "Bomb>" + tbombarray[i] + "</" + tag + "Bomb>\n<" + tag + "Block>" + tblockarray[i] + "</" + tag + "Block>\n<"
                    + tag + "Angel>" + tangelarray[i] + "</" + tag + "Angel>\n<" + tag + "Quote>" + XmlText(tquotearray[i]) + "</" + tag + "Quote>\n<"
                    + tag + "Death>" + XmlText(tcodeatharray[i]) + "</" + tag + "Death>\n<" + tag + "Date>" + XmlText(tdatearray[i]) + "</" + tag + "Date>\n");
            }


            // Adds day and the second derived value, then closes the User root that was opened at
            // the start.
            xmlString += "<tDay>" + day.ToString() + "</tDay>\n<tExtra>" + a.ToString() + "</tExtra>\n</User>";
            // The XML and the name are URL-encoded because they can hold characters such as & and
            // = that would split the form fields. finalkill is added as it stands.
            string postData = "table=" + HttpUtility.UrlEncode(xmlString) + "&name=" + HttpUtility.UrlEncode(Convert.ToString(name)) + "&kill=" + finalkill;

            // A new WebClient is made on each call; both handlers are attached before
            // UploadStringAsync so that no event is fired before they are in place.
            WebClient webClient = new WebClient();

            webClient.UploadStringCompleted += new UploadStringCompletedEventHandler(OnUploadCompleted);
            webClient.UploadProgressChanged += new UploadProgressChangedEventHandler(OnProgressChanged);
            // This header marks the body as ordinary form data, so the server can read the table,
            // name and kill fields.
            webClient.Headers["Content-Type"] = "application/x-www-form-urlencoded";
            webClient.UploadStringAsync(new Uri("http://scores.example/design/cv/job6.php"), "POST", postData);
        }
        /// <summary>
        /// Turns any value into text with Convert.ToString, which gives an empty string for null.
        /// HtmlEncode then escapes &lt;, &gt;, &amp; and quotes so the text can sit inside an XML
        /// element.
        /// </summary>
        private static string XmlText(object value)
        {
            return HttpUtility.HtmlEncode(Convert.ToString(value));
        }
        /// <summary>
        /// Animations are stopped first so that no storyboard is still running on elements that the
        /// following steps remove, move or hide.
        /// </summary>
        private void resetgame()
        {
            stopanimations();
            removeobjects();
            repositionobjects();
            variablevalues();
        }
        private void stopanimations()
        {
            Bonusboard.Stop();
            ExpStoryboard2.Stop();
            ExpStoryboard1.Stop();
            ExpStoryboard3.Stop();
            ExpStoryboard4.Stop();
            MiniExpStoryboard.Stop();
            lightani1.Stop();
            lightani2.Stop();
            ship.anishield.Stop();
        }
        private void removeobjects()
        {
            // The count is read before the loop because each Remove makes Children.Count smaller.
            // Always removing index 0, count times, empties the surface; the same pattern is used
            // for each surface below.
            int childrenAmount = WarpSurface.Children.Count;
            for (int i = 0; i < childrenAmount; i++) { WarpSurface.Children.Remove(WarpSurface.Children[0]); }
            childrenAmount = SurfFireSurface.Children.Count;
            for (int i = 0; i < childrenAmount; i++) { SurfFireSurface.Children.Remove(SurfFireSurface.Children[0]); }
            childrenAmount = SurfSurface.Children.Count;
            for (int i = 0; i < childrenAmount; i++) { SurfSurface.Children.Remove(SurfSurface.Children[0]); }
            childrenAmount = ParticSurface2.Children.Count;
            for (int i = 0; i < childrenAmount; i++) { ParticSurface2.Children.Remove(ParticSurface2.Children[0]); }
            childrenAmount = MinstarSurface.Children.Count;
            for (int i = 0; i < childrenAmount; i++) { MinstarSurface.Children.Remove(MinstarSurface.Children[0]); }
            childrenAmount = ClusterSurface.Children.Count;
            for (int i = 0; i < childrenAmount; i++) { ClusterSurface.Children.Remove(ClusterSurface.Children[0]); }
            childrenAmount = MiniSurface.Children.Count;
            for (int i = 0; i < childrenAmount; i++) { MiniSurface.Children.Remove(MiniSurface.Children[0]); }
            childrenAmount = MicroSurface.Children.Count;
            for (int i = 0; i < childrenAmount; i++) { MicroSurface.Children.Remove(MicroSurface.Children[0]); }
            childrenAmount = NastMissleSurface.Children.Count;
            for (int i = 0; i < childrenAmount; i++) { NastMissleSurface.Children.Remove(NastMissleSurface.Children[0]); }
            childrenAmount = NastieSurface.Children.Count;
            for (int i = 0; i < childrenAmount; i++) { NastieSurface.Children.Remove(NastieSurface.Children[0]); }
            childrenAmount = ParticSurface.Children.Count;
            for (int i = 0; i < childrenAmount; i++) { ParticSurface.Children.Remove(ParticSurface.Children[0]); }
            childrenAmount = MeteorSurface.Children.Count;
            for (int i = 0; i < childrenAmount; i++) { MeteorSurface.Children.Remove(MeteorSurface.Children[0]); }
            childrenAmount = BaddieSurface.Children.Count;
            for (int i = 0; i < childrenAmount; i++) { BaddieSurface.Children.Remove(BaddieSurface.Children[0]); }
            childrenAmount = MissleSurface.Children.Count;
            for (int i = 0; i < childrenAmount; i++) { MissleSurface.Children.Remove(MissleSurface.Children[0]); }
            childrenAmount = BadMissleSurface.Children.Count;
            for (int i = 0; i < childrenAmount; i++) { BadMissleSurface.Children.Remove(BadMissleSurface.Children[0]); }
            // BonusSurface is cleared only when it holds exactly one child; any other count leaves
            // its children in place.
            if (BonusSurface.Children.Count == 1) BonusSurface.Children.Remove(BonusSurface.Children[0]);

            // The effect layers, lights and object surfaces are collapsed and the ship is made
            // visible. BaddieSurface is hidden through zero opacity instead of being collapsed.
            ship.spath.Visibility = Visibility.Collapsed;
            BonusArrive.Visibility = Visibility.Collapsed;
            MeteorExplosionSurface2.Visibility = Visibility.Collapsed;
            ExplosionSurface.Visibility = Visibility.Collapsed;
            ExplosionSurface2.Visibility = Visibility.Collapsed;
            ExplosionSurface3.Visibility = Visibility.Collapsed;
            oxylight.Visibility = Visibility.Collapsed;
            shieldlight.Visibility = Visibility.Collapsed;
            levtext.Visibility = Visibility.Collapsed;                        
            ClusterSurface.Visibility = Visibility.Collapsed;
            MiniSurface.Visibility = Visibility.Collapsed;
            MicroSurface.Visibility = Visibility.Collapsed;
            BonusSurface.Visibility = Visibility.Collapsed;
            NastieSurface.Visibility = Visibility.Collapsed;
            NastMissleSurface.Visibility = Visibility.Collapsed;
            MeteorSurface.Visibility = Visibility.Collapsed;
            MinstarSurface.Visibility = Visibility.Collapsed;
            SurfSurface.Visibility = Visibility.Collapsed;
            SurfFireSurface.Visibility = Visibility.Collapsed;
            WarpSurface.Visibility = Visibility.Collapsed;
            ship.Visibility = Visibility.Visible;
            BaddieSurface.Opacity = 0; 
        }
        private void repositionobjects()
        {
            // These start positions match the values that variablevalues writes into bac2x to
            // bac5x, shipx, shipy and boosty. Both places must change together, or the tracked
            // values will stop matching the drawn positions.
            Canvas.SetLeft(bac2, 100); 
            Canvas.SetLeft(bac3, 1100); 
            Canvas.SetLeft(bac4, 350); 
            Canvas.SetLeft(bac5, 1350);
            Canvas.SetLeft(ship, 50); Canvas.SetTop(ship, 180); 
            Canvas.SetLeft(shieldbox, 129); Canvas.SetTop(ship.BoostPic, -105);
        }
        /// <summary>
        /// Puts the play-state fields, counters and HUD text back to their first-level values, and
        /// clears the per-index arrays.
        /// </summary>
        public void variablevalues()
        {
            shipx = 50; shipy = 180; zonebonus = 8000; boosty = -105;
            bac3x = 1100; bac2x = 100; bac4x = 350; bac5x = 1350;
            BacFire = 0; shipframe = 0; endflag = 0; shoot = true; bomb = true;
            meu = false; boobymeu = false; boostchange = true;
            meteors = false; special = false; Clust = false; mClust = false; mmClust = false; MinSt = false; surf = false;
            score = 0; olight = false; slight = false; multi = 1; bonusx = 0; bonusy = 0; bonuscount = 20;
            mincolour = 1; angels = 0; timebonus = 0; finaltime = 0; finalacur = 0; shotkills = 0; crossfirekills = 0; ramkills = 0; bombkills = 0;
            shots = 0; finalkill = 0; baddiepop = 1; killtarget = 4; twinfire = 0; triplefire = 0;
            smartbombs = 2;
            shower = 0;
            GlobalVariable.shields = false;
            // A shield strength of 224 matches the 224-pixel width given to shieldbox and oxybox
            // below, so the bars start full.
            shieldstrength = 224;
            gameLength = 140;
            lostbad = 0; maxmulti = 1; usedbombs = 0; mysteryboxes = 0;
            moved = false; phyy = 0; phyx = 0;
            oxybox.Width = 224;
            shieldbox.Width = 224;
            scorebox.Text = score.ToString(); bombbox.Text = smartbombs.ToString();
            bonustxtbox.Text = timebonus.ToString(); multibox.Text = multi.ToString(); 
            level = 1; badlevel = 0; Nast = false; hit = false;
            // Clears the six per-index movement, fire and hit entries and the two missile
            // positions; these arrays must hold at least 6 and 2 elements.
            for (int i = 0; i < 6; i++)
            {
                nMoveX[i] = 0;
                nMoveY[i] = 0;
                nNextFire[i] = 0;
                nEndMove[i] = 0;
                nHitCount[i] = 0;
            }
            for (int i = 0; i < 2; i++)
            {
                nMisX[i] = 0;
                nMisY[i] = 0;
            }

            // Only when the tenth table score is non-zero do enterscore and hscorebox get set;
            // otherwise both keep their earlier values.
            if (tscorearray[10] != 0)
            {
                enterscore = tscorearray[10];
                hscorebox.Text = scorearray[1].ToString();
            }
        }
        /// <summary>
        /// Once PlayCount is above 3, Start_Game is hidden and refresh is shown instead; PlayCount
        /// itself is not changed here.
        /// </summary>
        private void playagain_Click(object sender, MouseEventArgs e)
        {
            if (this.PlayCount > 3)
            {
                Start_Game.Visibility = Visibility.Collapsed;
                refresh.Visibility = Visibility.Visible;
            }
            this.endmessage.Text = "";
            playagain.Visibility = Visibility.Collapsed;
            endDetails.Visibility = Visibility.Collapsed;
            StartScreen.Opacity = 1;
            // The game is reset before the table is written and the start screen is shown, so that
            // the leftover play objects are gone when the screen appears.
            resetgame();
            writetodayscoretable();
            tableview = true;
            scoretable.Visibility = Visibility.Visible;
            StartScreen.Visibility = Visibility.Visible;
        }
        private void instructions_Click(object sender, MouseButtonEventArgs e) 
        { 
            howtoplay.Visibility = Visibility.Visible;
            sound(45);
        }
        private void nextlevel()
        {
            BaddieSurface.Opacity = 0;
            levtext.Visibility = Visibility.Visible;
            ExplosionSurface3.Visibility = Visibility.Visible;
            sound(32);
            Canvas.SetLeft(ExplosionSurface3, Canvas.GetLeft(ship) + 44);
            Canvas.SetTop(ExplosionSurface3, Canvas.GetTop(ship) + 16);
            ExpStoryboard3.Begin();
            rndsign = rndsign + 2;
            // Removes every remaining baddie and adds multi * 100 for each one. For example, 3
            // baddies with multi 2 add 600, and then the zone bonus is added.
            int childrenAmount = BaddieSurface.Children.Count - 1;
            for (int i = childrenAmount; i > -1; i--)
            {
                BaddieSurface.Children.Remove(BaddieSurface.Children[0]);
                score = score + (multi * 100);
            }
            // A zone bonus that has dropped below zero is set to zero, so finishing a level never
            // lowers the score.
            if (zonebonus < 0) { zonebonus = 0; }
            score = score + zonebonus;
            update_score();
            // gameLength grows by the baddiepop of the level just finished, because this line runs
            // before baddiepop is updated below.
            gameLength += baddiepop;
            leveltext(zonebonus);
            // The shield gain is baddiepop * 2, rounded to a whole number; for example, a
            // baddiepop of 3 adds 6 to shieldstrength before updateshield redraws it.
            double s = baddiepop;
            s = s * 2;
            int t = (int)Math.Round(s);
            shieldstrength = shieldstrength + t;
            updateshield();
            level++;
            badlevel = 0;
            // baddiepop follows the new level but is capped at 10, while killtarget keeps growing.
            // At level 12, for example, baddiepop is 10 and killtarget is 48.
            baddiepop = level;
            killtarget = level * 4;
            if (baddiepop > 10) { baddiepop = 10; }
            // Baddie speed rises by 0.00092 per level, so level 24 gives 0.05 + 0.02208 = 0.07208.
            // Every level above 24 uses a fixed 0.073.
            if (level > 24) { badmove = 0.073; }
            else
            {
                badmove = 0.05 + (level * 0.00092);
            }
            // Each new level's zone bonus starts 1500 higher than the last; level 2, for example,
            // starts at 11000.
            zonebonus = 8000 + (level * 1500);
            // Random.Next(1, 13) returns a value from 1 to 12, because the upper bound is
            // excluded.
            mincolour = random.Next(1, 13); //colourful
            baddielevelpositions();
        }

    } 
}
