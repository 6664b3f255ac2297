using UnityEngine;

namespace LoveMath.Player
{
    /// Builds each scene's objects when SceneManager asks for it (Unity would load them from the scene files).
    public static class Scenes
    {
        public const string First = "Start";

        public static void RegisterPrefabs()
        {
        }

        public static bool Build(string name)
        {
            switch (name)
            {
                default: return false;
            }
        }
    }
}
