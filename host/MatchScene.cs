// The match scene ("GameSceneG") of the host's scene table.
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        static void GameSceneG()
        {
            Root("Main Camera", typeof(Camera), typeof(AudioListener)).tag = "MainCamera";
        }
    }
}
