/*
 * Creates a canvas element showing the bonus9.png image, loaded from a relative URI and placed at
 * the given left and top coordinates.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;

namespace Webgame
{
    public class Bonus : ContentControl
    {
        public Bonus(double left, double top)
        {
            Image icon = new Image();
            icon.Source = new BitmapImage(new Uri("bonus9.png", UriKind.Relative));

            this.Content = icon;

            Canvas.SetLeft(this, left);
            Canvas.SetTop(this, top);
        }
    }
}
