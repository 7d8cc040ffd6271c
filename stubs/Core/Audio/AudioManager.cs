// Stand-in for the audio device (Core.Audio.AudioManager): nothing is heard; it only remembers
// the clip it played last.
using Core.Utils;

namespace Core.Audio
{
    /// <summary>
    /// Plays the game's sound clips by name.
    /// </summary>
    public class AudioManager : MonoSingleton<AudioManager>
    {
        private string m_lastPlayed;

        protected override void Init()
        {
        }

        public string LastPlayed
        {
            get { return m_lastPlayed; }
        }

        public void PlayOneShot(string clip, int channel = 0, float volume = 1f)
        {
            m_lastPlayed = clip;
        }
    }
}
