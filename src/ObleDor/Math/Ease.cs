/*
 * Easing functions from one value to another; t is clamped to 0..1, so each ends exactly at "to".
 */
namespace ObleDor.Math
{
    public static class Ease
    {
        public delegate float EaseFunc(float from, float to, float t);

        /// <summary>
        /// Linear and any type without its own case fall to the default and ease linearly.
        /// </summary>
        public static EaseFunc GetEaseFunction(EaseType easeType)
        {
            switch (easeType)
            {
                case EaseType.QuadIn: return EaseQuadIn;
                case EaseType.QuadOut: return EaseQuadOut;
                default: return EaseLinear;
            }
        }

        public static float EaseLinear(float from, float to, float t)
        {
            return from + (to - from) * Clamp01(t);
        }

        public static float EaseQuadIn(float from, float to, float t)
        {
            t = Clamp01(t);
            // Starts slowly and speeds up: from 0 to 10 at t 0.5 gives 0 + 10 * 0.25 = 2.5.
            return from + (to - from) * t * t;
        }

        public static float EaseQuadOut(float from, float to, float t)
        {
            t = Clamp01(t);
            // Fast start, slow finish: from 0 to 10 at t 0.5 gives 10 * 0.5 * 1.5 = 7.5.
            return from + (to - from) * t * (2f - t);
        }

        private static float Clamp01(float t)
        {
            return t < 0f ? 0f : (t > 1f ? 1f : t);
        }
    }
}
