using System.Runtime.InteropServices;

namespace IxlaTra.Fichier
{
    /// <summary>
    /// Classe permettant d'écrire dans un fichier Ini
    /// </summary>
    public class DravolixIniFile
    {
        /// <summary>
        /// No CharSet is given, so strings marshal as ANSI and the call binds to
        /// WritePrivateProfileStringA.
        /// </summary>
        [DllImport("kernel32")]
        static extern int WritePrivateProfileString(string iniSection, string iniKey, string iniValue, string iniFilePath);
        
        /// <summary>
        /// Ecris dans une clé de la section spécifié, la valeur 
        /// </summary>
        /// <param name="iniSection">Section</param>
        /// <param name="iniKey">Clé</param>
        /// <param name="iniValue">Valeur</param>
        /// <param name="iniFilePath">Chemin de l'objet Ini</param>
        public static void WriteValue(string iniSection, string iniKey, string iniValue, string iniFilePath)
        {
            // The Win32 result is discarded. A null key deletes the whole section and a null value
            // deletes the key.
            WritePrivateProfileString(iniSection, iniKey, iniValue, iniFilePath);
        }
    }
}
