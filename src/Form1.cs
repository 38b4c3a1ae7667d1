using Microsoft.Xna.Framework.Input;
using Project.MainMenu;

namespace Project
{
    /// <summary>
    /// The input of one frame: the keyboard keys that went down in it, and the sensor board,
    /// which types its messages like a keyboard ("~" and digits, closed by "x").
    /// </summary>
    public class Form1
    {
        private KeyboardState previous;
        private KeyboardState current;
        private static string message = "";

        public void Update()
        {
            previous = current;
            current = Keyboard.GetState();
        }

        private bool IsNewKeyPress(Keys key)
        {
            return current.IsKeyDown(key) && previous.IsKeyUp(key);
        }

        public bool isEscape() { return IsNewKeyPress(Keys.Escape); }

        public bool isEnter() { return IsNewKeyPress(Keys.Enter); }

        public bool isUp() { return IsNewKeyPress(Keys.Up); }

        public bool isDown() { return IsNewKeyPress(Keys.Down); }

        /// <summary>
        /// Takes one character typed by the sensor board; each complete message, such as "~20x"
        /// (lift from square 20) or "52x" (drop on square 52), goes to LodingGame.GetKeys.
        /// </summary>
        public static void Type(char character)
        {
            if (character == '~')
                message = "~";
            else if (character >= '0' && character <= '9')
                message += character;
            else if (character == 'x')
            {
                if (message.Length > 0 && message[message.Length - 1] != '~')
                    LodingGame.GetKeys(message + character, true);
                message = "";
            }
        }
    }
}
