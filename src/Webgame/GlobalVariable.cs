/*
 * Holds a static shields flag; while true, surfer shots cost no shield strength.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Webgame
{
    public static class GlobalVariable
    {
        public static bool shields;
    }
}
