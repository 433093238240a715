// Stand-in for Unity's art, animation and sound: textures read from PNG files, animations that
// play for their clip's length, and sounds that are printed instead of heard.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public static class Resources
    {
        /// <summary>The PNG of that name in the Resources folder beside the program, or null.</summary>
        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
            if (!File.Exists(file))
            {
                return null;
            }
            // A PNG's header chunk holds the width and the height, big-endian, at bytes 16 and 20.
            byte[] png = File.ReadAllBytes(file);
            return new Texture2D(BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)), BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20))) { name = path };
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object found = Load(path);
            return systemTypeInstance.IsInstanceOfType(found) ? found : null;
        }
    }

    public class AnimationClip : Object
    {
    }

    public class AnimationState
    {
        public float speed = 1;
        public int layer;
        public float length;
        internal float end;
    }

    public class Animation : Behaviour
    {
        public Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public AnimationState this[string name] => states.TryGetValue(name, out AnimationState state) ? state : states[name] = new AnimationState();

        public bool isPlaying => states.Values.Any(s => s.end > Time.time);

        /// <summary>Plays the clip, stopping the others on its layer.</summary>
        public bool Play(string animation)
        {
            AnimationState state = this[animation];
            foreach (AnimationState other in states.Values.Where(s => s.layer == state.layer))
            {
                other.end = 0;
            }
            state.end = Time.time + state.length / state.speed;
            PlayerLoop.Say(gameObject.name + " plays " + animation);
            return true;
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            PlayerLoop.Say("sound " + clip.name);
        }
    }

    public class GUIText : Behaviour
    {
    }
}
