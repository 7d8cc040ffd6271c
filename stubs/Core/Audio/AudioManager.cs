// Stand-in for the audio device (Core.Audio.AudioManager): nothing is heard.
using Core.Utils;

namespace Core.Audio
{
    /// <summary>
    /// Plays the game's sound clips by name.
    /// </summary>
    public class AudioManager : MonoSingleton<AudioManager>
    {
        protected override void Init()
        {
        }

        public void PlayOneShot(string clip, int channel = 0, float volume = 1f)
        {
        }
    }
}
