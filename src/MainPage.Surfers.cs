/*
 * Runs one frame of the surfer enemies: surfaction moves each surfer along a bobbing path and lets
 * surfers near the ship fire aimed shots. Surfers that leave the field are swapped for new ones
 * entering from a side, and the rest are tested against player and crossfire missiles. The shots
 * are then moved and tested against the ship. Per-surfer state lives in parallel arrays indexed
 * like SurfSurface.Children, and shot velocities in sfX/sfY indexed like SurfFireSurface.Children,
 * so every child add or remove must shift the matching array entries. removeSurfer does that shift
 * for a destroyed surfer and raises the multiplier, and the remaining methods are hover and cursor
 * handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.IO.IsolatedStorage;

namespace Webgame
{
    public partial class MainPage : UserControl
    {
        /// <summary>
        /// Called per frame with loopelapsed holding the frame's time. Surfers are walked from last
        /// to first, so removing index z or appending a respawned surfer at the end never disturbs
        /// an entry not yet visited this frame.
        /// </summary>
        private void surfaction()
        {
            // Scales speeds to frame time at 0.06 pixels per millisecond, e.g. a 50 ms frame gives
            // movedistance 3, so a surfer with sfHDirect 1 moves 3 pixels.
            movedistance = loopelapsed.TotalMilliseconds * 0.06;

            double sfx;
            double sfy;
            double mx;
            double my;
            double angle;
            for (int z = SurfSurface.Children.Count - 1; z > -1; z--)
            {

                sfx = Canvas.GetLeft(SurfSurface.Children[z]);
                sfy = Canvas.GetTop(SurfSurface.Children[z]);


                // check aginst ship for firing
                if (sfx > -30 && sfx < 930)
                {
                    // Only surfers inside the visible area, padded by 30 pixels on each side, may
                    // fire.
                    if (sfy > -30 && sfy < 430)
                    {
                        // a, b and c are shared fields used as scratch: squared x and y offsets to
                        // the point (shipx+35, shipy+6), then their straight-line distance.
                        a = shipx + 35 - sfx;
                        b = shipy + 6 - sfy;

                        a *= a;
                        b *= b;
                        a += b;

                        c = Math.Sqrt(a); //  straight line distance

                        now = DateTime.Now;
                        // surffire[z] holds the time this surfer last fired; the 170 ms gap below
                        // limits each surfer to about six shots per second.
                        elapsed = now - surffire[z];

                        // Fires only within 250 pixels of the ship and while fewer than 50 shots
                        // exist.
                        if (c < 250 && SurfFireSurface.Children.Count < 50 && elapsed.TotalMilliseconds > 170)
                        {
                            SurfFireSurface.Visibility = Visibility.Visible;

                            SurfFire shot = new SurfFire(sfx + 15, sfy + 15);
                            SurfFireSurface.Children.Add(shot);

                            // Atan2 of the offset to the aim point gives the heading, and cos/sin
                            // times 4 give the velocity per unit of movedistance, e.g. a ship
                            // straight to the right yields sfX 4 and sfY 0.
                            mx = shipx + 30 - sfx;
                            my = shipy + 2 - sfy;
                            angle = Math.Atan2(my, mx);

                            // The new shot is the last child, so its velocity goes at index
                            // Count-1 to stay aligned with SurfFireSurface.Children.
                            sfX[SurfFireSurface.Children.Count - 1] = Math.Cos(angle) * 4;
                            sfY[SurfFireSurface.Children.Count - 1] = Math.Sin(angle) * 4;

                            surffire[z] = DateTime.Now;

                            sound(46);

                        }
                    }
                }



                // The wrap code below sets sfHDirect to 1 (rightward at movedistance) or -2
                // (leftward at twice that).
                Canvas.SetLeft(SurfSurface.Children[z], sfx + movedistance * sfHDirect[z]);
                // Vertical bobbing: sfHeightMove scales vertical speed between about 0 and 1. It
                // shrinks by sfwave each frame while sfAcelMove is 1 and grows while it is 2. At
                // 0.01 or less the vertical direction flips, so the surfer slows to a stop,
                // reverses and speeds up again; with sfwave 0.05, slowing from 1 to near 0 takes
                // 20 frames.
                if (sfAcelMove[z] == 1)
                {
                    sfHeightMove[z] -= sfwave[z];
                    if (sfHeightMove[z] <= 0.01)
                    {
                        sfAcelMove[z] = 2;
                        if (sfVDirect[z] == 1)
                        {
                            sfVDirect[z] = -1;
                        }
                        else
                        {
                            sfVDirect[z] = +1;
                        }
                    }
                }
                else
                {
                    sfHeightMove[z] += sfwave[z];
                    if (sfHeightMove[z] >= 1)
                    {
                        sfAcelMove[z] = 1;
                    }
                }
                // The vertical step is direction times movedistance times the current speed
                // factor.
                Canvas.SetTop(SurfSurface.Children[z], sfy + sfVDirect[z] * (movedistance * sfHeightMove[z]));





                // More than 200 pixels past the left edge, tested on the position before this
                // frame's move: the surfer is replaced by one entering at x -100, heading right at
                // a random height of 50 to 349.
                if (sfx < -200)
                {
                    // The old state is first copied to the spare slot at index Count, and the
                    // shift then moves it to Count-1, the index the new Surfer gets. E.g. with 5
                    // surfers and z 2: the copy goes to slot 5, the shift leaves old 3 and 4 in
                    // slots 2 and 3 and the copy in slot 4, and after removal the new Surfer
                    // becomes child 4. Health, wave and fire time carry over; sfAcelMove restarts
                    // at 1.
                    sfHealth[SurfSurface.Children.Count] = sfHealth[z];
                    sfHeightMove[SurfSurface.Children.Count] = sfHeightMove[z];
                    sfLevel[SurfSurface.Children.Count] = random.Next(50, 350);
                    sfHDirect[SurfSurface.Children.Count] = 1;
                    sfVDirect[SurfSurface.Children.Count] = sfVDirect[z];
                    sfAcelMove[SurfSurface.Children.Count] = 1;
                    sfwave[SurfSurface.Children.Count] = sfwave[z];
                    surffire[SurfSurface.Children.Count] = surffire[z];

                    for (int y = z; y < SurfSurface.Children.Count; y++)
                    {
                        sfHealth[y] = sfHealth[y + 1];
                        sfHeightMove[y] = sfHeightMove[y + 1];
                        sfLevel[y] = sfLevel[y + 1];
                        sfHDirect[y] = sfHDirect[y + 1];
                        sfVDirect[y] = sfVDirect[y + 1];
                        sfAcelMove[y] = sfAcelMove[y + 1];
                        sfwave[y] = sfwave[y + 1];
                        surffire[y] = surffire[y + 1];
                    }
                    SurfSurface.Children.Remove(SurfSurface.Children[z]);

                    // Health below 4 selects Surfer variant 2, otherwise 1; the right-edge branch
                    // chooses 4 or 3 the same way.
                    if (sfHealth[SurfSurface.Children.Count] < 4)
                    {
                        Surfer moresurf = new Surfer(-100, sfLevel[SurfSurface.Children.Count], 2);
                        SurfSurface.Children.Add(moresurf);
                    }
                    else
                    {
                        Surfer moresurf = new Surfer(-100, sfLevel[SurfSurface.Children.Count], 1);
                        SurfSurface.Children.Add(moresurf);
                    }
                }
                else if (sfx > 1100)
                {
                    // Mirror of the left case for surfers past x 1100: the replacement enters at x
                    // 1000 and moves left with sfHDirect -2.
                    sfHealth[SurfSurface.Children.Count] = sfHealth[z];
                    sfHeightMove[SurfSurface.Children.Count] = sfHeightMove[z];
                    sfLevel[SurfSurface.Children.Count] = random.Next(50, 350);
                    sfHDirect[SurfSurface.Children.Count] = -2;
                    sfVDirect[SurfSurface.Children.Count] = sfVDirect[z];
                    sfAcelMove[SurfSurface.Children.Count] = 1;
                    sfwave[SurfSurface.Children.Count] = sfwave[z];
                    surffire[SurfSurface.Children.Count] = surffire[z];

                    for (int y = z; y < SurfSurface.Children.Count; y++)
                    {
                        sfHealth[y] = sfHealth[y + 1];
                        sfHeightMove[y] = sfHeightMove[y + 1];
                        sfLevel[y] = sfLevel[y + 1];
                        sfHDirect[y] = sfHDirect[y + 1];
                        sfVDirect[y] = sfVDirect[y + 1];
                        sfAcelMove[y] = sfAcelMove[y + 1];
                        sfwave[y] = sfwave[y + 1];
                        surffire[y] = surffire[y + 1];
                    }

                    SurfSurface.Children.Remove(SurfSurface.Children[z]);

                    if (sfHealth[SurfSurface.Children.Count] < 4)
                    {
                        Surfer moresurf = new Surfer(1000, sfLevel[SurfSurface.Children.Count], 4);
                        SurfSurface.Children.Add(moresurf);
                    }
                    else
                    {
                        Surfer moresurf = new Surfer(1000, sfLevel[SurfSurface.Children.Count], 3);
                        SurfSurface.Children.Add(moresurf);
                    }
                }
                else
                {
                    // Only surfers still on the field are tested against missiles; hit records
                    // whether this frame's hits left the surfer with no health.
                    hit = false;
                    for (int zz = MissleSurface.Children.Count - 1; zz > -1; zz--)
                    {
                        // Player missile hitbox: missile left within -25..40 of the surfer's left,
                        // and top within -2..29 of its top.
                        if (Canvas.GetLeft(MissleSurface.Children[zz]) - sfx >= -25 && Canvas.GetLeft(MissleSurface.Children[zz]) - sfx <= 40)
                        {
                            if (Canvas.GetTop(MissleSurface.Children[zz]) - sfy >= -2 && Canvas.GetTop(MissleSurface.Children[zz]) - sfy <= 29)
                            {
                                Canvas.SetLeft(ExplosionSurface, sfx - 25);
                                Canvas.SetTop(ExplosionSurface, sfy - 25);

                                sfHealth[z] -= 1;
                                // changemin runs when a hit takes health from 4 to 3.
                                if (sfHealth[z] == 3)
                                {
                                    changemin(z, sfHDirect[z], sfx, sfy);

                                }
                                if (!(sfHealth[z] > 0))
                                {
                                    hit = true;
                                }
                                ExplosionSurface.Visibility = Visibility.Visible;
                                ExpStoryboard1.Begin();
                                MissleSurface.Children.Remove(MissleSurface.Children[zz]);

                                sound(48);

                                // Score grows with multiplier and level, e.g. multi 2 at level 3
                                // gives 2 × (100 + 150) = 500.
                                score += multi * (100 + (level * 50));
                                update_score();

                                shotkills += 1;
                                // Setting zz to 0 ends the loop after its decrement, so at most
                                // one player missile hits a surfer per frame.
                                zz = 0;

                            }
                        }
                    }

                    // Crossfire missiles use their own hitbox (left -5..30, top -7..30 relative to
                    // the surfer) and score a flat 100 × multi. Both loops can hit in the same
                    // frame, costing two health.
                    for (int zz = BadMissleSurface.Children.Count - 1; zz > -1; zz--)
                    {
                        if (Canvas.GetLeft(BadMissleSurface.Children[zz]) - sfx <= 30 && Canvas.GetLeft(BadMissleSurface.Children[zz]) - sfx >= -5)
                        {
                            if (Canvas.GetTop(BadMissleSurface.Children[zz]) - sfy >= -7 && Canvas.GetTop(BadMissleSurface.Children[zz]) - sfy <= 30)
                            {
                                Canvas.SetLeft(ExplosionSurface, sfx - 25);
                                Canvas.SetTop(ExplosionSurface, sfy - 25);

                                sfHealth[z] -= 1;
                                if (sfHealth[z] == 3)
                                {
                                    changemin(z, sfHDirect[z], sfx, sfy);

                                }
                                if (!(sfHealth[z] > 0))
                                {
                                    hit = true;
                                }
                                ExplosionSurface.Visibility = Visibility.Visible;
                                ExpStoryboard1.Begin();
                                BadMissleSurface.Children.Remove(BadMissleSurface.Children[zz]);

                                sound(48);

                                score += 100 * multi;
                                update_score();

                                crossfirekills += 1;
                                zz = 0;
                            }
                        }
                    }
                    // Removal waits until both loops finish, because they read sfHealth[z] and sfx
                    // for this index.
                    if (hit)
                    {
                        removeSurfer(z);
                        hit = false;
                    }
                }
            }



            // check for ship being hit

            if (SurfFireSurface.Children.Count > 0)
            {
                // Each shot moves by its own velocity, but the bounds and ship tests use its
                // position from before this move.
                for (int p = SurfFireSurface.Children.Count - 1; p > -1; p--)
                {
                    sfx = Canvas.GetLeft(SurfFireSurface.Children[p]);
                    sfy = Canvas.GetTop(SurfFireSurface.Children[p]);
                    Canvas.SetLeft(SurfFireSurface.Children[p], sfx + sfX[p] * movedistance);
                    Canvas.SetTop(SurfFireSurface.Children[p], sfy + sfY[p] * movedistance);

                    // Leaving the padded field removes the shot. The sfX/sfY shift reads index
                    // Count, so these arrays need one slot beyond the largest shot count.
                    if (sfx < -30 || sfx > 930 || sfy < -30 || sfy > 430)
                    {
                        for (int pp = p; pp < SurfFireSurface.Children.Count; pp++)
                        {
                            sfX[pp] = sfX[pp + 1];
                            sfY[pp] = sfY[pp + 1];
                        }

                        SurfFireSurface.Children.Remove(SurfFireSurface.Children[p]);

                        // The surface is hidden once its last shot is gone and made visible again
                        // when a surfer fires.
                        if (SurfFireSurface.Children.Count == 0) SurfFireSurface.Visibility = Visibility.Collapsed;
                    }
                    else if (sfx >= shipx + 5 && sfx <= shipx + 85 && sfy >= shipy && sfy <= shipy + 25)
                    {
                        // A shot inside the ship's box (x shipx+5..shipx+85, y shipy..shipy+25) is
                        // consumed whether or not it does damage.
                        for (int pp = p; pp < SurfFireSurface.Children.Count; pp++)
                        {
                            sfX[pp] = sfX[pp + 1];
                            sfY[pp] = sfY[pp + 1];
                        }

                        SurfFireSurface.Children.Remove(SurfFireSurface.Children[p]);

                        if (SurfFireSurface.Children.Count == 0) SurfFireSurface.Visibility = Visibility.Collapsed;

                        // With GlobalVariable.shields set, the hit only plays sound 48; otherwise
                        // shield strength drops by 3.
                        if (!GlobalVariable.shields)
                        {
                            shieldstrength -= 3;
                            updateshield();
                            sound(47);
                        }
                        else
                        {
                            sound(48);
                        }


                    }
                }
            }



            // With no surfers and no shots left, both surfaces are hidden and surf is cleared.
            if (SurfFireSurface.Children.Count == 0 && SurfSurface.Children.Count == 0)
            {
                SurfSurface.Visibility = Visibility.Collapsed;
                SurfFireSurface.Visibility = Visibility.Collapsed;
                surf = false;
            }

        }


        /// <summary>
        /// Deletes the surfer at index number. The parallel arrays shift down first, reading index
        /// Count as the wrap code does; then add_minstar is called at the surfer's position, the
        /// child is removed, and the multiplier rises by one, with its display and maxmulti
        /// updated.
        /// </summary>
        private void removeSurfer(int number)
        {
            for (int a = number; a < SurfSurface.Children.Count; a++)
            {
                sfHealth[a] = sfHealth[a + 1];
                sfHeightMove[a] = sfHeightMove[a + 1];
                sfLevel[a] = sfLevel[a + 1];
                sfHDirect[a] = sfHDirect[a + 1];
                sfVDirect[a] = sfVDirect[a + 1];
                sfAcelMove[a] = sfAcelMove[a + 1];
                sfwave[a] = sfwave[a + 1];
                surffire[a] = surffire[a + 1];
            }

            // The position is read before Remove, while index number still refers to this surfer.
            add_minstar(Canvas.GetLeft(SurfSurface.Children[number]) + 10, Canvas.GetTop(SurfSurface.Children[number]) + 10);
            SurfSurface.Children.Remove(SurfSurface.Children[number]);
            multi += 1;
            multibox.Text = multi.ToString();
            if (multi > maxmulti) maxmulti = multi;
        }

        private void Show_Play_Details(object sender, MouseButtonEventArgs e)
        {
            sound(45);
            furtherDetails.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Hover handlers play sound 45 and switch a button between full and 0.3 opacity.
        /// </summary>
        private void TextBlock_MouseEnter_10(object sender, MouseEventArgs e)
        {
            sound(45);
            furtherbut.Opacity = 1;
        }

        private void furtherbut_MouseLeave(object sender, MouseEventArgs e)
        {
            sound(45);
            furtherbut.Opacity = 0.3;
        }

        private void instclose_MouseEnter(object sender, MouseEventArgs e)
        {
            sound(45);
            instclose.Opacity = 1;
        }

        private void instclose_MouseLeave(object sender, MouseEventArgs e)
        {
            sound(45);
            instclose.Opacity = 0.3;
        }

        private void sc_enter(object sender, MouseEventArgs e)
        {
            sound(45);
            story_close.Opacity = 1;
        }

        private void sc_leave(object sender, MouseEventArgs e)
        {
            sound(45);
            story_close.Opacity = 0.3;
        }

        private void Canvas_MouseMove(object sender, MouseEventArgs e)
        {
            // Keeps the custom cursor image 7 pixels up and left of the pointer, in this control's
            // coordinates.
            curs.SetValue(Canvas.LeftProperty, e.GetPosition(this).X - 7);
            curs.SetValue(Canvas.TopProperty, e.GetPosition(this).Y - 7);
        }

        private void Canvas_MouseEnter(object sender, MouseEventArgs e)
        {
            // The custom cursor is visible only while the pointer is over the canvas.
            curs.Opacity = 1;
        }

        private void Canvas_MouseLeave(object sender, MouseEventArgs e)
        {
            curs.Opacity = 0;
        }
    }
}
