using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Example
{
    /// <summary>
    /// The host's part of a Unity player: registers the scenes, loads the first one, runs frames and
    /// turns typed commands into button presses.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            Scenes.Register();
            SceneManager.LoadScene(0);
            Host.RunFrame();

            string line;
            while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
            {
                Commands.Run(line);
            }
        }
    }
}
