// Stand-in for the two parts of Windows Forms that the game calls (MessageBox.Show and Timer).
// MonoGame needs .NET 6 or later, where Windows Forms does not load on Linux, and Mono, which
// runs Windows Forms, cannot load MonoGame; so these few members are written here.
using System;

namespace System.Windows.Forms
{
    /// <summary>Writes the message to standard output and returns at once, without a dialog.</summary>
    public static class MessageBox
    {
        public static void Show(string text)
        {
            Console.WriteLine(text);
        }
    }

    /// <summary>Raises Tick every 100 ms (the Windows Forms default interval) while Enabled, from a thread timer.</summary>
    public class Timer
    {
        private readonly System.Threading.Timer ticker;
        private bool enabled;

        public event EventHandler Tick;

        public Timer()
        {
            ticker = new System.Threading.Timer(state => Tick?.Invoke(this, EventArgs.Empty));
        }

        public bool Enabled
        {
            get { return enabled; }
            set
            {
                enabled = value;
                ticker.Change(value ? 100 : System.Threading.Timeout.Infinite, value ? 100 : System.Threading.Timeout.Infinite);
            }
        }
    }
}
