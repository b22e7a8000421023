// Stand-in for UnityEditor (the engine's editor), not the editor itself: an empty namespace, as the game only names it in a using.
namespace UnityEditor
{
    internal static class EditorPlaceholder
    {
    }
}
