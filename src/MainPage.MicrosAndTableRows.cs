/*
 * Moves a swarm of small homing enemies held on MicroSurface, steering each toward the ship and
 * resolving its collisions with the ship, the player's missiles and enemy missiles, which changes
 * the score, multiplier, shield and kill counters. Each enemy's heading and timing live in the
 * parallel arrays mmcX, mmcY, mmcStartMove and mmcEndMove, indexed the same as
 * MicroSurface.Children, so every removal shifts those arrays down by one to keep them aligned. A
 * second part drives a ten-row table: hovering a row dims the other nine, shows the details panel,
 * and showfile fills it from one of two array sets chosen by tableview. Storyboard Completed
 * handlers hide the explosion surfaces once their animations end.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace Webgame
{
    public partial class MainPage : UserControl
    {
        /// <summary>
        /// Moves every micro enemy by a distance proportional to loopelapsed, re-aims it when its
        /// current leg has run out, then checks it against the ship, then player missiles, then
        /// enemy missiles.
        /// </summary>
        private void microaction()
        {
            now = DateTime.Now;
            // Walks the children backwards, so removing child i only shifts children that have
            // already been handled this pass.
            for (int i = MicroSurface.Children.Count - 1; i > -1; --i)
            {
                double xpos = Canvas.GetLeft(MicroSurface.Children[i]);
                double ypos = Canvas.GetTop(MicroSurface.Children[i]);
                elapsed = now - mmcStartMove[i];
                // mmcEndMove holds the leg length in milliseconds; once the time since
                // mmcStartMove passes it, the enemy takes a new heading toward the ship.
                if (elapsed.TotalMilliseconds > mmcEndMove[i])
                {
                    // Aims at a point offset (40, 12) from the ship's position. Atan2 and Cos/Sin
                    // turn the offset into a unit vector, e.g. deltX 30, deltY 40 gives mmcX 0.6
                    // and mmcY 0.8.
                    double deltX = ((shipx + 40) - (xpos));
                    double deltY = ((shipy + 12) - (ypos));
                    double angle1 = Math.Atan2(deltY, deltX);
                    mmcX[i] = Math.Cos(angle1);
                    mmcY[i] = Math.Sin(angle1);
                    // Next(50, 250) yields 50 to 249, scaled by index + 1, so higher-index enemies
                    // hold a heading longer; e.g. i = 2 with a draw of 100 gives a 300 ms leg.
                    mmcEndMove[i] = random.Next(50, 250)*(i+1);
                    mmcStartMove[i] = DateTime.Now;
                }
                // Speed is 0.18 px per millisecond of loop time, e.g. a 16 ms loop moves an enemy
                // 2.88 px along its unit heading.
                movedistance = loopelapsed.TotalMilliseconds * 0.18;
                Canvas.SetLeft(MicroSurface.Children[i], xpos + mmcX[i] * movedistance);
                Canvas.SetTop(MicroSurface.Children[i], ypos + mmcY[i] * movedistance);
                // The ship test uses xpos and ypos read before this step's move: x from shipx+5 to
                // shipx+85, y from shipy to shipy+25.
                if (((xpos >= ((shipx+5))) && (xpos <= ((shipx + 85)))) && ((ypos >= shipy) && (ypos <= (shipy + 25))))
                {
                    // The small explosion is placed slightly up and left of the enemy, and its two
                    // path strokes are recoloured before the storyboard starts.
                    Canvas.SetLeft(MiniExplosionSurface, xpos - 5);
                    Canvas.SetTop(MiniExplosionSurface, ypos - 6);
                    myBrush.Color = Colors.Brown;
                    myBrush2.Color = Colors.Red;
                    mpathy2.Stroke = myBrush2;
                    mpathy.Stroke = myBrush;
                    MiniExplosionSurface.Visibility = Visibility.Visible;
                    MiniExpStoryboard.Begin();
                    // Shifts the motion arrays down over slot i so they stay aligned with Children
                    // once child i is removed; the loop reads index Count, so each array must be
                    // longer than the child count.
                    for (int j = i; j < MicroSurface.Children.Count; ++j)
                    {
                        mmcX[j] = mmcX[j + 1];
                        mmcY[j] = mmcY[j + 1];
                        mmcStartMove[j] = mmcStartMove[j + 1];
                        mmcEndMove[j] = mmcEndMove[j + 1];
                    }
                    MicroSurface.Children.Remove(MicroSurface.Children[i]);
                    // With shields down, a ram costs 5 shield, resets the multiplier to 1 and
                    // takes 250 points; with shields up only a different sound plays. ramkills
                    // counts the ram either way.
                    if (!GlobalVariable.shields)
                    {
                        sound(43);
                        shieldstrength -= 5;
                        updateshield();
                        multi = 1;
                        multibox.Text = multi.ToString();
                        score -= 250;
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
                    // hit records whether a player missile destroyed this enemy, so the
                    // enemy-missile check below is skipped for an index that has just been
                    // removed.
                    hit = false;
                    for (int j = MissleSurface.Children.Count - 1; j > -1; --j)
                    {
                        // A missile counts as touching when its left edge is 20 px before to 37 px
                        // after the enemy's, and its top is 4 px above to 10 px below.
                        if ((Canvas.GetLeft(MissleSurface.Children[j]) - xpos) >= -20 &&
                            (Canvas.GetLeft(MissleSurface.Children[j]) - xpos) <= 37)
                        {
                            if ((Canvas.GetTop(MissleSurface.Children[j]) - ypos) >= -4 &&
                               (Canvas.GetTop(MissleSurface.Children[j]) - ypos) <= 10)
                            {
                                MissleSurface.Children.Remove(MissleSurface.Children[j]);
                                microhit(i);
                                // Score scales with the multiplier and level, e.g. multi 3 at
                                // level 2 gives 3 * (100 + 100) = 600, after which multi becomes
                                // 4; maxmulti keeps the highest multiplier reached.
                                score += multi * (100 + level * 50);
                                multi++;
                                update_score();
                                multibox.Text = multi.ToString();
                                shotkills++;
                                if (multi > maxmulti) maxmulti = multi;
                                // Setting j to 0 makes the loop's decrement end it at -1, so at
                                // most one missile is spent per enemy.
                                j = 0;
                                hit = true;
                            }
                        }
                    }
                    if (!hit)
                    {
                        // Enemy missiles can destroy micros too; this scores multi * 100 but
                        // leaves the multiplier unchanged and counts a crossfire kill.
                        for (int j = BadMissleSurface.Children.Count - 1; j > -1; --j)
                        {
                            if ((Canvas.GetLeft(BadMissleSurface.Children[j]) - xpos) >= -20 &&
                                (Canvas.GetLeft(BadMissleSurface.Children[j]) - xpos) <= 37)
                            {
                                if ((Canvas.GetTop(BadMissleSurface.Children[j]) - ypos) >= -4 &&
                                   (Canvas.GetTop(BadMissleSurface.Children[j]) - ypos) <= 10)
                                {
                                    BadMissleSurface.Children.Remove(BadMissleSurface.Children[j]);
                                    microhit(i);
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
            // Once the last micro is gone, mmClust is cleared and the surface collapsed.
            if (MicroSurface.Children.Count == 0)
            {
                mmClust = false;
                MicroSurface.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Plays the hit sound and centres the large explosion on micro index by offsetting it 35
        /// px up and left, then shifts the motion arrays and removes the child as the ram path in
        /// microaction does.
        /// </summary>
        private void microhit(int index)
        {
            sound(44);
            Canvas.SetLeft(ExplosionSurface4, Canvas.GetLeft(MicroSurface.Children[index]) - 35);
            Canvas.SetTop(ExplosionSurface4, Canvas.GetTop(MicroSurface.Children[index]) - 35);
            myBrush.Color = Colors.Black;
            myBrush2.Color = Colors.White;
            e4pathy2.Stroke = myBrush2;
            e4pathy.Stroke = myBrush;
            ExplosionSurface4.Visibility = Visibility.Visible;
            ExpStoryboard4.Begin();
            for (int j = index; j < MicroSurface.Children.Count; ++j)
            {
                mmcX[j] = mmcX[j + 1];
                mmcY[j] = mmcY[j + 1];
                mmcStartMove[j] = mmcStartMove[j + 1];
                mmcEndMove[j] = mmcEndMove[j + 1];
            }
            MicroSurface.Children.Remove(MicroSurface.Children[index]);
        }

        /// <summary>
        /// Hides the large explosion once its animation finishes, so it stays out of view until
        /// microhit repositions it and shows it again.
        /// </summary>
        private void ExpStoryboard4_Completed(object sender, EventArgs e)
        {
            ExplosionSurface4.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Hides the small ram explosion after its storyboard completes.
        /// </summary>
        private void MiniExpStoryboard_Completed(object sender, EventArgs e)
        {
            MiniExplosionSurface.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Hovering row 1 shows the details panel, keeps n1 at full opacity, dims the other nine
        /// rows to 0.3 and fills the panel via showfile(1).
        /// </summary>
        private void TextBlock_MouseEnter(object sender, MouseEventArgs e)
        {
            gamedetails.Visibility = Visibility.Visible;
            n1.Opacity = 1;
            n2.Opacity = .3;
            n3.Opacity = .3;
            n4.Opacity = .3;
            n5.Opacity = .3;
            n6.Opacity = .3;
            n7.Opacity = .3;
            n8.Opacity = .3;
            n9.Opacity = .3;
            n10.Opacity = .3;
            showfile(1);
        }

        /// <summary>
        /// Leaving a row hides the details panel and puts all ten rows back to full opacity.
        /// </summary>
        private void TextBlock_MouseLeave(object sender, MouseEventArgs e)
        {
            gamedetails.Visibility = Visibility.Collapsed;
            n1.Opacity = 1;
            n2.Opacity = 1;
            n3.Opacity = 1;
            n4.Opacity = 1;
            n5.Opacity = 1;
            n6.Opacity = 1;
            n7.Opacity = 1;
            n8.Opacity = 1;
            n9.Opacity = 1;
            n10.Opacity = 1;
        }

        /// <summary>
        /// The handler suffixes run one behind the row: MouseEnter_1 serves row 2, and so on up to
        /// MouseEnter_9 for row 10, each highlighting its own row and dimming the rest.
        /// </summary>
        private void TextBlock_MouseEnter_1(object sender, MouseEventArgs e)
        {
            gamedetails.Visibility = Visibility.Visible;
            n1.Opacity = .3;
            n2.Opacity = 1;
            n3.Opacity = .3;
            n4.Opacity = .3;
            n5.Opacity = .3;
            n6.Opacity = .3;
            n7.Opacity = .3;
            n8.Opacity = .3;
            n9.Opacity = .3;
            n10.Opacity = .3;
            showfile(2);
        }

        private void TextBlock_MouseEnter_2(object sender, MouseEventArgs e)
        {
            gamedetails.Visibility = Visibility.Visible;
            n1.Opacity = .3;
            n2.Opacity = .3;
            n3.Opacity = 1;
            n4.Opacity = .3;
            n5.Opacity = .3;
            n6.Opacity = .3;
            n7.Opacity = .3;
            n8.Opacity = .3;
            n9.Opacity = .3;
            n10.Opacity = .3;
            showfile(3);
        }

        private void TextBlock_MouseEnter_3(object sender, MouseEventArgs e)
        {
            gamedetails.Visibility = Visibility.Visible;
            n1.Opacity = .3;
            n2.Opacity = .3;
            n3.Opacity = .3;
            n4.Opacity = 1;
            n5.Opacity = .3;
            n6.Opacity = .3;
            n7.Opacity = .3;
            n8.Opacity = .3;
            n9.Opacity = .3;
            n10.Opacity = .3;
            showfile(4);
        }

        private void TextBlock_MouseEnter_4(object sender, MouseEventArgs e)
        {
            gamedetails.Visibility = Visibility.Visible;
            n1.Opacity = .3;
            n2.Opacity = .3;
            n3.Opacity = .3;
            n4.Opacity = .3;
            n5.Opacity = 1;
            n6.Opacity = .3;
            n7.Opacity = .3;
            n8.Opacity = .3;
            n9.Opacity = .3;
            n10.Opacity = .3;
            showfile(5);
        }

        private void TextBlock_MouseEnter_5(object sender, MouseEventArgs e)
        {
            gamedetails.Visibility = Visibility.Visible;
            n1.Opacity = .3;
            n2.Opacity = .3;
            n3.Opacity = .3;
            n4.Opacity = .3;
            n5.Opacity = .3;
            n6.Opacity = 1;
            n7.Opacity = .3;
            n8.Opacity = .3;
            n9.Opacity = .3;
            n10.Opacity = .3;
            showfile(6);
        }

        private void TextBlock_MouseEnter_6(object sender, MouseEventArgs e)
        {
            gamedetails.Visibility = Visibility.Visible;
            n1.Opacity = .3;
            n2.Opacity = .3;
            n3.Opacity = .3;
            n4.Opacity = .3;
            n5.Opacity = .3;
            n6.Opacity = .3;
            n7.Opacity = 1;
            n8.Opacity = .3;
            n9.Opacity = .3;
            n10.Opacity = .3;
            showfile(7);
        }

        private void TextBlock_MouseEnter_7(object sender, MouseEventArgs e)
        {
            gamedetails.Visibility = Visibility.Visible;
            n1.Opacity = .3;
            n2.Opacity = .3;
            n3.Opacity = .3;
            n4.Opacity = .3;
            n5.Opacity = .3;
            n6.Opacity = .3;
            n7.Opacity = .3;
            n8.Opacity = 1;
            n9.Opacity = .3;
            n10.Opacity = .3;
            showfile(8);
        }

        private void TextBlock_MouseEnter_8(object sender, MouseEventArgs e)
        {
            gamedetails.Visibility = Visibility.Visible;
            n1.Opacity = .3;
            n2.Opacity = .3;
            n3.Opacity = .3;
            n4.Opacity = .3;
            n5.Opacity = .3;
            n6.Opacity = .3;
            n7.Opacity = .3;
            n8.Opacity = .3;
            n9.Opacity = 1;
            n10.Opacity = .3;
            showfile(9);
        }

        private void TextBlock_MouseEnter_9(object sender, MouseEventArgs e)
        {
            gamedetails.Visibility = Visibility.Visible;
            n1.Opacity = .3;
            n2.Opacity = .3;
            n3.Opacity = .3;
            n4.Opacity = .3;
            n5.Opacity = .3;
            n6.Opacity = .3;
            n7.Opacity = .3;
            n8.Opacity = .3;
            n9.Opacity = .3;
            n10.Opacity = 1;
            showfile(10);
        }

        /// <summary>
        /// i is the 1-based row number and indexes the arrays directly, so entries 1 to 10 are read
        /// and entry 0 is not. tableview selects the t-prefixed arrays over the plain ones; both
        /// branches fill the same fields.
        /// </summary>
        private void showfile(int i)
        {
            if (tableview == false)
            {
                detailname.Text = namearray[i];
                detailscore.Text = scorearray[i].ToString();
                detailzone.Text = zonearray[i].ToString();
                detailtime.Text = timearray[i].ToString();
                detailkills.Text = killarray[i].ToString();
                detailshots.Text = shotsarray[i].ToString();
                // An auto value of 1 labels the shot count as autofire on; any other value shows
                // it as off.
                if (autoarray[i] == 1)
                {
                    detailauto.Text = "Shots Fired (Autofire-On)";
                }
                else
                {
                    detailauto.Text = "Shots Fired (Autofire-Off)";
                }
                detailaccur.Text = acurarray[i].ToString();
                detailbombs.Text = bombarray[i].ToString();
                detailsouls.Text = angelarray[i].ToString();
                detailescapes.Text = escapearray[i].ToString();
                detailmulti.Text = multiarray[i].ToString();
                detailpacks.Text = blockarray[i].ToString();
                detailquote.Text = quotearray[i];
                detaildate.Text = datearray[i];
                // The date font is 9 for the plain arrays and 10 for the t-prefixed set.
                detaildate.FontSize = 9;
                // The quote colour follows the code value: 2 gives green, 1 blue, and any other
                // value yellow.
                if (codeatharray[i] == 2)
                {
                    detailquote.Foreground = new SolidColorBrush(Colors.Green);
                }
                else if (codeatharray[i] == 1)
                {
                    detailquote.Foreground = new SolidColorBrush(Colors.Blue);
                }
                else
                {
                    detailquote.Foreground = new SolidColorBrush(Colors.Yellow);
                }
            }
            else
            {
                detailname.Text = tnamearray[i];
                detailscore.Text = tscorearray[i].ToString();
                detailzone.Text = tzonearray[i].ToString();
                detailtime.Text = ttimearray[i].ToString();
                detailkills.Text = tkillarray[i].ToString();
                detailshots.Text = tshotsarray[i].ToString();
                if (tautoarray[i] == 1)
                {
                    detailauto.Text = "Shots Fired (Autofire-On)";
                }
                else
                {
                    detailauto.Text = "Shots Fired (Autofire-Off)";
                }
                detailaccur.Text = tacurarray[i].ToString();
                detailbombs.Text = tbombarray[i].ToString();
                detailsouls.Text = tangelarray[i].ToString();
                detailescapes.Text = tescapearray[i].ToString();
                detailmulti.Text = tmultiarray[i].ToString();
                detailpacks.Text = tblockarray[i].ToString();
                detailquote.Text = tquotearray[i];
                detaildate.Text = tdatearray[i];
                detaildate.FontSize = 10;
                if (tcodeatharray[i] == 2)
                {
                    detailquote.Foreground = new SolidColorBrush(Colors.Green);
                }
                else if (tcodeatharray[i] == 1)
                {
                    detailquote.Foreground = new SolidColorBrush(Colors.Blue);
                }
                else
                {
                    detailquote.Foreground = new SolidColorBrush(Colors.Yellow);
                }
            }
            // Each row gets its own image, and the file numbers do not follow row order (row 1
            // uses 2, row 3 uses 1). A row number outside 1 to 10 leaves the current image in
            // place.
            if (i == 1)
            {
                min.Source = new BitmapImage(new System.Uri("minvader2r.png", System.UriKind.Relative));
            }
            if (i == 2)
            {
                min.Source = new BitmapImage(new System.Uri("minvader9r.png", System.UriKind.Relative));
            }
            if (i == 3)
            {
                min.Source = new BitmapImage(new System.Uri("minvader1r.png", System.UriKind.Relative));
            }
            if (i == 4)
            {
                min.Source = new BitmapImage(new System.Uri("minvader10r.png", System.UriKind.Relative));
            }
            if (i == 5)
            {
                min.Source = new BitmapImage(new System.Uri("minvader8r.png", System.UriKind.Relative));
            }
            if (i == 6)
            {
                min.Source = new BitmapImage(new System.Uri("minvader7r.png", System.UriKind.Relative));
            }
            if (i == 7)
            {
                min.Source = new BitmapImage(new System.Uri("minvader6r.png", System.UriKind.Relative));
            }
            if (i == 8)
            {
                min.Source = new BitmapImage(new System.Uri("minvader5r.png", System.UriKind.Relative));
            }
            if (i == 9)
            {
                min.Source = new BitmapImage(new System.Uri("minvader4r.png", System.UriKind.Relative));
            }
            if (i == 10)
            {
                min.Source = new BitmapImage(new System.Uri("minvader3r.png", System.UriKind.Relative));
            }
            // The same sound plays on every row hover, whichever array set is shown.
            sound(45);
        }

        /// <summary>
        /// Collapses the first explosion surface when its storyboard ends.
        /// </summary>
        private void ExpStoryboard1_Completed(object sender, EventArgs e)
        {
            ExplosionSurface.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Collapses the second explosion surface when its storyboard ends.
        /// </summary>
        private void ExpStoryboard2_Completed(object sender, EventArgs e)
        {
            ExplosionSurface2.Visibility = Visibility.Collapsed;
        }
    }
}
