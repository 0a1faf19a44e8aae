// Stand-in for UnityEngine's AnimationCurve and Keyframe: Hermite curves over keyframe tangents, clamped at the ends.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Keyframe
    {
        public float time;
        public float value;
        public float inTangent;
        public float outTangent;

        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time;
            this.value = value;
            this.inTangent = inTangent;
            this.outTangent = outTangent;
        }
    }

    [Serializable]
    public class AnimationCurve
    {
        // Sorted by time; a field so JsonUtility can fill it.
        public Keyframe[] keys = new Keyframe[0];

        public AnimationCurve()
        {
        }

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys;
        }

        public float Evaluate(float time)
        {
            if (null == keys || 0 == keys.Length)
            {
                return 0f;
            }
            // Unity's preWrapMode and postWrapMode are not modelled here. A time before the first
            // key or after the last one always gives that end key's value.
            if (time <= keys[0].time)
            {
                return keys[0].value;
            }
            for (int i = 1; i < keys.Length; i++)
            {
                Keyframe k0 = keys[i - 1];
                Keyframe k1 = keys[i];
                if (time > k1.time)
                {
                    continue;
                }
                float dt = k1.time - k0.time;
                float m0 = k0.outTangent * dt;
                float m1 = k1.inTangent * dt;
                if (dt <= 0f || float.IsInfinity(m0) || float.IsInfinity(m1))
                {
                    // An infinite tangent holds the value (a step).
                    return dt <= 0f ? k1.value : k0.value;
                }
                float s = (time - k0.time) / dt;
                float s2 = s * s;
                float s3 = s2 * s;
                return (2f * s3 - 3f * s2 + 1f) * k0.value + (s3 - 2f * s2 + s) * m0
                    + (-2f * s3 + 3f * s2) * k1.value + (s3 - s2) * m1;
            }
            return keys[keys.Length - 1].value;
        }
    }
}
