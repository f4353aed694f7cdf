// Stand-in for the Unity engine (UnityEngine): Resources read from the Resources folder beside
// the program (src/Resources, copied at build), textures, render textures and PNG encoding.
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        /// <summary>The folder the assets are read from.</summary>
        public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");

        /// <summary>
        /// Only .png and .wav files are looked for, so any other asset under Resources loads as
        /// null here, unlike in Unity.
        /// </summary>
        public static Object Load(string path)
        {
            var baseName = Path.Combine(Root, path);
            foreach (var ext in new[] { ".png", ".wav" })
                if (File.Exists(baseName + ext)) return Read(baseName + ext);
            return null;
        }

        public static Object[] LoadAll(string path)
        {
            var dir = Path.Combine(Root, path);
            if (!Directory.Exists(dir)) return new Object[0];
            return Directory.GetFiles(dir).OrderBy(f => Path.GetFileName(f), StringComparer.Ordinal)
                .Select(Read).Where(o => o != null).ToArray();
        }

        static Object Read(string file)
        {
            var name = Path.GetFileNameWithoutExtension(file);
            var bytes = File.ReadAllBytes(file);
            switch (Path.GetExtension(file).ToLowerInvariant())
            {
                case ".png":
                    // IHDR: width and height are the first two big-endian ints after the chunk type.
                    return new Texture2D(BigEndian(bytes, 16), BigEndian(bytes, 20)) { name = name };
                case ".wav":
                    return new AudioClip(name, WavLength(bytes));
                default:
                    return null;
            }
        }

        static int BigEndian(byte[] b, int at) => (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3];

        static float WavLength(byte[] b)
        {
            int byteRate = 0;
            for (int at = 12; at + 8 <= b.Length;)
            {
                string id = System.Text.Encoding.ASCII.GetString(b, at, 4);
                int size = BitConverter.ToInt32(b, at + 4);
                if (id == "fmt ") byteRate = BitConverter.ToInt32(b, at + 12);
                if (id == "data") return byteRate > 0 ? (float)size / byteRate : 0f;
                at += 8 + size + (size & 1);
            }
            return 0f;
        }
    }

    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    public class Texture : Object
    {
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        readonly byte[] pixels;
        readonly int channels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = width;
            this.height = height;
            // Every format but RGB24 gets four bytes per pixel here, even Alpha8, which has one
            // byte in Unity; the mipmap flag is ignored.
            channels = format == TextureFormat.RGB24 ? 3 : 4;
            pixels = new byte[width * height * channels];
        }

        /// <summary>Copies from the active render texture; nothing is rendered here, so it is blank.</summary>
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
        {
            Array.Clear(pixels, 0, pixels.Length);
        }

        /// <summary>
        /// Does nothing here, whereas in Unity it uploads pixel changes to the GPU.
        /// </summary>
        public void Apply() { }

        public byte[] EncodeToPNG()
        {
            var ms = new MemoryStream();
            ms.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var ihdr = new byte[13];
            Put(ihdr, 0, width);
            Put(ihdr, 4, height);
            ihdr[8] = 8;
            ihdr[9] = (byte)(channels == 3 ? 2 : 6);
            Chunk(ms, "IHDR", ihdr);
            var raw = new MemoryStream();
            int stride = width * channels;
            for (int row = height - 1; row >= 0; row--)
            {
                raw.WriteByte(0);
                raw.Write(pixels, row * stride, stride);
            }
            var z = new MemoryStream();
            using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true)) raw.WriteTo(zs);
            Chunk(ms, "IDAT", z.ToArray());
            Chunk(ms, "IEND", new byte[0]);
            return ms.ToArray();
        }

        static void Put(byte[] b, int at, int v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }

        static void Chunk(Stream s, string type, byte[] data)
        {
            var head = new byte[8];
            Put(head, 0, data.Length);
            var typeBytes = System.Text.Encoding.ASCII.GetBytes(type);
            Array.Copy(typeBytes, 0, head, 4, 4);
            s.Write(head);
            s.Write(data);
            var crcBytes = new byte[4];
            Put(crcBytes, 0, (int)Crc(typeBytes.Concat(data)));
            s.Write(crcBytes);
        }

        static uint Crc(System.Collections.Generic.IEnumerable<byte> bytes)
        {
            uint c = 0xFFFFFFFF;
            foreach (var b in bytes)
            {
                c ^= b;
                for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
            }
            return c ^ 0xFFFFFFFF;
        }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active { get; set; }
        public int depth { get; }
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; this.depth = depth; }
    }
}
