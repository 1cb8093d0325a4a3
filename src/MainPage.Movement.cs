/*
 * Runs the per-frame motion and collision work: player missiles fly right and enemy missiles fly
 * left, baddies advance and track the ship vertically, dropped minstars drift and can be
 * collected, and the ship moves from keys with coasting momentum. Each method first sets the
 * shared movedistance from loopelapsed milliseconds times its own speed factor, so no method
 * relies on a value left by another. Collisions remove children from their canvas surfaces, change
 * score, multi or shieldstrength, and start an explosion storyboard and a sound. Every kill adds
 * to badlevel, and once it reaches killtarget nextlevel is called from inside the loop that made
 * the kill.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Resources;

namespace Webgame
{
    public partial class MainPage : UserControl
    {
        private void MoveMissles()
        {  //update missle positions and check if they hit anything
            // Player missiles travel 0.55 px per elapsed millisecond, so a 16 ms frame moves each
            // one 8.8 px.
            movedistance = loopelapsed.TotalMilliseconds * 0.55;
            // The loop runs from the last child down to 0, so removing the current missile never
            // shifts a child that has not yet been visited.
            int index = MissleSurface.Children.Count - 1;
            double x;
            double y;
            while (index > -1)
            {
                // x and y are read before the move, so the range and hit tests below use the
                // position from the start of this frame.
                x = Canvas.GetLeft(MissleSurface.Children[index]);
                y = Canvas.GetTop(MissleSurface.Children[index]);
                Canvas.SetLeft(MissleSurface.Children[index], x + movedistance);

                //missle has reached 10th star - end of its range, no hit
                if (x > 880)
                {
                    // A miss costs 50 points and also lowers the multiplier.
                    score -= 50;
                    update_score();
                    //costs a little multiplier
                    if (multi > 2)
                    {
                        // With twinfire or BacFire active the multiplier drops by only one;
                        // otherwise integer division cuts it to about two thirds, e.g. multi 7
                        // gives 2 * (7 / 3) = 4 and multi 3 gives 2. A multiplier of 2 or less
                        // falls straight to 1.
                        if (twinfire > 0 || BacFire > 0)
                        {
                            multi--;
                        }
                        else
                        {
                            multi = 2 * (multi / 3);
                        }
                    }
                    else { multi = 1; }
                    multibox.Text = multi.ToString();
                    MissleSurface.Children.Remove(MissleSurface.Children[index]);
                }

                else
                {  //check for baddie hit ***********************************************************
                    // Hit box relative to each baddie's top-left corner: missile x from 25 px left
                    // of it to 40 px right of it, and missile y from 2 px above to 29 px below.
                    for (int j = BaddieSurface.Children.Count - 1; j > -1; j--)
                    {
                        if (x - Canvas.GetLeft(BaddieSurface.Children[j]) >= -25 && x - Canvas.GetLeft(BaddieSurface.Children[j]) <= 40)
                        {
                            if (y - Canvas.GetTop(BaddieSurface.Children[j]) >= -2 && y - Canvas.GetTop(BaddieSurface.Children[j]) <= 29)
                            {
                                // The explosion and the minstar position are read from the baddie
                                // before it is removed, because after the Remove index j points at
                                // another child or is out of range.
                                Canvas.SetLeft(ExplosionSurface, Canvas.GetLeft(BaddieSurface.Children[j]) - 25);
                                Canvas.SetTop(ExplosionSurface, Canvas.GetTop(BaddieSurface.Children[j]) - 25);
                                add_minstar(Canvas.GetLeft(BaddieSurface.Children[j]) + 10, Canvas.GetTop(BaddieSurface.Children[j]) + 10);
                                BaddieSurface.Children.Remove(BaddieSurface.Children[j]); //remove the baddie
                                ExplosionSurface.Visibility = Visibility.Visible;
                                ExpStoryboard1.Begin();
                                MissleSurface.Children.Remove(MissleSurface.Children[index]);  //remove the missle
                                sound(3);  //sound #3 - explosion
                                // Points are taken at the current multiplier, which is raised
                                // afterwards; e.g. multi 3 at level 2 scores 3 * (100 + 100) =
                                // 600, then multi becomes 4.
                                score += multi * (100 + level * 50);
                                multi++;
                                update_score();
                                multibox.Text = multi.ToString();
                                shotkills++;
                                if (multi > maxmulti) maxmulti = multi;
                                badlevel++;
                                // The missile at index is already gone, so setting j to 0 lets the
                                // loop's j-- end the search at -1 instead of testing a removed
                                // missile again.
                                j = 0;   //stops further checking for hit on this missle
                                if (badlevel < killtarget) { }
                                else
                                {
                                    nextlevel();
                                }
                            }
                        }
                    }
                }
                index--;
            }


            // Enemy missiles, including those from the ship's back barrels, move left by the same
            // distance player missiles move right.
            index = BadMissleSurface.Children.Count - 1;
            while (index > -1)
            {  //update bad missle positions and see if they hit

                x = Canvas.GetLeft(BadMissleSurface.Children[index]);
                y = Canvas.GetTop(BadMissleSurface.Children[index]);
                Canvas.SetLeft(BadMissleSurface.Children[index], x - movedistance);

                // The test only matches children whose laid-out width is exactly 23, and only
                // while fewer than 8 enemy missiles exist; each such missile then adds one
                // Particle per frame at a random offset.
                if (BadMissleSurface.Children.Count < 8 && (double)BadMissleSurface.Children[index].GetValue(ActualWidthProperty) == 23)
                {  //let it fire from 4 barrels
                    Particle particle = new Particle((x + random.Next(23, 45)), (y + random.Next(2, 4)));
                    ParticSurface2.Children.Add(particle);
                }

                // Leaving past x = -10 removes the missile with no score change.
                if (x < -10)
                {  //hit 0 star - end of missle's range, no hit
                    BadMissleSurface.Children.Remove(BadMissleSurface.Children[index]);
                }
                else
                {  //check for ship hit ***************************************************************
                    // Ship hit box: the missile's right side (x + 18) must reach shipx and its
                    // left side must not pass shipx + 70, with y between 4 and 27 px below shipy.
                    if (x + 18 >= shipx && x <= shipx + 70)
                    {
                        if (y - shipy >= 4 && y - shipy <= 27)
                        {
                            Canvas.SetLeft(ExplosionSurface, x - 30);
                            Canvas.SetTop(ExplosionSurface, y - 37);
                            ExplosionSurface.Visibility = Visibility.Visible;
                            ExpStoryboard1.Begin();  //visible player explosion
                            BadMissleSurface.Children.Remove(BadMissleSurface.Children[index]);
                            // A ship hit costs 250 points even with shields up; only without
                            // shields does it also cost 30 shield strength and reset the
                            // multiplier to 1.
                            score -= 250;
                            update_score();

                            if (!GlobalVariable.shields)
                            {
                                sound(4);  //sound #4 - ship hit
                                shieldstrength -= 30;
                                updateshield();
                                multi = 1;
                                multibox.Text = multi.ToString();
                            }
                            else
                            {
                                sound(48);  //clank
                            }

                        }
                    }
                    else
                    {  //check for baddie hit with bad missle  ************************************************
                        // Only missiles outside the ship's horizontal band reach this baddie test,
                        // so one missile can never both hit the ship and kill a baddie in the same
                        // frame.
                        for (int j = BaddieSurface.Children.Count - 1; j > -1; j--)
                        {
                            if (x - Canvas.GetLeft(BaddieSurface.Children[j]) <= 30 && x - Canvas.GetLeft(BaddieSurface.Children[j]) >= -5)
                            {
                                if (y - Canvas.GetTop(BaddieSurface.Children[j]) >= -7 && y - Canvas.GetTop(BaddieSurface.Children[j]) <= 30)
                                {
                                    Canvas.SetLeft(ExplosionSurface, Canvas.GetLeft(BaddieSurface.Children[j]) - 25);
                                    Canvas.SetTop(ExplosionSurface, Canvas.GetTop(BaddieSurface.Children[j]) - 25);
                                    BadMissleSurface.Children.Remove(BadMissleSurface.Children[index]);
                                    // This minstar spot is offset by +30,+15 from the baddie's
                                    // corner, unlike the +10,+10 used for player-missile kills,
                                    // and is read before the baddie is removed.
                                    add_minstar(Canvas.GetLeft(BaddieSurface.Children[j]) + 30, Canvas.GetTop(BaddieSurface.Children[j]) + 15);
                                    BaddieSurface.Children.Remove(BaddieSurface.Children[j]);
                                    ExplosionSurface.Visibility = Visibility.Visible;
                                    ExpStoryboard1.Begin();
                                    sound(5);  //sound #5 - bad missle hit enemy
                                    // Crossfire kills score 100 per multiplier step with no level
                                    // bonus and leave multi unchanged, unlike direct shots.
                                    score += 100 * multi;
                                    update_score();
                                    crossfirekills++;
                                    badlevel++;
                                    // Ends the baddie search for this missile, which has already
                                    // been removed.
                                    j = 0;
                                    if (badlevel < killtarget) { }
                                    else
                                    {
                                        nextlevel();
                                    }
                                }
                            }
                        }
                    }
                }
                index--;
            }


        }  // end MoveMissles

        /// <summary>
        /// random.Next(1, 11) returns 1 to 10, so a minstar drops on one kill in ten. When a ninth
        /// is added, the oldest (child 0) is removed to hold the count at 8. MinSt and special are
        /// set on every drop.
        /// </summary>
        private void add_minstar(double msx, double msy)
        {  //10% chance to leave a minstar behind when hit
            if (random.Next(1, 11) == 1)
            {
                MinstarSurface.Visibility = Visibility.Visible;
                Minstar m = new Minstar(msx, msy);
                MinstarSurface.Children.Add(m);
                if (MinstarSurface.Children.Count > 8)
                {  //no more than 8 stars at a time on screen
                    MinstarSurface.Children.Remove(MinstarSurface.Children[0]);
                }
                MinSt = true;
                special = true;
            }
        }


        private void move_minstars()
        {  //minstars drift slowly toward ship and can be collected when they reach a certain range
            // Minstars move at 0.04 px per millisecond, far slower than missiles.
            movedistance = loopelapsed.TotalMilliseconds * 0.04;
            for (int j = MinstarSurface.Children.Count - 1; j > -1; j--)
            {
                double starx = Canvas.GetLeft(MinstarSurface.Children[j]);
                double stary = Canvas.GetTop(MinstarSurface.Children[j]);
                // a, b and c are shared fields used here as scratch for the straight-line distance
                // from the star to the point (shipx + 35, shipy + 6); e.g. offsets of 60 and 80
                // give c = 100, which is within the 120 pull range.
                a = (shipx + 35) - starx;
                b = (shipy + 6) - stary;
                a = a * a;  //distance check
                b = b * b;
                a = a + b;
                c = Math.Sqrt(a);
                if (c <= 120)
                {
                    // The heading aims at shipy + 10 while the distance above used shipy + 6.
                    double angle = Math.Atan2(shipy + 10 - stary, shipx + 35 - starx);
                    // Speed rises as the star gets closer: c = 100 gives 2.1 and c = 10 gives
                    // 11.1. Horizontal speed is scaled by 0.6 and vertical by 0.45, so at c = 100
                    // in a 16 ms frame a star heading straight across moves about 0.64 * 0.6 * 2.1
                    // ≈ 0.81 px.
                    c = 12.1 - c / 10;
                    double ccosine = 0.6 * c * Math.Cos(angle);
                    double csine = 0.45 * c * Math.Sin(angle);
                    Canvas.SetTop(MinstarSurface.Children[j], stary + (movedistance * csine));
                    Canvas.SetLeft(MinstarSurface.Children[j], starx + (movedistance * ccosine));

                    //check for minstar hit with ship
                    if (starx + 10 >= shipx && starx <= shipx + 85)
                    {
                        // The pickup test uses starx and stary from before this frame's move,
                        // against a box from 10 px left of the ship to 85 px past shipx and from 7
                        // px above to 25 px below shipy.
                        if (stary >= shipy - 7 && stary <= shipy + 25)
                        {
                            Canvas.SetLeft(MiniExplosionSurface, starx);
                            Canvas.SetTop(MiniExplosionSurface, stary);

                            // Stars 20 px wide are worth 10000 with a white/yellow burst; any
                            // other width is worth 50000 with a red/black burst. Both kinds count
                            // toward angels.
                            if ((double)MinstarSurface.Children[j].GetValue(ActualWidthProperty) == 20)
                            {
                                sound(6);//sound #6 - mineral star collected and small angel found
                                myBrush.Color = Colors.White;
                                myBrush2.Color = Colors.Yellow;
                                score += 10000;
                            }
                            else
                            {
                                sound(49);
                                myBrush.Color = Colors.Red;
                                myBrush2.Color = Colors.Black;
                                score += 50000;
                            }

                            // The brushes are assigned to the burst paths before the storyboard
                            // starts, so the colors picked above show in this animation.
                            mpathy2.Stroke = myBrush2;
                            mpathy.Stroke = myBrush;
                            MiniExplosionSurface.Visibility = Visibility.Visible;
                            MiniExpStoryboard.Begin();
                            update_score();
                            angels++;
                            MinstarSurface.Children.Remove(MinstarSurface.Children[j]);
                            // Clearing MinSt and collapsing the surface when the last star goes
                            // keeps both in step with the child count; the same is done when a
                            // star drifts away below.
                            if (MinstarSurface.Children.Count == 0)
                            {  //last minstar collected
                                MinSt = false;
                                MinstarSurface.Visibility = Visibility.Collapsed;
                            }
                        }
                    }
                }
                else
                {  //range > 120  floats away

                    // Out-of-range stars drift left at full speed and vertically at quarter speed,
                    // up for 20 px wide stars and down for the rest, until they pass x -9, y -9 or
                    // y 400.
                    if ((double)MinstarSurface.Children[j].GetValue(ActualWidthProperty) == 20)
                    {  //go up
                        Canvas.SetTop(MinstarSurface.Children[j], stary - (movedistance / 4));
                    }
                    else
                    {  //go down
                        Canvas.SetTop(MinstarSurface.Children[j], stary + (movedistance / 4));
                    }
                    Canvas.SetLeft(MinstarSurface.Children[j], starx - movedistance);
                    if (starx < -9 || stary < -9 || stary > 400)
                    {
                        MinstarSurface.Children.Remove(MinstarSurface.Children[j]);
                        if (MinstarSurface.Children.Count == 0)
                        {
                            MinSt = false;
                            MinstarSurface.Visibility = Visibility.Collapsed;
                        }
                    }
                }

            }


        }  //end move ministars


        /// <summary>
        /// Mirrors score into the on-screen text; every place that changes score calls this right
        /// after.
        /// </summary>
        private void update_score()
        {
            scorebox.Text = score.ToString();
        }


        private void BaddieAction()
        { //update baddie positions and check if they left their rage
            // badmove is the baddies' per-millisecond speed and is read fresh each frame.
            movedistance = loopelapsed.TotalMilliseconds * badmove;
            int index = BaddieSurface.Children.Count - 1;
            while (index > -1)
            {
                double x = Canvas.GetLeft(BaddieSurface.Children[index]);
                double y = Canvas.GetTop(BaddieSurface.Children[index]);
                // Speed grows with list position: index 0 moves at 1x and index 2 at 1.7x. Because
                // indices shift when baddies are removed, a baddie's speed can change mid-game.
                Canvas.SetLeft(BaddieSurface.Children[index], x - (movedistance * (1 + (index * 0.35))));
                // Each frame every baddie's Width is set at random to 38 or 59.
                boostflag = random.Next(0, 2);
                if (boostflag == 0)
                {
                    BaddieSurface.Children[index].SetValue(WidthProperty, 38.0);
                }
                else
                {
                    BaddieSurface.Children[index].SetValue(WidthProperty, 59.0);
                }
                // A baddie that gets past x = -35 costs 100 points and counts in lostbad.
                if (x < -35)
                {  //get 0 star - baddie left range
                    BaddieSurface.Children.Remove(BaddieSurface.Children[index]);
                    score -= 100;
                    update_score();
                    lostbad++;
                }
                else
                {  //check if baddie hit your ship ******************************************

                    // Ram box: the baddie's right side (x + 39) reaches shipx, its left side is
                    // within shipx + 66, and its top is from 25 px above to 30 px below shipy.
                    if (x + 39 >= shipx && x <= shipx + 66)
                    {
                        if (y - shipy >= -25 && y - shipy <= 30)
                        {
                            // Without shields a ram costs 20 shield strength and resets multi to
                            // 1; with shields the baddie is destroyed by a second, blue and cyan
                            // explosion with no damage. Either way the code below counts it as a
                            // ram kill.
                            if (!GlobalVariable.shields)
                            {
                                Canvas.SetLeft(ExplosionSurface, x - 25);
                                Canvas.SetTop(ExplosionSurface, y - 25);
                                BaddieSurface.Children.Remove(BaddieSurface.Children[index]);
                                ExplosionSurface.Visibility = Visibility.Visible;
                                ExpStoryboard1.Begin();
                                sound(7);  //sound #7 - baddie hit you
                                shieldstrength -= 20;
                                updateshield();
                                multi = 1;
                                multibox.Text = multi.ToString();
                            }
                            else
                            {
                                Canvas.SetLeft(ExplosionSurface4, x - 25);
                                Canvas.SetTop(ExplosionSurface4, y - 25);
                                BaddieSurface.Children.Remove(BaddieSurface.Children[index]);
                                myBrush4.Color = Colors.Blue;
                                myBrush3.Color = Colors.Cyan;
                                e4pathy2.Stroke = myBrush3;
                                e4pathy.Stroke = myBrush4;
                                ExplosionSurface4.Visibility = Visibility.Visible;
                                ExpStoryboard4.Begin();
                                sound(8);
                            }

                            ramkills++;
                            badlevel++;
                            // Every ram, shielded or not, adds 1.5 to gameLength and scores 100
                            // per multiplier step.
                            gameLength += 1.5;
                            score += 100 * multi;
                            update_score();
                            if (badlevel < killtarget) { }
                            else
                            {
                                nextlevel();
                                // Setting index to 0 lets the index-- below end the loop at -1.
                                index = 0;   //the zone's new baddies are not checked this frame
                            }
                        }
                    }

                }
                index--;
            }


        } //end BaddieAction

        /// <summary>
        /// Each baddie i tries to keep its top inside a band that widens with i, from shipy - 6i to
        /// shipy + 20 + 6i, moving toward it at 0.04 * (0.3 + 0.1i) px per ms; e.g. i = 2 keeps to
        /// shipy - 12 through shipy + 32 at factor 0.5.
        /// </summary>
        private void booby()
        {  //make enemy try to stay opposite y axis of your ship
            movedistance = loopelapsed.TotalMilliseconds * 0.04;

            for (int i = BaddieSurface.Children.Count - 1; i > -1; i--)
            {
                if (Canvas.GetTop(BaddieSurface.Children[i]) < shipy - i * 6)
                {
                    Canvas.SetTop(BaddieSurface.Children[i], Canvas.GetTop(BaddieSurface.Children[i]) + (movedistance * (0.3 + (i * 0.1))));
                }
                else
                    if (Canvas.GetTop(BaddieSurface.Children[i]) > shipy + 20 + i * 6)
                    {
                        Canvas.SetTop(BaddieSurface.Children[i], Canvas.GetTop(BaddieSurface.Children[i]) - (movedistance * (0.3 + (i * 0.1))));
                    }
                //check threat persistance

                now = DateTime.Now;
                // boobymeu is cleared 10 seconds after meufire; this check sits inside the loop,
                // so it only runs while at least one baddie exists.
                elapsed = now - meufire;
                if (elapsed.TotalSeconds > 10)
                {
                    boobymeu = false;
                }
            }
        }  //end booby

        /// <summary>
        /// Runs autofire first when auto is set, then moves the ship. Keys move it 0.22 px per ms
        /// horizontally and 0.75 of that vertically, inside x 10 to 790 and y 11 to 356. Each frame
        /// a key is held builds momentum (phyx by 0.015, phyy by 0.005) up to about 0.12 and 0.08.
        /// </summary>
        private void CheckKeypress()
        {
            if (auto)
            {
                autofire();
            }
            movedistance = loopelapsed.TotalMilliseconds * 0.22;
            if ((keyHandler.IsKeyPressed(Key.X) || keyHandler.IsKeyPressed(Key.Right)) && shipx < 790)
            {
                shipx += movedistance;
                Canvas.SetLeft(ship, shipx);
                moved = true;
                if (phyx < 0.12)
                {
                    phyx += 0.015;
                }
                // A horizontal key press clears vertical momentum.
                phyy = 0;
                // While boostchange is set, facing right puts BoostPic's top at 0 and facing left
                // puts it at -210, resets shipframe, and clears the flag so this happens once per
                // change.
                if (boostchange == true)
                {
                    boosty = 0;
                    Canvas.SetTop(ship.BoostPic, boosty);
                    shipframe = 0;
                    boostchange = false;
                }
            }
            // Right and left are tested on their own, so holding both moves the ship both ways and
            // leaves it in place.
            if ((keyHandler.IsKeyPressed(Key.Z) || keyHandler.IsKeyPressed(Key.Left)) && shipx > 10)
            {
                shipx -= movedistance;
                Canvas.SetLeft(ship, shipx);
                moved = true;
                if (phyx > -0.12)
                {
                    phyx -= 0.015;
                }
                phyy = 0;
                if (boostchange == true)
                {
                    boosty = -210;
                    Canvas.SetTop(ship.BoostPic, boosty);
                    shipframe = 0;
                    boostchange = false;
                }
            }
            // Up takes priority over down, and the coasting branch below runs only when neither
            // vertical key is held.
            if ((keyHandler.IsKeyPressed(Key.K) || keyHandler.IsKeyPressed(Key.Up)) && shipy > 11)
            {
                shipy -= movedistance * 0.75;
                Canvas.SetTop(ship, shipy);
                moved = true;
                if (phyy > -0.08)
                {
                    phyy -= 0.005;
                }
            }
            else
                if ((keyHandler.IsKeyPressed(Key.M) || keyHandler.IsKeyPressed(Key.Down)) && shipy < 356)
                {
                    shipy += movedistance * 0.75;
                    Canvas.SetTop(ship, shipy);
                    moved = true;
                    if (phyy < 0.08)
                    {
                        phyy += 0.005;
                    }
                }
                else  //movement keys not pressed
                    if (!moved)
                    {
                        // Coasting: each frame the ship moves by elapsed ms times its momentum and
                        // the momentum decays by 0.004; e.g. phyx 0.12 over 16 ms moves 1.92 px
                        // and falls to 0.116. Within ±0.006 the x position is cut to a whole
                        // pixel.
                        if (phyx > 0.006)
                        {
                            shipx += loopelapsed.TotalMilliseconds * phyx;
                            Canvas.SetLeft(ship, shipx);
                            phyx -= 0.004;
                            // Reaching a screen edge while coasting stops momentum on both axes.
                            if (shipx > 790)
                            {
                                phyx = 0;
                                phyy = 0;
                            }
                        }
                        else if (phyx < -0.006)
                        {
                            shipx += loopelapsed.TotalMilliseconds * phyx;
                            Canvas.SetLeft(ship, shipx);
                            phyx += 0.004;
                            if (shipx < 10)
                            {
                                phyx = 0;
                                phyy = 0;
                            }
                        }
                        else
                        {
                            shipx = (int)shipx;
                            Canvas.SetLeft(ship, shipx);
                        }


                        // Vertical coasting follows the same pattern with a 0.007 dead band, 0.006
                        // decay per frame and edges at 16 and 351.
                        if (phyy > 0.007)
                        {
                            shipy += loopelapsed.TotalMilliseconds * phyy;
                            Canvas.SetTop(ship, shipy);
                            phyy -= 0.006;
                            if (shipy > 351)
                            {
                                phyx = 0;
                                phyy = 0;
                            }
                        }
                        else
                            if (phyy < -0.007)
                            {
                                shipy += loopelapsed.TotalMilliseconds * phyy;
                                Canvas.SetTop(ship, shipy);
                                phyy += 0.006;
                                if (shipy < 16)
                                {
                                    phyx = 0;
                                    phyy = 0;
                                }
                            }
                            else
                            {
                                shipy = (int)shipy;
                                Canvas.SetTop(ship, shipy);
                            }

                    }  //ship movement without power stalls
                    else
                    {
                        // moved stays true until a frame with no vertical key reaches this point,
                        // so coasting starts one frame after the last key-driven move.
                        moved = false;
                    }

        }  //CheckKeypress end

        private void New_BadMissle()
        {  //fire a missle from a random baddie and also from meu if it's in range
            // Picks one baddie at random; it only fires once its left edge is under 900, i.e. on
            // screen.
            int badguy = random.Next(BaddieSurface.Children.Count);
            if (Canvas.GetLeft(BaddieSurface.Children[badguy]) < 900)
            {
                sound(9);
                // The missile starts 10 px ahead of the baddie and 15 px down; the last argument
                // is 0 here and 1 for the ship's back-barrel shots.
                BadMissle badmiss = new BadMissle(Canvas.GetLeft(BaddieSurface.Children[badguy]) - 10, Canvas.GetTop(BaddieSurface.Children[badguy]) + 15, 0);
                BadMissleSurface.Children.Add(badmiss);
                badfire = DateTime.Now;
                // nbmiss is redrawn from a range that shrinks as baddiepop grows; e.g. baddiepop 4
                // gives 1400 to 2599.
                nbmiss = random.Next((2000 - (baddiepop * 150)), (3000 - (baddiepop * 100)));
            }

            if (meu == true)
            { //meu special gun
                now = DateTime.Now;
                elapsed = now - meufire;
                // While meu is on, this overrides nbmiss with a much shorter range whose low end
                // falls as baddies die; e.g. 5 baddies gives 190 to 499.
                nbmiss = random.Next((300 - (BaddieSurface.Children.Count * 22)), 500);  //fires more frequently as less baddies remain
                // Once 16 seconds have passed since meufire, meu turns off and nbmiss goes back to
                // a normal-length range.
                if (elapsed.TotalSeconds > 16)
                {
                    meu = false;   //turn off meu special weapon
                    nbmiss = random.Next((2500 - (baddiepop * 150)), (3000 - (baddiepop * 100)));
                }
            }

        }  //End New_BadMissle


        private void autofire()
        {
            if (keyHandler.IsKeyPressed(Key.Space) && shoot == true)
            {
                // twinfire fires two missiles from the wings at shipy + 2 and shipy + 27.
                // triplefire is only used while twinfire lasts, adding the nose shot, so it is not
                // spent on its own. Each charge lasts one volley.
                if (twinfire > 0)
                {  //twin blasters from side wings
                    Missle newm = new Missle(shipx + 10, shipy + 2);
                    MissleSurface.Children.Add(newm);
                    shots++;
                    Missle newm3 = new Missle(shipx + 10, shipy + 27);
                    MissleSurface.Children.Add(newm3);
                    shots++;
                    twinfire--;
                    if (triplefire > 0)
                    {  //middle blaster
                        shots++;
                        triplefire--;
                        Missle newm2 = new Missle(shipx + 70, shipy + 15);
                        MissleSurface.Children.Add(newm2);
                    }
                }
                else
                {
                    // With no twinfire charge left, the ship fires a single nose missile at shipx
                    // + 70, shipy + 15.
                    shots++;
                    Missle newm2 = new Missle(shipx + 70, shipy + 15);
                    MissleSurface.Children.Add(newm2);
                }

                if (BacFire > 0)
                {  //fire from back two barrels
                    // Back-barrel shots are added to the enemy missile surface 26 px behind the
                    // ship, so MoveMissles moves them left and they can make crossfire kills.
                    BadMissle newBM = new BadMissle(shipx - 26, shipy + 2, 1);
                    BadMissleSurface.Children.Add(newBM);

                    BadMissle newBM2 = new BadMissle(shipx - 26, shipy + 27, 1);
                    BadMissleSurface.Children.Add(newBM2);

                    BacFire--;
                }

                // shoot is cleared and firetime stamped, so holding Space fires at most once per
                // 150 ms.
                shoot = false;
                firetime = DateTime.Now;
                sound(10);  //#10 shoot
            }
            // The cooldown check runs on every call, whether or not Space is held, so shoot is
            // re-armed even between presses.
            now = DateTime.Now;
            elapsed = now - firetime;
            if (elapsed.TotalMilliseconds > 150)
            {
                shoot = true;  //can fire again after 150 ms
            }

        }  //end autofire





    }//end UserControl
}//end namespace
