/*
 * Bit flags tagging audio that can be combined: Sound | Music gives 3.
 */
using System;

namespace Elravan.Audio;

[Flags]
public enum AudioTags
{
    Sound = 1,
    Music = 2,
    Chest = 4
}
