// Stand-in for the engine's clips, Animator, legacy Animation and audio (UnityEngine): no pictures and no
// sound, only time running over clips of a given length, and the clips' events sent to their object.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length;
        public AnimationEvent[] events = new AnimationEvent[0];
    }

    public class AnimationEvent
    {
        public string functionName;
        public float time;
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips = new AnimationClip[0];
    }

    public struct AnimatorStateInfo
    {
        public int fullPathHash;
        public float normalizedTime;
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        [NonSerialized] string m_State;
        [NonSerialized] AnimationClip m_Clip;
        [NonSerialized] float m_Time;
        [NonSerialized] readonly Dictionary<string, object> m_Params = new Dictionary<string, object>();

        public static int StringToHash(string name) => name?.GetHashCode() ?? 0;

        public void Play(string stateName)
        {
            if (m_State != stateName)
            {
                m_State = stateName;
                m_Time = 0;
                m_Clip = runtimeAnimatorController?.animationClips.FirstOrDefault(c => c.name == stateName);
            }
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo
        {
            fullPathHash = StringToHash(m_State),
            normalizedTime = m_Clip == null || m_Clip.length <= 0 ? 1 : m_Time / m_Clip.length
        };

        public void SetBool(string name, bool value) => m_Params[name] = value;

        public void SetFloat(string name, float value) => m_Params[name] = value;

        // Deactivated, it returns to no state.
        internal void Reset() => Play(null);

        internal override void Tick(float dt)
        {
            AnimationClip clip = m_Clip;
            float from = m_Time;
            m_Time += dt;
            foreach (AnimationEvent e in clip?.events ?? new AnimationEvent[0])
            {
                if (e.time >= from && e.time < m_Time && m_Clip == clip)
                {
                    gameObject.SendMessage(e.functionName);
                }
            }
        }
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip;
        [NonSerialized] float m_Left;

        public bool isPlaying => m_Left > 0;

        public void Play() => m_Left = clip?.length ?? 0;

        internal override void Tick(float dt) => m_Left -= dt;
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        [NonSerialized] float m_Left;
        [NonSerialized] bool m_Playing;

        public bool isPlaying => m_Playing && (loop || m_Left > 0);

        public void Play()
        {
            m_Playing = true;
            m_Left = clip?.length ?? 0;
        }

        public void Stop() => m_Playing = false;

        internal override void Tick(float dt) => m_Left -= dt;
    }
}
