// Stand-in for Unity's Animation, AnimationState and AnimationClip: hold which clip plays and each state's time and speed.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animation : Behaviour
    {
        private Dictionary<string, AnimationState> states;
        private string playing;

        // Id of the component the states belong to; a copy made by Instantiate starts with fresh states, as in Unity.
        private int ownerId;

        public AnimationClip clip;

        private void Own()
        {
            if (ownerId != GetInstanceID())
            {
                states = new Dictionary<string, AnimationState>();
                playing = null;
                ownerId = GetInstanceID();
            }
        }

        /// <summary>
        /// An unknown name gets a new empty state in this stub, so Play of any name succeeds; Unity
        /// gives null and Play returns false.
        /// </summary>
        public AnimationState this[string name]
        {
            get
            {
                Own();
                AnimationState state;
                if (!states.TryGetValue(name, out state))
                {
                    AnimationClip stateClip = new AnimationClip();
                    stateClip.name = name;
                    state = new AnimationState(name, stateClip);
                    states[name] = state;
                }
                return state;
            }
        }

        public bool isPlaying
        {
            get
            {
                Own();
                return playing != null;
            }
        }

        public bool IsPlaying(string name)
        {
            Own();
            return playing == name;
        }

        public bool Play()
        {
            if (clip == null)
            {
                return false;
            }
            return Play(clip.name);
        }

        public bool Play(string animation)
        {
            playing = this[animation].name;
            return true;
        }

        /// <summary>
        /// Switches at once with no fade, unlike Unity, which blends over time.
        /// </summary>
        public void CrossFade(string animation)
        {
            Play(animation);
        }

        public void Stop()
        {
            Own();
            playing = null;
        }
    }

    public class AnimationState
    {
        public string name;
        public AnimationClip clip;
        public float time;
        public float speed = 1f;

        public AnimationState(string name, AnimationClip clip)
        {
            this.name = name;
            this.clip = clip;
        }
    }

    public class AnimationClip : Object
    {
        public float length;
    }
}
