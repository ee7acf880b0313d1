/*
 * The colours and textures of a surface, for TerrainShader. Each texture is loaded from the name
 * given, without extension and relative to the title location.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace JalneLin
{
    class Material
    {
        public Color ambientColor, diffuseColor, specularColor;
        public float specularPower = 16.0f;
        public MaterialTexture diffuseTexture, normalTexture, detailTexture;

        /// <summary>
        /// The height texture is not used by the shader and is not loaded.
        /// </summary>
        public Material(Color ambient, Color diffuse, Color specular, string diffuseTexture,
                        string normalTexture, string heightTexture, string detailTexture)
        {
            ambientColor = ambient;
            diffuseColor = diffuse;
            specularColor = specular;
            this.diffuseTexture = new MaterialTexture(diffuseTexture);
            this.normalTexture = new MaterialTexture(normalTexture);
            this.detailTexture = new MaterialTexture(detailTexture);
        }
    }

    /// <summary>
    /// A texture of a Material, loaded by name.
    /// </summary>
    class MaterialTexture
    {
        public Texture2D XnaTexture;

        public MaterialTexture(string name)
        {
            ContentManager content = new ContentManager(JalneLin.ContentMgr.ServiceProvider, "");
            XnaTexture = content.Load<Texture2D>(name);
        }
    }
}
