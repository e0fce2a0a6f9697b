// Stand-in for Unity's scene management (not Unity's code): scenes are not written here, so
// loading one records and prints its name.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static readonly List<string> cargadas = new List<string>();

        /// <summary>The names of the scenes loaded since the scene was last emptied.</summary>
        public static IReadOnlyList<string> Loaded => cargadas;

        public static void LoadScene(string sceneName)
        {
            cargadas.Add(sceneName);
            Console.WriteLine("Escena cargada: " + sceneName);
        }
    }
}
