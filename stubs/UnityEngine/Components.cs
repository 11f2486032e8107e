// A stand-in for the Unity engine (not Unity): animation, sound, rendering and UI components, kept
// plain: the Animator holds its parameters and state (its controller is an asset, not rebuilt),
// nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Component
    {
        Dictionary<string, float> parameters = new Dictionary<string, float>();
        string state = "";

        public void SetBool(string name, bool value)
        {
            parameters[name] = value ? 1 : 0;
        }

        public bool GetBool(string name)
        {
            return GetFloat(name) != 0;
        }

        public void SetFloat(string name, float value)
        {
            parameters[name] = value;
        }

        public float GetFloat(string name)
        {
            return parameters.TryGetValue(name, out float value) ? value : 0;
        }

        public void SetInteger(string name, int value)
        {
            parameters[name] = value;
        }

        public int GetInteger(string name)
        {
            return (int)GetFloat(name);
        }

        public void Play(string stateName)
        {
            state = stateName;
        }

        /// <summary>
        /// layerIndex is ignored, the state is only what Play last set, and normalizedTime and
        /// length are always 0. In Unity the controller moves between states and the time advances.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(state, 0, 0);
        }

        internal override Component copy()
        {
            var copy = (Animator)base.copy();
            copy.parameters = new Dictionary<string, float>(parameters);
            return copy;
        }
    }

    public struct AnimatorStateInfo
    {
        readonly string stateName;

        // The host's part: the Animator's state and how far it has played.
        public AnimatorStateInfo(string stateName, float normalizedTime, float length)
        {
            this.stateName = stateName;
            this.normalizedTime = normalizedTime;
            this.length = length;
        }

        public float normalizedTime { get; }
        public float length { get; }

        public bool IsName(string name)
        {
            return stateName == name;
        }
    }

    public abstract class StateMachineBehaviour : Object
    {
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip { get; set; }

        public void PlayOneShot(AudioClip clip)
        {
        }

        public void Play()
        {
        }
    }

    public class Material : Object
    {
    }

    public class SkinnedMeshRenderer : Component
    {
        public Material material { get; set; }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text { get; set; }
    }
}
