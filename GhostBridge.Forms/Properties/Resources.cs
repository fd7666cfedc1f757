// The program's icon and logo, read from embedded files. The real art is not in the project:
// GhostBridgeIcon.ico and GhostBridge.png are blank placeholders.
namespace GhostBridge.Forms.Properties;

internal static class Resources
{
    internal static Icon GhostBridgeIcon => new Icon(Open("GhostBridgeIcon.ico"));

    internal static Image GhostBridge => Image.FromStream(Open("GhostBridge.png"));

    private static Stream Open(string name) =>
        typeof(Resources).Assembly.GetManifestResourceStream(name)!;
}
