using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace Webgame
{
    public class Surfer : ContentControl
    {
        /// <summary>
        /// Kind picks only the image; left and top are the corner used when placed on a Canvas.
        /// </summary>
        public Surfer(double left, double top, int kind)
        {
            Image icon = new Image();
            // 1 and 2 fly right, healthy and damaged; 4 flies left damaged; any other kind flies left
            if (kind == 1 || kind == 2 || kind == 4)
                icon.Source = new BitmapImage(new Uri("surfer" + kind + ".png", UriKind.Relative));
            else
                icon.Source = new BitmapImage(new Uri("surfer3.png", UriKind.Relative));

            this.Content = icon;

            Canvas.SetLeft(this, left);
            Canvas.SetTop(this, top);
        }
    }
}
