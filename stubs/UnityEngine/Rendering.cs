// Stand-in for Unity's rendering (UnityEngine): cameras fill their target with the background colour,
// textures hold pixels (row 0 at the bottom) and are encoded and decoded by the Stb packages, plus
// materials, renderers, canvases, the screen, gizmos and GUI text, which draw nothing.
using System.IO;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public Color backgroundColor = new Color(0.19215687f, 0.3019608f, 0.4745098f, 0f);
        public RenderTexture targetTexture;

        // The first enabled camera tagged MainCamera on an active object.
        public static Camera main
        {
            get
            {
                foreach (Camera camera in FindObjectsOfType<Camera>())
                    if (camera.enabled && camera.tag == "MainCamera")
                        return camera;
                return null;
            }
        }

        /// <summary>
        /// This only fills targetTexture with backgroundColor and does nothing without one, while
        /// Unity also draws the scene's renderers and renders to the screen when no target is set.
        /// </summary>
        public void Render()
        {
            if (targetTexture != null)
                for (int i = 0; i < targetTexture.pixels.Length; i++)
                    targetTexture.pixels[i] = backgroundColor;
        }
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
        internal Color[] pixels;

        protected void Resize(int w, int h)
        {
            width = w;
            height = h;
            pixels = new Color[w * h];
        }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;

        static RenderTexture() { Engine.Resetting += () => active = null; }

        public RenderTexture(int width, int height, int depth) { Resize(width, height); }
    }

    public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }

    public class Texture2D : Texture
    {
        TextureFormat format;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            format = textureFormat;
            Resize(width, height);
        }

        // Copies the rectangle from the active render texture, or from the screen, which shows the
        // main camera's background colour (black without one); pixels outside either are skipped.
        public void ReadPixels(Rect source, int destX, int destY)
        {
            RenderTexture from = RenderTexture.active;
            Camera main = from == null ? Camera.main : null;
            Color screen = main != null ? main.backgroundColor : Color.black;
            int w = from != null ? from.width : Screen.width, h = from != null ? from.height : Screen.height;
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++)
                {
                    int sx = (int)source.x + x, sy = (int)source.y + y, dx = destX + x, dy = destY + y;
                    if (sx >= 0 && sy >= 0 && sx < w && sy < h && dx >= 0 && dy >= 0 && dx < width && dy < height)
                        pixels[dy * width + dx] = from != null ? from.pixels[sy * w + sx] : screen;
                }
        }

        // The pixels are the only copy, so there is nothing to upload.
        public void Apply() { }

        // Compression shrinks the GPU copy only; the pixels read back stay as they are.
        public void Compress(bool highQuality) { }

        public byte[] EncodeToPNG()
        {
            MemoryStream stream = new MemoryStream();
            bool alpha = format != TextureFormat.RGB24;
            new ImageWriter().WritePng(Bytes(alpha ? 4 : 3), width, height,
                alpha ? StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha : StbImageWriteSharp.ColorComponents.RedGreenBlue, stream);
            return stream.ToArray();
        }

        public byte[] EncodeToJPG(int quality = 75)
        {
            MemoryStream stream = new MemoryStream();
            new ImageWriter().WriteJpg(Bytes(3), width, height, StbImageWriteSharp.ColorComponents.RedGreenBlue, stream, quality);
            return stream.ToArray();
        }

        // Takes the image's size; a JPG loads as RGB24, anything else as RGBA32. False when the
        // data is no image.
        public bool LoadImage(byte[] data)
        {
            ImageResult image;
            try { image = ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha); }
            catch (System.Exception) { return false; }
            format = data[0] == 0xFF ? TextureFormat.RGB24 : TextureFormat.RGBA32;
            Resize(image.Width, image.Height);
            for (int i = 0; i < pixels.Length; i++)
                pixels[Flip(i)] = new Color(image.Data[4 * i] / 255f, image.Data[4 * i + 1] / 255f, image.Data[4 * i + 2] / 255f, image.Data[4 * i + 3] / 255f);
            return true;
        }

        // The pixels as bytes, top row first as image files store them.
        byte[] Bytes(int components)
        {
            byte[] bytes = new byte[pixels.Length * components];
            for (int i = 0; i < pixels.Length; i++)
            {
                Color c = pixels[Flip(i)];
                int j = i * components;
                bytes[j] = Byte(c.r);
                bytes[j + 1] = Byte(c.g);
                bytes[j + 2] = Byte(c.b);
                if (components == 4)
                    bytes[j + 3] = Byte(c.a);
            }
            return bytes;
        }

        static byte Byte(float channel) { return (byte)System.Math.Round(Mathf.Clamp01(channel) * 255f); }

        // The index of the same pixel counted from the other end vertically.
        int Flip(int i) { return (height - 1 - i / width) * width + i % width; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        /// <summary>
        /// The rect and pivot are dropped here, while Unity keeps them as the sprite's rect and
        /// pivot.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture };
        }
    }

    public class Shader : Object
    {
        /// <summary>
        /// This gives a new shader for any name, where Unity returns null when no shader by that
        /// name exists.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        readonly System.Collections.Generic.Dictionary<string, Color> colors = new System.Collections.Generic.Dictionary<string, Color>();
        readonly System.Collections.Generic.Dictionary<string, Vector2> offsets = new System.Collections.Generic.Dictionary<string, Vector2>();

        /// <summary>
        /// The shader argument is ignored and only _Color is set, to white, while a Unity material
        /// takes its shader's properties and their defaults.
        /// </summary>
        public Material(Shader shader) { colors["_Color"] = Color.white; }

        public Material(Material source)
        {
            name = source.name;
            colors = new System.Collections.Generic.Dictionary<string, Color>(source.colors);
            offsets = new System.Collections.Generic.Dictionary<string, Vector2>(source.offsets);
        }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

        public Color GetColor(string name) { Color c; colors.TryGetValue(name, out c); return c; }

        public void SetColor(string name, Color value) { colors[name] = value; }

        public Vector2 GetTextureOffset(string name) { Vector2 v; offsets.TryGetValue(name, out v); return v; }

        public void SetTextureOffset(string name, Vector2 value) { offsets[name] = value; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public class MeshRenderer : Renderer { }

    public class Canvas : Behaviour
    {
        public int sortingOrder;
    }

    public static class Screen
    {
        public static int width { get; private set; }
        public static int height { get; private set; }

        static Screen()
        {
            SetResolution(1280, 720, false);
            Engine.Resetting += () => SetResolution(1280, 720, false);
        }

        /// <summary>
        /// The fullscreen flag is ignored and the size changes at once, whereas Unity applies a
        /// resolution switch only when the current frame ends.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class Gizmos
    {
        public static Color color;

        public static void DrawCube(Vector3 center, Vector3 size) { }
    }

    public static class GUI
    {
        /// <summary>
        /// This returns the text unchanged and draws nothing, while in Unity it returns the text as
        /// the user edited it.
        /// </summary>
        public static string TextArea(Rect position, string text) { return text; }
    }
}
