// Stand-in for the Unity engine: the components and assets that the game uses, with no renderer.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Component
    {
        // Made on first use, so that copies made by Instantiate do not share it.
        Dictionary<string, object> parameters;

        public void SetInteger(string name, int value)
        {
            Set(name, value);
        }

        public void SetBool(string name, bool value)
        {
            Set(name, value);
        }

        public int GetInteger(string name)
        {
            return parameters?.GetValueOrDefault(name) is int value ? value : 0;
        }

        public bool GetBool(string name)
        {
            return parameters?.GetValueOrDefault(name) is bool value && value;
        }

        void Set(string name, object value)
        {
            (parameters ??= new Dictionary<string, object>())[name] = value;
        }
    }

    /// <summary>
    /// A blank placeholder with a name.
    /// </summary>
    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class ParticleSystem : Component
    {
        public bool enableEmission;
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; }

        public override string ToString()
        {
            return text;
        }
    }

    public class AudioSource : Component
    {
        /// <summary>
        /// Writes "sound: " and the object's name to the console, where Unity would play the
        /// source's audio clip.
        /// </summary>
        public void Play()
        {
            Console.WriteLine("sound: " + gameObject.name);
        }
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
        /// <summary>
        /// Unity's Collider2D has no size; a box's dimensions belong to BoxCollider2D.
        /// </summary>
        public Vector2 size = new Vector2(1, 1);
    }

    public class Collision2D
    {
        public Collision2D(Transform transform)
        {
            this.transform = transform;
        }

        public Transform transform { get; }
    }
}
