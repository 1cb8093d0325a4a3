/*
 * A meteor sprite whose image is picked by size, so size 2 loads meteor2.png, positioned by the
 * attached Canvas left and top values.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace Webgame
{
    public class Meteor : ContentControl
    {
        public Meteor(double left, double top, int size)
        {
            Image icon = new Image();
            icon.Source = new BitmapImage(new Uri("meteor" + size + ".png", UriKind.Relative));

            this.Content = icon;

            Canvas.SetLeft(this, left);
            Canvas.SetTop(this, top);
        }
    }
}
