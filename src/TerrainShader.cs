/*
 * Feeds per-frame transforms and material values into the effect that draws the terrain. The
 * constructor loads the effect. The public colour and texture-name fields must be set before
 * Initialize, which builds the Material from them. Update then reads that Material every frame, so
 * it can only run after Initialize. It also reads the shared View, Projection and InvertView
 * matrices that the camera writes.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Resources;

namespace JalneLin
{
    class TerrainShader : Shader
    {
        private Material mat;
        public Color terrainAmbientColor, terrainDiffuseColor, terrainSpecularColor;
        public string terrainTexture, terrainDetailTexture, terrainNormalTexture;

        /// <summary>
        /// The terrain mesh is shifted 2000 units back on X and Z and 30 units down.
        /// </summary>
        public Matrix worldMatrix = Matrix.CreateTranslation(-2000.0f, -30.0f, -2000.0f);
        public Vector3 lightDirection = new Vector3(-0.65f, 0.65f, -0.39f);

        public TerrainShader()
        {
            myShaderName = "terrain";
            myShaderPath = "shaders/";
            LoadEffect();
        }

        public override void Initialize()
        {
            // The Material is built once from whatever the public fields hold at this moment, so
            // changing them later has no effect.
            mat = new Material(terrainAmbientColor, terrainDiffuseColor, terrainSpecularColor, terrainTexture, terrainNormalTexture, "", terrainDetailTexture);
        }

        public override void Update()
        {
            // XNA multiplies row vectors, so the combined matrix is world, then view, then
            // projection, in that order.
            Effect.Parameters["worldViewProj"].SetValue(this.worldMatrix * JalneLin.View * JalneLin.Projection);
            Effect.Parameters["world"].SetValue(this.worldMatrix);
            Effect.Parameters["viewInverse"].SetValue(JalneLin.InvertView);
            Effect.Parameters["lightDir"].SetValue(this.lightDirection);
            Effect.Parameters["ambientColor"].SetValue(mat.ambientColor.ToVector4());
            Effect.Parameters["detailTexture"].SetValue(mat.detailTexture.XnaTexture);
            Effect.Parameters["diffuseColor"].SetValue(mat.diffuseColor.ToVector4());
            Effect.Parameters["diffuseTexture"].SetValue(mat.diffuseTexture.XnaTexture);
            Effect.Parameters["normalTexture"].SetValue(mat.normalTexture.XnaTexture);
            Effect.Parameters["specularColor"].SetValue(mat.specularColor.ToVector4());
            Effect.Parameters["shininess"].SetValue(mat.specularPower);
        }
    }
}
