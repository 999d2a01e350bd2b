// Stands in for the Unity engine: physics, rendering, sound and UI components. The ones that draw or
// sound only keep what they are given, for a host to show.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        /// <summary>
        /// Moves the object this much a second, a fixed step at a time.
        /// </summary>
        public Vector2 velocity;
    }

    public class Collider2D : Component
    {
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class Sprite : Object
    {
    }

    public class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        public Shader shader;
        public Color color = Color.white;

        public Material(Shader shader) { this.shader = shader; }

        public void SetColor(string propertyName, Color value)
        {
            if (propertyName == "_Color") color = value;
        }
    }

    public class Renderer : Component
    {
        public Material material = new Material(null);
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
        readonly int width;
        readonly Color[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            pixels = new Color[width * height];
        }

        public void SetPixel(int x, int y, Color color) => pixels[y * width + x] = color;

        public void Apply()
        {
        }
    }

    public static class Graphics
    {
        /// <summary>
        /// What the last DrawTexture that showed drew: where, and in what colour.
        /// </summary>
        public static Rect drawnRect;
        public static Color drawnColor;

        /// <summary>
        /// Shows only when drawn after the frame is rendered, in the pixel matrix; drawn before, the
        /// frame's render covers it.
        /// </summary>
        public static void DrawTexture(Rect screenRect, Texture texture, Material material)
        {
            if (!EngineLoop.endOfFrame || !GL.pixelMatrix) return;
            drawnRect = screenRect;
            drawnColor = material.color;
        }
    }

    /// <summary>
    /// Keeps only whether the pixel matrix is loaded.
    /// </summary>
    public static class GL
    {
        internal static bool pixelMatrix;
        static readonly Stack<bool> saved = new Stack<bool>();

        public static void PushMatrix() => saved.Push(pixelMatrix);

        public static void PopMatrix() => pixelMatrix = saved.Pop();

        public static void LoadPixelMatrix() => pixelMatrix = true;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;

        /// <summary>
        /// The clip that the last Play started.
        /// </summary>
        public AudioClip playing;

        public void Play() => playing = clip;
    }
}

namespace UnityEngine.Rendering
{
    public class SortingGroup : Component
    {
        public int sortingOrder;
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Color color = Color.white;

        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Named by enemy.cs; nothing of it is called.
    /// </summary>
    public static class SceneManager
    {
    }
}
