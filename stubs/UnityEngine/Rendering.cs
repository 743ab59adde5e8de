// Stand-in for the Unity engine's rendering side: shaders, materials, renderers, the camera, sprites and
// textures. There is no renderer: the screen's pixels are blank, and a material only keeps its values.
using System.Collections.Generic;
using System.IO;
using StbImageWriteSharp;

namespace UnityEngine
{
    public sealed class Shader : Object
    {
        private static readonly Dictionary<string, int> s_propertyIds = new Dictionary<string, int>();

        //! Resources/Shaders/<name>.shader があれば見つかる
        public static Shader Find(string name_)
        {
            return File.Exists(Resources.GetFilePath("Shaders/" + name_ + ".shader")) ? new Shader { name = name_ } : null;
        }

        public static int PropertyToID(string name_)
        {
            if (!s_propertyIds.TryGetValue(name_, out int id))
            {
                id = s_propertyIds[name_] = s_propertyIds.Count;
            }
            return id;
        }
    }

    public class Material : Object
    {
        private readonly Dictionary<int, object> m_values = new Dictionary<int, object>();

        public Material(Shader shader_)
        {
            shader = shader_;
        }

        public Shader shader { get; set; }

        public void SetFloat(string name_, float value_)
        {
            SetFloat(Shader.PropertyToID(name_), value_);
        }

        public void SetFloat(int nameID_, float value_)
        {
            m_values[nameID_] = value_;
        }

        public void SetColor(string name_, Color value_)
        {
            m_values[Shader.PropertyToID(name_)] = value_;
        }

        public float GetFloat(string name_)
        {
            return m_values.TryGetValue(Shader.PropertyToID(name_), out object value) ? (float)value : 0f;
        }
    }

    public class Renderer : Component
    {
        private Material m_material;

        public Material material
        {
            get { return m_material ?? (m_material = new Material(null)); }
            set { m_material = value; }
        }
    }

    public sealed class TrailRenderer : Renderer
    {
        public float time = 5f;
    }

    //! 正射影のカメラ(縦にorthographicSizeの2倍が映る)
    public sealed class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main
        {
            get { return Object.FindObjectOfType<Camera>(); }
        }

        /// <summary>
        /// Only the camera's position and orthographicSize are used, with no camera rotation or
        /// perspective, unlike Unity, which maps through the camera's full transform and
        /// projection.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position_)
        {
            float unit = orthographicSize * 2f / Screen.height;
            return new Vector3(transform.position.x + (position_.x - Screen.width / 2f) * unit, transform.position.y + (position_.y - Screen.height / 2f) * unit, position_.z);
        }
    }

    public sealed class Sprite : Object
    {
    }

    public enum TextureFormat
    {
        RGB24 = 3,
    }

    public sealed class Texture2D : Object
    {
        private Color[] m_pixels;

        /// <summary>
        /// textureFormat_ and mipChain_ are ignored, and every pixel starts as a zero Color.
        /// </summary>
        public Texture2D(int width_, int height_, TextureFormat textureFormat_, bool mipChain_)
        {
            Resize(width_, height_);
        }

        public int width { get; private set; }
        public int height { get; private set; }

        public bool Resize(int width_, int height_)
        {
            width = width_;
            height = height_;
            m_pixels = new Color[width_ * height_];
            return true;
        }

        public Color[] GetPixels()
        {
            return (Color[])m_pixels.Clone();
        }

        public void SetPixels(Color[] colors_)
        {
            // A shorter array only overwrites the first pixels and a longer one throws, unlike
            // Unity, which rejects any array whose length differs from the pixel count.
            colors_.CopyTo(m_pixels, 0);
        }

        public void Apply()
        {
        }

        //! 画面の矩形を読む: 描画しないので画面は黒一色
        public void ReadPixels(Rect source_, int destX_, int destY_)
        {
            for (int y = 0; y < source_.height && destY_ + y < height; y++)
            {
                for (int x = 0; x < source_.width && destX_ + x < width; x++)
                {
                    float screenX = source_.x + x;
                    float screenY = source_.y + y;
                    if (screenX >= 0 && screenX < Screen.width && screenY >= 0 && screenY < Screen.height)
                    {
                        m_pixels[(destY_ + y) * width + destX_ + x] = Color.black;
                    }
                }
            }
        }

        public byte[] EncodeToPNG()
        {
            byte[] data = new byte[width * height * 3];
            for (int i = 0; i < m_pixels.Length; i++)
            {
                // Unityの行は下から、PNGの行は上から
                int at = ((height - 1 - i / width) * width + i % width) * 3;
                data[at] = (byte)(Mathf.Clamp01(m_pixels[i].r) * 255f);
                data[at + 1] = (byte)(Mathf.Clamp01(m_pixels[i].g) * 255f);
                data[at + 2] = (byte)(Mathf.Clamp01(m_pixels[i].b) * 255f);
            }
            using (MemoryStream stream = new MemoryStream())
            {
                new ImageWriter().WritePng(data, width, height, ColorComponents.RedGreenBlue, stream);
                return stream.ToArray();
            }
        }
    }
}
