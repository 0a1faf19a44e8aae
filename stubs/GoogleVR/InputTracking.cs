// Stand-in for UnityEngine.VR head tracking (the members the game calls): no headset here, so the head never turns.
namespace UnityEngine.VR
{
    public enum VRNode
    {
        LeftEye,
        RightEye,
        CenterEye,
        Head
    }

    public static class InputTracking
    {
        public static Quaternion GetLocalRotation(VRNode node)
        {
            return Quaternion.identity;
        }
    }
}
