/*
 * Collects a bonus box on the game page. Bonus_Hit takes the box off its canvas and awards a flat
 * 500 points. It then picks one of 31 equally likely outcomes and shows up to four lines of text
 * through the textfun storyboard. Each outcome changes shared page fields (score, gameLength,
 * shield strength, fire counters, kill target, and flags such as special) or adds Baddie,
 * BadMissle, Nastie and Cluster children to their canvases. Crazy spawns a random horde off to the
 * right and raises killtarget by the same count. textfun_Completed hides the text panel again.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Webgame {
    public partial class MainPage : UserControl {

        //  Bonus hit
        private void Bonus_Hit() {
            // Counts every box collected, whichever outcome follows.
            mysteryboxes++;
            // Halts the box's movement storyboard before the box is removed and its surfaces are
            // collapsed.
            Bonusboard.Stop();
            BonusSurface.Children.Remove(BonusSurface.Children[0]);
            BonusSurface.Visibility = Visibility.Collapsed;
            BonusArrive.Visibility = Visibility.Collapsed;
            // Shows the message panel that the outcome lines fill; textfun_Completed collapses it
            // again.
            levtext.Visibility = Visibility.Visible;
            // Base reward paid on every hit, before and in addition to any bonus the chosen case
            // adds.
            score = score + 500;

            // The upper bound of Random.Next is exclusive, so this yields 1 to 31, one value per
            // case, each with probability 1/31.
            switch (random.Next(1, 32)) {
                case 1:
                    sound(14);
                    score = score + 1000;
                    line1.Text = "1000";
                    line2.Text = "SCORE BONUS";
                    line3.Text = "";
                    line4.Text = "";
                    textfun.Begin();
                    break;
                case 2:
                    sound(14);
                    score = score + 2500;
                    line1.Text = "2500";
                    line2.Text = "SCORE BONUS";
                    line3.Text = "";
                    line4.Text = "";
                    textfun.Begin();
                    break;
                case 3:
                    sound(14);
                    score = score + 5000;
                    line1.Text = "5000";
                    line2.Text = "SCORE BONUS";
                    line3.Text = "";
                    line4.Text = "";
                    textfun.Begin();
                    break;
                case 4:
                    sound(14);
                    score = score + 10000;
                    line1.Text = "10000";
                    line2.Text = "SCORE BONUS";
                    line3.Text = "";
                    line4.Text = "";
                    textfun.Begin();
                    break;
                case 5:
                    // Fire-mode outcomes add to counters rather than setting them, so repeated
                    // hits stack.
                    sound(15);
                    // Double fire only raises twinfire by 50.
                    twinfire = twinfire + 50;
                    line1.Text = "DOUBLE";
                    line2.Text = "LAZER CANNONS";
                    line3.Text = "";
                    line4.Text = "";
                    textfun.Begin();
                    break;
                case 6:
                    sound(15);
                    twinfire = twinfire + 50;
                    // Triple fire raises both twinfire and triplefire by 50, unlike case 5.
                    triplefire = triplefire + 50;
                    line1.Text = "TRIPLE";
                    line2.Text = "LAZER CANNONS";
                    line3.Text = "";
                    line4.Text = "";
                    textfun.Begin();
                    break;
                case 7:
                    // Oxygen outcomes extend gameLength by the number of seconds shown in line1.
                    gameLength = gameLength + 5;
                    sound(16);
                    line1.Text = "5 secs";
                    line2.Text = "EXTRA OXYGEN";
                    line3.Text = "";
                    line4.Text = "";
                    textfun.Begin();
                    break;
                case 8:
                    gameLength = gameLength + 10;
                    sound(16);
                    line1.Text = "10 secs";
                    line2.Text = "EXTRA OXYGEN";
                    line3.Text = "";
                    line4.Text = "";
                    textfun.Begin();
                    break;
                case 9:
                    gameLength = gameLength + 15;
                    sound(16);
                    line1.Text = "15 secs";
                    line2.Text = "EXTRA OXYGEN";
                    line3.Text = "";
                    line4.Text = "";
                    textfun.Begin();
                    break;
                case 10:
                    // Cases 10 and 11 both spawn a Crazy horde and differ only in their caption.
                    Crazy();
                    sound(17);
                    line1.Text = "LOOK OUT!";
                    line2.Text = "";
                    line3.Text = "";
                    line4.Text = "";
                    textfun.Begin();
                    break;
                case 11:
                    Crazy();
                    sound(17);
                    line1.Text = "MINVADERS!";
                    line2.Text = "";
                    line3.Text = "";
                    line4.Text = "";
                    textfun.Begin();
                    break;
                case 12:
                    sound(11);
                    // The counter is raised before Bomb_All is called.
                    smartbombs++;
                    Bomb_All();
                    line1.Text = "1";
                    line2.Text = "SMART BOMB";
                    line3.Text = "";
                    line4.Text = "";
                    textfun.Begin();
                    break;
                case 13:
                    sound(11);
                    smartbombs++;
                    // Two increments give the two bombs announced in the caption.
                    smartbombs++;
                    Bomb_All();
                    line1.Text = "2";
                    line2.Text = "SMART BOMBS";
                    line3.Text = "";
                    line4.Text = "";
                    textfun.Begin();
                    break;
                case 14:
                    line1.Text = "SHIELDS";
                    line2.Text = "POWER UP";
                    line3.Text = "";
                    line4.Text = "";
                    textfun.Begin();
                    // Plain shield power-up: adds 30 strength and then refreshes via updateshield,
                    // with no call to Shield().
                    shieldstrength = shieldstrength + 30;
                    updateshield();
                    sound(18);
                    break;
                case 15:
                    line1.Text = "ULTRA-SHIELD";
                    line2.Text = "POWER UP";
                    line3.Text = "";
                    line4.Text = "";
                    textfun.Begin();
                    // Ultra-shield calls Shield() and then adds strength. Cases 15 and 16 are
                    // identical (+15), so the +15 variant is twice as likely as the +30 variant in
                    // case 17.
                    Shield();
                    shieldstrength = shieldstrength + 15;
                    updateshield();
                    break;
                case 16:
                    line1.Text = "ULTRA-SHIELD";
                    line2.Text = "POWER UP";
                    line3.Text = "";
                    line4.Text = "";
                    textfun.Begin();
                    Shield();
                    shieldstrength = shieldstrength + 15;
                    updateshield();
                    break;
                case 17:
                    line1.Text = "ULTRA-SHIELD";
                    line2.Text = "POWER UP";
                    line3.Text = "";
                    line4.Text = "";
                    textfun.Begin();
                    Shield();
                    shieldstrength = shieldstrength + 30;
                    updateshield();
                    break;
                // Overload combines most other outcomes in one hit: a bomb, 10 s of oxygen, fire
                // counters, 2500 points, an ultra-shield with +30, a fixed column of seven
                // baddies, a missile volley and a horde.
                case 18:
                    line1.Text = "OVERLOAD!!!";
                    line2.Text = "";
                    line3.Text = "";
                    line4.Text = "";
                    textfun.Begin();
                    smartbombs++;
                    Bomb_All();
                    gameLength = gameLength + 10;
                    twinfire = twinfire + 60;
                    triplefire = triplefire + 50;
                    score = score + 2500;
                    Shield();
                    shieldstrength = shieldstrength + 30;
                    updateshield();
                    // Raised by exactly the seven baddies the next loop adds.
                    killtarget = killtarget + 7;
                    for (int i = 0; i < 7; i++) {
                        Baddie thisbaddie;
                        // Seven type-0 baddies in a column at x = 900, spaced 65 apart: y = 35,
                        // 100, 165, …, 425.
                        thisbaddie = new Baddie(900, 35 + i * 65, 0);
                        BaddieSurface.Children.Add(thisbaddie);
                    }
                    // Fires from every baddie on the surface, both the seven just added and any
                    // already present. Each one launches three missiles 10 px to its left, at
                    // offsets +5, +15 and +25 from its top.
                    for (int i = 0; i < BaddieSurface.Children.Count; i++) {
                        BadMissle missle;
                        BadMissle missle1;
                        BadMissle missle2;
                        missle = new BadMissle(Canvas.GetLeft(BaddieSurface.Children[i]) - 10, Canvas.GetTop(BaddieSurface.Children[i]) + 15, 0);
                        BadMissleSurface.Children.Add(missle);
                        missle1 = new BadMissle(Canvas.GetLeft(BaddieSurface.Children[i]) - 10, Canvas.GetTop(BaddieSurface.Children[i]) + 5, 0);
                        BadMissleSurface.Children.Add(missle1);
                        missle2 = new BadMissle(Canvas.GetLeft(BaddieSurface.Children[i]) - 10, Canvas.GetTop(BaddieSurface.Children[i]) + 25, 0);
                        BadMissleSurface.Children.Add(missle2);
                    }
                    // Called after the volley, so the horde Crazy adds fires no missiles in this
                    // burst.
                    Crazy();
                    break;
                case 19:
                    sound(19);
                    line1.Text = "+10";
                    line2.Text = "Multiplier";
                    line3.Text = "";
                    line4.Text = "";
                    textfun.Begin();
                    multi = multi + 10;
                    multibox.Text = multi.ToString();
                    break;
                case 20:
                    sound(19);
                    line1.Text = "+20";
                    line2.Text = "Multiplier";
                    line3.Text = "";
                    line4.Text = "";
                    textfun.Begin();
                    multi = multi + 20;
                    multibox.Text = multi.ToString();
                    break;
                // Incoming launches the same three-missile volley from every current baddie. With
                // no baddies on screen, no missiles are added. This case plays no sound.
                case 21:
                    line1.Text = "INCOMING!!";
                    line2.Text = "";
                    line3.Text = "";
                    line4.Text = "";
                    for (int i = 0; i < BaddieSurface.Children.Count; i++) {
                        BadMissle missle;
                        BadMissle missle1;
                        BadMissle missle2;
                        missle = new BadMissle(Canvas.GetLeft(BaddieSurface.Children[i]) - 10, Canvas.GetTop(BaddieSurface.Children[i]) + 15, 0);
                        BadMissleSurface.Children.Add(missle);
                        missle1 = new BadMissle(Canvas.GetLeft(BaddieSurface.Children[i]) - 10, Canvas.GetTop(BaddieSurface.Children[i]) + 5, 0);
                        BadMissleSurface.Children.Add(missle1);
                        missle2 = new BadMissle(Canvas.GetLeft(BaddieSurface.Children[i]) - 10, Canvas.GetTop(BaddieSurface.Children[i]) + 25, 0);
                        BadMissleSurface.Children.Add(missle2);
                    }
                    textfun.Begin();
                    // Both timestamps and the meu flag are reset at the moment of the volley.
                    meufire = DateTime.Now;
                    meu = true;
                    badfire = DateTime.Now;
                    break;
                case 22:
                    sound(20);
                    line1.Text = "MEU!";
                    line2.Text = "";
                    line3.Text = "";
                    line4.Text = "";
                    textfun.Begin();
                    // MEU sets boobymeu and special and restarts meufire, but spawns nothing
                    // itself.
                    boobymeu = true;
                    special = true;
                    meufire = DateTime.Now;
                    break;
                case 23:
                    sound(21);
                    line1.Text = "AMBUSH";
                    line2.Text = "";
                    line3.Text = "";
                    line4.Text = "";
                    textfun.Begin();
                    // Matches the ten baddies added below: five per loop pass, two per pass.
                    killtarget = killtarget + 10;
                    for (int i = 0; i < 5; i++) {
                        Baddie thisbaddie;
                        Baddie thisbaddie2;
                        // Top row at y = -40 with x = 1200, 1130, 1060, 990, 920. The bottom row
                        // at y = 410 is shifted 50 left: x = 1150, 1080, 1010, 940, 870.
                        thisbaddie = new Baddie(1200 - (i * 70), -40, 0);
                        BaddieSurface.Children.Add(thisbaddie);
                        thisbaddie2 = new Baddie(1150 - (i * 70), 410, 0);
                        BaddieSurface.Children.Add(thisbaddie2);
                    }
                    boobymeu = true;
                    special = true;
                    meufire = DateTime.Now;
                    break;
                case 24:
                    sound(22);
                    line1.Text = "MEGA-MEU!";
                    line2.Text = "";
                    line3.Text = "";
                    line4.Text = "";
                    textfun.Begin();
                    // Same column as Overload, but the third argument i + 1 gives the seven
                    // baddies the values 1 to 7 instead of 0.
                    killtarget = killtarget + 7;
                    for (int i = 0; i < 7; i++) {
                        Baddie thisbaddie;
                        thisbaddie = new Baddie(900, 35 + i * 65, i + 1);
                        BaddieSurface.Children.Add(thisbaddie);
                    }
                    // The volley covers every baddie on the surface, including the new column.
                    for (int i = 0; i < BaddieSurface.Children.Count; i++) {
                        BadMissle missle;
                        BadMissle missle1;
                        BadMissle missle2;
                        missle = new BadMissle(Canvas.GetLeft(BaddieSurface.Children[i]) - 10, Canvas.GetTop(BaddieSurface.Children[i]) + 15, 0);
                        BadMissleSurface.Children.Add(missle);
                        missle1 = new BadMissle(Canvas.GetLeft(BaddieSurface.Children[i]) - 10, Canvas.GetTop(BaddieSurface.Children[i]) + 5, 0);
                        BadMissleSurface.Children.Add(missle1);
                        missle2 = new BadMissle(Canvas.GetLeft(BaddieSurface.Children[i]) - 10, Canvas.GetTop(BaddieSurface.Children[i]) + 25, 0);
                        BadMissleSurface.Children.Add(missle2);
                    }
                    break;
                case 25:
                    // Once mincolour is 12, the outcome has already been applied, so a repeat hit
                    // pays 5000 points instead.
                    if (mincolour == 12) {
                        sound(14);
                        score = score + 5000;
                        line1.Text = "5000";
                        line2.Text = "SCORE BONUS";
                        line3.Text = "";
                        line4.Text = "";
                        textfun.Begin();
                    }
                    else {
                        line1.Text = "MINVISIBLES!!";
                        line2.Text = "";
                        line3.Text = "";
                        line4.Text = "";
                        // Recorded first so that later hits take the score branch above.
                        mincolour = 12;
                        int count;
                        // The count is captured before the loop, so the replacements appended
                        // during it are never reprocessed.
                        count = BaddieSurface.Children.Count;
                        // Each pass copies the current first child into a new type-12 baddie at
                        // the same position, appends it, and removes the original. For [A, B]: add
                        // A' to get [A, B, A'], remove A to get [B, A'], then add B' and remove B
                        // to get [A', B']. The order is kept and every original is replaced.
                        for (int i = 0; i < count; i++) {
                            Baddie thisbaddie;
                            thisbaddie = new Baddie(Canvas.GetLeft(BaddieSurface.Children[0]), Canvas.GetTop(BaddieSurface.Children[0]), 12);
                            BaddieSurface.Children.Add(thisbaddie);
                            BaddieSurface.Children.Remove(BaddieSurface.Children[0]);
                        }
                        textfun.Begin();
                    }
                    break;
                case 26:
                    // Birthday grants an ultra-shield with +15, 10 s of oxygen and a bomb. It
                    // plays no sound.
                    line1.Text = "IT'S YOUR BIRTHDAY...";
                    line2.Text = "Oxygen,";
                    line3.Text = "Shields, ";
                    line4.Text = "And a Bomb!";
                    textfun.Begin();
                    Shield();
                    shieldstrength = shieldstrength + 15;
                    updateshield();
                    gameLength = gameLength + 10;
                    smartbombs++;
                    Bomb_All();
                    break;
                case 27:
                    line1.Text = "METEOR SHOWER!";
                    line2.Text = "";
                    line3.Text = "";
                    line4.Text = "";

                    textfun.Begin();
                    // The meteor count grows by 20 plus baddiepop, on top of whatever is already
                    // pending.
                    shower = shower + 20 + baddiepop;
                    lastmeteor = DateTime.Now;
                    // Resets the meteor drop interval together with lastmeteor, so the shower
                    // starts timing from now.
                    droptime = 1000;
                    MeteorSurface.Visibility = Visibility.Visible;
                    meteors = true;
                    special = true;
                    break;
                case 28:
                    // New interceptors spawn only while fewer than 3 exist; otherwise the hit pays
                    // 5000 points. Up to two existing plus up to four new means indices up to 5
                    // are written, so the n arrays need at least six slots.
                    if (NastieSurface.Children.Count < 3) {
                        NastieSurface.Visibility = Visibility.Visible;
                        NastMissleSurface.Visibility = Visibility.Visible;
                        line1.Text = "MINTERCEPTORS!";
                        line2.Text = "";
                        line3.Text = "";
                        line4.Text = "";
                        textfun.Begin();
                        sound(23);

                        // k is 1, 2 or 3. k = 1 adds a type-1 pair at (50,50) and (810,320). k = 2
                        // adds a type-2 pair at (810,50) and (50,320). k = 3 adds all four.
                        int k = random.Next(1, 4);
                        if ((k == 1) || (k == 3)) {
                            Nastie newNast = new Nastie(50, 50, 1);
                            NastieSurface.Children.Add(newNast);
                            // Each parallel array is indexed with Count - 1 right after Add, so
                            // entry i describes NastieSurface.Children[i].
                            nType[NastieSurface.Children.Count - 1] = 1;
                            // Random.Next(3, 4) can only return 3, so both move steps are always
                            // 3.
                            nMoveX[NastieSurface.Children.Count - 1] = random.Next(3, 4);
                            nMoveY[NastieSurface.Children.Count - 1] = random.Next(3, 4);
                            nStartMove[NastieSurface.Children.Count - 1] = DateTime.Now;
                            nLastFire[NastieSurface.Children.Count - 1] = DateTime.Now;
                            // Fire delay is 500–1499 and move duration is 500–799, in whatever
                            // unit the movement code uses with these timestamps.
                            nNextFire[NastieSurface.Children.Count - 1] = random.Next(500, 1500);
                            nEndMove[NastieSurface.Children.Count - 1] = random.Next(500, 800);

                            Nastie newNast2 = new Nastie(810, 320, 1);
                            NastieSurface.Children.Add(newNast2);
                            nType[NastieSurface.Children.Count - 1] = 1;
                            nMoveX[NastieSurface.Children.Count - 1] = random.Next(3, 4);
                            nMoveY[NastieSurface.Children.Count - 1] = random.Next(3, 4);
                            nStartMove[NastieSurface.Children.Count - 1] = DateTime.Now;
                            nLastFire[NastieSurface.Children.Count - 1] = DateTime.Now;
                            nNextFire[NastieSurface.Children.Count - 1] = random.Next(500, 1500);
                            nEndMove[NastieSurface.Children.Count - 1] = random.Next(500, 800);
                        }
                        if ((k == 2) || (k == 3)) {
                            Nastie newNast = new Nastie(810, 50, 2);
                            NastieSurface.Children.Add(newNast);
                            nType[NastieSurface.Children.Count - 1] = 2;
                            nMoveX[NastieSurface.Children.Count - 1] = random.Next(3, 4);
                            nMoveY[NastieSurface.Children.Count - 1] = random.Next(3, 4);
                            nStartMove[NastieSurface.Children.Count - 1] = DateTime.Now;
                            nLastFire[NastieSurface.Children.Count - 1] = DateTime.Now;
                            nNextFire[NastieSurface.Children.Count - 1] = random.Next(500, 1500);
                            nEndMove[NastieSurface.Children.Count - 1] = random.Next(500, 800);

                            Nastie newNast2 = new Nastie(50, 320, 2);
                            NastieSurface.Children.Add(newNast2);
                            nType[NastieSurface.Children.Count - 1] = 2;
                            nMoveX[NastieSurface.Children.Count - 1] = random.Next(3, 4);
                            nMoveY[NastieSurface.Children.Count - 1] = random.Next(3, 4);
                            nStartMove[NastieSurface.Children.Count - 1] = DateTime.Now;
                            nLastFire[NastieSurface.Children.Count - 1] = DateTime.Now;
                            nNextFire[NastieSurface.Children.Count - 1] = random.Next(500, 1500);
                            nEndMove[NastieSurface.Children.Count - 1] = random.Next(500, 800);
                        }
                        Nast = true;
                        special = true;
                        // Interceptors also grant 5 s of oxygen.
                        gameLength = gameLength + 5;
                    }
                    else {
                        sound(14);
                        score = score + 5000;
                        line1.Text = "5000";
                        line2.Text = "SCORE BONUS";
                        line3.Text = "";
                        line4.Text = "";
                        textfun.Begin();
                    }
                    break;
                case 29:
                    sound(15);
                    line1.Text = "BACK FIRE!";
                    line2.Text = "";
                    line3.Text = "";
                    line4.Text = "";
                    textfun.Begin();
                    BacFire = BacFire + 50;
                    break;
                case 30:
                    // New clusters spawn only while fewer than 2 exist; otherwise the hit pays
                    // 5000 points.
                    if (ClusterSurface.Children.Count < 2) {
                        sound(38);
                        line1.Text = "MINVASION!";
                        line2.Text = "";
                        line3.Text = "";
                        line4.Text = "";
                        textfun.Begin();

                        // Two passes create clusters at (50,50) and (810,50), each aimed at the
                        // ship when it spawns.
                        for (int j = 0; j < 2; j++) {
                            int y, x;
                            if (j == 0) {
                                x = 50; y = 50;
                            }
                            else {
                                x = 810; y = 50;
                            }
                            Cluster newcluster = new Cluster(x, y);
                            // Added before the arrays are written, so Count - 1 is this cluster's
                            // index in cX, cY, cEndMove and cStartMove.
                            ClusterSurface.Children.Add(newcluster);
                            movedistance = loopelapsed.TotalMilliseconds * 0.09;
                            // The target is the ship position offset by (+75, +2). For a cluster
                            // at (50,50) with the ship at (100,48): dX = 125, dY = 0, theta = 0,
                            // so cX = 1 and cY = 0, straight right.
                            double dX = (shipx - x) + 75;
                            double dY = (shipy - y) + 2;
                            double theta = Math.Atan2(dY, dX);
                            // Cos and sin of theta form a unit direction vector; speed is applied
                            // separately from these values.
                            cX[ClusterSurface.Children.Count - 1] = Math.Cos(theta);
                            cY[ClusterSurface.Children.Count - 1] = Math.Sin(theta);
                            // A random move duration of 500–1999 is paired with a start time of
                            // now.
                            cEndMove[ClusterSurface.Children.Count - 1] = random.Next(500, 2000);
                            cStartMove[ClusterSurface.Children.Count - 1] = DateTime.Now;
                            ClusterSurface.Visibility = Visibility.Visible;
                            // One shared explosion surface is used, so the second pass moves it to
                            // (790,30) and begins the storyboard again there.
                            Canvas.SetLeft(ExplosionSurface4, x - 20);
                            Canvas.SetTop(ExplosionSurface4, y - 20);
                            myBrush.Color = Colors.Black;
                            myBrush2.Color = Colors.White;
                            e4pathy2.Stroke = myBrush2;
                            e4pathy.Stroke = myBrush;
                            ExplosionSurface4.Visibility = Visibility.Visible;
                            ExpStoryboard4.Begin();
                            // Both flags are set on each pass; setting them twice is harmless.
                            Clust = true;
                            special = true;
                        }
                    }
                    else {
                        sound(14);
                        score = score + 5000;
                        line1.Text = "5000";
                        line2.Text = "SCORE BONUS";
                        line3.Text = "";
                        line4.Text = "";
                        textfun.Begin();
                    }
                    break;
                case 31:
                    line1.Text = "SILVERLIGHT";
                    line2.Text = "SURFER";
                    line3.Text = "";
                    line4.Text = "";
                    textfun.Begin();
                    // Silverlight Surfer delegates entirely to add_surfmin.
                    add_surfmin();
                    break;
            }

            // Rearms the bonus timer after any outcome, with a random count of 10–24 (exclusive
            // upper bound).
            bonustime = DateTime.Now;
            bonuscount = random.Next(10, 25);
            // Called last, so the base 500 and any case bonus appear together.
            update_score();
        }
        /// <summary>
        /// Has the signature of a storyboard Completed handler. It collapses levtext, undoing the
        /// Visible set at the start of each bonus hit.
        /// </summary>
        private void textfun_Completed(object sender, EventArgs e) {
            levtext.Visibility = Visibility.Collapsed;
        }
        /// <summary>
        /// Spawns a random horde of type-0 baddies beyond the right edge and adds the same number
        /// to killtarget, so the target always tracks the spawned count.
        /// </summary>
        void Crazy() {
            //  Crazee Horde around
            int count = random.Next(10, level + 20);
            killtarget = killtarget + count;
            for (int i = 0; i < count; i++) {
                // x falls in 1050–1349 and y in 20–359, to the right of the x = 900 column that
                // other outcomes use.
                int x = random.Next(1050, 1350);
                int y = random.Next(20, 360);
                Baddie thisbaddie = new Baddie(x, y, 0);
                BaddieSurface.Children.Add(thisbaddie);
            }
        }
    }
}
