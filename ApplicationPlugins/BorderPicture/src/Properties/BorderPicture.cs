/*
 * Constant texts for the plugin, each a static read-only property: its name, a description of
 * framing pictures with a white border and a shadow, and a version.
 */
namespace BorderPicture.Properties
{
    /// <summary>
    /// Textes du plugin lus par CBorderPicture (la ressource d'origine manque)
    /// </summary>
    internal class BorderPicture
    {
        internal static string PluginName { get { return "BorderPicture"; } }
        internal static string PluginDescription { get { return "Encadre les images d'une bordure blanche et d'une ombre"; } }
        internal static string PluginExtension { get { return ""; } }
        internal static string PluginExtensionDescription { get { return ""; } }
        internal static string PluginVersion { get { return "1.0"; } }
        internal static string PluginAuthor { get { return ""; } }
    }
}
