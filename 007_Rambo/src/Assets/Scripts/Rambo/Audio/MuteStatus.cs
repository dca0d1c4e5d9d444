using System;

namespace Assets.Scripts.Rambo.Audio
{
    /// <summary>
    /// How a group of sounds is muted. Mute silences it; DisablePlaying makes a muted group not
    /// start new sounds at all, where without it they play on silently (so unmuting music resumes
    /// it in place).
    /// </summary>
    [Flags]
    public enum MuteStatus
    {
        None = 0,
        Mute = 1,
        DisablePlaying = 2
    }
}
