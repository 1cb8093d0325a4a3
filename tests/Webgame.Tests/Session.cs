/*
 * Session wraps one running game for a test. Its constructor points the process-wide web proxy at
 * a score server, or at an idle local port when there is none. It then starts the App on a hosted
 * page and, when there is a server, waits for the first table row to appear. Every page read and
 * write goes through On, which runs on the page's UI thread; Field, Set and Call reach MainPage
 * members by reflection, and WaitFor polls such reads from the test thread. Because the proxy is a
 * static setting, parallel test runs are turned off so sessions never share it. Chance swaps the
 * game's Random for chosen values.
 */
using System.Net;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using ScoreServer;
using SilverlightHost;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Webgame.Tests
{
    // The game as a user meets it: App started on the page's UI thread, commands handed on as the host hands them,
    // and, unless told otherwise, a score server of its own behind the proxy setting.
    sealed class Session : IDisposable
    {
        private readonly StringWriter output = new StringWriter();
        /// <summary>
        /// Only a session that started its own server stops it on Dispose.
        /// </summary>
        private readonly bool ownsServer;
        public readonly Server Server;
        public readonly Page Page;

        public Session(bool withServer = true) : this(withServer ? StartServer() : null, withServer) { }

        public Session(Server server, bool ownsServer = false)
        {
            Server = server;
            this.ownsServer = ownsServer;
            // With no server, the proxy still points at localhost, at a port no test listens on,
            // so score requests fail locally.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + (server?.Port ?? 9));
            Page = new Page(() => new App(), TextWriter.Synchronized(output));
            // Waiting for row one to fill means the initial table download has finished before the
            // test begins.
            if (server != null) WaitFor(() => Text("tablename1") != "");
        }

        /// <summary>
        /// This holds everything the page has written so far; WaitFor puts it in its timeout
        /// message.
        /// </summary>
        public string Output { get { lock (output) return output.ToString(); } }

        public void Run(params string[] commands)
        {
            foreach (var command in commands) Page.Run(command);
        }

        public T On<T>(Func<MainPage, T> read) { return Page.Invoke(() => read((MainPage)Page.Root)); }

        public FrameworkElement Element(string name) { return On(page => Find(page, name)); }

        /// <summary>
        /// Reads a TextBlock's text, or otherwise treats the element as a TextBox.
        /// </summary>
        public string Text(string name) { return On(page => (Find(page, name) as TextBlock)?.Text ?? ((TextBox)Find(page, name)).Text); }

        public int Count(string name) { return On(page => ((Panel)Find(page, name)).Children.Count); }

        public bool Shown(string name)
        {
            return On(page =>
            {
                // An element counts as shown only if it and every ancestor are Visible.
                for (var e = Find(page, name); e != null; e = e.Parent as FrameworkElement)
                    if (e.Visibility != Visibility.Visible) return false;
                return true;
            });
        }

        public T Field<T>(string name) { return On(page => (T)FieldOf(name).GetValue(page)); }

        /// <summary>
        /// The lambda returns 0 only because On needs a result.
        /// </summary>
        public void Set(string name, object value) { On(page => { FieldOf(name).SetValue(page, value); return 0; }); }

        public object Call(string method, params object[] arguments)
        {
            // Non-public instance methods are found as well, and they run on the UI thread like
            // every other page access.
            return On(page => typeof(MainPage).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(page, arguments));
        }

        public void WaitFor(Func<bool> condition, int milliseconds = 8000)
        {
            var deadline = DateTime.Now.AddMilliseconds(milliseconds);
            while (!condition())
            {
                // Fails the test once the deadline has passed; otherwise it checks again every 10
                // ms.
                Assert.True(DateTime.Now < deadline, "timed out waiting; output so far:\n" + Output);
                Thread.Sleep(10);
            }
        }

        public void StartGame()
        {
            Run("click Start_Game");
            WaitFor(() => !Shown("StartScreen"));
        }

        // Flies the ship with the arrow keys until it is near (x, y), letting it drift to a stop between moves.
        public void FlyTo(double x, double y, double within = 8)
        {
            for (int tries = 0; tries < 12; tries++)
            {
                double dx = x - Field<double>("shipx"), dy = y - Field<double>("shipy");
                if (Math.Abs(dx) <= within && Math.Abs(dy) <= within) return;
                // Each axis outside the tolerance gets one arrow key, and both keys may be held at
                // once.
                string across = Math.Abs(dx) > within ? (dx > 0 ? "Right" : "Left") : null;
                string upDown = Math.Abs(dy) > within ? (dy > 0 ? "Down" : "Up") : null;
                foreach (var key in new[] { across, upDown }.Where(k => k != null)) Run("down " + key);
                // Hold time grows with distance. For example, 250 px across gives (250-30)/0.22 =
                // 1000 ms and 38 px down gives (38-5)/0.165 = 200 ms, and both keys are held for
                // the longer of the two. No hold is shorter than 20 ms.
                Thread.Sleep((int)Math.Max(20, Math.Max(across == null ? 0 : (Math.Abs(dx) - 30) / 0.22, upDown == null ? 0 : (Math.Abs(dy) - 5) / 0.165)));
                foreach (var key in new[] { across, upDown }.Where(k => k != null)) Run("up " + key);
                // The pause lets the ship drift to a stop before its position is read again.
                Thread.Sleep(500);
            }
            Assert.Fail("the ship did not reach " + x + "," + y);
        }

        public void Dispose()
        {
            Page.Dispose();
            if (ownsServer) Server.Stop();
        }

        public static Server StartServer()
        {
            var server = new Server(Path.Combine(AppContext.BaseDirectory, "seed.xml"), 0);
            server.Start();
            return server;
        }

        private static FrameworkElement Find(MainPage page, string name)
        {
            // Names not found on the page are looked up under the ship element.
            return (FrameworkElement)(page.FindName(name) ?? ((FrameworkElement)page.FindName("ship")).FindName(name));
        }

        private static FieldInfo FieldOf(string name)
        {
            return typeof(MainPage).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
        }
    }

    // The game's chance made certain: each random number is picked from its range.
    sealed class Chance : Random
    {
        private readonly Func<int, int, int> pick;
        public Chance(Func<int, int, int> pick) { this.pick = pick; }
        public override int Next(int minValue, int maxValue) { return pick(minValue, maxValue); }
        /// <summary>
        /// Next(max) is routed as a draw from 0, so one pick function answers both overloads; other
        /// Random members keep their normal behaviour.
        /// </summary>
        public override int Next(int maxValue) { return pick(0, maxValue); }
        public static readonly Chance Lowest = new Chance((min, max) => min);
    }
}
