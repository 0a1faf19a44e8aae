// Stand-in for UnityEngine's legacy Animation component: it plays nothing.
namespace UnityEngine
{
    public class Animation : Behaviour
    {
        public bool Play(string animation)
        {
            return true;
        }
    }
}
