// Stand-in for the Unity engine's assets and parts: sprites, textures, text assets, sound,
// particles, animation and renderers. Nothing is drawn or heard; each part keeps what was asked
// of it, so a run can read it back.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Each part only records what it is asked: a played clip, a play count or a state name.
    /// Animation keeps a state per clip name and, in Tick, advances playing states by
    /// Time.deltaTime times speed. It wraps looping states and, at the end of the others, sends
    /// endEvent to each MonoBehaviour found on the object.
    /// </summary>
    public class Texture : Object
    {
        public int width;
        public int height;
    }

    public class Texture2D : Texture
    {
        private Color[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public void SetPixel(int x, int y, Color color)
        {
            pixels[y * width + x] = color;
        }

        public Color GetPixel(int x, int y)
        {
            return pixels[y * width + x];
        }

        public void Apply()
        {
        }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            Sprite sprite = new Sprite();
            sprite.texture = texture;
            sprite.rect = rect;
            sprite.name = "";
            return sprite;
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; private set; }
    }

    public sealed class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public AudioClip lastPlayed;

        public void Play()
        {
            PlayOneShot(clip);
        }

        public void PlayOneShot(AudioClip audioClip)
        {
            if (isActiveAndEnabled)
            {
                lastPlayed = audioClip;
            }
        }
    }

    public class ParticleSystem : Component
    {
        public int plays;

        /// <summary>
        /// withChildren is ignored and nothing is emitted; only plays goes up, while Unity also
        /// starts child systems when it is true.
        /// </summary>
        public void Play(bool withChildren = true)
        {
            plays++;
        }
    }

    public class Collider : Component
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public int sortingOrder;
    }

    public class Canvas : Behaviour
    {
        public int sortingOrder;
    }

    public class TextMesh : Component
    {
        public string text = "";
        public float characterSize = 1;
    }

    public class Animator : Behaviour
    {
        public string state;

        public void Play(string stateName)
        {
            state = stateName;
        }
    }

    /// <summary>
    /// A clip of a given length; endEvent names a method that is called on the clip's object when
    /// it ends, as a Unity animation event at its last frame is.
    /// </summary>
    public sealed class AnimationClip : Object
    {
        public float length = 1;
        public bool loop;
        public string endEvent;
    }

    public sealed class AnimationState
    {
        internal AnimationClip clip;
        internal bool playing;
        public float speed = 1;
        public float time;

        public string name
        {
            get { return clip.name; }
        }

        public float length
        {
            get { return clip.length; }
        }
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip;
        public bool playAutomatically = true;
        public List<AnimationClip> clips = new List<AnimationClip>();
        private Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public AnimationState this[string name]
        {
            get { return State(name); }
        }

        private AnimationState State(string name)
        {
            AnimationState state;
            if (states.TryGetValue(name, out state))
            {
                return state;
            }
            foreach (AnimationClip each in clips)
            {
                if (each.name == name)
                {
                    return states[name] = new AnimationState { clip = each };
                }
            }
            if (clip != null && clip.name == name)
            {
                return states[name] = new AnimationState { clip = clip };
            }
            return null;
        }

        public bool Play()
        {
            return clip != null && Play(clip.name);
        }

        public bool Play(string animation)
        {
            AnimationState state = State(animation);
            if (state == null)
            {
                Debug.LogWarning("No animation " + animation + " to play");
                return false;
            }
            foreach (AnimationState other in states.Values)
            {
                other.playing = false;
            }
            state.time = 0;
            state.playing = true;
            return true;
        }

        /// <summary>
        /// Does nothing here; Unity's Sample applies the current state to the object at once.
        /// </summary>
        public void Sample()
        {
        }

        internal override void Activated()
        {
            if (playAutomatically)
            {
                Play();
            }
        }

        internal override void Tick()
        {
            if (!enabled)
            {
                return;
            }
            foreach (AnimationState state in new List<AnimationState>(states.Values))
            {
                if (!state.playing)
                {
                    continue;
                }
                state.time += Time.deltaTime * state.speed;
                if (state.time < state.length)
                {
                    continue;
                }
                if (state.clip.loop)
                {
                    state.time %= state.length;
                    continue;
                }
                state.playing = false;
                if (state.clip.endEvent != null)
                {
                    foreach (MonoBehaviour behaviour in gameObject.GetComponents<MonoBehaviour>())
                    {
                        Engine.Send(behaviour, state.clip.endEvent);
                    }
                }
            }
        }
    }
}
