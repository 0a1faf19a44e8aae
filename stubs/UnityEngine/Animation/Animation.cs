// Stand-in for UnityEngine's legacy Animation component: it keeps the name of the clip last played.
namespace UnityEngine
{
    public class Animation : Behaviour
    {
        internal string playing;

        public bool Play(string animation)
        {
            playing = animation;
            return true;
        }
    }
}
