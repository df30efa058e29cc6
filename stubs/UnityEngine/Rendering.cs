// Stand-in for the Unity engine (UnityEngine): state-only rendering, camera, particles, audio and Animator.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        public Texture mainTexture;
        public Vector2 mainTextureOffset;

        public Material()
        {
        }

        public Material(Material source)
        {
            name = source.name;
            mainTexture = source.mainTexture;
            mainTextureOffset = source.mainTextureOffset;
        }
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
        }
    }

    public class Sprite : Object
    {
    }

    public class Font : Object
    {
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material[] shared = { new Material() };
        bool instanced;

        Material sharedMaterial
        {
            get { return shared.Length > 0 ? shared[0] : null; }
            set
            {
                if (shared.Length == 0)
                {
                    shared = new Material[1];
                }
                shared[0] = value;
            }
        }

        // Like the engine, reading material(s) gives this renderer its own copies of shared materials.
        public Material material
        {
            get
            {
                Instance();
                return sharedMaterial;
            }
            set
            {
                Instance();
                sharedMaterial = value;
            }
        }

        public Material[] materials
        {
            get
            {
                Instance();
                return (Material[])shared.Clone();
            }
        }

        void Instance()
        {
            if (instanced)
            {
                return;
            }
            instanced = true;
            for (int i = 0; i < shared.Length; i++)
            {
                if ((object)shared[i] != null)
                {
                    shared[i] = new Material(shared[i]);
                }
            }
        }

        internal override void OnCloned()
        {
            shared = (Material[])shared.Clone();
            instanced = false;
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public enum TextAnchor
    {
        MiddleCenter = 4
    }

    public class TextMesh : Component
    {
        public string text;
        public TextAnchor anchor;
        public Font font;
        public int fontSize;
    }

    public class ParticleSystem : Component
    {
        bool playing;

        public bool isPlaying { get { return playing; } }

        public void Play() { playing = true; }

        public void Stop() { playing = false; }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (Component c in Engine.components)
                {
                    Camera camera = c as Camera;
                    if ((object)camera != null && camera.isActiveAndEnabled && camera.owner.tag == "MainCamera")
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        // Orthographic-like mapping: one screen unit is one world unit in the camera's plane.
        public Ray ScreenPointToRay(Vector3 pos)
        {
            Transform t = transform;
            return new Ray(t.position + t.rotation * new Vector3(pos.x, pos.y, 0f), t.forward);
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        bool playing;

        public int priority = 128;

        public bool isPlaying { get { return playing && enabled; } }

        public void Play() { playing = true; }

        public void Stop() { playing = false; }

        /// <summary>
        /// Plays nothing and leaves isPlaying unchanged; Unity plays the clip.
        /// </summary>
        public void PlayOneShot(AudioClip clip)
        {
        }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public struct AnimatorStateInfo
    {
        internal float time;

        public float normalizedTime { get { return time; } }
    }

    public class Animator : Behaviour
    {
        public float speed = 1f;
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        float normalizedTime;

        public void SetBool(string name, bool value) { bools[name] = value; }

        public void Play(string stateName)
        {
            // The state name is ignored and only the clock restarts, while Unity switches to the
            // named state.
            normalizedTime = 0f;
        }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            this.normalizedTime = normalizedTime;
        }

        public void CrossFade(string stateName, float transitionDuration)
        {
            // The switch is instant and transitionDuration is ignored; Unity blends into the new
            // state over that time.
            Play(stateName);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { time = normalizedTime };
        }

        internal override void OnCloned()
        {
            base.OnCloned();
            bools = new Dictionary<string, bool>(bools);
        }

        // Every clip lasts one second.
        internal static void AdvanceAll(float deltaTime)
        {
            foreach (Component c in Engine.components.ToArray())
            {
                Animator a = c as Animator;
                if ((object)a != null && a.isActiveAndEnabled)
                {
                    a.normalizedTime += a.speed * deltaTime;
                }
            }
        }
    }
}
