/*
 * Runs one frame of the roaming enemies held on NastieSurface and of the shots they fire onto
 * NastMissleSurface. Each enemy's state sits in parallel arrays indexed by its position among
 * NastieSurface.Children, and each shot's state sits in arrays indexed by its position in
 * NastMissleSurface.Children. That is why every removal first shifts the arrays down and then
 * removes the child. The first pass moves each enemy, fires shots, checks ramming against the
 * ship, and checks hits from MissleSurface and BadMissleSurface. The second pass moves the shots
 * and tests them against baddies and the ship. Once every surface involved is empty, the mode is
 * switched off.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Webgame
{
    public partial class MainPage : UserControl
    {
        /// <summary>
        /// Relies on loopelapsed already holding the time since the previous frame, because every
        /// distance moved here is scaled by it. The shared fields elapsed, now and movedistance are
        /// overwritten as scratch values.
        /// </summary>
        private void nastieaction()
        {
            // Enemies move 0.09 pixels per millisecond, so a 20 ms frame moves an enemy 1.8 pixels
            // along each active axis.
            movedistance = (loopelapsed.TotalMilliseconds) * 0.09;
            // Captured once, so every enemy's move and fire timers in this frame are measured
            // against the same instant.
            now = DateTime.Now;
            // Walks backwards so that removing child i at the bottom of the loop does not shift
            // any enemy still to be visited.
            for (int i = this.NastieSurface.Children.Count - 1; i > -1; i--)
            {
                // x and y are read once here, and the ram and hit checks below use them. Those
                // checks therefore see the position from before this frame's movement.
                double x = Canvas.GetLeft(NastieSurface.Children[i]);
                double y = Canvas.GetTop(NastieSurface.Children[i]);
                elapsed = now - nStartMove[i];
                // nEndMove holds the length in milliseconds of the current leg. When it has run
                // out, the enemy snaps to whole pixels and picks a new direction and leg length.
                if (elapsed.TotalMilliseconds > nEndMove[i])
                {
                    Canvas.SetLeft(NastieSurface.Children[i], (int)x);
                    Canvas.SetTop(NastieSurface.Children[i], (int)y);
                    // random.Next(-1, 3) yields -1, 0, 1 or 2, but only -1 and 1 move the enemy
                    // below. Both 0 and 2 leave that axis still, so each axis is idle half the
                    // time.
                    nMoveX[i] = random.Next(-1, 3);
                    nMoveY[i] = random.Next(-1, 3);
                    // A new leg lasts from 500 to 1999 ms, and its clock starts now.
                    nEndMove[i] = random.Next(500, 2000);
                    nStartMove[i] = DateTime.Now;
                }
                elapsed = now - nLastFire[i];
                // nNextFire is the delay in milliseconds since nLastFire before this enemy may
                // shoot again.
                if (elapsed.TotalMilliseconds > nNextFire[i])
                {
                    // At most 12 enemy shots exist at once. At the cap the fire timer is not
                    // reset, so the enemy shoots on the first frame a slot frees up.
                    if (this.NastMissleSurface.Children.Count < 12)
                    {
                        // Places the mini explosion as a muzzle flash near the enemy, recoloured
                        // through the shared brushes that the ram explosion also uses.
                        Canvas.SetLeft(MiniExplosionSurface, x + 12);
                        Canvas.SetTop(MiniExplosionSurface, y + 9);
                        myBrush5.Color = Colors.Purple;
                        myBrush6.Color = Colors.Magenta;
                        this.mpathy2.Stroke = myBrush5;
                        this.mpathy.Stroke = myBrush6;
                        this.MiniExplosionSurface.Visibility = Visibility.Visible;
                        MiniExpStoryboard.Begin();
                        sound(35);
                        // The shot takes the enemy's type, and that type later decides whether a
                        // hit on the ship costs shield or teleports it.
                        NastieMissle nmissle = new NastieMissle(x + 15, y + 15, nType[i]);
                        this.NastMissleSurface.Children.Add(nmissle);
                        // Aims from the enemy's top-left at the point (shipx + 30, shipy + 2).
                        // Atan2 turns the offset into an angle. For example, dx = 100 and dy = 0
                        // gives an angle of 0, so the shot travels purely right.
                        double dx = (shipx + 30) - x;
                        double dy = (shipy + 2) - y;
                        double a = Math.Atan2(dy, dx);
                        // The speed factor is 2 to 6. It is stored as the cos and sin components
                        // and multiplied by the per-frame distance in the second pass.
                        int movem = random.Next(2, 7);
                        // Count - 1 is the index of the shot just added, which keeps nMisX, nMisY
                        // and nmType aligned with NastMissleSurface.Children.
                        nMisX[this.NastMissleSurface.Children.Count - 1] = Math.Cos(a) * movem;
                        nMisY[this.NastMissleSurface.Children.Count - 1] = Math.Sin(a) * movem;
                        nmType[this.NastMissleSurface.Children.Count - 1] = nType[i];
                        // The next shot comes 500 to 1799 ms after this one.
                        nNextFire[i] = random.Next(500, 1800);
                        nLastFire[i] = DateTime.Now;
                    }
                }
                // Horizontal motion is confined to roughly 150..800. Crossing a limit stops the
                // horizontal axis and snaps x to a whole pixel rather than reversing. This call
                // uses the x read at the top of the loop, so it overrides the snap made when a new
                // leg began.
                if (nMoveX[i] == -1)
                {
                    // moving left
                    if (x < 150)
                    {
                        // it's about at the edge
                        nMoveX[i] = 0;
                        Canvas.SetLeft(NastieSurface.Children[i], (int)x);
                    }
                    else
                    {
                        Canvas.SetLeft(NastieSurface.Children[i], x - movedistance);
                    }
                }
                else
                {
                    // Moving right stops once x passes 800, in the same way as the left limit.
                    if (nMoveX[i] == 1)
                    {
                        // moving right
                        if (x > 800)
                        {
                            // it's about at the edge
                            nMoveX[i] = 0;
                            Canvas.SetLeft(NastieSurface.Children[i], (int)x);
                        }
                        else
                        {
                            Canvas.SetLeft(NastieSurface.Children[i], x + movedistance);
                        }
                    }
                }
                // Vertical motion is confined to roughly 30..320, with the same stop-and-snap
                // behaviour as the horizontal axis.
                if (nMoveY[i] == -1)
                {
                    // moving up
                    if (y < 30)
                    {
                        // it's about at the edge
                        nMoveY[i] = 0;
                        Canvas.SetTop(NastieSurface.Children[i], (int)y);
                    }
                    else
                    {
                        Canvas.SetTop(NastieSurface.Children[i], y - movedistance);
                    }
                }
                else
                {
                    // Moving down stops once y passes 320.
                    if (nMoveY[i] == 1)
                    {
                        // moving down
                        if (y > 320)
                        {
                            // it's about at the edge
                            nMoveY[i] = 0;
                            Canvas.SetTop(NastieSurface.Children[i], (int)y);
                        }
                        else
                        {
                            Canvas.SetTop(NastieSurface.Children[i], y + movedistance);
                        }
                    }
                }
                // did we run into ship?
                if (((x + 43) >= shipx) && (x <= (shipx + 67)))
                {
                    // x is in ship range
                    if (((y - shipy) >= -25) && ((y - shipy) <= 30))
                    {
                        // The ram test uses the shipx and shipy fields rather than the ship's
                        // canvas position. It fires when the enemy's x lies between shipx - 43 and
                        // shipx + 67 and y - shipy lies between -25 and 30.
                        sound(36);
                        // ya gots us
                        Canvas.SetLeft(ExplosionSurface4, x - 11);
                        Canvas.SetTop(ExplosionSurface4, y - 20);
                        // myBrush5 and myBrush6 are shared with the muzzle flash, so both
                        // explosions end up with the same purple and magenta stroke.
                        myBrush5.Color = Colors.Purple;
                        myBrush6.Color = Colors.Magenta;
                        this.e4pathy2.Stroke = myBrush5;
                        this.e4pathy.Stroke = myBrush6;
                        this.ExplosionSurface4.Visibility = Visibility.Visible;
                        ExpStoryboard4.Begin();
                        // A type 1 enemy only teleports things on contact, while any other type
                        // drains the shield and score.
                        if (nType[i] == 1)
                        {
                            // teleport ship only
                            if (!GlobalVariable.shields)
                            {
                                // Without shields, the ship is sent to x 5..760 and y 5..360. The
                                // Warplines must be built before Canvas.SetTop and SetLeft move
                                // the ship. They read its old canvas position as the start point
                                // and draw four lines to points around the new spot.
                                shipx = random.Next(5, 761);
                                shipy = random.Next(5, 361);
                                this.WarpSurface.Visibility = Visibility.Visible;
                                Warpline wl1 = new Warpline(Canvas.GetLeft(ship) + 49, Canvas.GetTop(ship) + 17, shipx + 49, shipy);
                                this.WarpSurface.Children.Add(wl1);
                                Warpline wl2 = new Warpline(Canvas.GetLeft(ship) + 49, Canvas.GetTop(ship) + 17, shipx + 49, shipy + 35);
                                this.WarpSurface.Children.Add(wl2);
                                Warpline wl3 = new Warpline(Canvas.GetLeft(ship) + 49, Canvas.GetTop(ship) + 17, shipx + 98, shipy + 17);
                                this.WarpSurface.Children.Add(wl3);
                                Warpline wl4 = new Warpline(Canvas.GetLeft(ship) + 49, Canvas.GetTop(ship) + 17, shipx, shipy + 17);
                                this.WarpSurface.Children.Add(wl4);
                                Canvas.SetTop(ship, shipy);
                                Canvas.SetLeft(ship, shipx);
                            }
                            else
                            {
                                // With shields up, the enemy is the one warped instead, to x
                                // 200..819 and y 40..339. Lines run from its centre offset to four
                                // points around the new position.
                                int warpx = random.Next(200, 820);
                                int warpy = random.Next(40, 340);
                                this.WarpSurface.Visibility = Visibility.Visible;
                                Warpline wl1 = new Warpline(x + 29, y + 20, warpx + 29, warpy);
                                this.WarpSurface.Children.Add(wl1);
                                Warpline wl2 = new Warpline(x + 29, y + 20, warpx + 29, warpy + 40);
                                this.WarpSurface.Children.Add(wl2);
                                Warpline wl3 = new Warpline(x + 29, y + 20, warpx + 58, warpy + 20);
                                this.WarpSurface.Children.Add(wl3);
                                Warpline wl4 = new Warpline(x + 29, y + 20, warpx, warpy + 20);
                                this.WarpSurface.Children.Add(wl4);
                                Canvas.SetTop(NastieSurface.Children[i], warpy);
                                Canvas.SetLeft(NastieSurface.Children[i], warpx);
                            }
                        }
                        else
                        {
                            // beep it
                            if (!GlobalVariable.shields)
                            {
                                // Without shields, ramming costs 35 shield, resets the multiplier
                                // to 1 and takes 1000 points. The enemy is warped away whether or
                                // not shields are up.
                                sound(37);
                                shieldstrength -= 35;
                                updateshield();
                                multi = 1;
                                this.multibox.Text = multi.ToString();
                                score -= 1000;
                                update_score();
                            }
                            // Same warp range and line layout as the shielded type 1 case, with
                            // the lines starting from the enemy's pre-move position.
                            int warpx = random.Next(200, 820);
                            int warpy = random.Next(40, 340);
                            this.WarpSurface.Visibility = Visibility.Visible;
                            Warpline wl1 = new Warpline(x + 29, y + 20, warpx + 29, warpy);
                            this.WarpSurface.Children.Add(wl1);
                            Warpline wl2 = new Warpline(x + 29, y + 20, warpx + 29, warpy + 40);
                            this.WarpSurface.Children.Add(wl2);
                            Warpline wl3 = new Warpline(x + 29, y + 20, warpx + 58, warpy + 20);
                            this.WarpSurface.Children.Add(wl3);
                            Warpline wl4 = new Warpline(x + 29, y + 20, warpx, warpy + 20);
                            this.WarpSurface.Children.Add(wl4);
                            Canvas.SetTop(NastieSurface.Children[i], warpy);
                            Canvas.SetLeft(NastieSurface.Children[i], warpx);
                        }
                    }
                }
                // hit check
                for (int j = this.BadMissleSurface.Children.Count - 1; j > -1; j--)
                {
                    // A BadMissleSurface child hits when its left edge is between 15 px before and
                    // 35 px after the enemy's x, and its top is between 2 px above and 38 px below
                    // y. The inner loop also runs backwards, so removing child j is safe.
                    if ((Canvas.GetLeft(this.BadMissleSurface.Children[j]) - x) >= -15)
                    {
                        if ((Canvas.GetLeft(this.BadMissleSurface.Children[j]) - x) <= 35)
                        {
                            if ((Canvas.GetTop(this.BadMissleSurface.Children[j]) - y) >= -2)
                            {
                                if ((Canvas.GetTop(this.BadMissleSurface.Children[j]) - y) <= 38)
                                {
                                    Canvas.SetLeft(ExplosionSurface, Canvas.GetLeft(this.BadMissleSurface.Children[j]) - 30);
                                    Canvas.SetTop(ExplosionSurface, Canvas.GetTop(this.BadMissleSurface.Children[j]) - 40);
                                    this.ExplosionSurface.Visibility = Visibility.Visible;
                                    ExpStoryboard1.Begin();
                                    this.BadMissleSurface.Children.Remove(this.BadMissleSurface.Children[j]);
                                    // These hits pay multi × 100 without raising the multiplier
                                    // and count toward crossfirekills. For example, a multiplier
                                    // of 4 pays 400.
                                    score += (multi * 100);
                                    update_score();
                                    multibox.Text = multi.ToString();
                                    crossfirekills++;
                                    // Each hit steps the enemy's count, and the count picks a
                                    // rising sound from 24 to 29. The sixth hit destroys the enemy
                                    // below.
                                    nHitCount[i]++;
                                    if (nHitCount[i] == 1) { sound(24); }
                                    if (nHitCount[i] == 2) { sound(25); }
                                    if (nHitCount[i] == 3) { sound(26); }
                                    if (nHitCount[i] == 4) { sound(27); }
                                    if (nHitCount[i] == 5) { sound(28); }
                                    if (nHitCount[i] == 6) { sound(29); }
                                }
                            }
                        }
                    }
                }
                // MissleSurface shots use a slightly different window: their left edge must be
                // between 10 px before and 40 px after x, with the same vertical range.
                for (int j = this.MissleSurface.Children.Count - 1; j > -1; j--)
                {
                    if ((Canvas.GetLeft(this.MissleSurface.Children[j]) - x) >= -10)
                    {
                        if ((Canvas.GetLeft(this.MissleSurface.Children[j]) - x) <= 40)
                        {
                            if ((Canvas.GetTop(this.MissleSurface.Children[j]) - y) >= -2)
                            {
                                if ((Canvas.GetTop(this.MissleSurface.Children[j]) - y) <= 38)
                                {
                                    Canvas.SetLeft(ExplosionSurface, Canvas.GetLeft(this.MissleSurface.Children[j]) - 30);
                                    Canvas.SetTop(ExplosionSurface, Canvas.GetTop(this.MissleSurface.Children[j]) - 40);
                                    this.ExplosionSurface.Visibility = Visibility.Visible;
                                    ExpStoryboard1.Begin();
                                    this.MissleSurface.Children.Remove(this.MissleSurface.Children[j]);
                                    // The score uses the multiplier before it is raised. At multi
                                    // 3 and level 2 a hit pays 3 × (100 + 100) = 600, and then
                                    // multi becomes 4. maxmulti records the highest multiplier
                                    // reached.
                                    score += (multi * (100 + level * 50));
                                    multi++;
                                    update_score();
                                    multibox.Text = multi.ToString();
                                    shotkills++;
                                    if (multi > maxmulti) maxmulti = multi;
                                    nHitCount[i]++;
                                    if (nHitCount[i] == 1) { sound(24); }
                                    if (nHitCount[i] == 2) { sound(25); }
                                    if (nHitCount[i] == 3) { sound(26); }
                                    if (nHitCount[i] == 4) { sound(27); }
                                    if (nHitCount[i] == 5) { sound(28); }
                                    if (nHitCount[i] == 6) { sound(29); }
                                    // A hit knocks the enemy onto a new vertical direction of -1,
                                    // 0 or 1. Zeroing nNextFire makes it return fire as soon as
                                    // any time has passed since its last shot.
                                    nMoveY[i] = random.Next(-1, 2);
                                    nNextFire[i] = 0;
                                }
                            }
                        }
                    }
                }
                // kill the nastie if needed
                if (nHitCount[i] >= 6)
                {
                    // Shifts every per-enemy array down one slot from i, so entries for later
                    // enemies match their new child indices after the removal. This must run
                    // before Remove while Count still reflects the old list.
                    for (int j = i; j < this.NastieSurface.Children.Count; j++)
                    {
                        nMoveX[j] = nMoveX[j + 1];
                        nMoveY[j] = nMoveY[j + 1];
                        nLastFire[j] = nLastFire[j + 1];
                        nStartMove[j] = nStartMove[j + 1];
                        nNextFire[j] = nNextFire[j + 1];
                        nEndMove[j] = nEndMove[j + 1];
                        nHitCount[j] = nHitCount[j + 1];
                        nType[j] = nType[j + 1];
                    }
                    // add_minstar is called at an offset from the enemy's last read position,
                    // before the child is removed.
                    add_minstar(x + 30, y + 15);
                    this.NastieSurface.Children.Remove(this.NastieSurface.Children[i]);
                }
            }
            // now for the missles
            movedistance = (loopelapsed.TotalMilliseconds) * 0.04;
            // Shots move at 0.04 × elapsed milliseconds times their stored components. A speed
            // factor of 5 in a 20 ms frame covers 5 × 0.8 = 4 px along the aim line. The loop runs
            // backwards so removals are safe.
            for (int i = this.NastMissleSurface.Children.Count - 1; i > -1; i--)
            {
                // The shot is moved first, and x and y are read back afterwards, so the bounds and
                // hit tests below use the new position.
                Canvas.SetLeft(this.NastMissleSurface.Children[i], Canvas.GetLeft(this.NastMissleSurface.Children[i]) + (nMisX[i] * movedistance));
                Canvas.SetTop(this.NastMissleSurface.Children[i], Canvas.GetTop(this.NastMissleSurface.Children[i]) + (nMisY[i] * movedistance));
                double x = Canvas.GetLeft(this.NastMissleSurface.Children[i]);
                double y = Canvas.GetTop(this.NastMissleSurface.Children[i]);
                // A shot leaving the 0..900 by 0..400 area is dropped. Its arrays are shifted down
                // first so later shots keep matching indices.
                if (x < 0 || x > 900 || y < 0 || y > 400)
                {
                    // missle off the screen
                    for (int j = i; j < this.NastMissleSurface.Children.Count; j++)
                    {
                        nMisX[j] = nMisX[j + 1];
                        nMisY[j] = nMisY[j + 1];
                        nmType[j] = nmType[j + 1];
                    }
                    this.NastMissleSurface.Children.Remove(this.NastMissleSurface.Children[i]);
                }
                else
                {
                    // NASTMISSLE to BADDIE hit check
                    for (int j = this.BaddieSurface.Children.Count - 1; j > -1; j--)
                    {
                        // The shot counts as a 10 px square and the baddie as a 50 by 30 area. A
                        // hit only warps the baddie. The shot is not removed and keeps flying, so
                        // it can strike other baddies in the same frame or later ones.
                        if (x + 10 >= Canvas.GetLeft(this.BaddieSurface.Children[j]))
                        {
                            if (x <= Canvas.GetLeft(this.BaddieSurface.Children[j]) + 50)
                            {
                                if (y + 10 >= Canvas.GetTop(this.BaddieSurface.Children[j]))
                                {
                                    if (y <= Canvas.GetTop(this.BaddieSurface.Children[j]) + 30)
                                    {
                                        sound(36);
                                        // it's a hit
                                        int warpx = random.Next(200, 820);
                                        int warpy = random.Next(40, 340);
                                        this.WarpSurface.Visibility = Visibility.Visible;
                                        // The lines start from the baddie's old position, so they
                                        // must be created before the two Canvas.Set calls below
                                        // move it.
                                        Warpline wl1 = new Warpline(Canvas.GetLeft(this.BaddieSurface.Children[j]) + 29, Canvas.GetTop(this.BaddieSurface.Children[j]) + 15, warpx + 29, warpy);
                                        this.WarpSurface.Children.Add(wl1);
                                        Warpline wl2 = new Warpline(Canvas.GetLeft(this.BaddieSurface.Children[j]) + 29, Canvas.GetTop(this.BaddieSurface.Children[j]) + 15, warpx + 29, warpy + 30);
                                        this.WarpSurface.Children.Add(wl2);
                                        Warpline wl3 = new Warpline(Canvas.GetLeft(this.BaddieSurface.Children[j]) + 29, Canvas.GetTop(this.BaddieSurface.Children[j]) + 15, warpx + 59, warpy + 15);
                                        this.WarpSurface.Children.Add(wl3);
                                        Warpline wl4 = new Warpline(Canvas.GetLeft(this.BaddieSurface.Children[j]) + 29, Canvas.GetTop(this.BaddieSurface.Children[j]) + 15, warpx, warpy + 15);
                                        this.WarpSurface.Children.Add(wl4);
                                        Canvas.SetTop(this.BaddieSurface.Children[j], warpy);
                                        Canvas.SetLeft(this.BaddieSurface.Children[j], warpx);
                                    }
                                }
                            }
                        }
                    }
                    // NASTMISSLE to SHIP hit check
                    if (x + 3 >= Canvas.GetLeft(this.ship))
                    {
                        // Unlike the ram test, this uses the ship's canvas position. The shot hits
                        // when its x lies from 3 px left of the ship to 85 px right, and its y
                        // lies from 2 to 25 px below the ship's top.
                        if (x <= Canvas.GetLeft(this.ship) + 85)
                        {
                            if (y >= Canvas.GetTop(this.ship) + 2)
                            {
                                if (y <= Canvas.GetTop(this.ship) + 25)
                                {
                                    Canvas.SetLeft(ExplosionSurface, x - 30);
                                    Canvas.SetTop(ExplosionSurface, y - 40);
                                    this.ExplosionSurface.Visibility = Visibility.Visible;
                                    ExpStoryboard1.Begin();
                                    // With shields up, a hit only plays sound 48. Without them,
                                    // the shot's type, inherited from its enemy, decides the
                                    // penalty.
                                    if (!GlobalVariable.shields)
                                    {
                                        if (nmType[i] == 1)
                                        {
                                            // A type 1 shot costs 25 shield, resets the multiplier
                                            // to 1 and takes 1000 points, which is 10 less shield
                                            // than ramming.
                                            shieldstrength -= 25;
                                            updateshield();
                                            multi = 1;
                                            this.multibox.Text = multi.ToString();
                                            score -= 1000;
                                            update_score();
                                            sound(37);
                                        }
                                        else
                                        {
                                            // Any other shot type teleports the ship. The range
                                            // here starts at -5, so the ship can land slightly off
                                            // the left or top edge.
                                            shipx = random.Next(-5, 761);
                                            shipy = random.Next(-5, 361);
                                            this.WarpSurface.Visibility = Visibility.Visible;
                                            Warpline wl1 = new Warpline(Canvas.GetLeft(ship) + 49, Canvas.GetTop(ship) + 17, shipx + 49, shipy);
                                            this.WarpSurface.Children.Add(wl1);
                                            Warpline wl2 = new Warpline(Canvas.GetLeft(ship) + 49, Canvas.GetTop(ship) + 17, shipx + 49, shipy + 35);
                                            this.WarpSurface.Children.Add(wl2);
                                            Warpline wl3 = new Warpline(Canvas.GetLeft(ship) + 49, Canvas.GetTop(ship) + 17, shipx + 98, shipy + 17);
                                            this.WarpSurface.Children.Add(wl3);
                                            Warpline wl4 = new Warpline(Canvas.GetLeft(ship) + 49, Canvas.GetTop(ship) + 17, shipx, shipy + 17);
                                            this.WarpSurface.Children.Add(wl4);
                                            Canvas.SetTop(ship, shipy);
                                            Canvas.SetLeft(ship, shipx);
                                            sound(36);
                                        }
                                    }
                                    else
                                    {
                                        sound(48);
                                    }
                                    // The shot is removed after a ship hit in every case, with the
                                    // arrays shifted first to keep later shots aligned.
                                    for (int j = i; j < this.NastMissleSurface.Children.Count; j++)
                                    {
                                        nMisX[j] = nMisX[j + 1];
                                        nMisY[j] = nMisY[j + 1];
                                        nmType[j] = nmType[j + 1];
                                    }
                                    this.NastMissleSurface.Children.Remove(this.NastMissleSurface.Children[i]);
                                }
                            }
                        }
                    }
                }
            }
            // The check also waits for WarpSurface to empty, so the mode is not ended while any
            // Warpline child remains on it. Until then Nast stays true and the surfaces stay
            // visible.
            if ((this.NastieSurface.Children.Count == 0) && (this.NastMissleSurface.Children.Count == 0) && (this.WarpSurface.Children.Count == 0))
            {
                this.NastieSurface.Visibility = Visibility.Collapsed;
                this.NastMissleSurface.Visibility = Visibility.Collapsed;
                Nast = false;
            }
        }
    }
}
