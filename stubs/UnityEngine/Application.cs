// Plain stand-in for the Unity engine: Application (only what the game calls).
using System;

namespace UnityEngine
{
    public static class Application
    {
        public static string identifier { get { return "com.example.game"; } }

        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
            Host.Quit();
        }

        /// <summary>Prints the address instead of opening it.</summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("Open URL: " + url);
        }
    }
}
