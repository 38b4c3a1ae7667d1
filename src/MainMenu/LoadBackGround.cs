/*
 * Fills the whole viewport with the background texture that ScreenEffect supplies, as one screen
 * in the GameScreen framework. LoadContent creates a ContentManager only on its first call and
 * takes the texture from ScreenEffect.GetBackGround instead of loading it. Draw stretches that
 * texture over the viewport in its own opaque batch, then calls the base Draw.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using Project.Loaded;

namespace Project.MainMenu
{
    /// <summary>
    /// 绘制背景
    /// </summary>
    class LoadBackGround : GameScreen
    {
        #region field
        ContentManager content;         

        Texture2D backGround;
        #endregion

        #region methods
       //创建对象
        public LoadBackGround() { }
        
        //加载
        public override void LoadContent()
        {
            if(content==null)
                content=new ContentManager(ScreenEffect.Game.Services,"Content") ;  
            backGround=ScreenEffect.GetBackGround;
        }
        //UNLOAD
        public override void UnloadContent()
        {
            // Unload is called on the manager made in LoadContent, so LoadContent must run before
            // this or content is null.
            content.Unload(); base.UnloadContent();
        }
        //绘制～～～～
        public override void Draw(GameTime gametime)
        {
            SpriteBatch spriteBatch = ScreenEffect.GetSpriteBatch; 
            Viewport view=ScreenEffect.GraphicsDevice.Viewport;

            // Opaque blending ignores the texture's alpha, so the background fully covers whatever
            // was drawn before.
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.Opaque);

            // The destination rectangle is the viewport size, so on a 1280x720 viewport the
            // texture is stretched to 1280x720 whatever its own size.
            spriteBatch.Draw(backGround, new Rectangle(0,0,view.Width,view.Height),Color.White);

          
          
            spriteBatch.End();
           
           
            base.Draw(gametime);
        }

        #endregion
    }
}
