/*
 * A cyan line two units thick from (x1, y1) to (x2, y2); no Canvas position is set, so inside a
 * Canvas those coordinates count from its origin.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Webgame
{
    public class Warpline : ContentControl
    {
        public Warpline(double x1, double y1, double x2, double y2)
        {
            Line beam = new Line();
            beam.X1 = x1;
            beam.Y1 = y1;
            beam.X2 = x2;
            beam.Y2 = y2;
            beam.Stroke = new SolidColorBrush(Colors.Cyan);
            beam.StrokeThickness = 2;

            this.Content = beam;
        }
    }
}
