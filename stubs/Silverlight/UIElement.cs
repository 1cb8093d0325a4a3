// Stand-in of Silverlight's UIElement and FrameworkElement (System.Windows): nothing is drawn or laid out.
using System.Collections.Generic;
using System.Windows.Input;

namespace System.Windows
{
    public class UIElement : DependencyObject
    {
        public Visibility Visibility { get; set; }
        public double Opacity { get; set; } = 1.0;

        public event KeyEventHandler KeyDown;
        public event KeyEventHandler KeyUp;
        public event MouseButtonEventHandler MouseLeftButtonDown;
        public event MouseButtonEventHandler MouseLeftButtonUp;
        public event MouseEventHandler MouseEnter;
        public event MouseEventHandler MouseLeave;
        public event MouseEventHandler MouseMove;

        /// <summary>
        /// Each Raise method calls handlers on this element only. In Silverlight, KeyDown, KeyUp,
        /// MouseMove and the left-button events also bubble up to the parents.
        /// </summary>
        internal void RaiseKey(bool down, Key key)
        {
            (down ? KeyDown : KeyUp)?.Invoke(this, new KeyEventArgs(key));
        }

        internal void RaiseClick(Point position)
        {
            MouseLeftButtonDown?.Invoke(this, new MouseButtonEventArgs(position));
            MouseLeftButtonUp?.Invoke(this, new MouseButtonEventArgs(position));
        }

        internal void RaiseMouse(string name, Point position)
        {
            var handler = name == "enter" ? MouseEnter : name == "leave" ? MouseLeave : MouseMove;
            handler?.Invoke(this, new MouseEventArgs(position));
        }
    }

    public class FrameworkElement : UIElement
    {
        public static readonly DependencyProperty NameProperty = DependencyProperty.Register("Name", typeof(string), "");
        public static readonly DependencyProperty WidthProperty = DependencyProperty.Register("Width", typeof(double), double.NaN);
        /// <summary>
        /// ActualWidth is computed on each read with no layout pass, while in Silverlight it stays
        /// 0 until the element has been measured and arranged.
        /// </summary>
        public static readonly DependencyProperty ActualWidthProperty = ComputedWidth();

        internal Dictionary<string, object> NameScope;

        public string Name { get { return (string)GetValue(NameProperty); } set { SetValue(NameProperty, value); } }
        public double Width { get { return (double)GetValue(WidthProperty); } set { SetValue(WidthProperty, value); } }
        public double Height { get; set; } = double.NaN;
        public DependencyObject Parent { get; internal set; }
        public ResourceDictionary Resources { get; } = new ResourceDictionary();

        // Width when it is set, else the width of what the element shows.
        public double ActualWidth { get { return double.IsNaN(Width) ? ContentWidth : Width; } }

        internal virtual double ContentWidth { get { return 0; } }

        public object FindName(string name)
        {
            for (DependencyObject e = this; e != null; e = (e as FrameworkElement)?.Parent)
            {
                object found;
                var scope = ((FrameworkElement)e).NameScope;
                if (scope != null) return scope.TryGetValue(name, out found) ? found : null;
            }
            return null;
        }

        private static DependencyProperty ComputedWidth()
        {
            var dp = DependencyProperty.Register("ActualWidth", typeof(double), 0.0);
            dp.Compute = o => ((FrameworkElement)o).ActualWidth;
            return dp;
        }
    }
}
