// Stand-in of Silverlight's controls (System.Windows.Controls): panels, content, text, images and the sound device.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Media;

namespace System.Windows.Controls
{
    public class UIElementCollection : IEnumerable<UIElement>
    {
        private readonly List<UIElement> items = new List<UIElement>();
        private readonly DependencyObject owner;

        internal UIElementCollection(DependencyObject owner) { this.owner = owner; }

        public int Count { get { return items.Count; } }
        public UIElement this[int index] { get { return items[index]; } }

        /// <summary>
        /// There is no check for an existing parent. Silverlight throws when the added element is
        /// already the child of another element, but this stub just moves Parent to this owner.
        /// </summary>
        public void Add(UIElement element)
        {
            items.Add(element);
            if (element is FrameworkElement fe) fe.Parent = owner;
        }

        public bool Remove(UIElement element)
        {
            if (element is FrameworkElement fe && items.Contains(element)) fe.Parent = null;
            return items.Remove(element);
        }

        public IEnumerator<UIElement> GetEnumerator() { return items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }
    }

    public class Panel : FrameworkElement
    {
        public Panel() { Children = new UIElementCollection(this); }
        public UIElementCollection Children { get; private set; }
    }

    public class Canvas : Panel
    {
        public static readonly DependencyProperty LeftProperty = DependencyProperty.Register("Left", typeof(double), 0.0);
        public static readonly DependencyProperty TopProperty = DependencyProperty.Register("Top", typeof(double), 0.0);

        public static double GetLeft(UIElement element) { return (double)element.GetValue(LeftProperty); }
        public static double GetTop(UIElement element) { return (double)element.GetValue(TopProperty); }
        public static void SetLeft(UIElement element, double length) { element.SetValue(LeftProperty, length); }
        public static void SetTop(UIElement element, double length) { element.SetValue(TopProperty, length); }
    }

    public class ContentControl : FrameworkElement
    {
        private object content;

        public object Content
        {
            get { return content; }
            set
            {
                if (content is FrameworkElement old) old.Parent = null;
                content = value;
                if (value is FrameworkElement fe) fe.Parent = this;
            }
        }

        internal override double ContentWidth { get { return (content as FrameworkElement)?.ActualWidth ?? 0; } }
    }

    public class UserControl : ContentControl { }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; } = "";
        public double FontSize { get; set; } = 11;
        public Brush Foreground { get; set; }
    }

    public class TextBox : FrameworkElement
    {
        public string Text { get; set; } = "";
    }

    public class Image : FrameworkElement
    {
        public ImageSource Source { get; set; }

        internal override double ContentWidth { get { return (Source as System.Windows.Media.Imaging.BitmapImage)?.PixelWidth ?? 0; } }
    }

    // The sound device: nothing is decoded; each start of a sound is reported with its file name.
    public class MediaElement : FrameworkElement
    {
        internal static event Action<string> Started;

        private Uri source;
        private string playing;

        public bool AutoPlay { get; set; } = true;
        public TimeSpan Position { get; set; }
        /// <summary>
        /// This stub never raises MediaEnded, while Silverlight raises it when playback reaches the
        /// end of the media.
        /// </summary>
        public event RoutedEventHandler MediaEnded;

        public Uri Source
        {
            get { return source; }
            set { source = value; Open(Path.GetFileName(value.OriginalString)); }
        }

        public void SetSource(Stream stream)
        {
            Open((stream as ResourceStream)?.FileName);
        }

        public void Play()
        {
            if (playing != null) Started?.Invoke(playing);
        }

        public void Stop() { Position = TimeSpan.Zero; }

        private void Open(string name)
        {
            playing = name;
            Position = TimeSpan.Zero;
            if (AutoPlay) Play();
        }
    }

    internal sealed class ResourceStream : MemoryStream
    {
        internal ResourceStream(string fileName) : base(File.ReadAllBytes(fileName)) { FileName = Path.GetFileName(fileName); }
        internal readonly string FileName;
    }
}
