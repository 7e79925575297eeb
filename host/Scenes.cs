// The host's scene table: builds each scene that the game loads from the game's real classes, a GameObject per root object
// with the components that this scene holds in the game. References left null are given by the engine stand-in (Engine.Build).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        static readonly Dictionary<string, Action> table = new Dictionary<string, Action>
        {
            ["splashCricket"] = Splash,
            ["MainMenu"] = MainMenu,
            ["GameSceneG"] = GameSceneG,
        };

        public static void Install()
        {
            Engine.BuildScenes = new[] { "splashCricket", "MainMenu", "GameSceneG" };
            Engine.SceneTable = Build;
        }

        static void Build(string name)
        {
            if (table.TryGetValue(name, out var make)) make();
            else Debug.LogError("Scene '" + name + "' is not in the host's scene table");
            Debug.Log("Scene " + name + " loaded");
        }

        static GameObject Root(string name, params Type[] components)
        {
            var go = new GameObject(name);
            foreach (var t in components) go.AddComponent(t);
            return go;
        }

        static GameObject Child(GameObject parent, string name, params Type[] components)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            foreach (var t in components) go.AddComponent(t);
            return go;
        }
    }
}
