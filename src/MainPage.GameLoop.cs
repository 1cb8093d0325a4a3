/*
 * Runs the game page's tick loop and holds the state it works on. The constructor calls
 * download_scoretable, builds an empty Storyboard that serves as a tick timer, and wires the menu
 * mouse handlers. startgame and then startfade_Completed move the page from the menu into play.
 * Each time the storyboard completes, gameLoop_Completed runs one tick in a fixed order (missiles,
 * ship, backgrounds, input, enemies, then any active special events) and restarts the storyboard
 * unless endflag is positive, in which case it calls GameOver instead. MoveBackgrounds moves
 * things by a fixed number of pixels per tick, so its scrolling speed follows the tick rate and
 * not loopelapsed.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Resources;
using System.Resources;
using System.Net.NetworkInformation;

namespace Webgame
{
    public partial class MainPage : UserControl
    {
        private bool shoot = true;
        private bool bomb = true;
        private bool boostchange = true;
        private bool meteors = false;
        private Random random = new Random();
        private int enterscore = 999999999;
        private bool olight = false;
        private bool slight = false;
        private int multi = 1;
        private int nbmiss = 2500;
        private int bonuscount = 20;
        private int mincolour = 1;
        private int killtarget = 4;
        private double gameLength = 140;
        private int smartbombs = 2;
        private int shieldstrength = 224;
        private double shipx = 50;
        private double shipy = 180;
        private double boosty = -105;
        /// <summary>
        /// Left offsets of the four background layers bac2 to bac5, which MoveBackgrounds moves
        /// each tick. They start at different values, so each layer reaches its wrap point on a
        /// different tick.
        /// </summary>
        private double bac3x = 1100;
        private double bac2x = 100;
        private double bac4x = 350;
        private double bac5x = 1350;
        private int zonebonus = 8000;

        /// <summary>
        /// Sixteen arrays, each with eleven slots. Because they share a length, one index can
        /// address the same entry in every array, so rows must be written to all of them at the
        /// same index.
        /// </summary>
        private string[] datearray = new string[11];
        private int[] codeatharray = new int[11];
        private int[] scorearray = new int[11];
        private string[] namearray = new string[11];
        private int[] zonearray = new int[11];
        private int[] timearray = new int[11];
        private int[] killarray = new int[11];
        private int[] acurarray = new int[11];
        private int[] escapearray = new int[11];
        private int[] shotsarray = new int[11];
        private int[] autoarray = new int[11];
        private int[] multiarray = new int[11];
        private int[] bombarray = new int[11];
        private int[] blockarray = new int[11];
        private int[] angelarray = new int[11];
        private string[] quotearray = new string[11];

        /// <summary>
        /// A second set with the same sixteen columns, each eleven slots long, every name prefixed
        /// with t. It keeps the same shared-index rule as the set above.
        /// </summary>
        private string[] tdatearray = new string[11];
        private int[] tcodeatharray = new int[11];
        private int[] tscorearray = new int[11];
        private string[] tnamearray = new string[11];
        private int[] tzonearray = new int[11];
        private int[] ttimearray = new int[11];
        private int[] tkillarray = new int[11];
        private int[] tacurarray = new int[11];
        private int[] tescapearray = new int[11];
        private int[] tshotsarray = new int[11];
        private int[] tautoarray = new int[11];
        private int[] tmultiarray = new int[11];
        private int[] tbombarray = new int[11];
        private int[] tblockarray = new int[11];
        private int[] tangelarray = new int[11];
        private string[] tquotearray = new string[11];

        private int level = 1;
        private int baddiepop = 1;
        private bool moved = false;
        private bool MinSt = false;
        private bool special = false;
        private bool hit = false;
        private bool Clust = false;
        private bool mClust = false;
        private bool mmClust = false;

        private SolidColorBrush myBrush = new SolidColorBrush();
        private SolidColorBrush myBrush2 = new SolidColorBrush();
        private SolidColorBrush myBrush3 = new SolidColorBrush();
        private SolidColorBrush myBrush4 = new SolidColorBrush();
        private SolidColorBrush myBrush5 = new SolidColorBrush();
        private SolidColorBrush myBrush6 = new SolidColorBrush();

        /// <summary>
        /// Three tiers of timing and position arrays, sized 4, 13 and 49. Within a tier the
        /// start-time, end, X and Y arrays share a length, so index k in each refers to the same
        /// object, and a valid index stays below that tier's size.
        /// </summary>
        private DateTime[] cStartMove = new DateTime[4];
        private DateTime[] mcStartMove = new DateTime[13];
        private DateTime[] mmcStartMove = new DateTime[49];
        private int[] cEndMove = new int[4];
        private int[] mcEndMove = new int[13];
        private int[] mmcEndMove = new int[49];
        private double[] cX = new double[4];
        private double[] cY = new double[4];
        private double[] mcX = new double[13];
        private double[] mcY = new double[13];
        private double[] mmcX = new double[49];
        private double[] mmcY = new double[49];

        /// <summary>
        /// Nast turns this group on in specials. The seven-slot arrays hold per-object type,
        /// movement, firing times and hit counts. The twenty-slot arrays hold a type and an X/Y
        /// pair per missile slot.
        /// </summary>
        private bool Nast = false;
        private int[] nType = new int[7];
        private int[] nMoveX = new int[7];
        private int[] nMoveY = new int[7];
        private DateTime[] nLastFire = new DateTime[7];
        private DateTime[] nStartMove = new DateTime[7];
        private int[] nNextFire = new int[7];
        private int[] nEndMove = new int[7];
        private int[] nHitCount = new int[7];
        private int[] nmType = new int[20];
        private double[] nMisX = new double[20];
        private double[] nMisY = new double[20];

        /// <summary>
        /// The four-slot arrays hold per-object health, motion, level, direction and last-fire
        /// time, gated by surf. sfX and sfY have their own size of 82, so their indices are not
        /// interchangeable with the four-slot arrays.
        /// </summary>
        private int[] sfHealth = new int[4];
        private double[] sfHeightMove = new double[4];
        private int[] sfAcelMove = new int[4];
        private double[] sfwave = new double[4];
        private int[] sfLevel = new int[4];
        private int[] sfHDirect = new int[4];
        private int[] sfVDirect = new int[4];
        private DateTime[] surffire = new DateTime[4];
        private bool surf = false;
        private double[] sfX = new double[82];
        private double[] sfY = new double[82];

        private MediaElement bb = new MediaElement();
        /// <summary>
        /// Each sound stream is fetched by relative file name through
        /// Application.GetResourceStream. Field initializers run before the constructor body, so
        /// all of these loads happen when MainPage is created, before InitializeComponent.
        /// </summary>
        private StreamResourceInfo smf = Application.GetResourceStream(new Uri("multifirer.mp3", UriKind.Relative));
        private StreamResourceInfo smeu = Application.GetResourceStream(new Uri("meu2r.mp3", UriKind.Relative));
        private StreamResourceInfo smegameu = Application.GetResourceStream(new Uri("megameu2r.mp3", UriKind.Relative));
        private StreamResourceInfo smulti = Application.GetResourceStream(new Uri("multi2r.mp3", UriKind.Relative));
        private StreamResourceInfo ox1 = Application.GetResourceStream(new Uri("oxygen2r.mp3", UriKind.Relative));
        private StreamResourceInfo sh1 = Application.GetResourceStream(new Uri("shieldb2r.mp3", UriKind.Relative));
        private StreamResourceInfo sh2 = Application.GetResourceStream(new Uri("ushield2r.mp3", UriKind.Relative));
        private StreamResourceInfo ap = Application.GetResourceStream(new Uri("appear2r.mp3", UriKind.Relative));
        private StreamResourceInfo min1 = Application.GetResourceStream(new Uri("minvaders3r.mp3", UriKind.Relative));
        private StreamResourceInfo sc1 = Application.GetResourceStream(new Uri("score2r.mp3", UriKind.Relative));
        private StreamResourceInfo amb1 = Application.GetResourceStream(new Uri("ambush2r.mp3", UriKind.Relative));
        private MediaElement send1 = new MediaElement();
        private StreamResourceInfo end1 = Application.GetResourceStream(new Uri("end2r.mp3", UriKind.Relative));
        private StreamResourceInfo sst1 = Application.GetResourceStream(new Uri("start.mp3", UriKind.Relative));
        private StreamResourceInfo al1 = Application.GetResourceStream(new Uri("alarm2.mp3", UriKind.Relative));

        private StreamResourceInfo chs1 = Application.GetResourceStream(new Uri("cluster40r.mp3", UriKind.Relative));
        private StreamResourceInfo chs2 = Application.GetResourceStream(new Uri("mini40r.mp3", UriKind.Relative));
        private StreamResourceInfo chs3 = Application.GetResourceStream(new Uri("micro40r.mp3", UriKind.Relative));
        /// <summary>
        /// Where a sound has several MediaElement players, an index starting at 1 and a count sit
        /// beside them. In every group the count equals the number of player fields declared for
        /// that sound.
        /// </summary>
        private int chsMediaIndex = 1;
        private int chsMediaCount = 3;
        private MediaElement schs1 = new MediaElement();
        private MediaElement schs2 = new MediaElement();
        private MediaElement schs3 = new MediaElement();

        private StreamResourceInfo clst1 = Application.GetResourceStream(new Uri("clusterappearR.mp3", UriKind.Relative));
        private StreamResourceInfo clst2 = Application.GetResourceStream(new Uri("clustersplitR.mp3", UriKind.Relative));
        private StreamResourceInfo clst3 = Application.GetResourceStream(new Uri("minisplitR.mp3", UriKind.Relative));
        private StreamResourceInfo clst4 = Application.GetResourceStream(new Uri("micropopR.mp3", UriKind.Relative));
        private int clstMediaIndex = 1;
        private int clstMediaCount = 2;
        private MediaElement sclst1 = new MediaElement();
        private MediaElement sclst2 = new MediaElement();

        private StreamResourceInfo nz1 = Application.GetResourceStream(new Uri("zone5r.mp3", UriKind.Relative));
        private MediaElement mz1 = new MediaElement();

        private StreamResourceInfo mhs1 = Application.GetResourceStream(new Uri("mhs4r.mp3", UriKind.Relative));
        private int mhsMediaIndex = 1;
        private int mhsMediaCount = 2;
        private MediaElement smhs1 = new MediaElement();
        private MediaElement smhs2 = new MediaElement();

        private StreamResourceInfo msf1 = Application.GetResourceStream(new Uri("surfire2.mp3", UriKind.Relative));
        private int sfMediaIndex = 1;
        private int sfMediaCount = 6;
        private MediaElement sf1 = new MediaElement();
        private MediaElement sf2 = new MediaElement();
        private MediaElement sf3 = new MediaElement();
        private MediaElement sf4 = new MediaElement();
        private MediaElement sf5 = new MediaElement();
        private MediaElement sf6 = new MediaElement();

        private StreamResourceInfo msfd1 = Application.GetResourceStream(new Uri("surfdam.mp3", UriKind.Relative));
        private MediaElement sfd1 = new MediaElement();
        private MediaElement sfd2 = new MediaElement();
        private int sfdMediaIndex = 1;
        private int sfdMediaCount = 2;

        private StreamResourceInfo msfh1 = Application.GetResourceStream(new Uri("surfirehit.mp3", UriKind.Relative));
        private MediaElement sfh1 = new MediaElement();
        private MediaElement sfh2 = new MediaElement();
        private int sfhMediaIndex = 1;
        private int sfhMediaCount = 2;

        private StreamResourceInfo sr1 = Application.GetResourceStream(new Uri("fire1r.mp3", UriKind.Relative));
        private MediaElement me1 = new MediaElement();
        private MediaElement me2 = new MediaElement();
        private int meMediaIndex = 1;
        private int meMediaCount = 2;

        private StreamResourceInfo bf1 = Application.GetResourceStream(new Uri("bfirex1r.mp3", UriKind.Relative));
        private MediaElement ma1 = new MediaElement();

        private StreamResourceInfo bh1 = Application.GetResourceStream(new Uri("bh1r.mp3", UriKind.Relative));
        private MediaElement mb1 = new MediaElement();
        private MediaElement mb2 = new MediaElement();
        private int mbMediaIndex = 1;
        private int mbMediaCount = 2;

        private StreamResourceInfo oxh1 = Application.GetResourceStream(new Uri("oxyhit2r.mp3", UriKind.Relative));
        private MediaElement mc1 = new MediaElement();
        private MediaElement mc2 = new MediaElement();
        private int mcMediaIndex = 1;
        private int mcMediaCount = 2;

        private StreamResourceInfo meth1 = Application.GetResourceStream(new Uri("goodexp2r.mp3", UriKind.Relative));
        private MediaElement mm3 = new MediaElement();
        private StreamResourceInfo met1 = Application.GetResourceStream(new Uri("met2r.mp3", UriKind.Relative));
        private MediaElement mm1 = new MediaElement();
        private MediaElement mm2 = new MediaElement();
        /// <summary>
        /// mmMediaCount is 3 because mm3, declared above with the meth1 stream, counts together
        /// with mm1 and mm2.
        /// </summary>
        private int mmMediaIndex = 1;
        private int mmMediaCount = 3;

        private StreamResourceInfo nf1 = Application.GetResourceStream(new Uri("nfirer.mp3", UriKind.Relative));
        private MediaElement snf1 = new MediaElement();

        private StreamResourceInfo ssb1 = Application.GetResourceStream(new Uri("bomb.mp3", UriKind.Relative));
        private MediaElement mssb1 = new MediaElement();

        private StreamResourceInfo k1 = Application.GetResourceStream(new Uri("kama2r.mp3", UriKind.Relative));
        private int mkMediaIndex = 1;
        private int mkMediaCount = 2;
        private MediaElement sk1 = new MediaElement();
        private MediaElement sk2 = new MediaElement();

        private StreamResourceInfo nh1 = Application.GetResourceStream(new Uri("nf1r.mp3", UriKind.Relative));
        private StreamResourceInfo nh2 = Application.GetResourceStream(new Uri("nf2r.mp3", UriKind.Relative));
        private StreamResourceInfo nh3 = Application.GetResourceStream(new Uri("nf3r.mp3", UriKind.Relative));
        private StreamResourceInfo nh4 = Application.GetResourceStream(new Uri("nf4r.mp3", UriKind.Relative));
        private StreamResourceInfo nh5 = Application.GetResourceStream(new Uri("nf5r.mp3", UriKind.Relative));
        private StreamResourceInfo nh6 = Application.GetResourceStream(new Uri("nf6r.mp3", UriKind.Relative));
        private MediaElement snh1 = new MediaElement();
        private MediaElement snh2 = new MediaElement();

        private StreamResourceInfo ag1 = Application.GetResourceStream(new Uri("angelr.mp3", UriKind.Relative));
        private MediaElement sag1 = new MediaElement();

        private StreamResourceInfo dv = Application.GetResourceStream(new Uri("dev40r.mp3", UriKind.Relative));
        private MediaElement dv1 = new MediaElement();

        private StreamResourceInfo nd1 = Application.GetResourceStream(new Uri("nfh2r.mp3", UriKind.Relative));
        private MediaElement snd1 = new MediaElement();

        private StreamResourceInfo wrp1 = Application.GetResourceStream(new Uri("nwarpX.mp3", UriKind.Relative));
        private MediaElement swrp = new MediaElement();

        private StreamResourceInfo napp1 = Application.GetResourceStream(new Uri("nappear2r.mp3", UriKind.Relative));
        private MediaElement snapp1 = new MediaElement();

        /// <summary>
        /// Twenty-six single-letter streams, a to z, share just two players, blip1 and blip2, as
        /// recorded by blipMediaCount.
        /// </summary>
        private StreamResourceInfo blipa = Application.GetResourceStream(new Uri("a.mp3", UriKind.Relative));
        private StreamResourceInfo blipb = Application.GetResourceStream(new Uri("b.mp3", UriKind.Relative));
        private StreamResourceInfo blipc = Application.GetResourceStream(new Uri("c.mp3", UriKind.Relative));
        private StreamResourceInfo blipd = Application.GetResourceStream(new Uri("d.mp3", UriKind.Relative));
        private StreamResourceInfo blipe = Application.GetResourceStream(new Uri("e.mp3", UriKind.Relative));
        private StreamResourceInfo blipf = Application.GetResourceStream(new Uri("f.mp3", UriKind.Relative));
        private StreamResourceInfo blipg = Application.GetResourceStream(new Uri("g.mp3", UriKind.Relative));
        private StreamResourceInfo bliph = Application.GetResourceStream(new Uri("h.mp3", UriKind.Relative));
        private StreamResourceInfo blipi = Application.GetResourceStream(new Uri("i.mp3", UriKind.Relative));
        private StreamResourceInfo blipj = Application.GetResourceStream(new Uri("j.mp3", UriKind.Relative));
        private StreamResourceInfo blipk = Application.GetResourceStream(new Uri("k.mp3", UriKind.Relative));
        private StreamResourceInfo blipl = Application.GetResourceStream(new Uri("l.mp3", UriKind.Relative));
        private StreamResourceInfo blipm = Application.GetResourceStream(new Uri("m.mp3", UriKind.Relative));
        private StreamResourceInfo blipn = Application.GetResourceStream(new Uri("n.mp3", UriKind.Relative));
        private StreamResourceInfo blipo = Application.GetResourceStream(new Uri("o.mp3", UriKind.Relative));
        private StreamResourceInfo blipp = Application.GetResourceStream(new Uri("p.mp3", UriKind.Relative));
        private StreamResourceInfo blipq = Application.GetResourceStream(new Uri("q.mp3", UriKind.Relative));
        private StreamResourceInfo blipr = Application.GetResourceStream(new Uri("r.mp3", UriKind.Relative));
        private StreamResourceInfo blips = Application.GetResourceStream(new Uri("s.mp3", UriKind.Relative));
        private StreamResourceInfo blipt = Application.GetResourceStream(new Uri("t.mp3", UriKind.Relative));
        private StreamResourceInfo blipu = Application.GetResourceStream(new Uri("u.mp3", UriKind.Relative));
        private StreamResourceInfo blipv = Application.GetResourceStream(new Uri("v.mp3", UriKind.Relative));
        private StreamResourceInfo blipw = Application.GetResourceStream(new Uri("w.mp3", UriKind.Relative));
        private StreamResourceInfo blipx = Application.GetResourceStream(new Uri("x.mp3", UriKind.Relative));
        private StreamResourceInfo blipy = Application.GetResourceStream(new Uri("y.mp3", UriKind.Relative));
        private StreamResourceInfo blipz = Application.GetResourceStream(new Uri("z.mp3", UriKind.Relative));
        private int blipMediaIndex = 1;
        private int blipMediaCount = 2;
        private MediaElement blip1 = new MediaElement();
        private MediaElement blip2 = new MediaElement();

        /// <summary>
        /// Sets up the page without starting play. Play begins only after startgame and the
        /// startfade storyboard complete.
        /// </summary>
        public MainPage()
        {
            InitializeComponent();
            download_scoretable();
            // An empty Storyboard used purely as a timer. It is named and stored in Resources
            // under the key "gameloop", and each Begin leads to one Completed event, which runs
            // one tick.
            this.gameLoop = new Storyboard();
            this.gameLoop.SetValue(FrameworkElement.NameProperty, "gameloop");
            this.Resources.Add("gameloop", gameLoop);
            // gameLoop_Completed calls Begin again at the end of each tick, so this one handler
            // keeps the loop going until endflag is set.
            this.gameLoop.Completed += new EventHandler(this.gameLoop_Completed);
            // These mouse handlers only serve the start screen. startgame removes all three before
            // play.
            this.MouseMove += this.Canvas_MouseMove;
            this.MouseEnter += this.Canvas_MouseEnter;
            this.MouseLeave += this.Canvas_MouseLeave;
            keyHandler = new BlueRoseGames.Helpers.Keyboard.KeyHandler(this);
        }

        //-----start to game---------
        private void startgame(object sender, MouseButtonEventArgs e)
        {
            // Removing the handlers with new delegate instances works because delegates to the
            // same method on the same instance compare equal. After this the cursor element stops
            // tracking the mouse, and it is hidden on the next line.
            MouseMove -= new MouseEventHandler(Canvas_MouseMove);
            MouseEnter -= new MouseEventHandler(Canvas_MouseEnter);
            MouseLeave -= new MouseEventHandler(Canvas_MouseLeave);
            curs.Visibility = Visibility.Collapsed;

            sound(10);

            // PlayCount is increased only when mute is false, so games started while muted are not
            // counted.
            if (mute == false)
            {
                PlayCount = PlayCount + 1;
            }

            howtoplay.Visibility = Visibility.Collapsed;
            scoretable.Visibility = Visibility.Collapsed;
            levtext.Visibility = Visibility.Visible;
            line1.Text = "Zone 1";
            line2.Text = "GET READY!!!";
            line3.Text = "";
            line4.Text = "";
            textfun.Begin();


            // Ten particles start at x 900, with y drawn from 20 to 359 because Random.Next
            // excludes its upper bound. MoveBackgrounds later scrolls each one at a speed set by
            // its child index.
            for (int i = 0; i < 10; i++)
            {
                Particle pview = new Particle(900, random.Next(20, 360));
                ParticSurface.Children.Add(pview);
            }
            sound(2);
            // The rest of the setup waits for this fade. Its Completed handler,
            // startfade_Completed, finishes preparing the game and starts the loop.
            startfade.Begin();

        }

        /// <summary>
        /// Runs when the start fade ends. It hides the start screen, places the enemies, resets
        /// every timer to the current moment, hooks the keyboard and begins the first tick.
        /// </summary>
        private void startfade_Completed(object sender, EventArgs e)
        {
            StartScreen.Visibility = Visibility.Collapsed;
            baddielevelpositions();
            // All the timestamps are set together from the same moment, so every timer measured
            // later in the loop counts from the true start of play and not from page load.
            this.now = DateTime.Now;
            this.beginTime = this.now;
            this.looptime = DateTime.Now;
            this.bonustime = DateTime.Now;
            this.aniboost = DateTime.Now;
            this.badfire = DateTime.Now;
            this.rndevent = DateTime.Now;
            // rndsign is drawn from 20 to 34 inclusive, since the upper bound is excluded.
            rndsign = random.Next(20, 35);
            badmove = 0.05 + level / 400;
            // This overwrites the field's starting value of 4 with 5 each time play starts.
            killtarget = 5;
            sound(1);
            

            // The key handlers are attached only here, so keys pressed during the fade do not
            // reach Fire_KeyDown or Fire_KeyUp.
            KeyDown += new KeyEventHandler(Fire_KeyDown);
            KeyUp += new KeyEventHandler(Fire_KeyUp);
            


            gameLoop.Begin();
        }

        //reset the music if it stops
        private void BGmusic_MediaEnded(object sender, RoutedEventArgs e)
        {
            // Rewinding to zero and calling sound(1) again restarts the track. This is the same
            // call startfade_Completed makes when play begins.
            BGmusic.Position = new TimeSpan(0);
            sound(1);
        }

        /// <summary>
        /// One tick. The five per-frame steps always run, special events run only while special is
        /// set, and the storyboard is restarted unless the game has ended.
        /// </summary>
        private void gameLoop_Completed(object sender, EventArgs e)
        {
            // The order is fixed within a tick: missiles move before the ship is animated, and
            // input is read before BaddieAction, so enemy logic in the same tick sees this tick's
            // key state.
            MoveMissles();
            AnimateShip();
            MoveBackgrounds();
            CheckKeypress();
            BaddieAction();

            // specials clears special itself once no event flag remains set, which stops these
            // calls from the next tick onward.
            if (special == true)
            {
                specials();
            }
            now = DateTime.Now;
            // loopelapsed measures from the end of the previous tick, when looptime was last set,
            // to this point. looptime is then taken again from a fresh DateTime.Now rather than
            // from now.
            loopelapsed = now - looptime;
            looptime = DateTime.Now;

            // A positive endflag ends the loop: GameOver is called and the storyboard is not begun
            // again. Any other value keeps ticking.
            if (endflag > 0)
                GameOver();
            else
                gameLoop.Begin();
        }

        /// <summary>
        /// Runs each active special event once per tick, in a fixed order: min stars, the three
        /// cluster tiers, nasties, meteors, booby, then surf.
        /// </summary>
        private void specials()
        {

            if (MinSt == true)
            {
                move_minstars();
            }
            if (Clust == true)
            {
                clusteraction();
            }
            if (mClust == true)
            {
                miniaction();
            }
            if (mmClust == true)
            {
                microaction();
            }
            if (Nast == true)
            {
                nastieaction();
            }
            if (meteors == true)
            {
                meteoraction();
            }
            if (boobymeu == true)
            {
                booby();
            }
            if (surf == true)
            {
                surfaction();
            }

            // The check runs after all the actions, so an event whose action clears its own flag
            // this tick also lets special drop in the same tick. special stays true while any one
            // of the eight flags remains set.
            if ((Clust == false) && (mClust == false) && (mmClust == false) && (Nast == false) && (meteors == false) && (MinSt == false) && (boobymeu == false) && (surf == false))
            {
                special = false;
            }
        }
        /// <summary>
        /// Scrolls the particles and the four background layers left by fixed steps each tick and
        /// wraps them back to the right when they pass their limit.
        /// </summary>
        private void MoveBackgrounds()
        {
            // The loop runs backwards over the particle layer. Child i moves i + 3 pixels per
            // tick, so child 0 moves 3 and child 9 moves 12, which gives each particle its own
            // speed.
            for (int i = ParticSurface.Children.Count - 1; i > -1; i--)
            {
                Canvas.SetLeft(ParticSurface.Children[i], Canvas.GetLeft(ParticSurface.Children[i]) - (i + 3));
                // A particle that passes x 0 respawns at a random x from 900 to 1099 and y from 20
                // to 359, instead of being removed.
                if (Canvas.GetLeft(ParticSurface.Children[i]) < 0)
                {
                    Canvas.SetLeft(ParticSurface.Children[i], random.Next(900, 1100));
                    Canvas.SetTop(ParticSurface.Children[i], random.Next(20, 360));
                }
            }

            // bac2 and bac3 move 1 pixel per tick. bac2 starts at 100, passes -1000 on tick 1101
            // (at -1001) and then jumps to 900.
            bac2x = bac2x - 1;
            Canvas.SetLeft(bac2, bac2x);
            bac3x = bac3x - 1;
            Canvas.SetLeft(bac3, bac3x);
            // The wrap test follows the SetLeft call, so on a wrapping tick the layer is placed
            // twice, and the second placement at 900 is the one kept.
            if (bac3x < -1000) { bac3x = 900; Canvas.SetLeft(bac3, bac3x); }
            if (bac2x < -1000) { bac2x = 900; Canvas.SetLeft(bac2, bac2x); }

            // bac4 and bac5 move 2 pixels per tick. bac4 starts at 350, reaches -1002 on tick 676
            // and wraps to 900. bac5 starts at 1350 and wraps on tick 1176.
            bac5x = bac5x - 2;
            Canvas.SetLeft(bac5, bac5x);
            bac4x = bac4x - 2;
            Canvas.SetLeft(bac4, bac4x);
            if (bac5x < -1000) { bac5x = 900; Canvas.SetLeft(bac5, bac5x); }
            if (bac4x < -1000) { bac4x = 900; Canvas.SetLeft(bac4, bac4x); }

        }
    }
}
