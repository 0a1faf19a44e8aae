// Stand-in for Unity Standard Assets' BlurOptimized image effect: a Behaviour that draws nothing.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class BlurOptimized : MonoBehaviour
    {
    }
}
