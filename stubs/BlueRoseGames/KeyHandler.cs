// Replacement of the outside keyboard helper BlueRoseGames.Helpers.Keyboard.KeyHandler (no registry serves it):
// it listens to an element's KeyDown and KeyUp and answers whether a key is down now.
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

namespace BlueRoseGames.Helpers.Keyboard
{
    public class KeyHandler
    {
        private readonly HashSet<Key> pressed = new HashSet<Key>();

        public KeyHandler(UIElement element)
        {
            element.KeyDown += (sender, e) => pressed.Add(e.Key);
            element.KeyUp += (sender, e) => pressed.Remove(e.Key);
        }

        public bool IsKeyPressed(Key key)
        {
            return pressed.Contains(key);
        }
    }
}
