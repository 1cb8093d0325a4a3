/*
 * A sprite control whose image is picked by type, so type 1 loads nastiemissle1.png, positioned by
 * the attached Canvas left and top values.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace Webgame
{
    public class NastieMissle : ContentControl
    {
        public NastieMissle(double left, double top, int type)
        {
            Image icon = new Image();
            icon.Source = new BitmapImage(new Uri("nastiemissle" + type + ".png", UriKind.Relative));

            this.Content = icon;

            Canvas.SetLeft(this, left);
            Canvas.SetTop(this, top);
        }
    }
}
