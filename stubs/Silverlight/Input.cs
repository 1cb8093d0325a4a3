// Stand-in of Silverlight's input types (System.Windows.Input): keys and mouse events as the plug-in hands them on.
namespace System.Windows.Input
{
    public enum Key
    {
        None, Space, Left, Up, Right, Down,
        D0, D1, D2, D3, D4, D5, D6, D7, D8, D9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Unknown
    }

    public class KeyEventArgs : RoutedEventArgs
    {
        internal KeyEventArgs(Key key) { Key = key; }
        public Key Key { get; private set; }
    }

    public class MouseEventArgs : RoutedEventArgs
    {
        private readonly Point position;
        internal MouseEventArgs(Point position) { this.position = position; }

        // The position relative to the element, from the page's coordinates.
        public Point GetPosition(UIElement relativeTo)
        {
            // Only Canvas.Left and Canvas.Top of the element and its ancestors are subtracted.
            // Silverlight uses the element's real layout position, including margins and
            // transforms.
            double x = position.X, y = position.Y;
            for (var e = relativeTo as FrameworkElement; e != null; e = e.Parent as FrameworkElement)
            {
                x -= System.Windows.Controls.Canvas.GetLeft(e);
                y -= System.Windows.Controls.Canvas.GetTop(e);
            }
            return new Point(x, y);
        }
    }

    public class MouseButtonEventArgs : MouseEventArgs
    {
        internal MouseButtonEventArgs(Point position) : base(position) { }
    }

    public delegate void KeyEventHandler(object sender, KeyEventArgs e);
    public delegate void MouseEventHandler(object sender, MouseEventArgs e);
    public delegate void MouseButtonEventHandler(object sender, MouseButtonEventArgs e);
}
