/*
 * Wraps one Effect for the game's shaders. A subclass sets the name and path and then calls
 * LoadEffect. The special name BasicEffect creates a built-in BasicEffect instead of loading a
 * content asset. Initialize and Update are empty hooks that subclasses override to set effect
 * parameters.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
namespace JalneLin
{
    public class Shader
    {
        public string myShaderName;
        public string myShaderPath;
        private Effect myEffect;
        
        
        public Effect Effect
        {
            get { return myEffect; }
        }

        public Shader()
        {

        }
        protected void LoadEffect()
        {
            if (myShaderName == "BasicEffect")
            {
                myEffect = new BasicEffect(JalneLin.Device, null);
            }
            else
            {

                // The path and name are joined as plain strings, so shaders/ plus space loads the
                // asset shaders/space.
                myEffect = JalneLin.ContentMgr.Load<Effect>(myShaderPath + myShaderName);


            }
        }


        
        public virtual void Initialize() { }
               
        public virtual void Update() { }
    }
}
