// Stand-in of Silverlight's UI thread (System.Windows.Threading.Dispatcher): runs posted work and about 60 frames
// a second, each completing the storyboards that are due. Its SynchronizationContext brings the completions of
// System.Net.WebClient back onto this thread, as the plug-in did.
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Media.Animation;

namespace System.Windows.Threading
{
    public sealed class Dispatcher
    {
        [ThreadStatic] private static Dispatcher ui;
        private static readonly TimeSpan Frame = TimeSpan.FromSeconds(1.0 / 60);

        private readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        private readonly Dictionary<Storyboard, TimeSpan> running = new Dictionary<Storyboard, TimeSpan>();
        private readonly Stopwatch clock = Stopwatch.StartNew();
        private readonly Thread thread;
        private Exception failure;

        internal Dispatcher()
        {
            thread = new Thread(Run) { IsBackground = true, Name = "UI" };
            thread.Start();
        }

        internal static Dispatcher Ui { get { return ui ?? throw new InvalidOperationException("not on the UI thread"); } }

        /// <summary>
        /// Returns nothing here, whereas Silverlight's BeginInvoke(Action) returns a
        /// DispatcherOperation.
        /// </summary>
        public void BeginInvoke(Action action)
        {
            try { queue.Add(action); }
            catch (InvalidOperationException) { } // the page is closed: work posted to it is dropped
        }

        // Runs the action on the UI thread and waits; an error of the game since the last call is thrown here.
        internal void Invoke(Action action)
        {
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                queue.Add(() => { try { action(); } catch (Exception e) { error = e; } finally { done.Set(); } });
                done.Wait();
            }
            var failed = Interlocked.Exchange(ref failure, null) ?? error;
            if (failed != null) throw new InvalidOperationException("the page failed: " + failed.Message, failed);
        }

        internal void Shutdown() { queue.CompleteAdding(); thread.Join(); }

        internal void Begin(Storyboard storyboard)
        {
            var length = storyboard.Length;
            running[storyboard] = length.HasValue ? clock.Elapsed + length.Value : TimeSpan.MaxValue;
        }

        internal void Stop(Storyboard storyboard) { running.Remove(storyboard); }

        private void Run()
        {
            ui = this;
            SynchronizationContext.SetSynchronizationContext(new UiContext(this));
            var next = clock.Elapsed;
            while (!queue.IsCompleted)
            {
                var wait = next - clock.Elapsed;
                Action action;
                if (queue.TryTake(out action, wait > TimeSpan.Zero ? wait : TimeSpan.Zero)) Guard(action);
                if (clock.Elapsed < next) continue;
                next = clock.Elapsed + Frame;
                var due = running.Where(r => r.Value <= clock.Elapsed).Select(r => r.Key).ToList();
                foreach (var storyboard in due) running.Remove(storyboard);
                foreach (var storyboard in due) Guard(storyboard.RaiseCompleted);
            }
        }

        /// <summary>
        /// Keeps only the first exception from posted work or a Completed handler until Invoke
        /// collects it, and the loop keeps running; Silverlight instead raises
        /// Application.UnhandledException.
        /// </summary>
        private void Guard(Action action)
        {
            try { action(); }
            catch (Exception e) { Interlocked.CompareExchange(ref failure, e, null); }
        }

        private sealed class UiContext : SynchronizationContext
        {
            private readonly Dispatcher dispatcher;
            public UiContext(Dispatcher dispatcher) { this.dispatcher = dispatcher; }
            public override void Post(SendOrPostCallback d, object state) { dispatcher.BeginInvoke(() => d(state)); }
            public override void Send(SendOrPostCallback d, object state) { d(state); }
            public override SynchronizationContext CreateCopy() { return this; }
        }
    }
}
