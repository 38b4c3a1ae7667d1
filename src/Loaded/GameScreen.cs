using Microsoft.Xna.Framework;

namespace Project.Loaded
{
    /// <summary>
    /// Where a screen stands on the stack that ScreenEffect drives.
    /// </summary>
    public enum ScreenState
    {
        TransitionOn,
        Active,
        Hidden,
    }

    /// <summary>
    /// One screen on ScreenEffect's stack: a menu, a popup or the game itself.
    /// </summary>
    public abstract class GameScreen
    {
        private ScreenState screenState = ScreenState.TransitionOn;

        /// <summary>
        /// Set by ScreenEffect.AddScreen.
        /// </summary>
        public ScreenEffect ScreenEffect { get; set; }

        public bool IsExiting { get; set; }

        /// <summary>
        /// A popup lets the screens beneath it go on being drawn.
        /// </summary>
        public bool IsPopup { get; protected set; }

        public ScreenState ScreenState
        {
            get { return screenState; }
        }

        public virtual void LoadContent() { }

        public virtual void UnloadContent() { }

        public virtual void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            screenState = coveredByOtherScreen ? ScreenState.Hidden : ScreenState.Active;
        }

        /// <summary>
        /// Called once a frame for the top screen, with the keys of that frame.
        /// </summary>
        public virtual void KeyPressEvent(Form1 key) { }

        public virtual void Draw(GameTime gameTime) { }

        /// <summary>
        /// Takes the screen off the stack.
        /// </summary>
        public void ExitScreen()
        {
            IsExiting = true;
            ScreenEffect.RemoveScreen(this);
        }
    }
}
