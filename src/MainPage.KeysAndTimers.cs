/*
 * Handles the keyboard and the timed updates for the game screen, working on fields shared with
 * the rest of the page. Key presses fire missiles or a smart bomb. The shoot and bomb flags latch,
 * so each press acts once until the matching key is released. Releasing a movement key resets the
 * boost sprite and runs the oxygen-light, bonus and random-event timer checks. AnimateShip does
 * nothing until at least 90 ms have passed since its last step; each step advances the sprite,
 * ends the game on time-out, fades effects and spawns baddies. Both game endings unhook the key
 * handlers and set endflag, to 1 for time-out or 3 for abort.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Webgame;

namespace Webgame
{
    public partial class MainPage : UserControl
    {
        private void Fire_KeyDown(object sender, KeyEventArgs e)
        {
            // shoot is set back to true only on Space key-up, so holding Space fires one volley
            // however often the key repeats.
            if (e.Key == Key.Space && shoot && auto == false)
            {
                // twinfire counts the twin volleys left, at ship offsets +2 and +27, and
                // triplefire is spent only inside one. For example, twinfire 1 and triplefire 3
                // give one three-missile volley and leave triplefire at 2, unused until twinfire
                // is positive again.
                if (twinfire > 0)
                {
                    Missle fm1 = new Missle(shipx + 10, shipy + 2);
                    MissleSurface.Children.Add(fm1);
                    shots++;
                    Missle fm2 = new Missle(shipx + 10, shipy + 27);
                    MissleSurface.Children.Add(fm2);
                    shots++;
                    twinfire--;
                    if (triplefire > 0)
                    {
                        shots++;
                        triplefire--;
                        Missle fm3 = new Missle(shipx + 70, shipy + 15);
                        MissleSurface.Children.Add(fm3);
                    }
                }
                else
                {
                    shots++;
                    Missle fm = new Missle(shipx + 70, shipy + 15);
                    MissleSurface.Children.Add(fm);
                }
                // Each rear volley adds two BadMissle objects 26 px behind the ship and uses up
                // one BacFire.
                if (BacFire > 0)
                {
                    BadMissle bm = new BadMissle(shipx - 26, shipy + 2, 1);
                    BadMissleSurface.Children.Add(bm);
                    BadMissle bm2 = new BadMissle(shipx - 26, shipy + 27, 1);
                    BadMissleSurface.Children.Add(bm2);
                    BacFire--;
                }
                shoot = false;
                sound(10);
            }

            // bomb latches like shoot and is set back to true on B key-up, so each press drops at
            // most one smart bomb.
            if (e.Key == Key.B && smartbombs > 0 && bomb) //smart bomb
            {
                sound(11);
                smartbombs--;
                usedbombs++;
                Bomb_All();
                bomb = false;
            }
        }

        private void Fire_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space && auto == false)
            {
                shoot = true;
            }
            else if (e.Key == Key.X || e.Key == Key.Z || e.Key == Key.Left || e.Key == Key.Right)
            {
                // Releasing X, Z, Left or Right puts the boost sprite back at offset -105 and
                // frame 0, the start of AnimateShip's cycle.
                boosty = -105;
                Canvas.SetTop(ship.BoostPic, boosty);
                shipframe = 0;
                boostchange = true;
                now = DateTime.Now;
                elapsed = now.Subtract(beginTime);
                // For example, with gameLength 100 the light comes on once more than 80 s have
                // passed. The third branch turns it off if elapsed falls back under that mark, as
                // when beginTime or gameLength has changed.
                if (elapsed.TotalSeconds < (0.8 * gameLength) && olight == false)
                { /*nothing*/ }
                else if (elapsed.TotalSeconds > (0.8 * gameLength) && olight == false)
                {
                    oxylight.Visibility = Visibility.Visible;
                    olight = true;
                    lightani1.Begin();
                    sound(12);
                }
                else if (elapsed.TotalSeconds < (0.8 * gameLength) && olight)
                {
                    olight = false;
                    lightani1.Stop();
                    oxylight.Visibility = Visibility.Collapsed;
                }
                // bonuscount is 12 to 24 s (Next excludes its upper bound). New_Bonus either
                // places a bonus or removes the one showing.
                elapsed = now.Subtract(bonustime);
                if (elapsed.TotalSeconds > bonuscount) New_Bonus();
                elapsed = now.Subtract(rndevent);
                if (elapsed.TotalSeconds > rndsign) Random_Event();
            }
            else if (e.Key == Key.B)
            {
                bomb = true;
            }
            else if (e.Key == Key.Q) // abort game
            {
                KeyDown -= Fire_KeyDown;
                KeyUp -= Fire_KeyUp;
                endflag = 3;
            }
        }
