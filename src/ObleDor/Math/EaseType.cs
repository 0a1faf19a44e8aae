/*
 * Curves of Ease; GetEaseFunction returns EaseLinear for Linear and unlisted values.
 */
namespace ObleDor.Math
{
    public enum EaseType
    {
        Linear,
        QuadIn,
        QuadOut,
    }
}
