namespace ElriLix.Geneva.Common.Services
{
    /// <summary>
    /// Provides service to play different sounds.
    /// </summary>
    public interface ISoundsPlayer
    {
        /// <summary>
        /// Configures the key press sound.
        /// </summary>
        /// <param name="enable">True to enable otherwise false.</param>
        void ConfigureKeyPressSound(bool enable);

        /// <summary>
        /// Plays the sound.
        /// </summary>
        void PlaySound(SoundId sound);

        /// <summary>
        /// Plays the sound even with keypress sound off
        /// </summary>
        /// <param name="sound">The sound.</param>
        void ForcePlaySound(SoundId sound);
    }
}
