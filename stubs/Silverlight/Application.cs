// Stand-in of Silverlight's Application (System.Windows), its resource files (System.Windows.Resources) and
// HttpUtility (System.Windows.Browser), which hands on to .NET's own encoders.
using System.IO;
using System.Net;
using System.Windows.Controls;
using System.Windows.Resources;

namespace System.Windows
{
    public class StartupEventArgs : EventArgs { }
    public delegate void StartupEventHandler(object sender, StartupEventArgs e);

    public class Application
    {
        public Application() { Current = this; }

        public static Application Current { get; private set; }
        public UIElement RootVisual { get; set; }
        public event StartupEventHandler Startup;

        internal void RaiseStartup() { Startup?.Invoke(this, new StartupEventArgs()); }

        // A file next to the application's assembly; null when there is none.
        public static StreamResourceInfo GetResourceStream(Uri uriResource)
        {
            var path = FilePath(uriResource);
            return File.Exists(path) ? new StreamResourceInfo(new ResourceStream(path), null) : null;
        }

        public static void LoadComponent(object component, Uri resourceLocator)
        {
            XamlLoader.Load(component, resourceLocator);
        }

        internal static string FilePath(Uri uri)
        {
            return Path.Combine(Path.GetDirectoryName(Current.GetType().Assembly.Location), uri.OriginalString);
        }
    }
}

namespace System.Windows.Resources
{
    public class StreamResourceInfo
    {
        /// <summary>
        /// The content type is dropped, while Silverlight's StreamResourceInfo keeps it in a
        /// ContentType property.
        /// </summary>
        public StreamResourceInfo(Stream stream, string contentType) { Stream = stream; }
        public Stream Stream { get; private set; }
    }
}

namespace System.Windows.Browser
{
    public static class HttpUtility
    {
        public static string UrlEncode(string url) { return WebUtility.UrlEncode(url); }
        public static string HtmlEncode(string html) { return WebUtility.HtmlEncode(html); }
    }
}
