// Stand-in of Silverlight's storyboards (System.Windows.Media.Animation): no value is animated; a storyboard
// completes after its length, on the dispatcher's frames.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;

namespace System.Windows.Media.Animation
{
    public struct RepeatBehavior
    {
        internal bool IsForever;
        public static RepeatBehavior Forever { get { return new RepeatBehavior { IsForever = true }; } }
    }

    public abstract class Timeline : DependencyObject
    {
        public Duration Duration { get; set; }
        public TimeSpan? BeginTime { get; set; } = TimeSpan.Zero;
        public RepeatBehavior RepeatBehavior { get; set; }

        /// <summary>
        /// A child whose Duration is not set counts as ending at its BeginTime here, whereas
        /// Silverlight runs such an animation for one second.
        /// </summary>
        internal TimeSpan End { get { return (BeginTime ?? TimeSpan.Zero) + (Duration.HasTimeSpan ? Duration.TimeSpan : TimeSpan.Zero); } }
    }

    public class DoubleAnimation : Timeline
    {
        public double? From { get; set; }
        public double? To { get; set; }
    }

    public sealed class Storyboard : Timeline
    {
        public static readonly DependencyProperty TargetNameProperty = DependencyProperty.Register("TargetName", typeof(string), null);
        public static readonly DependencyProperty TargetPropertyProperty = DependencyProperty.Register("TargetProperty", typeof(string), null);

        public List<Timeline> Children { get; } = new List<Timeline>();
        public event EventHandler Completed;

        // Its own Duration, else the longest child; null (never) when it or a child repeats forever.
        internal TimeSpan? Length
        {
            get
            {
                if (RepeatBehavior.IsForever || Children.Any(c => c.RepeatBehavior.IsForever)) return null;
                if (Duration.HasTimeSpan) return Duration.TimeSpan;
                return Children.Select(c => c.End).DefaultIfEmpty(TimeSpan.Zero).Max();
            }
        }

        public void Begin() { Dispatcher.Ui.Begin(this); }
        public void Stop() { Dispatcher.Ui.Stop(this); }

        internal void RaiseCompleted() { Completed?.Invoke(this, EventArgs.Empty); }
    }
}
