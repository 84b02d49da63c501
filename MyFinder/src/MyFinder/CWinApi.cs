using System;
using System.IO;

namespace MyFinder
{
    /// <summary>
    /// Informations sur les lecteurs (nom de volume, format, espace libre et total), lues par DriveInfo.
    /// </summary>
    public class CWinApi
    {
        public struct TVolInfo
        {
            /// <summary>Lecteur à interroger, ex. "C:\\"</summary>
            public string lecteur;
            public string volumeName;
            public string format;
            public double lpFreeBytesAvailable;
            public double lpTotalNumberOfBytes;
        }

        /// <summary>
        /// Remplit le nom, le format et les tailles du lecteur vol.lecteur.
        /// Retourne false si le lecteur n'existe pas ou n'est pas prêt.
        /// </summary>
        public static bool GetDiskAllInfos(ref TVolInfo vol)
        {
            try
            {
                DriveInfo d = new DriveInfo(vol.lecteur);
                if (!d.IsReady)
                    return false;
                vol.volumeName = d.VolumeLabel;
                vol.format = d.DriveFormat;
                vol.lpFreeBytesAvailable = d.AvailableFreeSpace;
                vol.lpTotalNumberOfBytes = d.TotalSize;
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Mêmes arguments que GetDiskFreeSpaceEx de kernel32 : espace libre pour l'appelant,
        /// taille totale, espace libre total.
        /// </summary>
        public static bool GetDiskFreeSpaceEx(string lecteur, ref long lpFreeBytesAvailable, ref long lpTotalNumberOfBytes, ref long lpTotalNumberOfFreeBytes)
        {
            try
            {
                DriveInfo d = new DriveInfo(lecteur);
                if (!d.IsReady)
                    return false;
                lpFreeBytesAvailable = d.AvailableFreeSpace;
                lpTotalNumberOfBytes = d.TotalSize;
                lpTotalNumberOfFreeBytes = d.TotalFreeSpace;
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
