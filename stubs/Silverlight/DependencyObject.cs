// Stand-in of Silverlight's property system (System.Windows): a plain value store, no binding or animation.
using System.Collections.Generic;

namespace System.Windows
{
    public sealed class DependencyProperty
    {
        internal readonly string Name;
        internal readonly Type PropertyType;
        internal readonly object DefaultValue;
        internal Func<DependencyObject, object> Compute;

        private DependencyProperty(string name, Type propertyType, object defaultValue)
        {
            Name = name;
            PropertyType = propertyType;
            DefaultValue = defaultValue;
        }

        internal static DependencyProperty Register(string name, Type propertyType, object defaultValue)
        {
            return new DependencyProperty(name, propertyType, defaultValue);
        }
    }

    public class DependencyObject
    {
        private readonly Dictionary<DependencyProperty, object> values = new Dictionary<DependencyProperty, object>();

        public object GetValue(DependencyProperty dp)
        {
            if (dp.Compute != null) return dp.Compute(this);
            object value;
            return values.TryGetValue(dp, out value) ? value : dp.DefaultValue;
        }

        /// <summary>
        /// The value's type is not checked against PropertyType, while Silverlight rejects a value
        /// of the wrong type with an exception.
        /// </summary>
        public void SetValue(DependencyProperty dp, object value)
        {
            if (dp.Compute != null) throw new InvalidOperationException(dp.Name + " is read-only");
            values[dp] = value;
        }
    }

    public enum Visibility { Visible, Collapsed }

    public struct Point
    {
        public Point(double x, double y) { X = x; Y = y; }
        public double X { get; set; }
        public double Y { get; set; }
    }

    public struct Duration
    {
        private readonly TimeSpan? timeSpan;
        public Duration(TimeSpan timeSpan) { this.timeSpan = timeSpan; }
        public bool HasTimeSpan { get { return timeSpan.HasValue; } }
        public TimeSpan TimeSpan { get { return timeSpan.Value; } }
    }

    public class ResourceDictionary
    {
        private readonly Dictionary<object, object> items = new Dictionary<object, object>();
        public void Add(object key, object value) { items.Add(key, value); }
    }

    public class RoutedEventArgs : EventArgs { }
    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);
}
