/*
 * Ship's user control, whose anishield_Completed handler collapses spath and sets
 * GlobalVariable.shields to false when it runs.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Webgame
{
    public partial class Ship : UserControl
    {
        public Ship()
        {
            InitializeComponent();
        }

        private void anishield_Completed(object sender, EventArgs e)
        {
            spath.Visibility = Visibility.Collapsed;
            GlobalVariable.shields = false;
        }
    }
}
