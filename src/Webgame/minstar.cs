/*
 * Creates a canvas element at the given position showing one of two images. Random.Next(1,6)
 * returns 1 to 5, so deadmin6b.png is chosen with a one-in-five chance and deadmin3.png otherwise.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;

namespace Webgame
{
    public class Minstar : ContentControl
    {
        public Minstar(double left, double top)
        {
            Image icon = new Image();
            Random num = new Random();
            if(num.Next(1,6) == 1)
                icon.Source = new BitmapImage(new Uri("deadmin6b.png", UriKind.Relative));
            else
               icon.Source = new BitmapImage(new Uri("deadmin3.png", UriKind.Relative));

            Canvas.SetLeft(this, left);
            Canvas.SetTop(this, top);
            this.Content = icon;

        }
    }
}
