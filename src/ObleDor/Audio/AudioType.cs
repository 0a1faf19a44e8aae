/*
 * Sound categories that each have a volume; the wind reads Ambient.
 */
namespace ObleDor.Audio
{
    public enum AudioType
    {
        Master,
        Music,
        Sfx,
        Ambient,
        Voice,
    }
}
