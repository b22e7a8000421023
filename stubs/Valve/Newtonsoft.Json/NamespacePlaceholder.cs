// Stand-in for the JSON library bundled with SteamVR (a device plug-in), not that library: the game only imports the namespace, so it holds one empty type.
namespace Valve.Newtonsoft.Json
{
    public static class NamespacePlaceholder
    {
    }
}
