using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace Webgame
{
    public class Missle : System.Windows.Controls.ContentControl
    {
        public Missle(double left, double top)
        {
            Rectangle beam = new Rectangle();

            LinearGradientBrush bb = new LinearGradientBrush();
            bb.StartPoint = new Point(0, 0.5);
            bb.EndPoint = new Point(1, 0.5);
            GradientStop gs = new GradientStop();
            gs.Color = Colors.Transparent;
            gs.Offset = (double)0;
            bb.GradientStops.Add(gs);
            GradientStop gs5 = new GradientStop();
            gs5.Color = Colors.Yellow;
            gs5.Offset = (double)1.2;
            bb.GradientStops.Add(gs5);
            beam.Height = (double)2;
            beam.Width = (double)40;
            beam.Fill = bb;

            Canvas.SetLeft(this, left);
            Canvas.SetTop(this, top);
            this.Content = beam;

        }
    }
}
