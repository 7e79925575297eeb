// The splash and main-menu scenes of the host's scene table.
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        static void Splash()
        {
            Root("Main Camera", typeof(Camera), typeof(AudioListener)).tag = "MainCamera";
            Root("SfxClips", typeof(SfxClips));
        }

        static void MainMenu()
        {
            Root("Main Camera", typeof(Camera), typeof(AudioListener)).tag = "MainCamera";
        }
    }
}
