// Stand-in of the browser page with the Silverlight plug-in: it starts the application on the UI thread and
// hands it the user's commands as mouse and keyboard input, and prints what the page shows and plays.
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace SilverlightHost
{
    public sealed class Page : IDisposable
    {
        private readonly Dispatcher dispatcher = new Dispatcher();
        private readonly TextWriter output;
        private Application app;

        public Page(Func<Application> createApplication, TextWriter output)
        {
            this.output = output;
            MediaElement.Started += Played;
            dispatcher.Invoke(() => { app = createApplication(); app.RaiseStartup(); });
        }

        public FrameworkElement Root { get { return (FrameworkElement)app.RootVisual; } }

        // Runs code on the UI thread, as the page's scripts would.
        public T Invoke<T>(Func<T> function)
        {
            T result = default;
            dispatcher.Invoke(() => result = function());
            return result;
        }

        public void Run(string command)
        {
            var words = command.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 2 && words[0] == "wait") Thread.Sleep(int.Parse(words[1]));
            else dispatcher.Invoke(() => Act(words));
        }

        public void Dispose()
        {
            MediaElement.Started -= Played;
            dispatcher.Shutdown();
        }

        private void Act(string[] words)
        {
            var verb = words.Length > 0 ? words[0] : "";
            if (verb == "show") Show(Root);
            else if (verb == "move" && words.Length == 3) Root.RaiseMouse("move", new Point(Number(words[1]), Number(words[2])));
            else if ((verb == "down" || verb == "up" || verb == "press") && words.Length == 2)
            {
                var key = Enum.Parse<Key>(words[1], true);
                if (verb != "up") Root.RaiseKey(true, key);
                if (verb != "down") Root.RaiseKey(false, key);
            }
            else if ((verb == "click" || verb == "enter" || verb == "leave" || verb == "type") && words.Length >= 2)
            {
                var element = Find(Root, words[1]);
                if (element == null) output.WriteLine("refused: no element " + words[1]);
                else if (!Shown(element)) output.WriteLine("refused: " + words[1] + " is not visible");
                else if (verb == "click") element.RaiseClick(Position(element));
                else if (verb == "type") Type(element as TextBox, words.Length == 3 ? words[2] : "");
                else element.RaiseMouse(verb, Position(element));
            }
            else output.WriteLine("refused: unknown command " + string.Join(" ", words));
        }

        /// <summary>
        /// Each letter raises only KeyDown and is then appended to the end of Text, so no KeyUp
        /// follows and the caret is ignored; a real key press in a browser also raises KeyUp, and
        /// the TextBox inserts at the caret.
        /// </summary>
        private void Type(TextBox box, string text)
        {
            if (box == null) { output.WriteLine("refused: not a text box"); return; }
            foreach (var letter in text)
            {
                Key key;
                if (!Enum.TryParse(char.IsDigit(letter) ? "D" + letter : letter == ' ' ? "Space" : letter.ToString(), true, out key)) key = Key.Unknown;
                box.RaiseKey(true, key);
                box.Text += letter;
            }
        }

        private void Played(string file) { output.WriteLine("play " + file); }

        // One line for each visible named element: its Canvas position, its text, its number of children.
        private void Show(UIElement element)
        {
            if (element.Visibility != Visibility.Visible) return;
            var named = element as FrameworkElement;
            if (!string.IsNullOrEmpty(named?.Name))
            {
                var line = named.Name + " " + Number(Canvas.GetLeft(element)) + "," + Number(Canvas.GetTop(element));
                if (element is TextBlock block) line += " \"" + block.Text + "\"";
                if (element is TextBox box) line += " \"" + box.Text + "\"";
                if (element is Panel panel) line += " children " + panel.Children.Count;
                output.WriteLine(line);
            }
            foreach (var child in Children(element)) Show(child);
        }

        private static FrameworkElement Find(UIElement element, string name)
        {
            if (element is FrameworkElement named && named.Name == name) return named;
            return Children(element).Select(child => Find(child, name)).FirstOrDefault(found => found != null);
        }

        private static IEnumerable<UIElement> Children(UIElement element)
        {
            if (element is Panel panel) return panel.Children;
            if (element is ContentControl control && control.Content is UIElement content) return new[] { content };
            return Enumerable.Empty<UIElement>();
        }

        private static bool Shown(FrameworkElement element)
        {
            for (DependencyObject e = element; e != null; e = (e as FrameworkElement)?.Parent)
                if (((UIElement)e).Visibility != Visibility.Visible) return false;
            return true;
        }

        /// <summary>
        /// Sums only Canvas left and top up the parent chain, ignoring margins and other layout, to
        /// get the point a click or mouse event receives; in Silverlight that point comes from
        /// where layout actually placed the element.
        /// </summary>
        private static Point Position(FrameworkElement element)
        {
            double x = 0, y = 0;
            for (DependencyObject e = element; e is UIElement u; e = (e as FrameworkElement)?.Parent)
            {
                x += Canvas.GetLeft(u);
                y += Canvas.GetTop(u);
            }
            return new Point(x, y);
        }

        private static double Number(string text) { return double.Parse(text, CultureInfo.InvariantCulture); }
        private static string Number(double value) { return value.ToString("0.#", CultureInfo.InvariantCulture); }
    }
}
