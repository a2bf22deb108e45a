/*
 * Event data carrying the SoundId to play, read-only after construction.
 */
using System;
using ElriLix.Geneva.Common.Services;

namespace ElriLix.Geneva.Toutatis.WinCE
{
    public class PlaySoundEventArgs : EventArgs
    {
        public PlaySoundEventArgs(SoundId soundId)
        {
            SoundId = soundId;
        }

        public SoundId SoundId { get; private set; }
    }
}
