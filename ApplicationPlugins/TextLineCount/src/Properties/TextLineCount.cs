/*
 * Fixed plugin metadata served as static properties, each returning a constant literal, so the
 * values never change at run time.
 */
namespace TextLineCount.Properties
{
    /// <summary>
    /// Textes du plugin lus par CTextLineCount (la ressource d'origine manque)
    /// </summary>
    internal class TextLineCount
    {
        internal static string PluginName { get { return "TextLineCount"; } }
        internal static string PluginDescription { get { return "Compte les lignes des fichiers texte"; } }
        /// <summary>
        /// The extension, its description and the author are empty strings rather than null.
        /// </summary>
        internal static string PluginExtension { get { return ""; } }
        internal static string PluginExtensionDescription { get { return ""; } }
        internal static string PluginVersion { get { return "1.0"; } }
        internal static string PluginAuthor { get { return ""; } }
    }
}
