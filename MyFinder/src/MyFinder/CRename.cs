/*
 * Holds the settings of a multiple rename as public fields with no logic: counter start, step and
 * current value, name and extension pieces, a format string and search/replace options.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using IxlaTra.Win32;

namespace MyFinder
{
    /// <summary>
    /// Renommage Multiple.
    /// </summary>
    public class CRename
    {
        public int _cptDebut;
        public int _cptPas;
        public int _cptActu;
        /// <summary>
        /// Strings start as "" rather than null, so readers can concatenate or compare them without
        /// null checks.
        /// </summary>
        public String _nom = "";  // NOM::REP
        public String _nom1 = "";   //  ::NOM
        public String _nom2 = "";   // EX ::NOM::EX 
        public String _nom3 = "";   //  ::EX::NOM
        public String _nom4 = "";   //  ::NOM::EX::
        public String _ext = "";  // EXT::
        public String _ext1 = "";   // ::EXT
        public String _ext2 = "";   // EX ::EXT::EX
        public String _ext3 = "";   // ::EX::EXT
        public String _ext4 = "";   // ::EXT::EX::
        public String _format = "";
        public bool searchreplaceOnName = false;
        public bool searchreplaceOnExt = false;
        public String search = "";
        public String replace = "";
        public bool searchreplaceRegEx = false;

        public CRename()
		{
		}
    }
}
