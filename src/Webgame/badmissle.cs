/*
 * A missile sprite placed at the given Canvas left and top; type 1 loads backfire.png and every
 * other type, including 0 and negatives, loads badmissle.png.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace Webgame
{
    public class BadMissle : ContentControl
    {
        public BadMissle(double left, double top, int type)
        {
            Image icon = new Image();
            if (type == 1)
                icon.Source = new BitmapImage(new Uri("backfire.png", UriKind.Relative));
            else
                icon.Source = new BitmapImage(new Uri("badmissle.png", UriKind.Relative));

            this.Content = icon;

            Canvas.SetLeft(this, left);
            Canvas.SetTop(this, top);
        }
    }
}
