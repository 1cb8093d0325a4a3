using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using BlueRoseGames.Helpers.Keyboard;
using System.Windows.Browser;

namespace Webgame
{
    public partial class MainPage : UserControl
    {
        /// <summary>
        /// Has no children and is restarted from its own Completed handler, so each completion runs
        /// one frame of the game. Not restarting it ends the cycle.
        /// </summary>
        private Storyboard gameLoop;//do update here
        KeyHandler keyHandler;
        int shipframe = 1;//indicate ship frame
        int droptime = 0;
        int endflag = 0;//why the game ended: 0 still playing, 1 oxygen out, 2 shields gone, 3 self destructed

        bool mute = false;//case to check mute button
        bool auto = false;//case to check auto button
        int score = 0;
        int bonusx;
        int bonusy;
        int finaltime = 0;
        int finalacur = 0;
        int shotkills = 0;
        int crossfirekills = 0;
        int ramkills = 0;
        int bombkills = 0;
        int shots = 0;
        int finalkill = 0;
        int angels = 0;
        int twinfire = 0;
        int triplefire = 0;
        int timebonus = 0;
        double movedistance = 0;
        double badmove=0;
        int day;//day of the year of today's score table
        int lostbad = 0;
        int maxmulti = 0;
        int usedbombs = 0;
        int mysteryboxes = 0;
        /// <summary>
        /// Set to a random value from 20 to 34 when play begins.
        /// </summary>
        int rndsign=0;

        string name = "";
        int badlevel;
        int shower = 0;

        DateTime beginTime;
        DateTime now;
        TimeSpan elapsed;

        DateTime looptime;//time stamp of the last game loop
        /// <summary>
        /// Time between the ends of two successive frames. The first frame is measured from when
        /// play begins after the fade.
        /// </summary>
        TimeSpan loopelapsed;

        DateTime bonustime;
        DateTime badfire;
        DateTime meufire;
        DateTime aniboost;
        DateTime lastmeteor;
        TimeSpan meteorelapsed;
        DateTime rndevent;//random event timer

        DateTime firetime;//for continual fire
        int PlayCount = 0;//games started with sound on; after four, the refresh notice replaces Start
        bool boobymeu = false;//baddies follow the ship's height
        bool meu = false;
        int boostflag = 0;//picks each baddie's width in a frame

        bool tableview = false;
        double phyx = 0;//the ship's drift once the movement keys are released
        double phyy = 0;
        int BacFire = 0;//back fire shots left
        double a, b, c;//distance to the ship: its two legs and the straight line
  
    }

}
