// Plain stand-in for the Unity engine: Sprite (only what the game calls).
namespace UnityEngine
{
    /// <summary>An image asset; only its name matters here.</summary>
    public class Sprite : Object
    {
    }
}
