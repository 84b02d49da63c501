// Stand-in for UnAceV2.dll, the native Windows ACE extraction DLL that AceWrap (AceDllWrapped)
// calls through UnAceFnc. ACE archives are not decoded here: the DLL starts, and every archive call
// answers as the DLL does when it cannot open the archive (ACEDLL_ERROR_OPENING_ARCHIVE_READ).
using System;
using System.Runtime.InteropServices;

namespace DllData
{
    public class UnAceFnc
    {
        [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi, Pack=1)]
        public struct sACEInitDllStruc
        {
            public sACEGlobalDataStruc GlobalData;
        }

        [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi, Pack=1)]
        public struct sACEReadArchiveDataStruc
        {
            public IntPtr ArchiveData;
        }

        [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi, Pack=1)]
        public struct sACEListStruc
        {
            public sACEFilesStruc Files;
        }

        [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi, Pack=1)]
        public struct sACETestStruc
        {
            public sACEFilesStruc Files;
            public string DecryptPassword;
        }

        [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi, Pack=1)]
        public struct sACEExtractStruc
        {
            public sACEFilesStruc Files;
            public string DestinationDir;
            public int ExcludePath;
            public string DecryptPassword;
        }

        /// <summary>
        /// Nothing to set up here: the DLL starts (0).
        /// </summary>
        public static int ACEInitDll(IntPtr DllData)
        {
            return 0;
        }

        /// <summary>
        /// ArchiveData stays IntPtr.Zero: no archive data could be read.
        /// </summary>
        public static int ACEReadArchiveData(string ArchiveName, ref sACEReadArchiveDataStruc ArchiveData)
        {
            return ErrorCodeDef.ACEDLL_ERROR_OPENING_ARCHIVE_READ;
        }

        public static int ACEList(string ArchiveName, ref sACEListStruc List)
        {
            return ErrorCodeDef.ACEDLL_ERROR_OPENING_ARCHIVE_READ;
        }

        public static int ACETest(string ArchiveName, ref sACETestStruc Test)
        {
            return ErrorCodeDef.ACEDLL_ERROR_OPENING_ARCHIVE_READ;
        }

        public static int ACEExtract(string ArchiveName, ref sACEExtractStruc Extract)
        {
            return ErrorCodeDef.ACEDLL_ERROR_OPENING_ARCHIVE_READ;
        }
    }
}
