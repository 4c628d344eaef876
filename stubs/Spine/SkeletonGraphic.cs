// Stand-in for the Spine runtime's UI skeleton (a renderer): the animation state remembers which
// animation plays on each track.
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class TrackEntry
    {
        public string animation;
    }

    public class AnimationState
    {
        public Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            TrackEntry entry = new TrackEntry { animation = animationName };
            tracks[trackIndex] = entry;
            return entry;
        }
    }
}

namespace Spine.Unity
{
    public class SkeletonGraphic : MonoBehaviour
    {
        private AnimationState state = new AnimationState();

        public AnimationState AnimationState
        {
            get { return state; }
        }
    }
}
