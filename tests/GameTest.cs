using System;
using System.IO;
using System.Reflection;
using Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is one global world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Starts each test as a new user would: PlayerPrefs cleared, the world emptied, the example's
    /// scenes registered and scene 0 loaded. Commands run as typed into the example.
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        readonly StringWriter output = new StringWriter();
        readonly TextWriter console = Console.Out;

        protected GameTest()
        {
            Host.Reset();
            PlayerPrefs.DeleteAll();
            Console.SetOut(output);
            Scenes.Register();
            SceneManager.LoadScene(0);
            Host.RunFrame();
        }

        public void Dispose()
        {
            Console.SetOut(console);
        }

        /// <summary>
        /// What the game printed since the last call.
        /// </summary>
        protected string Printed()
        {
            string text = output.ToString();
            output.GetStringBuilder().Clear();
            return text;
        }

        protected static void Run(params string[] lines)
        {
            foreach (string line in lines)
            {
                Commands.Run(line);
            }
        }

        protected static GameObject Find(string name)
        {
            return Commands.Find(name);
        }

        protected static T Get<T>(string name) where T : Component
        {
            return Find(name).GetComponent<T>();
        }

        protected static string TextOf(string name)
        {
            return Get<Text>(name).text;
        }

        protected static bool Shown(string name)
        {
            return Find(name).activeInHierarchy;
        }

        /// <summary>
        /// Calls a private method of the game, as an outside service's callback would.
        /// </summary>
        protected static void Callback(object target, string method, params object[] args)
        {
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
        }
    }
}
