/*
 * Plays the game's sound effects by numeric code and handles the main menu: button clicks, hover
 * highlights, closing info panels, and rebuilding a surfer at the end of the surface's child list.
 * sound(int) is the single entry point for effects, and every other handler here calls it with a
 * code. It returns at once while mute is set. Otherwise it loads a stream into one player, or for
 * effects with several players named in its cases, steps a per-effect rotation index so that
 * successive calls move through those players in turn. State shared across these members includes
 * the mute, auto and tableview flags, the rotation indexes, and the parallel sf arrays that
 * changemin keeps aligned with SurfSurface.Children. soundbutt_Click clears mute before it plays
 * its confirming blip, so that blip can be heard.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Windows.Browser;

namespace Webgame
{
    public partial class MainPage : UserControl {

        /// <summary>
        /// Plays the effect chosen by s. It does nothing when mute is true, and it also does
        /// nothing for a value that matches no case. Most codes call SetSource on a fixed player
        /// with a fixed stream. Codes that rotate advance their own index field modulo a count
        /// field and then switch on the result, so repeated calls go to different players. Several
        /// codes reuse the same player: 2, 12 and 31 all load into send1. Codes 13 to 22 and 30 all
        /// load into bb, so each later call sets a new source on bb over whatever an earlier call
        /// put there.
        /// </summary>
        private void sound(int s)
        {
            // The mute test wraps the whole switch. While muted, no rotation index advances and no
            // random number is drawn, so the rotation picks up where it stopped once sound is
            // turned back on.
            if (!mute)
            {
                // Only case 45 assigns and reads rand. Every other code leaves it unset.
                int rand;
                switch (s)
                {
                    // Code 1 is the only case that calls Play on an existing player instead of
                    // giving a player a new stream with SetSource.
                    case 1:
                        {
                            BGmusic.Play();
                            break;
                        }
                    case 2:
                        {
                            // Code 2 loads sst1 into send1, the same player that codes 12 and 31
                            // later load with other streams.
                            send1.SetSource(sst1.Stream);
                            break;
                        }
                    case 3:
                        {
                            // This is the rotation step. The index moves one forward and wraps at
                            // mbMediaCount. With a count of 2 it runs 0, 1, 0, 1, so calls
                            // alternate between mb1 and mb2. If the count were larger than the
                            // number of cases below, an index with no case would set no source on
                            // that call.
                            mbMediaIndex = (mbMediaIndex + 1) % mbMediaCount;
                            switch (mbMediaIndex)
                            {
                                case 0:
                                    {
                                        mb1.SetSource(bh1.Stream);
                                        break;
                                    }
                                case 1:
                                    {
                                        mb2.SetSource(bh1.Stream);
                                        break;
                                    }
                            }
                            break;
                        }
                    case 4:
                        {
                            mhsMediaIndex = (mhsMediaIndex + 1) % mhsMediaCount;
                            switch (mhsMediaIndex)
                            {
                                case 0:
                                    {
                                        smhs1.SetSource(mhs1.Stream);
                                        break;
                                    }
                                case 1:
                                    {
                                        smhs2.SetSource(mhs1.Stream);
                                        break;
                                    }
                            }
                            break;
                        }
                    case 5:
                        {
                            // Code 5 does exactly what code 3 does and shares mbMediaIndex with
                            // it. A code 3 followed by a code 5 therefore still moves on to the
                            // other player.
                            mbMediaIndex = (mbMediaIndex + 1) % mbMediaCount;
                            switch (mbMediaIndex)
                            {
                                case 0:
                                    {
                                        mb1.SetSource(bh1.Stream);
                                        break;
                                    }
                                case 1:
                                    {
                                        mb2.SetSource(bh1.Stream);
                                        break;
                                    }
                            }
                            break;
                        }
                    case 6:
                        {
                            sag1.SetSource(ag1.Stream);
                            break;
                        }
                    case 7:
                        {
                            // Codes 7, 8 and 10 each follow the same two-player pattern with their
                            // own index and count fields. They alternate k1 between sk1 and sk2,
                            // oxh1 between mc1 and mc2, and sr1 between me1 and me2.
                            mkMediaIndex = (mkMediaIndex + 1) % mkMediaCount;
                            switch (mkMediaIndex)
                            {
                                case 0:
                                    {
                                        sk1.SetSource(k1.Stream);
                                        break;
                                    }
                                case 1:
                                    {
                                        sk2.SetSource(k1.Stream);
                                        break;
                                    }
                            }
                            break;
                        }
                    case 8:
                        {
                            mcMediaIndex = (mcMediaIndex + 1) % mcMediaCount;
                            switch (mcMediaIndex)
                            {
                                case 0:
                                    {
                                        mc1.SetSource(oxh1.Stream);
                                        break;
                                    }
                                case 1:
                                    {
                                        mc2.SetSource(oxh1.Stream);
                                        break;
                                    }
                            }
                            break;
                        }
                    case 9:
                        {
                            ma1.SetSource(bf1.Stream);
                            break;
                        }
                    case 10:
                        {
                            meMediaIndex = (meMediaIndex + 1) % meMediaCount;
                            switch (meMediaIndex)
                            {
                                case 0:
                                    {
                                        me1.SetSource(sr1.Stream);
                                        break;
                                    }
                                case 1:
                                    {
                                        me2.SetSource(sr1.Stream);
                                        break;
                                    }
                            }
                            break;
                        }
                    case 11:
                        {
                            // Codes 6, 9, 11 and 12 each have one fixed player, so a repeat call
                            // sets that player's source again rather than moving to another one.
                            mssb1.SetSource(ssb1.Stream);
                            break;
                        }
                    case 12:
                        {
                            send1.SetSource(al1.Stream);
                            break;
                        }
                    case 13:
                        {
                            // Codes 13 to 22 and 30 all target bb, each with a different stream.
                            // Only the most recent of these calls decides what bb holds.
                            bb.SetSource(ap.Stream);
                            break;
                        }
                    case 14:
                        {
                            bb.SetSource(sc1.Stream);
                            break;
                        }
                    case 15:
                        {
                            bb.SetSource(smf.Stream);
                            break;
                        }
                    case 16:
                        {
                            bb.SetSource(ox1.Stream);
                            break;
                        }
                    case 17:
                        {
                            bb.SetSource(min1.Stream);
                            break;
                        }
                    case 18:
                        {
                            bb.SetSource(sh1.Stream);
                            break;
                        }
                    case 19:
                        {
                            bb.SetSource(smulti.Stream);
                            break;
                        }
                    case 20:
                        {
                            bb.SetSource(smeu.Stream);
                            break;
                        }
                    case 21:
                        {
                            bb.SetSource(amb1.Stream);
                            break;
                        }
                    case 22:
                        {
                            bb.SetSource(smegameu.Stream);
                            break;
                        }
                    case 23:
                        {
                            // Code 23 gives napp1 to snapp1. No other code uses snapp1.
                            snapp1.SetSource(napp1.Stream);
                            break;
                        }
                    case 24:
                        {
                            // Codes 24 to 29 split between two players by a fixed rule, not by an
                            // index. Even codes use snh1 (nh1, nh3, nh5) and odd codes use snh2
                            // (nh2, nh4, nh6). Two effects with codes of the same parity therefore
                            // share a player.
                            snh1.SetSource(nh1.Stream);
                            break;
                        }
                    case 25:
                        {
                            snh2.SetSource(nh2.Stream);
                            break;
                        }
                    case 26:
                        {
                            snh1.SetSource(nh3.Stream);
                            break;
                        }
                    case 27:
                        {
                            snh2.SetSource(nh4.Stream);
                            break;
                        }
                    case 28:
                        {
                            snh1.SetSource(nh5.Stream);
                            break;
                        }
                    case 29:
                        {
                            snh2.SetSource(nh6.Stream);
                            break;
                        }
                    case 30:
                        {
                            bb.SetSource(sh2.Stream);
                            break;
                        }
                    case 31:
                        {
                            // Code 31 loads end1 into send1, the same player used by codes 2 and
                            // 12.
                            send1.SetSource(end1.Stream);
                            break;
                        }
                    case 32:
                        {
                            // Codes 32, 35, 36 and 37 each pair one stream with one player of
                            // their own, so nothing rotates for them.
                            mz1.SetSource(nz1.Stream);
                            break;
                        }
                    case 33:
                        {
                            // Codes 33 and 34 share mmMediaIndex and the three players mm1 to mm3,
                            // but they load different streams (met1 and meth1). The rotation
                            // carries across both codes. For example, if the index is 0, a code 33
                            // goes to mm2 and a following code 34 goes to mm3.
                            mmMediaIndex = (mmMediaIndex + 1) % mmMediaCount;
                            switch (mmMediaIndex)
                            {
                                case 0:
                                    {
                                        mm1.SetSource(met1.Stream);
                                        break;
                                    }
                                case 1:
                                    {
                                        mm2.SetSource(met1.Stream);
                                        break;
                                    }
                                case 2:
                                    {
                                        mm3.SetSource(met1.Stream);
                                        break;
                                    }
                            }
                            break;
                        }
                    case 34:
                        {
                            mmMediaIndex = (mmMediaIndex + 1) % mmMediaCount;
                            switch (mmMediaIndex)
                            {
                                case 0:
                                    {
                                        mm1.SetSource(meth1.Stream);
                                        break;
                                    }
                                case 1:
                                    {
                                        mm2.SetSource(meth1.Stream);
                                        break;
                                    }
                                case 2:
                                    {
                                        mm3.SetSource(meth1.Stream);
                                        break;
                                    }
                            }
                            break;
                        }
                    case 35:
                        {
                            snf1.SetSource(nf1.Stream);
                            break;
                        }
                    case 36:
                        {
                            swrp.SetSource(wrp1.Stream);
                            break;
                        }
                    case 37:
                        {
                            snd1.SetSource(nd1.Stream);
                            break;
                        }
                    case 38:
                        {
                            // Codes 38, 40, 42 and 44 share clstMediaIndex and the players sclst1
                            // and sclst2. Each code loads its own stream (clst1 to clst4), and
                            // each call of any of the four moves the shared index on by one.
                            clstMediaIndex = (clstMediaIndex + 1) % clstMediaCount;
                            switch (clstMediaIndex)
                            {
                                case 0:
                                    {
                                        sclst1.SetSource(clst1.Stream);
                                        break;
                                    }
                                case 1:
                                    {
                                        sclst2.SetSource(clst1.Stream);
                                        break;
                                    }
                            }
                            break;
                        }
                    case 39:
                        {
                            // Codes 39, 41 and 43 share chsMediaIndex across the three players
                            // schs1 to schs3. They load chs1, chs3 and chs2 respectively, so a run
                            // of mixed codes still spreads over all three players.
                            chsMediaIndex = (chsMediaIndex + 1) % chsMediaCount;
                            switch (chsMediaIndex)
                            {
                                case 0:
                                    {
                                        schs1.SetSource(chs1.Stream);
                                        break;
                                    }
                                case 1:
                                    {
                                        schs2.SetSource(chs1.Stream);
                                        break;
                                    }
                                case 2:
                                    {
                                        schs3.SetSource(chs1.Stream);
                                        break;
                                    }
                            }
                            break;
                        }
                    case 40:
                        {
                            clstMediaIndex = (clstMediaIndex + 1) % clstMediaCount;
                            switch (clstMediaIndex)
                            {
                                case 0:
                                    {
                                        sclst1.SetSource(clst2.Stream);
                                        break;
                                    }
                                case 1:
                                    {
                                        sclst2.SetSource(clst2.Stream);
                                        break;
                                    }
                            }
                            break;
                        }
                    case 41:
                        {
                            chsMediaIndex = (chsMediaIndex + 1) % chsMediaCount;
                            switch (chsMediaIndex)
                            {
                                case 0:
                                    {
                                        schs1.SetSource(chs3.Stream);
                                        break;
                                    }
                                case 1:
                                    {
                                        schs2.SetSource(chs3.Stream);
                                        break;
                                    }
                                case 2:
                                    {
                                        schs3.SetSource(chs3.Stream);
                                        break;
                                    }
                            }
                            break;
                        }
                    case 42:
                        {
                            clstMediaIndex = (clstMediaIndex + 1) % clstMediaCount;
                            switch (clstMediaIndex)
                            {
                                case 0:
                                    {
                                        sclst1.SetSource(clst3.Stream);
                                        break;
                                    }
                                case 1:
                                    {
                                        sclst2.SetSource(clst3.Stream);
                                        break;
                                    }
                            }
                            break;
                        }
                    case 43:
                        {
                            chsMediaIndex = (chsMediaIndex + 1) % chsMediaCount;
                            switch (chsMediaIndex)
                            {
                                case 0:
                                    {
                                        schs1.SetSource(chs2.Stream);
                                        break;
                                    }
                                case 1:
                                    {
                                        schs2.SetSource(chs2.Stream);
                                        break;
                                    }
                                case 2:
                                    {
                                        schs3.SetSource(chs2.Stream);
                                        break;
                                    }
                            }
                            break;
                        }
                    case 44:
                        {
                            clstMediaIndex = (clstMediaIndex + 1) % clstMediaCount;
                            switch (clstMediaIndex)
                            {
                                case 0:
                                    {
                                        sclst1.SetSource(clst4.Stream);
                                        break;
                                    }
                                case 1:
                                    {
                                        sclst2.SetSource(clst4.Stream);
                                        break;
                                    }
                            }
                            break;
                        }
                    case 45:
                        {
                            // Random.Next excludes its upper bound, so this gives an integer from
                            // 1 to 26 inclusive. Each of the 26 blip streams below has an equal
                            // chance. The draw happens before the rotation step and on every call,
                            // even if the rotated index matches no case.
                            rand = random.Next(1, 27);
                            // The blip rotation alternates between blip1 and blip2. Menu hovers
                            // and key presses call code 45 often, so back-to-back blips land on
                            // different players.
                            blipMediaIndex = (blipMediaIndex + 1) % blipMediaCount;
                            switch (blipMediaIndex)
                            {
                                // Exactly one of the 26 tests below matches, because rand is
                                // always between 1 and 26. For example, rand 3 with index 0 loads
                                // blipc into blip1, and rand 26 with index 1 loads blipz into
                                // blip2.
                                case 0:
                                    {
                                        if (rand == 1) blip1.SetSource(blipa.Stream);
                                        if (rand == 2) blip1.SetSource(blipb.Stream);
                                        if (rand == 3) blip1.SetSource(blipc.Stream);
                                        if (rand == 4) blip1.SetSource(blipd.Stream);
                                        if (rand == 5) blip1.SetSource(blipe.Stream);
                                        if (rand == 6) blip1.SetSource(blipf.Stream);
                                        if (rand == 7) blip1.SetSource(blipg.Stream);
                                        if (rand == 8) blip1.SetSource(bliph.Stream);
                                        if (rand == 9) blip1.SetSource(blipi.Stream);
                                        if (rand == 10) blip1.SetSource(blipj.Stream);
                                        if (rand == 11) blip1.SetSource(blipk.Stream);
                                        if (rand == 12) blip1.SetSource(blipl.Stream);
                                        if (rand == 13) blip1.SetSource(blipm.Stream);
                                        if (rand == 14) blip1.SetSource(blipn.Stream);
                                        if (rand == 15) blip1.SetSource(blipo.Stream);
                                        if (rand == 16) blip1.SetSource(blipp.Stream);
                                        if (rand == 17) blip1.SetSource(blipq.Stream);
                                        if (rand == 18) blip1.SetSource(blipr.Stream);
                                        if (rand == 19) blip1.SetSource(blips.Stream);
                                        if (rand == 20) blip1.SetSource(blipt.Stream);
                                        if (rand == 21) blip1.SetSource(blipu.Stream);
                                        if (rand == 22) blip1.SetSource(blipv.Stream);
                                        if (rand == 23) blip1.SetSource(blipw.Stream);
                                        if (rand == 24) blip1.SetSource(blipx.Stream);
                                        if (rand == 25) blip1.SetSource(blipy.Stream);
                                        if (rand == 26) blip1.SetSource(blipz.Stream);
                                        break;
                                    }
                                case 1:
                                    {
                                        if (rand == 1) blip2.SetSource(blipa.Stream);
                                        if (rand == 2) blip2.SetSource(blipb.Stream);
                                        if (rand == 3) blip2.SetSource(blipc.Stream);
                                        if (rand == 4) blip2.SetSource(blipd.Stream);
                                        if (rand == 5) blip2.SetSource(blipe.Stream);
                                        if (rand == 6) blip2.SetSource(blipf.Stream);
                                        if (rand == 7) blip2.SetSource(blipg.Stream);
                                        if (rand == 8) blip2.SetSource(bliph.Stream);
                                        if (rand == 9) blip2.SetSource(blipi.Stream);
                                        if (rand == 10) blip2.SetSource(blipj.Stream);
                                        if (rand == 11) blip2.SetSource(blipk.Stream);
                                        if (rand == 12) blip2.SetSource(blipl.Stream);
                                        if (rand == 13) blip2.SetSource(blipm.Stream);
                                        if (rand == 14) blip2.SetSource(blipn.Stream);
                                        if (rand == 15) blip2.SetSource(blipo.Stream);
                                        if (rand == 16) blip2.SetSource(blipp.Stream);
                                        if (rand == 17) blip2.SetSource(blipq.Stream);
                                        if (rand == 18) blip2.SetSource(blipr.Stream);
                                        if (rand == 19) blip2.SetSource(blips.Stream);
                                        if (rand == 20) blip2.SetSource(blipt.Stream);
                                        if (rand == 21) blip2.SetSource(blipu.Stream);
                                        if (rand == 22) blip2.SetSource(blipv.Stream);
                                        if (rand == 23) blip2.SetSource(blipw.Stream);
                                        if (rand == 24) blip2.SetSource(blipx.Stream);
                                        if (rand == 25) blip2.SetSource(blipy.Stream);
                                        if (rand == 26) blip2.SetSource(blipz.Stream);
                                        break;
                                    }
                            }
                            break;
                        }
                    case 46:
                        {
                            // Code 46 has the widest rotation, six players sf1 to sf6 with the
                            // same stream msf1. With a count of 6 the index runs 0 through 5 and
                            // then wraps back to sf1.
                            sfMediaIndex = (sfMediaIndex + 1) % sfMediaCount;
                            switch (sfMediaIndex)
                            {
                                case 0:
                                    {
                                        sf1.SetSource(msf1.Stream);
                                        break;
                                    }
                                case 1:
                                    {
                                        sf2.SetSource(msf1.Stream);
                                        break;
                                    }
                                case 2:
                                    {
                                        sf3.SetSource(msf1.Stream);
                                        break;
                                    }
                                case 3:
                                    {
                                        sf4.SetSource(msf1.Stream);
                                        break;
                                    }
                                case 4:
                                    {
                                        sf5.SetSource(msf1.Stream);
                                        break;
                                    }
                                case 5:
                                    {
                                        sf6.SetSource(msf1.Stream);
                                        break;
                                    }
                            }
                            break;
                        }
                    case 47:
                        {
                            // Codes 47 and 48 each rotate one stream over two players. They use
                            // separate index fields, so one does not disturb the other's position.
                            sfhMediaIndex = (sfhMediaIndex + 1) % sfhMediaCount;
                            switch (sfhMediaIndex)
                            {
                                case 0:
                                    {
                                        sfh1.SetSource(msfh1.Stream);
                                        break;
                                    }
                                case 1:
                                    {
                                        sfh2.SetSource(msfh1.Stream);
                                        break;
                                    }
                            }
                            break;
                        }
                    case 48:
                        {
                            sfdMediaIndex = (sfdMediaIndex + 1) % sfdMediaCount;
                            switch (sfdMediaIndex)
                            {
                                case 0:
                                    {
                                        sfd1.SetSource(msfd1.Stream);
                                        break;
                                    }
                                case 1:
                                    {
                                        sfd2.SetSource(msfd1.Stream);
                                        break;
                                    }
                            }
                            break;
                        }
                    case 49:
                        {
                            // Code 49 is the last code, one fixed stream into dv1. Codes above 49,
                            // or codes 0 and below, fall through the switch without effect.
                            dv1.SetSource(dv.Stream);
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Toggles the mute flag and the label on the sound button.
        /// </summary>
        public void soundbutt_Click(object sender, MouseButtonEventArgs e)
        {
            if (mute)
            {
                // mute has to be cleared before sound(45) is called. If it were cleared after, the
                // call would return at once and the confirming blip would not play.
                mute = false;
                soundbuttxt.Text = "Sound : On";
                sound(45);
            }
            else
            {
                // When muting, no blip is requested, since sound would ignore it once the flag is
                // set. The only player stopped directly here is INTROmusic.
                mute = true;
                soundbuttxt.Text = "Sound : Off";
                INTROmusic.Stop();
            }
        }

        /// <summary>
        /// Flips auto and updates the button label. Both branches play the same blip, so the sound
        /// confirms the click but does not tell on from off.
        /// </summary>
        public void autobutt_Click(object sender, MouseButtonEventArgs e)
        {
            if (auto)
            {
                auto = false;
                autobuttxt.Text = "Autofire : Off";
                sound(45);
            }
            else
            {
                auto = true;
                autobuttxt.Text = "Autofire : On";
                sound(45);
            }
        }

        /// <summary>
        /// Switches which score table is written, using tableview as a record of the last table
        /// shown. When it is true, the full table is written and the flag becomes false. When it is
        /// false, today's table is written and the flag becomes true. Each click therefore
        /// alternates between the two.
        /// </summary>
        private void changetable_Click(object sender, MouseEventArgs e)
        {
            if (tableview)
            {
                this.writescoretable();
                tableview = false;
            }
            else
            {
                this.writetodayscoretable();
                tableview = true;
            }
            // Both directions play code 19 after the table is written, not the blip code used by
            // the other menu buttons.
            sound(19);
        }

        /// <summary>
        /// A key event handler that only plays a random blip. It is subject to mute like every
        /// other sound call.
        /// </summary>
        private void blip(object sender, KeyEventArgs e)
        {
            sound(45);
        }

        /// <summary>
        /// Plays the blip and shows the story panel. Border_MouseLeftButtonUp hides it again.
        /// </summary>
        private void storybutt_Click(object sender, MouseButtonEventArgs e)
        {
            sound(45);
            this.story.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Closes one layer per click. If furtherDetails is visible, only it is hidden and story
        /// and howtoplay are left as they are. Otherwise story and howtoplay are both hidden. The
        /// blip plays first in either case.
        /// </summary>
        private void Border_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            sound(45);
            if (furtherDetails.Visibility == Visibility.Visible)
            {
                this.furtherDetails.Visibility = Visibility.Collapsed;
            }
            else
            {
                this.story.Visibility = Visibility.Collapsed;
                this.howtoplay.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// The hover handlers below share one pattern. On enter, a blip plays and the element goes
        /// to full opacity. On leave, the element goes back to its resting opacity of 0.6.
        /// </summary>
        private void sg_enter(object sender, MouseEventArgs e)
        {
            sound(45);
            this.Start_Game.Opacity = 1.0;
        }

        private void sg_leave(object sender, MouseEventArgs e)
        {
            this.Start_Game.Opacity = 0.6;
        }

        private void st_enter(object sender, MouseEventArgs e)
        {
            sound(45);
            this.storybutt.Opacity = 1.0;
        }

        private void st_leave(object sender, MouseEventArgs e)
        {
            this.storybutt.Opacity = 0.6;
        }

        private void in_enter(object sender, MouseEventArgs e)
        {
            sound(45);
            this.instructions.Opacity = 1.0;
        }

        private void in_leave(object sender, MouseEventArgs e)
        {
            this.instructions.Opacity = 0.6;
        }

        private void sd_enter(object sender, MouseEventArgs e)
        {
            sound(45);
            this.soundbutt.Opacity = 1.0;
        }

        private void sd_leave(object sender, MouseEventArgs e)
        {
            this.soundbutt.Opacity = 0.6;
        }

        private void auto_enter(object sender, MouseEventArgs e)
        {
            sound(45);
            this.autobutt.Opacity = 1.0;
        }

        private void auto_leave(object sender, MouseEventArgs e)
        {
            this.autobutt.Opacity = 0.6;
        }

        private void tb_enter(object sender, MouseEventArgs e)
        {
            sound(45);
            this.changetable.Opacity = 1.0;
        }

        /// <summary>
        /// changetable rests at 0.8 on leave, brighter than the 0.6 used by the other menu buttons.
        /// </summary>
        private void tb_leave(object sender, MouseEventArgs e)
        {
            this.changetable.Opacity = 0.8;
        }

        /// <summary>
        /// The enterName and playagainbutt hovers only change opacity. They play no blip.
        /// </summary>
        private void sub_enter(object sender, MouseEventArgs e)
        {
            this.enterName.Opacity = 1.0;
        }

        private void sub_leave(object sender, MouseEventArgs e)
        {
            this.enterName.Opacity = 0.6;
        }

        private void play_enter(object sender, MouseEventArgs e)
        {
            this.playagainbutt.Opacity = 1.0;
        }

        private void play_leave(object sender, MouseEventArgs e)
        {
            this.playagainbutt.Opacity = 0.6;
        }

        /// <summary>
        /// Replaces the surfer at index number with a new Surfer at (xx, yy) appended to the end of
        /// SurfSurface.Children. The old surfer's state goes with it into the matching array slots.
        /// The sf arrays and surffire are parallel to Children, so slot i holds the state of child
        /// i. This method keeps that pairing by copying to the end, adding, shifting down, and then
        /// removing, in that order. The arrays must be longer than the child count before the call,
        /// because the copy writes to that index.
        /// </summary>
        private void changemin(int number, int direct, double xx, double yy)
        {
            // Before Add runs, Children.Count equals the index the new surfer will get. That is
            // why the state is copied into that slot first. Copying after the Add would land one
            // slot too far.
            sfHealth[this.SurfSurface.Children.Count ] = sfHealth[number];
            sfHeightMove[this.SurfSurface.Children.Count ] = sfHeightMove[number];
            sfLevel[this.SurfSurface.Children.Count ] = sfLevel[number];
            sfHDirect[this.SurfSurface.Children.Count ] = sfHDirect[number];
            sfVDirect[this.SurfSurface.Children.Count ] = sfVDirect[number];
            sfAcelMove[this.SurfSurface.Children.Count ] = sfAcelMove[number];
            sfwave[this.SurfSurface.Children.Count ] = sfwave[number];
            surffire[this.SurfSurface.Children.Count ] = surffire[number];

                // The new surfer's constructor gets 2 when sfHDirect[number] is 1 and 4 for any
                // other value. The test reads the direction from the old surfer's slot.
                if (sfHDirect[number] == 1)
                {
                    Surfer surfer = new Surfer(xx, yy, 2);
                    this.SurfSurface.Children.Add(surfer);
                }
                else
                {
                    Surfer surfer = new Surfer(xx, yy, 4);
                    this.SurfSurface.Children.Add(surfer);
                }

                // After the Add, Count is one larger, so the loop shifts every slot from number +
                // 1 through the new last index down by one. For example, with 5 children and
                // number 2: the state goes to slot 5, Count becomes 6, and the loop copies 3 into
                // 2, 4 into 3 and 5 into 4. Slot 5 keeps a copy that falls outside the range once
                // the child is removed.
                for (int i = number; i < this.SurfSurface.Children.Count - 1; i++)
                {
                    sfHealth[i] = sfHealth[i + 1];
                    sfHeightMove[i] = sfHeightMove[i + 1];
                    sfLevel[i] = sfLevel[i + 1];
                    sfHDirect[i] = sfHDirect[i + 1];
                    sfVDirect[i] = sfVDirect[i + 1];
                    sfAcelMove[i] = sfAcelMove[i + 1];
                    sfwave[i] = sfwave[i + 1];
                    surffire[i] = surffire[i + 1];
                }
                // Children[number] is still the original surfer, because the new one was appended
                // at the end. Removing it moves later children down by one, which matches the
                // shifted arrays. In the example, children 0, 1, 3, 4 and the new surfer end up at
                // indexes 0 to 4, paired with the same state as before.
                this.SurfSurface.Children.Remove(this.SurfSurface.Children[number]);
            
        }
    }
}
