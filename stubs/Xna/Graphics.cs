// Stands in for XNA Framework 3.1's graphics (no part of the game). Nothing is drawn: each draw is
// written down as a line, which Game.Run prints after the last frame of an input line.
using System;
using System.Collections.Generic;

namespace Microsoft.Xna.Framework.Graphics
{
    public enum PrimitiveType { PointList, LineList, TriangleList, TriangleStrip }
    public enum SpriteBlendMode { AlphaBlend }
    public enum SpriteEffects { None }
    public enum Blend { SourceAlpha, InverseSourceAlpha }
    public enum BlendFunction { Add }
    public enum CompareFunction { Greater }
    public enum BufferUsage { WriteOnly }
    public enum VertexElementFormat { Vector3, Color }
    public enum VertexElementMethod { Default }
    public enum VertexElementUsage { Position, Color, Normal }

    public struct Viewport
    {
        public int X, Y, Width, Height;
        public float MinDepth, MaxDepth;

        /// <summary>Projects a point from world space into the viewport, with its depth.</summary>
        public Vector3 Project(Vector3 source, Matrix projection, Matrix view, Matrix world)
        {
            System.Numerics.Vector4 v = System.Numerics.Vector4.Transform(new System.Numerics.Vector4(source.Num, 1), (world * view * projection).m);
            return new Vector3((v.X / v.W + 1) * 0.5f * Width + X, (1 - v.Y / v.W) * 0.5f * Height + Y,
                v.Z / v.W * (MaxDepth - MinDepth) + MinDepth);
        }
    }

    public class RenderState
    {
        public bool AlphaBlendEnable, AlphaTestEnable, DepthBufferEnable, DepthBufferWriteEnable, PointSpriteEnable;
        public float PointSizeMax;
        public int ReferenceAlpha;
        public BlendFunction AlphaBlendOperation;
        public Blend SourceBlend, DestinationBlend;
        public CompareFunction AlphaFunction;
    }

    public class VertexStream
    {
        public void SetSource(VertexBuffer buffer, int offset, int stride) { }
    }

    public class GraphicsDevice
    {
        internal static List<string> Drawn = new List<string>();
        internal static string Technique = "";
        public Viewport Viewport { get; private set; }
        public RenderState RenderState { get; } = new RenderState();
        public VertexStream[] Vertices { get; } = { new VertexStream() };
        public VertexDeclaration VertexDeclaration { get; set; }

        internal GraphicsDevice(int width, int height) { Viewport = new Viewport { Width = width, Height = height, MaxDepth = 1 }; }

        /// <summary>
        /// Clears nothing in this stub, unlike XNA, which fills the render target with the color.
        /// </summary>
        public void Clear(Color color) { }
        public void DrawPrimitives(PrimitiveType type, int start, int count) { Drawn.Add(type + " " + count + " " + Technique); }
        /// <summary>
        /// The vertex array is ignored in this stub, and only the primitive type, count and current
        /// technique are recorded; XNA draws the given vertices.
        /// </summary>
        public void DrawUserPrimitives<T>(PrimitiveType type, T[] vertices, int offset, int count) { DrawPrimitives(type, offset, count); }
    }

    public struct VertexElement
    {
        public VertexElement(short stream, short offset, VertexElementFormat format, VertexElementMethod method, VertexElementUsage usage, byte usageIndex) { }
    }

    public class VertexDeclaration
    {
        public VertexDeclaration(GraphicsDevice device, VertexElement[] elements) { }
    }

    public class VertexBuffer
    {
        public VertexBuffer(GraphicsDevice device, int sizeInBytes, BufferUsage usage) { }
        /// <summary>
        /// Keeps none of the data in this stub, unlike XNA, which copies the array into the buffer.
        /// </summary>
        public void SetData<T>(T[] data) { }
    }

    public struct VertexPositionColor
    {
        /// <summary>
        /// Position and color are dropped in this stub, unlike XNA, where the struct stores them in
        /// its Position and Color fields.
        /// </summary>
        public VertexPositionColor(Vector3 position, Color color) { }
        public static readonly VertexElement[] VertexElements = new VertexElement[2];
    }

    public struct VertexPositionTexture
    {
        public Vector3 Position;
        public Vector2 TextureCoordinate;
        public VertexPositionTexture(Vector3 position, Vector2 textureCoordinate) { Position = position; TextureCoordinate = textureCoordinate; }
        public static readonly VertexElement[] VertexElements = new VertexElement[2];
    }

    public class Texture
    {
        internal string asset;
    }

    public class Texture2D : Texture { }

    /// <summary>A font of fixed metrics: every character 16 wide, every line 32 high.</summary>
    public class SpriteFont
    {
        public int LineSpacing { get { return 32; } }
        public Vector2 MeasureString(string text) { return new Vector2(16 * text.Length, LineSpacing); }
    }

    public class SpriteBatch
    {
        public SpriteBatch(GraphicsDevice device) { }
        /// <summary>
        /// Begin and End keep no state in this stub, so a Draw or DrawString outside them is
        /// recorded instead of throwing as in XNA.
        /// </summary>
        public void Begin() { }
        public void Begin(SpriteBlendMode mode) { }
        public void End() { }

