using System.Threading.Tasks;

namespace Soltetia.BELVERIX.DorreRo.Services
{
    /// <summary>
    /// Effects play from files found under SoundPath. EffectsOn and EffectsVolume apply to every
    /// sound, and PlaySound reports success as a bool.
    /// </summary>
    public interface IAudioService
    {
        /// <summary>
        /// plays a sound asynchronously
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        Task<bool> PlaySound(string filename);
        /// <summary>
        /// Used to turn on and off sounds
        /// </summary>
        bool EffectsOn { get; set; }
        /// <summary>
        /// Set volume for sound effects
        /// </summary>
        float EffectsVolume { get; set; }
        /// <summary>
        /// Sets the path that it should look for files
        /// </summary>
        string SoundPath { get; set; }
    }
}
