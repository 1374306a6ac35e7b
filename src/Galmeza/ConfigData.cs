/*
 * Holds settings: integer language and graphic quality values and four float volume levels.
 */
namespace Galmeza
{
    using System.Runtime.CompilerServices;

    public struct ConfigData
    {
        public int language;
        public float masterVolume;
        public float bgmVolume;
        public float seVolume;
        public float voiceVolume;
        public int graphicQuality;
    }
}