private void AnimateShip()
        {
            now = DateTime.Now;
            elapsed = now.Subtract(aniboost);
            if (elapsed.TotalMilliseconds > 90)
            {
                // Frames 1 and 2 raise the sprite 35 px each and frames 3 and 4 lower it, so
                // boosty goes -105, -140, -175, -140, -105 and the cycle restarts.
                shipframe++;
                if (shipframe < 3)
                {
                    boosty -= 35;
                    Canvas.SetTop(ship.BoostPic, boosty);
                }
                else
                {
                    boosty += 35;
                    Canvas.SetTop(ship.BoostPic, boosty);
                    if (shipframe == 4) shipframe = 0;
                }
                aniboost = DateTime.Now;
                elapsed = now.Subtract(beginTime);
                if (elapsed.TotalSeconds >= gameLength)
                {
                    KeyDown -= Fire_KeyDown;
                    KeyUp -= Fire_KeyUp;
                    endflag = 1;
                }
                else
                {
                    // The 224 px oxygen bar shrinks linearly. For example, gameLength 112 gives 2
                    // px per second, so the bar is 112 px wide at 56 s.
                    double rundown = 224 / gameLength;
                    oxybox.Width = 224 - (rundown * elapsed.TotalSeconds);
                    // zonebonus keeps falling by 50 each step and can go negative; only the text
                    // is clamped at 0.
                    zonebonus = zonebonus - 50;
                    if (zonebonus > 0)
                    {
                        bonustxtbox.Text = zonebonus.ToString();
                    }
                    else
                    {
                        bonustxtbox.Text = "0";
                    }
                }
                elapsed = now.Subtract(badfire);
                if (elapsed.TotalMilliseconds > nbmiss && BaddieSurface.Children.Count > 0) New_BadMissle();
                if (BonusSurface.Children.Count == 1)
                {
                    // Hit box: the ship (75 px wide) must overlap x from bonusx to bonusx+12, and
                    // shipy must lie between bonusy-27 and bonusy+10.
                    if (shipx + 75 >= bonusx && shipx <= bonusx + 12)
                    {
                        if (shipy <= bonusy + 10 && shipy >= bonusy - 27)
                        {
                            Bonus_Hit();
                        }
                    }
                }
                // Walking backwards lets items be removed without skipping the next index.
                // Particles lose 0.14 opacity per step and vanish after about eight steps.
                for (int i = ParticSurface2.Children.Count - 1; i > -1; i--)
                {
                    ParticSurface2.Children[i].Opacity = ParticSurface2.Children[i].Opacity - 0.14;
                    if (ParticSurface2.Children[i].Opacity <= 0)
                    {
                        ParticSurface2.Children.Remove(ParticSurface2.Children[i]);
                    }
                }
                // The warp surface is collapsed as soon as its last faded child is removed.
                for (int i = WarpSurface.Children.Count - 1; i > -1; i--)
                {
                    WarpSurface.Children[i].Opacity = WarpSurface.Children[i].Opacity - 0.2;
                    if (WarpSurface.Children[i].Opacity <= 0)
                    {
                        WarpSurface.Children.Remove(WarpSurface.Children[i]);
                        if (WarpSurface.Children.Count == 0)
                        {
                            WarpSurface.Visibility = Visibility.Collapsed;
                        }
                    }
                }
                if (BaddieSurface.Children.Count < baddiepop)
                {
                    // A new baddie is added only while badlevel plus the on-screen count stays
                    // below killtarget. Its x runs from 700 up to 999 + 25·baddiepop, for example
                    // 700 to 1099 with baddiepop 4. Those placed under 900 get the spawn
                    // explosion.
                    if (badlevel + BaddieSurface.Children.Count <= killtarget - 1)
                    {
                        int baddieX = random.Next(700, 1000 + (baddiepop * 25));
                        int baddieY = random.Next(20, 360);
                        Baddie bl = new Baddie(baddieX, baddieY, mincolour);
                        BaddieSurface.Children.Add(bl);
                        if (baddieX < 900)
                        {
                            Canvas.SetLeft(ExplosionSurface2, baddieX);
                            Canvas.SetTop(ExplosionSurface2, baddieY);
                            ExplosionSurface2.Visibility = Visibility.Visible;
                            ExpStoryboard2.Begin();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// With no bonus showing, this places one at random; otherwise it removes the current one
        /// with an explosion. In both cases the next check is pushed 12 to 24 s away.
        /// </summary>
        private void New_Bonus()
        {
            if (BonusSurface.Children.Count == 0)
            {
                sound(13);
                bonusx = random.Next(200, 800);
                bonusy = random.Next(20, 380);
                Canvas.SetLeft(BonusArrive, bonusx - 87.5);
                Canvas.SetTop(BonusArrive, bonusy - 87.5);
                Bonus box = new Bonus(bonusx, bonusy);
                Bonusboard.Begin();
                BonusArrive.Visibility = Visibility.Visible;
                BonusSurface.Visibility = Visibility.Visible;
                BonusSurface.Children.Add(box);
            }
            else
            {
                Bonusboard.Stop();
                BonusSurface.Children.Remove(BonusSurface.Children[0]);
                BonusArrive.Visibility = Visibility.Collapsed;
                BonusSurface.Visibility = Visibility.Collapsed;
                Canvas.SetLeft(ExplosionSurface, bonusx - 30);
                Canvas.SetTop(ExplosionSurface, bonusy - 30);
                ExplosionSurface.Visibility = Visibility.Visible;
                ExpStoryboard1.Begin();
            }
            bonustime = DateTime.Now;
            bonuscount = random.Next(12, 25);
        }
    }
}
