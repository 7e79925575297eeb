// The start: builds the first scene, runs the frame loop and reads typed commands from standard input (see README).
using System;
using UnityEngine;

namespace Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Scenes.Install();
            Engine.LoadScene(Engine.BuildScenes[0]);
            Engine.RunFrames(1);
            var commands = new Commands(Console.Out);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (!commands.Run(line)) break;
            }
            Engine.SendApplicationMessage("OnApplicationPause", true);
            return 0;
        }
    }
}
