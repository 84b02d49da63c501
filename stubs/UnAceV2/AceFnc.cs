// Stand-in for AceV2.dll, the native Windows ACE compression DLL that AceWrap (AceDllWrapped)
// calls through AceFnc. No archive is written here: every call answers as the DLL does when it
// cannot open the archive for writing (ACEDLL_ERROR_OPENING_ARCHIVE_WRITE).
using System;
using System.Runtime.InteropServices;

namespace DllData
{
    public class AceFnc
    {
        [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi, Pack=1)]
        public struct sACEV20CompressionStruc
        {
            public bool DoUse;
        }

        [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi, Pack=1)]
        public struct sACECompressParamsStruc
        {
            public int Level;
            public int Dictionary;
            public sACEV20CompressionStruc V20Compression;
        }

        [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi, Pack=1)]
        public struct sACEDeleteStruc
        {
            public sACEFilesStruc Files;
            public string DecryptPassword;
            public sACECompressParamsStruc CompressParams;
            public int TimeSet;
        }

        [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi, Pack=1)]
        public struct sACEAddStruc
        {
            public sACEFilesStruc Files;
            public string DestinationDir;
            public int Mode;
            public int SavePath;
            public string EncryptPassword;
            public string DecryptPassword;
            public sACECompressParamsStruc CompressParams;
            public int VolumeSize;
            public bool MainComment;
            public bool Solid;
            public bool Lock;
            public bool RecoveryRecord;
            public string SFXName;
            public int TimeSet;
        }

        [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi, Pack=1)]
        public struct sACERepairStruc
        {
            public string RepairedArchiveName;
        }

        [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi, Pack=1)]
        public struct sACESetCommentsStruc
        {
            public sACEFilesStruc Files;
            public int TimeSet;
        }

        [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi, Pack=1)]
        public struct sACEEncryptFilesStruc
        {
            public sACEFilesStruc Files;
            public string EncryptPassword;
            public string DecryptPassword;
            public int TimeSet;
        }

        [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi, Pack=1)]
        public struct sACEAddSFXStruc
        {
            public string SFXArchiveName;
            public int TimeSet;
        }

        [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi, Pack=1)]
        public struct sACELockStruc
        {
            public int TimeSet;
        }

        [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi, Pack=1)]
        public struct sACEAddRecoveryRecordStruc
        {
            public int TimeSet;
        }

        /// <summary>
        /// Ignores ArchiveName and the ref structure, leaves the structure unchanged and raises no
        /// callback. The DLL's ACEDelete, by contrast, removes the files it is given and reports
        /// progress through the callbacks set at init.
        /// </summary>
        public static int ACEDelete(string ArchiveName, ref sACEDeleteStruc Delete)
        {
            return ErrorCodeDef.ACEDLL_ERROR_OPENING_ARCHIVE_WRITE;
        }

        public static int ACEAdd(string ArchiveName, ref sACEAddStruc Add)
        {
            return ErrorCodeDef.ACEDLL_ERROR_OPENING_ARCHIVE_WRITE;
        }

        public static int ACERepair(string ArchiveName, ref sACERepairStruc Repair)
        {
            return ErrorCodeDef.ACEDLL_ERROR_OPENING_ARCHIVE_WRITE;
        }

        public static int ACESetComments(string ArchiveName, ref sACESetCommentsStruc SetComments)
        {
            return ErrorCodeDef.ACEDLL_ERROR_OPENING_ARCHIVE_WRITE;
        }

        public static int ACEEncryptFiles(string ArchiveName, ref sACEEncryptFilesStruc EncryptFiles)
        {
            return ErrorCodeDef.ACEDLL_ERROR_OPENING_ARCHIVE_WRITE;
        }

        public static int ACEAddSFX(string ArchiveName, ref sACEAddSFXStruc AddSFX)
        {
            return ErrorCodeDef.ACEDLL_ERROR_OPENING_ARCHIVE_WRITE;
        }

        public static int ACELock(string ArchiveName, ref sACELockStruc Lock)
        {
            return ErrorCodeDef.ACEDLL_ERROR_OPENING_ARCHIVE_WRITE;
        }

        public static int ACEAddRecoveryRecord(string ArchiveName, ref sACEAddRecoveryRecordStruc AddRecoveryRecord)
        {
            return ErrorCodeDef.ACEDLL_ERROR_OPENING_ARCHIVE_WRITE;
        }
    }
}
