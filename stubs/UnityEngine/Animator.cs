// Stand-in for the game engine (UnityEngine): an animator that plays named states from clip data the
// host gives it. It draws nothing; as scaled time passes it sends each clip's events to its object,
// as the engine does for animation events.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip
    {
        public float length;
        public bool loop;
        /// <summary>The state that follows when a clip that does not loop ends, if any.</summary>
        public string next;
        public List<AnimationEvent> events = new List<AnimationEvent>();
    }

    public class AnimationEvent
    {
        public float time;
        public string functionName;
        public object parameter;
        /// <summary>Where the message goes instead of the animator's own object; with functionName
        /// "SetActive" the clip switches that object on or off (parameter true or false).</summary>
        public GameObject receiver;
    }

    public class Animator : Behaviour
    {
        public Dictionary<string, AnimationClip> states = new Dictionary<string, AnimationClip>();
        public string defaultState;
        public string currentState;
        private float stateTime;
        private int played;

        /// <summary>Starts the state from its beginning, unless it is already playing.</summary>
        public void Play(string state)
        {
            if (state == currentState)
            {
                return;
            }
            currentState = state;
            stateTime = 0f;
            played++;
        }

        void OnEnable()
        {
            currentState = null;
            Play(defaultState);
        }

        void Update()
        {
            AnimationClip clip;
            if (currentState == null || !states.TryGetValue(currentState, out clip))
            {
                return;
            }
            float from = stateTime;
            stateTime += Time.deltaTime;
            int version = played;
            foreach (AnimationEvent e in clip.events)
            {
                if (e.time >= from && e.time < stateTime)
                {
                    if (e.functionName == "SetActive")
                    {
                        e.receiver.SetActive((bool)e.parameter);
                    }
                    else
                    {
                        (e.receiver ?? gameObject).SendMessage(e.functionName, e.parameter);
                    }
                    if (version != played || !Alive || !enabled || !gameObject.activeInHierarchy)
                    {
                        return;
                    }
                }
            }
            if (stateTime >= clip.length)
            {
                if (clip.loop)
                {
                    stateTime -= clip.length;
                }
                else if (clip.next != null)
                {
                    Play(clip.next);
                }
            }
        }
    }
}
