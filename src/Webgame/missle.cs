/*
 * Creates a canvas element at the given coordinates, drawn as a 40 by 2 rectangle with a
 * horizontal gradient running from transparent on the left toward yellow on the right.
 */
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace Webgame
{
    public class Missle : ContentControl
    {
        public Missle(double left, double top)
        {
            Rectangle beam = new Rectangle();

            LinearGradientBrush brush = new LinearGradientBrush();
            brush.StartPoint = new Point(0, 0.5);
            brush.EndPoint = new Point(1, 0.5);
            GradientStop clear = new GradientStop();
            clear.Color = Colors.Transparent;
            clear.Offset = 0;
            brush.GradientStops.Add(clear);
            GradientStop yellow = new GradientStop();
            yellow.Color = Colors.Yellow;
            // The yellow stop at offset 1.2 lies past the right edge, so the rectangle's end gets
            // only about 1/1.2 of the way from transparent to yellow.
            yellow.Offset = 1.2;
            brush.GradientStops.Add(yellow);
            beam.Height = 2;
            beam.Width = 40;
            beam.Fill = brush;

            Canvas.SetLeft(this, left);
            Canvas.SetTop(this, top);
            this.Content = beam;

        }
    }
}
