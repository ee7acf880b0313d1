/*
 * A band of haze around the viewer at domeRadius, from a little below the horizon to a little
 * above it, drawn through the HorizonShader with the camera's view and projection.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace JalneLin
{
    class Horizon
    {
        public float domeRadius;

        HorizonShader myShader;
        VertexPositionTexture[] ring;
        VertexDeclaration vertexDeclaration;
        int segments = 32;

        public void Initialize()
        {
            myShader = new HorizonShader();
            myShader.Initialize();

            // A strip of two vertices, low and high, at each step around the circle.
            ring = new VertexPositionTexture[(segments + 1) * 2];
            for (int i = 0; i <= segments; i++)
            {
                float angle = MathHelper.TwoPi * i / segments;
                float x = (float)Math.Sin(angle) * domeRadius;
                float z = (float)Math.Cos(angle) * domeRadius;
                ring[i * 2] = new VertexPositionTexture(new Vector3(x, -domeRadius / 10, z), new Vector2((float)i / segments, 1));
                ring[i * 2 + 1] = new VertexPositionTexture(new Vector3(x, domeRadius / 10, z), new Vector2((float)i / segments, 0));
            }

            vertexDeclaration = new VertexDeclaration(JalneLin.Device, VertexPositionTexture.VertexElements);
        }

        public void Draw(GameTime gameTime)
        {
            myShader.Effect.CurrentTechnique = myShader.Effect.Techniques["Horizon"];
            myShader.Effect.Parameters["xWorld"].SetValue(Matrix.Identity);
            myShader.Effect.Parameters["xView"].SetValue(JalneLin.View);
            myShader.Effect.Parameters["xProjection"].SetValue(JalneLin.Projection);

            myShader.Effect.Begin();
            foreach (EffectPass pass in myShader.Effect.CurrentTechnique.Passes)
            {
                pass.Begin();
                JalneLin.Device.VertexDeclaration = vertexDeclaration;
                JalneLin.Device.DrawUserPrimitives(PrimitiveType.TriangleStrip, ring, 0, segments * 2);
                pass.End();
            }
            myShader.Effect.End();
        }
    }
}
