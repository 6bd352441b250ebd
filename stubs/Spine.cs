// Stand-in for the Spine runtime: a skeleton keeps the animation of each track, and queued ones take
// over after their delay. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class AnimationState
    {
        readonly Dictionary<int, string> current = new Dictionary<int, string>();
        readonly List<(int track, string name, float delay)> queue = new List<(int, string, float)>();

        public void SetAnimation(int trackIndex, string animationName, bool loop)
        {
            queue.RemoveAll(e => e.track == trackIndex);
            current[trackIndex] = animationName;
        }

        public void AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            queue.Add((trackIndex, animationName, delay));
        }

        /// <summary>
        /// This gives the animation's name, or null for a track with none, unlike Spine, which
        /// returns a TrackEntry.
        /// </summary>
        public string GetCurrent(int trackIndex)
        {
            current.TryGetValue(trackIndex, out string name);
            return name;
        }

        internal void Update(float dt)
        {
            for (int i = 0; i < queue.Count; i++)
            {
                var e = queue[i];
                if (queue.FindIndex(q => q.track == e.track) != i) continue;
                queue[i] = e = (e.track, e.name, e.delay - dt);
                if (e.delay > 0) continue;
                current[e.track] = e.name;
                queue.RemoveAt(i--);
            }
        }
    }
}

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        public AnimationState state = new AnimationState();
        public string initialSkinName;

        void Update()
        {
            state.Update(Time.deltaTime);
        }
    }
}
