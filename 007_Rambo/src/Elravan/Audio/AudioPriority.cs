/*
 * Priority categories for sounds, from Default through Music to Never.
 */
namespace Elravan.Audio;

public enum AudioPriority
{
    Default,
    Create,
    Effect,
    Shot,
    Destroy,
    Ambient,
    Music,
    Never
}
