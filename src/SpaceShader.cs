/*
 * Drives the starfield effect loaded from shaders/space. Initialize loads the star flare texture
 * and sets the parameters that stay fixed: rotate speed, twinkle rate, StarFactor and an identity
 * world matrix. Each Update pushes the game's current view and projection, a fresh random value,
 * the caller-set time, StarFactor2 and the texture. Changes to StarFactor after Initialize never
 * reach the effect, while StarFactor2 and myCurrentTime are resent on every Update.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace JalneLin

{
    class SpaceShader : Shader
    {
        #region fields
        Matrix World = Matrix.Identity;
        Vector2 RotateSpeed = new Vector2(-100.0f, 100.0f);

        string TextureStarName = "Textures/StarFlare";

        Texture2D TextureStar;

        public float StarFactor = 2.0f;
        public float StarFactor2 = 1.0f;
        float TwinkleRate = 0.001f;
        public float myCurrentTime;

        /// <summary>
        /// Seeded from the clock when the shader is built; each Update sends the next value, which
        /// lies in the range 0 to just under 1.
        /// </summary>
        Random random = new Random();
        #endregion


        //constructor
        public SpaceShader()
        {
            // set the shader and shader path
            myShaderName = "space";
            myShaderPath = "shaders/";
            // load it
            LoadEffect();
        }

        public override void Initialize()
        {
            TextureStar = JalneLin.ContentMgr.Load<Texture2D>(TextureStarName);


            Effect.Parameters["RotateSpeed"].SetValue(RotateSpeed);
            Effect.Parameters["TwinkleRate"].SetValue(TwinkleRate);
            Effect.Parameters["StarFactor"].SetValue(StarFactor);
            Effect.Parameters["World"].SetValue(World);
        }
        public override void Update()
        {
            Effect.Parameters["StarFactor2"].SetValue(StarFactor2);
            Effect.Parameters["View"].SetValue(JalneLin.View);
            Effect.Parameters["Projection"].SetValue(JalneLin.Projection);
            Effect.Parameters["Random"].SetValue((float)random.NextDouble());
            Effect.Parameters["CurrentTime"].SetValue(myCurrentTime);
            // TextureStar stays null until Initialize has run, so Initialize must come before the
            // first Update.
            Effect.Parameters["Texture"].SetValue(TextureStar);            
        }
    }
}