        public void Draw(Texture2D texture, Rectangle destination, Color color) { Draw(texture, destination, null, color); }
        public void Draw(Texture2D texture, Rectangle destination, Rectangle? source, Color color)
        {
            GraphicsDevice.Drawn.Add("sprite " + texture.asset + " " + destination.X + "," + destination.Y + "," + destination.Width + "," + destination.Height + " " + color);
        }
        public void Draw(Texture2D texture, Rectangle destination, Rectangle? source, Color color, float rotation, Vector2 origin, SpriteEffects effects, float depth)
        {
            // Rotation, origin, effects and depth are ignored in this stub, so the recorded line
            // matches the plain overload; XNA applies them when drawing.
            Draw(texture, destination, source, color);
        }

        public void DrawString(SpriteFont font, string text, Vector2 position, Color color)
        {
            GraphicsDevice.Drawn.Add("text \"" + text + "\" " + Math.Round(position.X) + "," + Math.Round(position.Y) + " " + color);
        }
        public void DrawString(SpriteFont font, string text, Vector2 position, Color color, float rotation, Vector2 origin, float scale, SpriteEffects effects, float depth)
        {
            DrawString(font, text, position, color);
        }
    }

    public class EffectParameter
    {
        internal object value;
        public void SetValue(Matrix v) { value = v; }
        public void SetValue(float v) { value = v; }
        public void SetValue(Vector2 v) { value = v; }
        public void SetValue(Vector3 v) { value = v; }
        public void SetValue(Vector4 v) { value = v; }
        public void SetValue(Texture v) { value = v; }
    }

    public class EffectPass
    {
        readonly string technique;
        internal EffectPass(string technique) { this.technique = technique; }
        public void Begin() { GraphicsDevice.Technique = technique; }
        public void End() { }
    }

    public class EffectTechnique
    {
        public string Name { get; private set; }
        public EffectPass[] Passes { get; private set; }
        internal EffectTechnique(string name) { Name = name; Passes = new[] { new EffectPass(name) }; }
    }

    /// <summary>A name-keyed collection whose entries exist from their first use.</summary>
    public class EffectCollection<T>
    {
        internal readonly Dictionary<string, T> items = new Dictionary<string, T>();
        readonly Func<string, T> create;
        internal EffectCollection(Func<string, T> create) { this.create = create; }
        /// <summary>
        /// An unknown name makes a new entry in this stub, where XNA's parameter and technique
        /// collections give null for it.
        /// </summary>
        public T this[string name]
        {
            get
            {
                T item;
                if (!items.TryGetValue(name, out item))
                    items[name] = item = create(name);
                return item;
            }
        }
    }

    public class EffectPool { }

    public class Effect
    {
        public EffectCollection<EffectParameter> Parameters { get; } = new EffectCollection<EffectParameter>(name => new EffectParameter());
        public EffectCollection<EffectTechnique> Techniques { get; } = new EffectCollection<EffectTechnique>(name => new EffectTechnique(name));
        public EffectTechnique CurrentTechnique { get; set; }
        public void Begin() { }
        public void End() { }

        public Effect Clone(GraphicsDevice device)
        {
            Effect copy = new Effect();
            foreach (KeyValuePair<string, EffectTechnique> t in Techniques.items)
                copy.Techniques.items[t.Key] = t.Value;
            foreach (KeyValuePair<string, EffectParameter> p in Parameters.items)
                copy.Parameters[p.Key].value = p.Value.value;
            copy.CurrentTechnique = CurrentTechnique;
            return copy;
        }
    }

    public class BasicEffect : Effect
    {
        public BasicEffect(GraphicsDevice device, EffectPool pool) { }
    }

    public class ModelMeshPart
    {
        public Effect Effect { get; set; }
    }

    /// <summary>The one mesh of a stand-in model, with one part.</summary>
    public class ModelMesh
    {
        readonly string asset;
        internal ModelMesh(string asset) { this.asset = asset; }
        public ModelMeshPart[] MeshParts { get; } = { new ModelMeshPart() };
        public Effect[] Effects { get { return Array.ConvertAll(MeshParts, part => part.Effect); } }
        public void Draw()
        {
            foreach (ModelMeshPart part in MeshParts)
                GraphicsDevice.Drawn.Add("mesh " + asset + " " + part.Effect.CurrentTechnique.Name);
        }
    }

    public class Model
    {
        public ModelMesh[] Meshes { get; private set; }
        /// <summary>
        /// Holds one identity bone in this stub, so CopyAbsoluteBoneTransformsTo fills only the
        /// first slot; a model loaded by XNA has the bones stored in its asset.
        /// </summary>
        public List<Matrix> Bones { get; } = new List<Matrix> { Matrix.Identity };
        internal Model(string asset) { Meshes = new[] { new ModelMesh(asset) }; }
        public void CopyAbsoluteBoneTransformsTo(Matrix[] transforms) { Bones.CopyTo(transforms, 0); }
    }
}
