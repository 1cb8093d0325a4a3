/*
 * Runs the three tiers of enemy clusters: large clusters, minis and micros, each held as the
 * children of its own surface. add_cluster spawns a large cluster. clusteraction and miniaction
 * run each frame to move those tiers toward the ship and test them against the ship and three
 * kinds of missile. A destroyed large cluster splits into four minis through clusterhit, and a
 * destroyed mini splits into four micros through minihit. Each tier keeps direction and timer data
 * in parallel arrays indexed by child position, so every removal must shift those arrays to stay
 * aligned. The Clust, mClust and mmClust flags mark that a tier has members.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Browser;
using System.Windows.Resources;
using System.Windows.Threading;

namespace Webgame
{
    public partial class MainPage : UserControl
    {
        /// <summary>
        /// Spawns a large cluster only while fewer than three exist, at a random point with x from
        /// 200 to 819 and y from 40 to 339, aimed at the ship.
        /// </summary>
        void add_cluster()
        {
            if (ClusterSurface.Children.Count < 3)
            {
                sound(38);
                int x = random.Next(200, 820);
                int y = random.Next(40, 340);
                Cluster newcluster = new Cluster(x, y);
                ClusterSurface.Children.Add(newcluster);

                movedistance = (loopelapsed.TotalMilliseconds * 0.09);
                // The aim point is offset from the ship's origin by (+75, +2), so the cluster
                // heads at a spot inside the ship rather than its top-left corner.
                double fcx = shipx + 75 - x;
                double fcy = shipy + 2 - y;
                double fcangle = Math.Atan2(fcy, fcx);

                // The new child is last in the collection, so Count - 1 is its index. Its heading
                // and timer are stored in the cX, cY, cEndMove and cStartMove slots matching that
                // position.
                cX[ClusterSurface.Children.Count - 1] = Math.Cos(fcangle);
                cY[ClusterSurface.Children.Count - 1] = Math.Sin(fcangle);
                // The cluster holds this heading for 500 to 1999 ms before clusteraction re-aims
                // it.
                cEndMove[ClusterSurface.Children.Count - 1] = random.Next(500, 2000);
                cStartMove[ClusterSurface.Children.Count - 1] = DateTime.Now;
                ClusterSurface.Visibility = Visibility.Visible;
                // The same black and white explosion used on a kill also flashes at the spawn
                // point, centred by the -20 offset.
                Canvas.SetLeft(ExplosionSurface4, x - 20);
                Canvas.SetTop(ExplosionSurface4, y - 20);
                myBrush.Color = Colors.Black;
                myBrush2.Color = Colors.White;
                e4pathy2.Stroke = myBrush2;
                e4pathy.Stroke = myBrush;
                ExplosionSurface4.Visibility = Visibility.Visible;
                ExpStoryboard4.Begin();

                Clust = true;

            }
        }

        /// <summary>
        /// Spawns a mini at the given point while fewer than 12 exist. col is passed through to
        /// ClusterMini, and clusterhit gives 1 to the upper pair of minis and 0 to the lower pair.
        /// </summary>
        void add_minicluster(int cx, int cy, int col)
        {
            if (MiniSurface.Children.Count < 12)
            {
                ClusterMini newcluster = new ClusterMini(cx, cy, col);
                MiniSurface.Children.Add(newcluster);


                // An integer from -10 to 10 is used directly as an angle in radians, so a fresh
                // mini flies off in one of 21 directions until its first timer ends and it re-aims
                // at the ship.
                double fcangle = random.Next(-10, 11);

                mcX[MiniSurface.Children.Count - 1] = Math.Cos(fcangle);
                mcY[MiniSurface.Children.Count - 1] = Math.Sin(fcangle);
                mcEndMove[MiniSurface.Children.Count - 1] = random.Next(500, 2000);
                mcStartMove[MiniSurface.Children.Count - 1] = DateTime.Now;
                MiniSurface.Visibility = Visibility.Visible;

                mClust = true;
            }
        }

        /// <summary>
        /// Same as add_minicluster but for micros, capped at 48, which is four micros for each of
        /// the 12 possible minis.
        /// </summary>
        void add_microcluster(int cx, int cy, int col)
        {
            if (MicroSurface.Children.Count < 48)
            {
                ClusterMicro newcluster = new ClusterMicro(cx, cy, col);
                MicroSurface.Children.Add(newcluster);
                double fcangle = random.Next(-10, 11);

                mmcX[MicroSurface.Children.Count - 1] = Math.Cos(fcangle);
                mmcY[MicroSurface.Children.Count - 1] = Math.Sin(fcangle);
                mmcEndMove[MicroSurface.Children.Count - 1] = random.Next(500, 2000);
                mmcStartMove[MicroSurface.Children.Count - 1] = DateTime.Now;
                MicroSurface.Visibility = Visibility.Visible;

                mmClust = true;
            }
        }

        /// <summary>
        /// Per-frame step for large clusters: re-aim on timer, move, then test for ship contact or
        /// a missile hit. It walks the children from last to first because a hit removes child i
        /// and shifts the arrays down. Lower indices, which are still to be visited, are left
        /// unchanged by that shift.
        /// </summary>
        void clusteraction()
        {
            now = DateTime.Now;
            for (int i = (ClusterSurface.Children.Count - 1); i > -1; i--)
            {
                double x = Canvas.GetLeft(ClusterSurface.Children[i]);
                double y = Canvas.GetTop(ClusterSurface.Children[i]);
                // Once the cluster has held its heading longer than its own interval, it turns
                // toward the ship again with a fresh interval of 500 to 1799 ms.
                elapsed = now - cStartMove[i];
                if (elapsed.TotalMilliseconds > cEndMove[i])
                {
                    double fcx = shipx + 25 - x;
                    double fcy = shipy - y + 3;
                    double fcangle = Math.Atan2(fcy, fcx);

                    cX[i] = Math.Cos(fcangle);
                    cY[i] = Math.Sin(fcangle);
                    cEndMove[i] = random.Next(500, 1800);
                    cStartMove[i] = DateTime.Now;
                }

                // Speed is 0.08 px per ms of the last loop, so a 16 ms frame moves a cluster about
                // 1.28 px along its unit heading.
                movedistance = (loopelapsed.TotalMilliseconds * 0.08);
                Canvas.SetLeft(ClusterSurface.Children[i], x + cX[i] * movedistance);
                Canvas.SetTop(ClusterSurface.Children[i], y + cY[i] * movedistance);

                // The contact box uses the position from before this frame's move: x from shipx -
                // 32 to shipx + 85 and y from shipy - 35 to shipy + 25.
                if ((x + 32 >= shipx) && (x <= shipx + 85) && (y >= shipy - 35) && (y <= shipy + 25))
                {
                    Canvas.SetLeft(ExplosionSurface, x - 25);
                    Canvas.SetTop(ExplosionSurface, y - 25);
                    ExplosionSurface.Visibility = Visibility.Visible;
                    ExpStoryboard1.Begin();
                    // The cluster is destroyed and split on contact whether or not shields are up;
                    // shields only decide the penalty.
                    clusterhit(i);

                     // Unshielded contact costs 20 shield, resets the multiplier to 1 and takes
                     // 1000 points.
                     if (GlobalVariable.shields == false)
                    {
                        sound(39); 
                        shieldstrength = shieldstrength - 20;
                        updateshield();
                        multi = 1;
                        multibox.Text = multi.ToString();
                        score -= 1000;
                        update_score();
                    }
                     else
                     {
                         sound(48);
                     }
                    ramkills++;
                }
                else
                {
                    // hit makes each cluster take at most one missile per frame. It also stops the
                    // later loops from using index i after clusterhit has removed that child.
                    hit = false;
                    for (int j = MissleSurface.Children.Count - 1; j > -1; j--)
                    {
                        // A player missile hits when its left edge is from 20 px left of the
                        // cluster to 37 px right of it, and its top is from 2 px above to 38 px
                        // below.
                        if ((Canvas.GetLeft(MissleSurface.Children[j]) - x >= -20) & (Canvas.GetLeft(MissleSurface.Children[j]) - x <= 37))
                        {
                            if ((Canvas.GetTop(MissleSurface.Children[j]) - y >= -2) & (Canvas.GetTop(MissleSurface.Children[j]) - y <= 38))
                            {
                                MissleSurface.Children.Remove(MissleSurface.Children[j]);
                                clusterhit(i);
                                // The multiplier is applied before it grows. With multi 3 at level
                                // 2 this adds 3 × (100 + 100) = 600 points, and multi becomes 4.
                                score += multi * (100 + level * 50); multi++;
                                update_score();
                                multibox.Text = multi.ToString();
                                shotkills++;
                                if (multi > maxmulti) maxmulti = multi;
                                // Setting j to 0 ends the loop after the decrement, so one missile
                                // is used per hit.
                                j = 0;
                                hit = true;
                            }
                        }
                    }

                    if (!hit)
                    {
                        for (int j = BadMissleSurface.Children.Count - 1; j > -1; j--)
                        {
                            if ((Canvas.GetLeft(BadMissleSurface.Children[j]) - x >= -20) & (Canvas.GetLeft(BadMissleSurface.Children[j]) - x <= 37))
                            {
                                if ((Canvas.GetTop(BadMissleSurface.Children[j]) - y >= -2) & (Canvas.GetTop(BadMissleSurface.Children[j]) - y <= 38))
                                {
                                    BadMissleSurface.Children.Remove(BadMissleSurface.Children[j]);
                                    clusterhit(i);
                                    // A hit from an enemy missile scores multi × 100 but does not
                                    // raise the multiplier, and it counts as a crossfire kill.
                                    score += multi * 100; 

                                    update_score();
                                    crossfirekills++;
                                    j = 0;
                                    hit = true;
                                }
                            }
                        }
                    }


                    if (!hit)
                    {
                        for (int j = NastMissleSurface.Children.Count - 1; j > -1; j--)
                        {
                            // This missile type uses a tighter box covering only the cluster's own
                            // 30 px square from its top-left corner.
                            if ((Canvas.GetLeft(NastMissleSurface.Children[j]) >= x) & (Canvas.GetLeft(NastMissleSurface.Children[j]) <= x + 30))
                            {
                                if ((Canvas.GetTop(NastMissleSurface.Children[j]) >= y) & (Canvas.GetTop(NastMissleSurface.Children[j]) <= y + 30))
                                {
                                    // Shifts nMisX, nMisY and nmType down from j so they stay
                                    // aligned with the missile children after removal. It reads up
                                    // to index Count, so these arrays need a slot past the last
                                    // missile.
                                    for (int k = j; k < NastMissleSurface.Children.Count; k++)
                                    {
                                        nMisX[k] = nMisX[k + 1];
                                        nMisY[k] = nMisY[k + 1];
                                        nmType[k] = nmType[k + 1];
                                    }
                                    NastMissleSurface.Children.Remove(NastMissleSurface.Children[j]);
                                    clusterhit(i);
                                    score += multi * 100;

                                    update_score();
                                    crossfirekills++;
                                    j = 0;
                                }
                            }
                        }
                    }

                }
            }
            // With no large clusters left, the flag is cleared and the surface hidden.
            if (ClusterSurface.Children.Count == 0)
            {
                Clust = false;
                ClusterSurface.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Destroys cluster index: plays the hit sound and explosion, then removes the cluster and
        /// its array entries. It then drops four minis in a 2×2 grid 30 px apart around its
        /// top-left corner. If the mini cap is near, only the first adds that fit succeed.
        /// </summary>
        void clusterhit(int index)
        {
                    sound(40);
            Canvas.SetLeft(ExplosionSurface4, Canvas.GetLeft(ClusterSurface.Children[index]) - 20);
            Canvas.SetTop(ExplosionSurface4, Canvas.GetTop(ClusterSurface.Children[index]) - 20);
            myBrush.Color = Colors.Black;
            myBrush2.Color = Colors.White;
            e4pathy2.Stroke = myBrush2;
            e4pathy.Stroke = myBrush;
            ExplosionSurface4.Visibility = Visibility.Visible;
            ExpStoryboard4.Begin();

            // The position is read before removal, because afterwards index refers to another
            // child.
            int tempx = (int)Canvas.GetLeft(ClusterSurface.Children[index]);
            int tempy = (int)Canvas.GetTop(ClusterSurface.Children[index]);

            // Moves every later entry down one slot so array position keeps matching child
            // position once Remove runs. It reads index Count, so the arrays need one spare slot.
            for (int i = index; i < (ClusterSurface.Children.Count); i++)
            {
                cX[i] = cX[i + 1];
                cY[i] = cY[i + 1];
                cStartMove[i] = cStartMove[i + 1];
                cEndMove[i] = cEndMove[i + 1];

            }
            ClusterSurface.Children.Remove(ClusterSurface.Children[index]);
            // Offsets of -5 and +25 from the corner give the four minis' positions. The top pair
            // gets col 1 and the bottom pair col 0.
            add_minicluster(tempx - 5, tempy - 5, 1);
            add_minicluster(tempx - 5, tempy + 25, 0);
            add_minicluster(tempx + 25, tempy - 5, 1);
            add_minicluster(tempx + 25, tempy + 25, 0);


        }

        /// <summary>
        /// Per-frame step for minis, following the same order as clusteraction: re-aim, move, ship
        /// contact, then player, enemy and other missiles. It uses a smaller target offset, faster
        /// speed and smaller boxes.
        /// </summary>
        void miniaction()
        {
            now = DateTime.Now;
            for (int i = (MiniSurface.Children.Count - 1); i > -1; i--)
            {
                double x = Canvas.GetLeft(MiniSurface.Children[i]);
                double y = Canvas.GetTop(MiniSurface.Children[i]);
                elapsed = now - mcStartMove[i];
                if (elapsed.TotalMilliseconds > mcEndMove[i])
                {
                    // Minis aim at (shipx + 35, shipy + 7) instead of the large clusters' (shipx +
                    // 25, shipy + 3).
                    double fcx = shipx + 35 - x;
                    double fcy = shipy + 7 - y;
                    double fcangle = Math.Atan2(fcy, fcx);

                    mcX[i] = Math.Cos(fcangle);
                    mcY[i] = Math.Sin(fcangle);
                    // The re-aim interval grows with position. Index 0 waits 200 to 599 ms, while
                    // index 3 waits 800 to 2396 ms, so minis later in the list home in less often.
                    mcEndMove[i] = (random.Next(200, 600)) * (i + 1);
                    mcStartMove[i] = DateTime.Now;
                }

                // 0.12 px per ms makes minis 1.5 times faster than large clusters.
                movedistance = (loopelapsed.TotalMilliseconds * 0.12);
                Canvas.SetLeft(MiniSurface.Children[i], x + mcX[i] * movedistance);
                Canvas.SetTop(MiniSurface.Children[i], y + mcY[i] * movedistance);

                // The contact box is x from shipx - 10 to shipx + 85 and y from shipy - 10 to
                // shipy + 25, smaller than the large clusters' box.
                if ((x + 10 >= shipx) && (x <= shipx + 85) && (y >= shipy - 10) && (y <= shipy + 25))
                {
                    Canvas.SetLeft(ExplosionSurface, x - 25);
                    Canvas.SetTop(ExplosionSurface, y - 25);
                    ExplosionSurface.Visibility = Visibility.Visible;
                    ExpStoryboard1.Begin();

                    minihit(i);
                    if (GlobalVariable.shields == false)
                    {
                        sound(41); 
                        // An unshielded ram costs half a large cluster's penalty: 10 shield and
                        // 500 points, plus a multiplier reset.
                        shieldstrength = shieldstrength - 10;
                        updateshield();
                        multi = 1;
                        multibox.Text = multi.ToString();
                        score -= 500;
                        update_score();
                    }
                    else
                    {
                        sound(48);
                    }
                    ramkills++;

                }
                else
                {
                    hit = false;
                    for (int j = MissleSurface.Children.Count - 1; j > -1; j--)
                    {
                        if ((Canvas.GetLeft(MissleSurface.Children[j]) - x >= -20) & (Canvas.GetLeft(MissleSurface.Children[j]) - x <= 37))
                        {
                            // The vertical window for player missiles is -3 to 19, matching the
                            // mini's smaller height. The enemy-missile test below keeps the large
                            // cluster's -2 to 38 window.
                            if ((Canvas.GetTop(MissleSurface.Children[j]) - y >= -3) & (Canvas.GetTop(MissleSurface.Children[j]) - y <= 19))
                            {
                                MissleSurface.Children.Remove(MissleSurface.Children[j]);
                                minihit(i);
                                score += multi * (100 + level * 50); multi++;
                                update_score();
                                multibox.Text = multi.ToString();
                                shotkills++;
                                if (multi > maxmulti) maxmulti = multi;
                                j = 0;
                                hit = true;
                            }
                        }
                    }

                    if (!hit)
                    {
                        for (int j = BadMissleSurface.Children.Count - 1; j > -1; j--)
                        {
                            if ((Canvas.GetLeft(BadMissleSurface.Children[j]) - x >= -20) & (Canvas.GetLeft(BadMissleSurface.Children[j]) - x <= 37))
                            {
                                if ((Canvas.GetTop(BadMissleSurface.Children[j]) - y >= -2) & (Canvas.GetTop(BadMissleSurface.Children[j]) - y <= 38))
                                {
                                    BadMissleSurface.Children.Remove(BadMissleSurface.Children[j]);
                                    minihit(i);
                                    score += multi * 100; 

                                    update_score();
                                    crossfirekills++;
                                    j = 0;
                                    hit = true;
                                }
                            }
                        }
                    }


                    if (!hit)
                    {
                        for (int j = NastMissleSurface.Children.Count - 1; j > -1; j--)
                        {
                            // This missile type hits within 5 px around the mini's 10 px square,
                            // from x - 5 to x + 15 on each axis.
                            if ((Canvas.GetLeft(NastMissleSurface.Children[j]) >= x - 5) & (Canvas.GetLeft(NastMissleSurface.Children[j]) <= x + 15))
                            {
                                if ((Canvas.GetTop(NastMissleSurface.Children[j]) >= y - 5) & (Canvas.GetTop(NastMissleSurface.Children[j]) <= y + 15))
                                {

                                    // Same realignment of the missile arrays as in clusteraction,
                                    // with the same need for a slot past the last missile.
                                    for (int k = j; k < NastMissleSurface.Children.Count; k++)
                                    {
                                        nMisX[k] = nMisX[k + 1];
                                        nMisY[k] = nMisY[k + 1];
                                        nmType[k] = nmType[k + 1];
                                    }
                                    NastMissleSurface.Children.Remove(NastMissleSurface.Children[j]);
                                    minihit(i);
                                    score += multi * 100;

                                    update_score();
                                    crossfirekills++;
                                    j = 0;
                                }
                            }
                        }
                    }

                }
            }
            // With no minis left, mClust is cleared and the surface hidden.
            if (MiniSurface.Children.Count == 0)
            {
                mClust = false;
                MiniSurface.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Destroys mini index the way clusterhit destroys a large cluster, splitting it into four
        /// micros subject to the 48 micro cap.
        /// </summary>
        void minihit(int index)
        {
            
  
                sound(42);
            
            // The -30 offset centres the explosion on the smaller mini.
            Canvas.SetLeft(ExplosionSurface4, Canvas.GetLeft(MiniSurface.Children[index]) - 30);
            Canvas.SetTop(ExplosionSurface4, Canvas.GetTop(MiniSurface.Children[index]) - 30);
            myBrush.Color = Colors.Black;
            myBrush2.Color = Colors.White;
            e4pathy2.Stroke = myBrush2;
            e4pathy.Stroke = myBrush;
            ExplosionSurface4.Visibility = Visibility.Visible;
            ExpStoryboard4.Begin();

            int tempx = (int)Canvas.GetLeft(MiniSurface.Children[index]);
            int tempy = (int)Canvas.GetTop(MiniSurface.Children[index]);

            // Keeps the mc arrays aligned with MiniSurface children before the child is removed.
            // It reads index Count, so a spare slot is needed.
            for (int i = index; i < (MiniSurface.Children.Count); i++)
            {
                mcX[i] = mcX[i + 1];
                mcY[i] = mcY[i + 1];
                mcStartMove[i] = mcStartMove[i + 1];
                mcEndMove[i] = mcEndMove[i + 1];
            }
            MiniSurface.Children.Remove(MiniSurface.Children[index]);
            // The micros land 16 px apart at offsets -3 and +13, with the top pair col 1 and the
            // bottom pair col 0.
            add_microcluster(tempx - 3, tempy - 3, 1);
            add_microcluster(tempx - 3, tempy + 13, 0);
            add_microcluster(tempx + 13, tempy - 3, 1);
            add_microcluster(tempx + 13, tempy + 13, 0);

        }
    }

}
