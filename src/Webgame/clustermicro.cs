/*
 * A sprite control placed at the given Canvas left and top, its image chosen by colour from a
 * relative URI, so colour 3 loads clustermicro3.png.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace Webgame
{
    public class ClusterMicro : ContentControl
    {
        public ClusterMicro(double left, double top, int colour)
        {
            Image icon = new Image();
            icon.Source = new BitmapImage(new Uri("clustermicro" + colour + ".png", UriKind.Relative));

            this.Content = icon;

            Canvas.SetLeft(this, left);
            Canvas.SetTop(this, top);
        }
    }
}
