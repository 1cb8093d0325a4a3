// Stand-in of Silverlight's XAML parser behind Application.LoadComponent: builds the element tree of a page
// embedded by Silverlight.targets, converts attribute values, binds events to the page's handlers by name and
// registers x:Name for FindName. Anything it does not know is an error.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Xml.Linq;

namespace System.Windows
{
    internal static class XamlLoader
    {
        private static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";
        private static readonly Dictionary<string, Type> StandIn = typeof(XamlLoader).Assembly.GetTypes()
            .Where(t => t.IsPublic && t.Namespace.StartsWith("System.Windows")).ToDictionary(t => t.Name);

        internal static void Load(object component, Uri resourceLocator)
        {
            var uri = resourceLocator.OriginalString;
            var resource = uri.Substring(uri.IndexOf(";component/", StringComparison.Ordinal) + ";component/".Length);
            var page = (FrameworkElement)component;
            using (var stream = page.GetType().Assembly.GetManifestResourceStream(resource)
                ?? throw new ArgumentException("no XAML resource " + resource))
            {
                page.NameScope = new Dictionary<string, object>();
                Fill(page, XElement.Load(stream, LoadOptions.SetLineInfo), page);
            }
        }

        private static void Fill(object target, XElement element, FrameworkElement page)
        {
            foreach (var attribute in element.Attributes().Where(a => !a.IsNamespaceDeclaration))
            {
                var name = attribute.Name.LocalName;
                if (attribute.Name.Namespace == X)
                {
                    // Only x:Name and x:Class are accepted here. x:Key, which Silverlight uses to
                    // key resources, raises an error, so resources can be keyed by x:Name alone.
                    if (name == "Name") Register(target, attribute.Value, page);
                    else if (name != "Class") throw Error(element, "x:" + name);
                }
                else Set(target, name, attribute.Value, element, page);
            }
            // Text between tags is skipped, so <TextBlock>Hi</TextBlock> leaves Text empty, unlike
            // Silverlight, which takes such text as the element's content.
            foreach (var child in element.Elements())
            {
                var property = child.Name.LocalName.Split('.');
                if (property.Length == 1) Add(target, Create(child, page), child);
                else foreach (var item in child.Elements()) Add(Member(target.GetType(), property[1], child).GetValue(target), Create(item, page), item);
            }
        }

        private static object Create(XElement element, FrameworkElement page)
        {
            Type type;
            var ns = element.Name.NamespaceName;
            // The ";assembly=" part is cut off and the type is looked up only in the page's own
            // assembly, while Silverlight loads it from the named assembly.
            if (ns.StartsWith("clr-namespace:")) type = page.GetType().Assembly.GetType(ns.Substring(14).Split(';')[0] + "." + element.Name.LocalName);
            else StandIn.TryGetValue(element.Name.LocalName, out type);
            if (type == null) throw Error(element, "element " + element.Name.LocalName);
            var created = Activator.CreateInstance(type);
            Fill(created, element, page);
            return created;
        }

        private static void Register(object target, string name, FrameworkElement page)
        {
            ((DependencyObject)target).SetValue(FrameworkElement.NameProperty, name);
            page.NameScope.Add(name, target);
        }

        private static void Add(object parent, object child, XElement element)
        {
            if (parent is Panel panel) panel.Children.Add((UIElement)child);
            else if (parent is ContentControl control) control.Content = child;
            else if (parent is Storyboard storyboard) storyboard.Children.Add((Timeline)child);
            else if (parent is ResourceDictionary resources) resources.Add(element.Attribute(X + "Name").Value, child);
            else throw Error(element, "content of " + parent.GetType().Name);
        }

        private static void Set(object target, string name, string value, XElement element, FrameworkElement page)
        {
            var parts = name.Split('.');
            if (parts.Length == 2)
            {
                Type owner;
                var field = StandIn.TryGetValue(parts[0], out owner) ? owner.GetField(parts[1] + "Property") : null;
                if (field == null) throw Error(element, "attached property " + name);
                var dp = (DependencyProperty)field.GetValue(null);
                ((DependencyObject)target).SetValue(dp, Convert(value, dp.PropertyType));
                return;
            }
            var evt = target.GetType().GetEvent(name);
            if (evt != null)
            {
                var handler = page.GetType().GetMethod(value, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    ?? throw Error(element, "handler " + value);
                evt.AddEventHandler(target, Delegate.CreateDelegate(evt.EventHandlerType, page, handler));
                return;
            }
            var property = Member(target.GetType(), name, element);
            property.SetValue(target, Convert(value, property.PropertyType));
        }

        private static PropertyInfo Member(Type type, string name, XElement element)
        {
            return type.GetProperty(name) ?? throw Error(element, "property " + name);
        }

        private static object Convert(string value, Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            var invariant = CultureInfo.InvariantCulture;
            if (type == typeof(string) || type == typeof(object)) return value;
            if (type == typeof(double)) return double.Parse(value, invariant);
            if (type == typeof(bool)) return bool.Parse(value);
            if (type.IsEnum) return Enum.Parse(type, value);
            // Only relative URIs are accepted. An absolute one throws UriFormatException, while
            // Silverlight's parser takes absolute URIs as well.
            if (type == typeof(Uri)) return new Uri(value, UriKind.Relative);
            if (type == typeof(TimeSpan)) return TimeSpan.Parse(value, invariant);
            if (type == typeof(Duration)) return new Duration(TimeSpan.Parse(value, invariant));
            if (type == typeof(RepeatBehavior) && value == "Forever") return RepeatBehavior.Forever;
            if (type == typeof(ImageSource)) return new BitmapImage(new Uri(value, UriKind.Relative));
            if (type == typeof(Brush)) return new SolidColorBrush(ParseColor(value));
            throw new FormatException("cannot convert '" + value + "' to " + type.Name);
        }

        private static Color ParseColor(string value)
        {
            var named = typeof(Colors).GetProperty(value);
            if (named != null) return (Color)named.GetValue(null);
            var argb = uint.Parse(value.TrimStart('#'), NumberStyles.HexNumber);
            if (value.Length == 7) argb |= 0xFF000000;
            return Color.FromArgb((byte)(argb >> 24), (byte)(argb >> 16), (byte)(argb >> 8), (byte)argb);
        }

        private static Exception Error(XElement element, string what)
        {
            return new FormatException("XAML: unknown " + what + " at line " + ((System.Xml.IXmlLineInfo)element).LineNumber);
        }
    }
}
