// Stand-in for UnityEngine's Gradient and its keys: colour and alpha blended linearly between keys.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct GradientColorKey
    {
        public Color color;
        public float time;

        public GradientColorKey(Color color, float time)
        {
            this.color = color;
            this.time = time;
        }
    }

    [Serializable]
    public struct GradientAlphaKey
    {
        public float alpha;
        public float time;

        public GradientAlphaKey(float alpha, float time)
        {
            this.alpha = alpha;
            this.time = time;
        }
    }

    [Serializable]
    public class Gradient
    {
        // Sorted by time; fields so JsonUtility can fill them. A new gradient is plain white.
        public GradientColorKey[] colorKeys = { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };
        public GradientAlphaKey[] alphaKeys = { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) };

        public Color Evaluate(float time)
        {
            Color c = Color.white;
            int i = Segment(colorKeys.Length, k => colorKeys[k].time, time, out float t);
            if (i >= 0)
            {
                c = Color.Lerp(colorKeys[i].color, colorKeys[Math.Min(i + 1, colorKeys.Length - 1)].color, t);
            }
            i = Segment(alphaKeys.Length, k => alphaKeys[k].time, time, out t);
            c.a = i < 0 ? 1f : Mathf.Lerp(alphaKeys[i].alpha, alphaKeys[Math.Min(i + 1, alphaKeys.Length - 1)].alpha, t);
            return c;
        }

        // The key at or before time (-1 if none) and how far time lies towards the next key.
        private static int Segment(int count, Func<int, float> timeOf, float time, out float t)
        {
            t = 0f;
            if (0 == count)
            {
                return -1;
            }
            int i = 0;
            while (i + 1 < count && timeOf(i + 1) <= time)
            {
                i++;
            }
            if (i + 1 < count)
            {
                t = Mathf.InverseLerp(timeOf(i), timeOf(i + 1), time);
            }
            return i;
        }
    }
}
