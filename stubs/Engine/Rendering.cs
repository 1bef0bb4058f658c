// Stand-in for Unity's Camera, SpriteRenderer, Sprite, Texture2D, TextAsset and U2D.SpriteAtlas (placeholder art, nothing drawn).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Looks along +z; orthographic: orthographicSize is half the visible height, centred on the camera's x,y.</summary>
    public class Camera : Behaviour
    {
        static readonly List<Camera> all = new List<Camera>();
        public bool orthographic;
        public float orthographicSize = 5f;
        public float aspect => (float)Screen.width / Screen.height;
        internal override void Attached() { all.Add(this); }

        /// <summary>The first enabled camera of an active object tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                all.RemoveAll(c => c.destroyed);
                foreach (Camera c in all)
                    if (c.enabled && !c.go.isAsset && c.go.activeInHierarchy && c.go.tag == "MainCamera") return c;
                return null;
            }
        }

        float HalfHeight => orthographic ? orthographicSize : 5f;
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            float h = HalfHeight * 2, w = h * aspect;
            return new Vector3(c.x + (p.x / Screen.width - 0.5f) * w, c.y + (p.y / Screen.height - 0.5f) * h, c.z + p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            float h = HalfHeight * 2, w = h * aspect;
            return new Vector3(((p.x - c.x) / w + 0.5f) * Screen.width, ((p.y - c.y) / h + 0.5f) * Screen.height, p.z - c.z);
        }
        public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), Vector3.forward);
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public bool flipX;
    }

    /// <summary>Placeholder texture: a name and a size, no pixels.</summary>
    public class Texture2D : Object
    {
        public int width => 256;
        public int height => 256;
    }

    /// <summary>Placeholder sprite: a name (the missing art, the texture's name when made from one).</summary>
    public class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { name = texture != null ? texture.name : "" };
    }

    public class TextAsset : Object
    {
        public string text { get; private set; }
        public TextAsset(string text) { this.text = text; }
        public override string ToString() => text;
    }
}

namespace UnityEngine.U2D
{
    /// <summary>The placeholder atlas holds all art: GetSprite(name) gives a blank sprite of that name.</summary>
    public class SpriteAtlas : Object
    {
        [NonSerialized] readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();
        public Sprite GetSprite(string name)
        {
            if (!sprites.TryGetValue(name, out Sprite s)) sprites[name] = s = new Sprite { name = name };
            return s;
        }
    }
}

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class FormerlySerializedAsAttribute : Attribute { public FormerlySerializedAsAttribute(string oldName) { } }
}
