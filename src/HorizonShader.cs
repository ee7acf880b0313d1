/*
 * Loads the horizon effect from shaders/ at construction. Initialize loads the noise texture and
 * binds it to the effect's xColoredTexture parameter once. Update is empty, so the binding set in
 * Initialize is the only one.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace JalneLin
{
    class HorizonShader: Shader
    {
        Texture2D TextureHorizon;
        string horizonTextureName = "Textures/Noise";

        public HorizonShader()
        {
            // set the shader and shader path
            myShaderName = "horizon";
            myShaderPath = "shaders/";
            // load it
            LoadEffect();
        }

        public override void Initialize()
        {
            TextureHorizon = JalneLin.ContentMgr.Load<Texture2D>(horizonTextureName);

            Effect.Parameters["xColoredTexture"].SetValue(TextureHorizon);

        }
        public override void Update()
        {

        }
    }
}
