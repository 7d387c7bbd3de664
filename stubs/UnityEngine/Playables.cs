// Stand-in for UnityEngine.Playables: a timeline director that only records whether it plays.
namespace UnityEngine.Playables
{
    public class PlayableDirector : Behaviour
    {
        public bool playing { get; private set; }
        public void Play() => playing = true;
        public void Stop() => playing = false;
    }
}
