/*
 * Creates a canvas element at the given left and top coordinates whose content is the
 * cluster3r.png image, loaded from a relative URI.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;

namespace Webgame
{
    public class Cluster : ContentControl
    {
        public Cluster(double left, double top)
        {
            Image icon = new Image();
            icon.Source = new BitmapImage(new Uri("cluster3r.png", UriKind.Relative));

            Canvas.SetLeft(this, left);
            Canvas.SetTop(this, top);
            this.Content = icon;
        }
    }
}
