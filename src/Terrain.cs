/*
 * The ground around the viewer. Initialize hands the colours and texture names to a TerrainShader,
 * then reads the height map: a square of bytes, one height for each point of the grid, row by row.
 * The grid spans the 4000 units that the shader's world matrix shifts back, so the viewer stands in
 * its middle. Draw updates the shader and draws the ground through its effect.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;

namespace JalneLin
{
    public class Terrain
    {
        public string terrainHeightMapName;
        public Color terrainAmbientColor, terrainDiffuseColor, terrainSpecularColor;
        public string terrainTexture, terrainNormalTexture, terrainDetailTexture;

        TerrainShader myShader;
        VertexPositionTexture[] vertices;
        VertexDeclaration vertexDeclaration;
        float terrainSize = 4000f;

        public void Initialize()
        {
            myShader = new TerrainShader();
            myShader.terrainAmbientColor = terrainAmbientColor;
            myShader.terrainDiffuseColor = terrainDiffuseColor;
            myShader.terrainSpecularColor = terrainSpecularColor;
            myShader.terrainTexture = terrainTexture;
            myShader.terrainNormalTexture = terrainNormalTexture;
            myShader.terrainDetailTexture = terrainDetailTexture;
            myShader.Initialize();

            byte[] heights = File.ReadAllBytes(Path.Combine(StorageContainer.TitleLocation, terrainHeightMapName));
            int side = (int)Math.Sqrt(heights.Length);
            float spacing = terrainSize / (side - 1);

            // Two triangles for each square of the grid.
            int[,] corners = { { 0, 0 }, { 1, 0 }, { 0, 1 }, { 1, 0 }, { 1, 1 }, { 0, 1 } };
            vertices = new VertexPositionTexture[(side - 1) * (side - 1) * 6];
            int count = 0;
            for (int row = 0; row < side - 1; row++)
            {
                for (int col = 0; col < side - 1; col++)
                {
                    for (int i = 0; i < 6; i++)
                    {
                        int x = col + corners[i, 0];
                        int z = row + corners[i, 1];
                        vertices[count++] = new VertexPositionTexture(
                            new Vector3(x * spacing, heights[z * side + x], z * spacing),
                            new Vector2((float)x / (side - 1), (float)z / (side - 1)));
                    }
                }
            }

            vertexDeclaration = new VertexDeclaration(JalneLin.Device, VertexPositionTexture.VertexElements);
        }

        public void Draw(GameTime gameTime)
        {
            myShader.Update();
            myShader.Effect.CurrentTechnique = myShader.Effect.Techniques["Terrain"];

            myShader.Effect.Begin();
            foreach (EffectPass pass in myShader.Effect.CurrentTechnique.Passes)
            {
                pass.Begin();
                JalneLin.Device.VertexDeclaration = vertexDeclaration;
                JalneLin.Device.DrawUserPrimitives(PrimitiveType.TriangleList, vertices, 0, vertices.Length / 3);
                pass.End();
            }
            myShader.Effect.End();
        }
    }
}
