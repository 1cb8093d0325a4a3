/*
 * A sprite that always shows surffire.png, positioned by attached Canvas left and top values,
 * which take effect once a Canvas holds it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace Webgame
{
    public class SurfFire : ContentControl
    {
        public SurfFire(double left, double top)
        {
            Image icon = new Image();
            icon.Source = new BitmapImage(new Uri("surffire.png", UriKind.Relative));

            this.Content = icon;

            Canvas.SetLeft(this, left);
            Canvas.SetTop(this, top);
        }
    }
}
