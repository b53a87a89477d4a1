// Stand-in for Unity's assets (UnityEngine): textures, sprites, fonts, sounds and Resources.Load,
// which reads PNG files from the Resources folder shipped with the build.
using System;
using System.IO;
using StbImageSharp;

namespace UnityEngine
{
    public enum TextureWrapMode { Repeat, Clamp }

    public class Texture2D : Object
    {
        public readonly int width, height;
        public TextureWrapMode wrapMode;
        readonly Color[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        // Rows count from the bottom, as in Unity.
        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            Color[] block = new Color[blockWidth * blockHeight];
            for (int row = 0; row < blockHeight; row++)
                Array.Copy(pixels, (y + row) * width + x, block, row * blockWidth, blockWidth);
            return block;
        }

        public void SetPixels(Color[] colors) { colors.CopyTo(pixels, 0); }

        // Uploads to the graphics card in Unity; there is none here.
        public void Apply() { }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;
        public Vector2 pivot;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture.name };
        }
    }

    public static class Resources
    {
        // Loads Resources/path.png as a Texture2D or a Sprite; a missing file gives null.
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
            if (!File.Exists(file)) return null;
            ImageResult image = ImageResult.FromMemory(File.ReadAllBytes(file), ColorComponents.RedGreenBlueAlpha);
            Color[] colors = new Color[image.Width * image.Height];
            for (int i = 0; i < colors.Length; i++)
            {
                int source = ((image.Height - 1 - i / image.Width) * image.Width + i % image.Width) * 4;
                colors[i] = new Color(image.Data[source] / 255f, image.Data[source + 1] / 255f, image.Data[source + 2] / 255f, image.Data[source + 3] / 255f);
            }
            Texture2D texture = new Texture2D(image.Width, image.Height) { name = path };
            texture.SetPixels(colors);
            if (typeof(T) == typeof(Sprite))
                return Sprite.Create(texture, new Rect(0, 0, image.Width, image.Height), new Vector2(0.5f, 0.5f)) as T;
            return texture as T;
        }
    }

    public class Font : Object
    {
        public Font(string name) { this.name = name; }
    }

    public class AudioClip : Object { }

    // The sound device: it prints what it plays.
    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) { Console.WriteLine("sound: " + clip.name); }
    }
}
