/*
 * Spawns, moves and removes the game's hostile objects: fixed enemy formations for each zone,
 * falling meteors, and randomly chosen special events that add meteor showers, roaming enemies or
 * surface enemies. Each call of meteoraction moves every meteor by a distance scaled from
 * loopelapsed, spawns new ones while the shared shower count lasts, and tests each meteor against
 * the ship box and then each baddie on BaddieSurface. Random_Event picks one of four events and
 * sets flags (meteors, special, surf, Nast) and surface visibility that the rest of MainPage
 * reads. add_surfmin and add_nastie keep per-enemy state in parallel arrays indexed by the new
 * child's position on its surface, so array slots and child indexes must stay aligned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Webgame
{
    public partial class MainPage : UserControl
    {
        /// <summary>
        /// Plays baddiefade, then adds the formation for the current level to BaddieSurface, where
        /// level n gives exactly n baddies (level 7 is 4+3, level 10 is 4+3+2+1). Any level outside
        /// 1 to 10 adds none. Existing children are not cleared first, so any baddies still on the
        /// surface stay.
        /// </summary>
        private void baddielevelpositions()
        {
            baddiefade.Begin();

            // These locals only hold the newest reference; each Baddie stays on screen because
            // BaddieSurface.Children keeps it.
            Baddie b1;
            if (level == 1)
            {
                b1 = new Baddie(800,180,mincolour);
                BaddieSurface.Children.Add(b1);
            }

            Baddie b1a;
            Baddie b2;
            if (level == 2)
            {
                b1 = new Baddie(800,100, mincolour);
                BaddieSurface.Children.Add(b1);
                b1a = new Baddie(800,300, mincolour);
                BaddieSurface.Children.Add(b1a);
            }

            Baddie b1b;
            if (level == 3)
            {
                b1 = new Baddie(800,100, mincolour);
                BaddieSurface.Children.Add(b1);
                b1a = new Baddie(800,200, mincolour);
                BaddieSurface.Children.Add(b1a);
                b1b = new Baddie(800,300, mincolour);
                BaddieSurface.Children.Add(b1b);
            }

            
            Baddie b1c;
            if (level == 4)
            {
                b1 = new Baddie(800,50, mincolour);
                BaddieSurface.Children.Add(b1);
                b1a = new Baddie(800,150, mincolour);
                BaddieSurface.Children.Add(b1a);
                b1b = new Baddie(800,250, mincolour);
                BaddieSurface.Children.Add(b1b);
                b1c = new Baddie(800,350, mincolour);
                BaddieSurface.Children.Add(b1c);
            }

            Baddie b2a;
            if (level == 5)
            {
                // The second column at x 700 sits halfway between the rows of the x 800 column
                // (150 and 250 between 100, 200 and 300), staggering the formation.
                b1 = new Baddie(800,100, mincolour);
                BaddieSurface.Children.Add(b1);
                b1a = new Baddie(800,200, mincolour);
                BaddieSurface.Children.Add(b1a);
                b1b = new Baddie(800,300, mincolour);
                BaddieSurface.Children.Add(b1b);
                b1c = new Baddie(700,150, mincolour);
                BaddieSurface.Children.Add(b1c);
                b2 = new Baddie(700,250, mincolour);
                BaddieSurface.Children.Add(b2);
            }

            Baddie b2b;
            if (level == 6)
            {
                b1 = new Baddie(800,100, mincolour);
                BaddieSurface.Children.Add(b1);
                b1a = new Baddie(800,200, mincolour);
                BaddieSurface.Children.Add(b1a);
                b1b = new Baddie(800,300, mincolour);
                BaddieSurface.Children.Add(b1b);
                b1c = new Baddie(700,150, mincolour);
                BaddieSurface.Children.Add(b1c);
                b2 = new Baddie(700,250, mincolour);
                BaddieSurface.Children.Add(b2);
                b2a = new Baddie(600,200, mincolour);
                BaddieSurface.Children.Add(b2a);
            }

            if (level == 7)
            {
                b1 = new Baddie(800, 50, mincolour);
                BaddieSurface.Children.Add(b1);
                b1a = new Baddie(800, 150, mincolour);
                BaddieSurface.Children.Add(b1a);
                b1b = new Baddie(800, 250, mincolour);
                BaddieSurface.Children.Add(b1b);
                b1c = new Baddie(800, 350, mincolour);
                BaddieSurface.Children.Add(b1c);
                // Reassigning b1 does not drop the Baddie added above it; both remain on the
                // surface, which is how this level shows seven.
                b1 = new Baddie(700, 100, mincolour);
                BaddieSurface.Children.Add(b1);
                b1a = new Baddie(700, 200, mincolour);
                BaddieSurface.Children.Add(b1a);
                b1b = new Baddie(700, 300, mincolour);
                BaddieSurface.Children.Add(b1b);
            }

            if (level == 8)
            {
                // The rows here are unevenly spaced, so the gaps between baddies differ from row
                // to row.
                b1 = new Baddie(800, 20, mincolour);
                BaddieSurface.Children.Add(b1);
                b1a = new Baddie(800, 155, mincolour);
                BaddieSurface.Children.Add(b1a);
                b1b = new Baddie(800, 200, mincolour);
                BaddieSurface.Children.Add(b1b);
                b1c = new Baddie(800, 355, mincolour);
                BaddieSurface.Children.Add(b1c);
                b1 = new Baddie(700, 65, mincolour);
                BaddieSurface.Children.Add(b1);
                b1a = new Baddie(700, 110, mincolour);
                BaddieSurface.Children.Add(b1a);
                b1b = new Baddie(700, 250, mincolour);
                BaddieSurface.Children.Add(b1b);
                b1c = new Baddie(700, 300, mincolour);
                BaddieSurface.Children.Add(b1c);
            }

            
            if (level == 9)
            {
                b1 = new Baddie(800, 60, mincolour);
                BaddieSurface.Children.Add(b1);
                b1a = new Baddie(800, 135, mincolour);
                BaddieSurface.Children.Add(b1a);
                b1b = new Baddie(800, 200, mincolour);
                BaddieSurface.Children.Add(b1b);
                b1c = new Baddie(800, 275, mincolour);
                BaddieSurface.Children.Add(b1c);
                b2 = new Baddie(800, 355, mincolour);
                BaddieSurface.Children.Add(b2);
                b1 = new Baddie(700, 95, mincolour);
                BaddieSurface.Children.Add(b1);
                b1a = new Baddie(700, 170, mincolour);
                BaddieSurface.Children.Add(b1a);
                b1b = new Baddie(700, 235, mincolour);
                BaddieSurface.Children.Add(b1b);
                b1c = new Baddie(700, 300, mincolour);
                BaddieSurface.Children.Add(b1c);
            }

            if (level == 10)
            {
                b1 = new Baddie(800, 50, mincolour);
                BaddieSurface.Children.Add(b1);
                b1a = new Baddie(800, 150, mincolour);
                BaddieSurface.Children.Add(b1a);
                b1b = new Baddie(800, 250, mincolour);
                BaddieSurface.Children.Add(b1b);
                b1c = new Baddie(800, 350, mincolour);
                BaddieSurface.Children.Add(b1c);
                b1 = new Baddie(700, 100, mincolour);
                BaddieSurface.Children.Add(b1);
                b1a = new Baddie(700, 200, mincolour);
                BaddieSurface.Children.Add(b1a);
                b1b = new Baddie(700, 300, mincolour);
                BaddieSurface.Children.Add(b1b);
                // The third and fourth columns narrow the formation to a point at x 500, y 200.
                b2 = new Baddie(600, 150, mincolour);
                BaddieSurface.Children.Add(b2);
                b2a = new Baddie(600, 250, mincolour);
                BaddieSurface.Children.Add(b2a);
                b2b = new Baddie(500, 200, mincolour);
                BaddieSurface.Children.Add(b2b);
            }
        }

        /// <summary>
        /// Shows the next zone number (level 3 shows "Zone 4") and uses baddiepop for both the
        /// oxygen and shield lines. With baddiepop 5 they read "Oxygen Bonus: 5secs" and "Shield
        /// Bonus: 5%", and the passed bonus fills the zone line before textfun plays.
        /// </summary>
        private void leveltext(int bonus)
        {
            line1.Text = "Zone " + (level + 1);
            line3.Text = "Oxygen Bonus: " + baddiepop + "secs";
            line2.Text = "Zone Bonus: " + bonus;
            line4.Text = "Shield Bonus: " + baddiepop + "%";
            textfun.Begin();

        }

        private void meteoraction()
        {
            now = DateTime.Now;
            meteorelapsed = now - lastmeteor;
            // The count is taken before any new meteor is added, so a meteor spawned in this call
            // sits at index count and is not moved until the next call.
            int MeteorSurfaceChildren = MeteorSurface.Children.Count;

            // Both axes use the same distance, so meteors fall at 45 degrees; for example a 20 ms
            // loop gives 20 * 0.27 = 5.4 pixels left and down.
            movedistance = loopelapsed.TotalMilliseconds * 0.27; //movedistance is how far the meteor should fall this time around
            if (shower > 0) //shower contains number of meteors to fall at the moment (controls onscreen meteor decent and frequency of new meteors)
            {
                // No more than six meteors are on screen at once; shower only drops when a meteor
                // is actually created, so pending meteors wait rather than being lost.
                if (meteorelapsed.TotalMilliseconds > droptime  && MeteorSurfaceChildren < 6) //droptime is a variable controlling the amount of time between each new meteor being created (for the meteor shower)
                {
                    shower = shower-1;
                    int newtop = random.Next(200, 1100); //randomly selects a location for the meteor to start on the horizontal
                    int size = random.Next(1, 4); //calculates size of the meteor and therefore the collision perimiter
                    Meteor newmeteor = new Meteor(newtop, -40,size); //new meteor class instance is created with the specifications above
                    MeteorSurface.Children.Add(newmeteor); //and then added to the the meteor surface
                    droptime = random.Next(200, 600); //new random droptime is calculated (200 - 600)
                    lastmeteor = DateTime.Now; //lastmeteor value is updated to force droptime interval - for the moment
                }
            }
            else
            {
                // Once the shower is used up, the surface is hidden and meteors cleared only after
                // every remaining meteor has left; until then they keep moving below.
                if (MeteorSurface.Children.Count == 0)
                {
                    MeteorSurface.Visibility = Visibility.Collapsed;
                    meteors = false;
                    return;
                }
            }

            // Walking backwards means removing child i never shifts the lower indexes still to be
            // visited.
            for (int i = MeteorSurfaceChildren-1; i > -1; i--) //basically an iteration loop for the movement of all the meteors on the screen
            {
                Canvas.SetLeft(MeteorSurface.Children[i], Canvas.GetLeft(MeteorSurface.Children[i]) - movedistance); //calculate and set each meteors left and top value to past X and Y : right to left, top to bottom
                Canvas.SetTop(MeteorSurface.Children[i], Canvas.GetTop(MeteorSurface.Children[i]) + movedistance);
                double meteorxvalue = Canvas.GetLeft(MeteorSurface.Children[i]); //creates double meteorxvalue to store the left value of the current meteor
                double meteoryvalue = Canvas.GetTop(MeteorSurface.Children[i]); //creates double meteoryvalue to store the top value of the current meteor
                // The left edge is tested before the ground, so a meteor past both limits just
                // disappears without an explosion.
                if (meteorxvalue < -40) //if meteor has flown off the LHS of the game area, delete it
                {
                    MeteorSurface.Children.Remove(MeteorSurface.Children[i]);//delete that element in meteorsurface

                }
                else
                {
                    // The explosion surface is offset by -150 and -110 from the meteor's position
                    // before its storyboard starts; meteorStoryboard_Completed hides it again.
                    if (meteoryvalue > 360) //if meteor has hit the bottom of the game area, explode
                    {
                        sound(33);
                        MeteorExplosionSurface.Visibility = Visibility.Visible;
                        Canvas.SetLeft(MeteorExplosionSurface, meteorxvalue - 150);
                        Canvas.SetTop(MeteorExplosionSurface, meteoryvalue - 110);
                        meteorStoryboard.Begin();
                        MeteorSurface.Children.Remove(MeteorSurface.Children[i]);//remove it from the meteorsurface
                    }
                    else
                    {
                        // Collisions are only tested while the meteor is left of x 900 and below
                        // the top edge.
                        if (meteorxvalue < 900 && meteoryvalue > 0) //if a meteor is visible , check it has or hasn't collided with ship/baddie
                        {
                            // Horizontally the meteor hits when its left lies from shipx - 2 to
                            // shipx + 90; vertically its top must lie from shipy - 24 to shipy, so
                            // with shipy 200 any top from 176 to 200 counts.
                            if (meteorxvalue + 2 >= shipx && meteorxvalue <= shipx + 90) //check ship hitbox for collision
                            {
                                if (meteoryvalue + 24 >= shipy && meteoryvalue <= shipy)
                                {
                                    Canvas.SetLeft(MeteorExplosionSurface2, meteorxvalue - 150); //since colided setup for an explosion (left x,top ,y)
                                    Canvas.SetTop(MeteorExplosionSurface2, meteoryvalue - 110);
                                    MeteorExplosionSurface2.Visibility = Visibility.Visible;
                                    meteorStoryboard2.Begin();
                                    MeteorSurface.Children.Remove(MeteorSurface.Children[i]); //remove the meteor from meteorsurface
                                    // With shields off each hit costs 40 shield strength and
                                    // refreshes the display; with shields on only a different
                                    // sound plays and strength is unchanged.
                                    if (GlobalVariable.shields == false)
                                    {
                                        shieldstrength = shieldstrength - 40; //decreases shield strength value
                                        updateshield();// updates shield to display in top right
                                        sound(34);
                                    }
                                    else
                                    {
                                        sound(48);
                                    }
                                }
                            }
                            else
                            {
                                // Baddies are only checked when the meteor is outside the ship's
                                // horizontal range, so a meteor above or below the ship but inside
                                // that range never hits a baddie in this call.
                                for (int j = BaddieSurface.Children.Count - 1; j > -1; j--) // if it's passed the shipcheck, check the baddiecheck
                                {
                                    // A baddie is hit when the meteor's left lies from 10 pixels
                                    // before to 30 pixels after the baddie's left, and its top
                                    // lies from 40 pixels above the baddie's top down to that top.
                                    if (meteorxvalue - Canvas.GetLeft(BaddieSurface.Children[j]) <= 30 && meteorxvalue - Canvas.GetLeft(BaddieSurface.Children[j]) >= -10) //hitbox for baddie
                                    {
                                        if (meteoryvalue - Canvas.GetTop(BaddieSurface.Children[j]) >= -40 && meteoryvalue - Canvas.GetTop(BaddieSurface.Children[j]) <= 0)
                                        {
                                            Canvas.SetLeft(MeteorExplosionSurface2, meteorxvalue - 145); //since colided setup for an explosion (left x,top ,y)
                                            Canvas.SetTop(MeteorExplosionSurface2, meteoryvalue - 115);
                                            MeteorExplosionSurface2.Visibility = Visibility.Visible;
                                            meteorStoryboard2.Begin();
                                            sound(34);
                                            BaddieSurface.Children.Remove(BaddieSurface.Children[j]); //remove both the baddie and meteor from both surfaces
                                            MeteorSurface.Children.Remove(MeteorSurface.Children[i]);
                                            // Each meteor kill of a baddie scores multi * 100, so
                                            // with multi 3 it adds 300.
                                            score = score + (multi * 100); // adds to score the multiplier amount*100 points
                                            update_score();
                                            // Setting j to 0 lets the j-- make it -1 and end the
                                            // loop; child i is already gone, so further checks
                                            // would read a different meteor.
                                            j = 0; // ends the baddie loop since the meteor is gone
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Hiding the ship hit explosion lets it be moved and shown again for the next hit; it is
        /// separate from the ground explosion so both can play at once.
        /// </summary>
        private void meteorStoryboard2_Completed(object sender, EventArgs e) //when the ship explosion is completed, make it invisible again
        {
            MeteorExplosionSurface2.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// The ground explosion surface is hidden again so it can be repositioned for the next
        /// meteor that lands.
        /// </summary>
        private void meteorStoryboard_Completed(object sender, EventArgs e) //when the meteor explosion (on the ground) is completed, make it invisible again
        {
            MeteorExplosionSurface.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Stamps rndevent and stores a new rndsign from 20 to 34, then picks one of four events
        /// with equal chance, since random.Next(1, 5) returns 1 to 4.
        /// </summary>
        private void Random_Event()
        {
            rndevent = DateTime.Now;
            rndsign = random.Next(20, 35);
            
            switch (random.Next(1, 5))
            { 
            case 1:
                    // Adds 1 to 3 meteors to any shower already running; resetting lastmeteor with
                    // droptime 1000 makes the first new meteor wait at least a second.
                    shower = shower + random.Next(1, 4);
                    meteors = true;
                    lastmeteor = DateTime.Now;
                    droptime = 1000;
                    special = true;
                    MeteorSurface.Visibility = Visibility.Visible;
                    break;
                case 2:
                    add_nastie();
                    special = true;
                break;
                case 3:
                    add_cluster();
                    special = true;
                    break;
                // This case sets no special flag itself; add_surfmin sets it only when it actually
                // adds a surfer.
                case 4:
                    add_surfmin();
                break;
            }
        }

        /// <summary>
        /// At most three surfers; every sf array is written at index Children.Count, which becomes
        /// the new surfer's index once it is added.
        /// </summary>
        private void add_surfmin()
        {
            if (SurfSurface.Children.Count < 3)
            {
                int startx = 950;
                // random.Next(-2, 0) returns -2 or -1; -1 becomes direction 1 starting off the
                // left at x -50, while -2 keeps the start at x 950.
                int direction = random.Next(-2, 0);
                if(direction == -1)
                {
                    direction = 1;
                    startx = -50;
                }
                // random.Next(-1, 1) returns -1 or 0, and 0 is turned into 1, so the vertical
                // direction is always -1 or 1.
                int verticaldirection = random.Next(-1, 1);
                if (verticaldirection == 0)
                {
                    verticaldirection = 1;
                }
                // Agility 1 to 5 chooses an sfwave value falling from 0.100 to 0.005; each
                // possible result has a branch, so the slot is always written.
                int agility = random.Next(1, 6);
                if (agility == 1)
                {
                    sfwave[SurfSurface.Children.Count] = 0.100;
                }
                if (agility == 2)
                {
                    sfwave[SurfSurface.Children.Count] = 0.050;
                }
                if (agility == 3)
                {
                    sfwave[SurfSurface.Children.Count] = 0.010;
                }
                if (agility == 4)
                {
                    sfwave[SurfSurface.Children.Count] = 0.0075;
                }
                if (agility == 5)
                {
                    sfwave[SurfSurface.Children.Count] = 0.005;
                }
                // All per-slot values must be stored before the Add below, because Children.Count
                // is the slot index and rises by one after it.
                sfHealth[SurfSurface.Children.Count] = 16;
                sfHeightMove[SurfSurface.Children.Count] = 1.0;
                sfLevel[SurfSurface.Children.Count] = random.Next(50, 350);
                sfHDirect[SurfSurface.Children.Count] = direction;
                sfVDirect[SurfSurface.Children.Count] = verticaldirection;
                sfAcelMove[SurfSurface.Children.Count] = 1;

                // The surfer starts at the random height just stored in sfLevel, from 50 to 349.
                Surfer newsurfer = new Surfer(startx, sfLevel[SurfSurface.Children.Count], direction);
                SurfSurface.Children.Add(newsurfer);
                SurfSurface.Visibility = Visibility.Visible;
                special = true;
                surf = true;
            }
        }

        /// <summary>
        /// At most four nasties; nType is written at Children.Count before the Add and the other
        /// arrays at Count - 1 after it, which is the same slot.
        /// </summary>
        private void add_nastie()
        {
            if (NastieSurface.Children.Count < 4)
            {
                NastieSurface.Visibility = Visibility.Visible;
                NastMissleSurface.Visibility = Visibility.Visible;
                sound(23);
                // random.Next(1, 3) gives type 1 or 2.
                int type = random.Next(1, 3);
                nType[NastieSurface.Children.Count] = type;
                int startx = random.Next(200, 820);
                int starty = random.Next(40, 340);

                Nastie newnastie = new Nastie(startx, starty, type);
                NastieSurface.Children.Add(newnastie);
                // random.Next(3, 4) always returns 3, so both movement steps are 3.
                nMoveX[NastieSurface.Children.Count - 1] = random.Next(3, 4);
                nMoveY[NastieSurface.Children.Count - 1] = random.Next(3, 4);
                nStartMove[NastieSurface.Children.Count - 1] = DateTime.Now;
                nLastFire[NastieSurface.Children.Count - 1] = DateTime.Now;
                // Each nastie gets its own random fire interval from 500 to 1499 and end-of-move
                // value from 500 to 799, measured against the timestamps set just above.
                nNextFire[NastieSurface.Children.Count - 1] = random.Next(500, 1500);
                nEndMove[NastieSurface.Children.Count - 1] = random.Next(500, 800);

                // A spawn flash is placed just up and left of the new nastie, recoloured purple
                // and magenta, then played.
                Canvas.SetLeft(ExplosionSurface4, startx - 11);
                Canvas.SetTop(ExplosionSurface4, starty - 20);

                myBrush5.Color = Colors.Purple;
                myBrush6.Color = Colors.Magenta;
                e4pathy2.Stroke = myBrush5;
                e4pathy.Stroke = myBrush6;
                ExplosionSurface4.Visibility = Visibility.Visible;
                ExpStoryboard4.Begin();

                // Sets Nast, the flag that marks nasties as present once one is added.
                Nast = true;
            }
        }
    }
}
