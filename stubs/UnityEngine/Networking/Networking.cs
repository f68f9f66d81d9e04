// Part of the stand-in for the Unity engine: the UnityEngine.Networking namespace, which a game file imports without
// using anything from it (so it only needs to exist).
namespace UnityEngine.Networking
{
    /// <summary>Unused by the game; present so that "using UnityEngine.Networking;" compiles.</summary>
    public static class NetworkingNamespace { }
}
