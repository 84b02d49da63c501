// Stand-in for the declarations of the ACE archive DLLs (UnAceV2.dll, AceV2.dll) that
// AceDllWrapped reads: the shared structures, the callback delegates and the code constants.
// Only the members AceWrap names, written from AceWrap's own code; the values are this stand-in's
// own (distinct within each switch of AceWrap, apart from the plain numbers it compares).
using System;
using System.Runtime.InteropServices;

namespace DllData
{
    public delegate int dACEInfoCallback(IntPtr Info);
    public delegate int dACEErrorCallback(IntPtr Error);
    public delegate int dACERequestCallback(IntPtr Request);
    public delegate int dACEStateCallback(IntPtr State);

    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi, Pack=1)]
    public struct sACECommentBufStruc
    {
        public IntPtr Buf;
        public int BufSize;
    }

    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi, Pack=1)]
    public struct sACEGlobalDataStruc
    {
        public sACECommentBufStruc Comment;
        public int MaxArchiveTestBytes;
        public int MaxFileBufSize;
        public string TempDir;
        public string DecryptPassword;
        public dACEInfoCallback InfoCallbackProc;
        public dACEErrorCallback ErrorCallbackProc;
        public dACERequestCallback RequestCallbackProc;
        public dACEStateCallback StateCallbackProc;
    }

    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi, Pack=1)]
    public struct sACEArchiveDataStruc
    {
        public string ArchiveName;
    }

    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi, Pack=1)]
    public struct sACEFileDataStruc
    {
        public string SourceFileName;
        public long Size;
        public long CompressedSize;
    }

    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi, Pack=1)]
    public struct sACEProgressDataStruc
    {
        public long FileProcessedSize;
        public long FileSize;
        public long TotalProcessedSize;
        public long TotalSize;
    }

    /// <summary>
    /// Files chosen for an operation.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi, Pack=1)]
    public struct sACEFilesStruc
    {
        public string SourceDir;
        public string FileList;
        public string ExcludeList;
        public bool FullMatch;
        public bool RecurseSubDirs;
    }

    // Every callback structure begins with the same part (StructureType, Code, Operation,
    // GlobalData), so AceWrap may read one pointer as any of them.
    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi, Pack=1)]
    public struct sACECallbackGlobalStruc
    {
        public int StructureType;
        public int Code;
        public int Operation;
        public IntPtr GlobalData;
    }

    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi, Pack=1)]
    public struct sACECallbackArchiveStruc
    {
        public int StructureType;
        public int Code;
        public int Operation;
        public IntPtr GlobalData;
        public IntPtr ArchiveData;
    }

    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi, Pack=1)]
    public struct sACECallbackArchivedFileStruc
    {
        public int StructureType;
        public int Code;
        public int Operation;
        public IntPtr GlobalData;
        public IntPtr ArchiveData;
        public IntPtr FileData;
    }

    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi, Pack=1)]
    public struct sACECallbackRealFileStruc
    {
        public int StructureType;
        public int Code;
        public int Operation;
        public IntPtr GlobalData;
        public IntPtr ArchiveData;
        public string FileName;
    }

    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi, Pack=1)]
    public struct sACECallbackSpaceStruc
    {
        public int StructureType;
        public int Code;
        public int Operation;
        public IntPtr GlobalData;
        public IntPtr ArchiveData;
        public string Directory;
    }

    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi, Pack=1)]
    public struct sACECallbackSFXFileStruc
    {
        public int StructureType;
        public int Code;
        public int Operation;
        public IntPtr GlobalData;
        public IntPtr ArchiveData;
        public string SFXFileName;
    }

    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi, Pack=1)]
    public struct sACECallbackCopyStruc
    {
        public int StructureType;
        public int Code;
        public int Operation;
        public IntPtr GlobalData;
    }

    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi, Pack=1)]
    public struct sACECallbackProgressStruc
    {
        public int StructureType;
        public int Code;
        public int Operation;
        public IntPtr GlobalData;
        public IntPtr ProgressData;
    }

    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi, Pack=1)]
    public struct sACECallbackCRCCheckStruc
    {
        public int StructureType;
        public int Code;
        public int Operation;
        public IntPtr GlobalData;
        public bool CRCOk;
    }

    public class InfoCodeDef
    {
        public const int ACE_INFO_CREATING_LIST = 0;
        public const int ACE_INFO_CREATED_LIST = 1;
        public const int ACE_INFO_FILE_INSERTED = 2;
        public const int ACE_INFO_KEY_IS_GENERAL = 3;
        public const int ACE_INFO_CREATING_TEMP = 4;
        public const int ACE_INFO_CREATED_TEMP = 5;
        public const int ACE_INFO_ADDING_RECOVERY = 6;
        public const int ACE_INFO_ADDED_RECOVERY = 7;
        public const int ACE_INFO_UNPROTECTING = 8;
        public const int ACE_INFO_NO_RECOVERY = 9;
        public const int ACE_INFO_RECOVERED = 10;
        public const int ACE_INFO_NOT_DAMAGED = 11;
        public const int ACE_INFO_HEADER_FOUND = 12;
        public const int ACE_INFO_SORTING_LIST = 13;
        public const int ACE_INFO_SORTED_LIST = 14;
        public const int ACE_INFO_COPIED_FILE = 15;
        public const int ACE_INFO_COPYING_FILE = 16;
    }

    public class ErrorCodeDef
    {
        // global
        public const int ACEDLL_ERROR_NOT_ENOUGH_MEMORY = 100;
        public const int ACEDLL_ERROR_DETERMINING_FREE_SPACE = 101;
        // archive
        public const int ACEDLL_ERROR_INVALID_ARCHIVE = 200;
        public const int ACEDLL_ERROR_OPENING_ARCHIVE_READ = 201;
        public const int ACEDLL_ERROR_READING_ARCHIVE = 202;
        public const int ACEDLL_ERROR_DAMAGED_ARCHIVE = 203;
        public const int ACEDLL_ERROR_NO_FILES = 204;
        public const int ACEDLL_ERROR_NO_ACEARCHIVE = 205;
        public const int ACEDLL_ERROR_ARCHIVE_READ_ONLY = 206;
        public const int ACEDLL_ERROR_ARCHIVE_LOCKED = 207;
        public const int ACEDLL_ERROR_DAMAGED_RECOVERY_RECORD = 208;
        public const int ACEDLL_ERROR_FILE_EXISTS = 209;
        public const int ACEDLL_ERROR_OPENING_REPAIRED_ARCHIVE = 210;
        public const int ACEDLL_ERROR_OPENING_ARCHIVE_WRITE = 211;
        public const int ACEDLL_ERROR_WRITING_ARCHIVE = 212;
        public const int ACEDLL_ERROR_ALREADY_SELFEXTRACTING = 213;
        public const int ACEDLL_ERROR_SFX_WITH_VOLUMES = 214;
        public const int ACEDLL_ERROR_CREATING_TEMP = 215;
        // archived file
        public const int ACEDLL_ERROR_NAME_USED = 300;
        public const int ACEDLL_ERROR_WRITING_FILE = 301;
        public const int ACEDLL_ERROR_OPENING_FILE_WRITE = 302;
        public const int ACEDLL_ERROR_CREATING_FILE = 303;
        public const int ACEDLL_ERROR_CRC_ERROR = 304;
        public const int ACEDLL_ERROR_READING_FILE = 305;
        public const int ACEDLL_ERROR_OPENING_FILE_READ = 306;
        public const int ACEDLL_ERROR_NAME_TOO_LONG = 307;
        public const int ACEDLL_ERROR_CRC_ERROR_COMPRESSING = 308;
        public const int ACEDLL_ERROR_NAME_COLLISION = 309;
        // real file
        public const int ACEDLL_ERROR_DELETE_FILE = 400;
        // space
        public const int ACEDLL_ERROR_SPACE_TEMP = 500;
        public const int ACEDLL_ERROR_SPACE_DESTDIR = 501;
        // SFX file
        public const int ACEDLL_ERROR_READING_SFX_FILE = 600;
    }

    public class RequestCodeDef
    {
        // archive
        public const int ACEDLL_REQUEST_NEXT_VOLUME = 700;
        public const int ACEDLL_REQUEST_DOSOLID = 701;
        public const int ACEDLL_OVERWRITE = 702;
        // archived file
        public const int ACEDLL_REQUESTOVERWRITE = 710;
        public const int ACEDLL_REQUESTDECRYPT = 711;
        public const int ACEDLL_REQUESTHEADERDAMAGED = 712;
    }

    public class GCallStructDef
    {
        // structure types (AceWrap compares 7 for progress and 8 for CRC as plain numbers)
        public const int GLOBALCALLBACK_TYPE = 0;
        public const int ARCHIVECALLBACK_TYPE = 1;
        public const int ARCHIVEDFILECALLBACK_TYPE = 2;
        public const int REALFILECALLBACK_TYPE = 3;
        public const int SPACECALLBACK_TYPE = 4;
        public const int SFXERRORCALLBACK_TYPE = 5;
        // state callback codes
        public const int STATECALLBACK_START_ARCHIVE = 0;
        public const int STATECALLBACK_START_FILE = 1;
        public const int STATECALLBACK_PROGRESS = 2;
        public const int STATECALLBACK_CRCCHECK = 3;
    }

    public class OperationDef
    {
        public const int OperationList = 0;
        public const int OperationTest = 1;
        public const int OperationAnalyze = 2;
        public const int OperationExtract = 3;
        public const int OperationAdd = 4;
        public const int OperationRepack = 5;
        public const int OperationDelete = 6;
        public const int OperationRepair = 7;
        public const int OperationSearch = 8;
        public const int OperationSearchRec = 9;
        public const int OperationUnprotect = 10;
        public const int OperationProtect = 11;
        public const int OperationComment = 12;
        public const int OperationMakeSFX = 13;
        public const int OperationLock = 14;
        public const int OperationEncrypt = 15;
        public const int OperationIgnore = 16;
        public const int OperationKeep = 17;
    }
}
