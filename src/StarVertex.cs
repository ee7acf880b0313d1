/*
 * Lays out one star vertex as a position, a packed colour and a normal. The element table gives
 * the graphics device the byte offset and usage of each field.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace JalneLin
{
    struct StarVertex
    {
        /// <summary>
        /// 28 bytes: 3 floats of position, one 4-byte packed Color counted as a float, and 3 floats
        /// of normal. This matches the offsets 0, 12 and 16 below.
        /// </summary>
        public const int SizeInBytes = 7 * sizeof(float);
        public Vector3 Position;
        public Color Color;
        public Vector3 Normal;

       
        public static readonly VertexElement[] VertexElementsStars = new VertexElement[]
        {            
            new VertexElement( 0,  0, VertexElementFormat.Vector3,  VertexElementMethod.Default, VertexElementUsage.Position,    0 ),
            new VertexElement( 0, sizeof(float) * 3, VertexElementFormat.Color,    VertexElementMethod.Default, VertexElementUsage.Color,       0 ),
            new VertexElement( 0, sizeof(float) * 4, VertexElementFormat.Vector3,  VertexElementMethod.Default, VertexElementUsage.Normal,      0 ),
        };
    }
}
