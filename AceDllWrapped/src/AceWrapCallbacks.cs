/*
 * Handles the callbacks that a native archive library makes, and wraps that library's operations.
 * CallAceInitDll fills the static DllData init structure with buffer limits, a comment buffer, a
 * temp directory and four delegates (InfoProc, ErrorProc, RequestProc, StateProc), copies it to
 * unmanaged memory and passes the pointer to ACEInitDll. Each callback gets a pointer to a
 * callback structure. The dispatcher reads the shared global header from that pointer, then reads
 * the same pointer again as the structure that StructureType names, and hands it to a handler that
 * prints a message and returns an int: 0 for known codes, 2 for unknown ones, or UserPrompt's
 * result. The Call* methods build a parameter structure for one operation, log the call through
 * OutFunctionCall, call the native function and turn its int result into a bool through
 * OutFunctionResult. The comment buffer written by SetCommentBuf is shared by CallAceAdd and by
 * the state handlers that supply archive and file comments.
 */
using System;
using System.Runtime.InteropServices;
using DllData;

namespace AceDllWrapped
{
    public partial class AceWrap
	{
        /// <summary>
        /// Each callback begins with the shared global part; the larger structures are read only
        /// when the type or code says they are present. Only Global.Code picks the message.
        /// </summary>
        public static int InfoProc(IntPtr Info)
        {
            // Stays empty unless a case matches, so the printed line is never null-concatenated
            // and unmatched codes show only the prefix.
            string OutString = "";
            // Every view below is read from the same Info address; the global part is read first
            // because its StructureType and Code decide which larger reads are made.
            sACECallbackGlobalStruc Global = (sACECallbackGlobalStruc) Marshal.PtrToStructure(Info, typeof(sACECallbackGlobalStruc));
            // Reading a larger structure is guarded by the type check, so Marshal only reads as
            // many bytes as the declared type says the pointer holds; otherwise a default value is
            // used.
            sACECallbackArchiveStruc Archive = (Global.StructureType==GCallStructDef.ARCHIVECALLBACK_TYPE) ? (sACECallbackArchiveStruc) Marshal.PtrToStructure(Info, typeof(sACECallbackArchiveStruc)) : new sACECallbackArchiveStruc();
            sACECallbackRealFileStruc RealFile = (Global.StructureType==GCallStructDef.REALFILECALLBACK_TYPE) ? (sACECallbackRealFileStruc) Marshal.PtrToStructure(Info, typeof(sACECallbackRealFileStruc)) : new sACECallbackRealFileStruc();
            // The copy view is chosen by Code rather than by StructureType: only the two copy
            // codes are read as the copy structure.
            sACECallbackCopyStruc Copy = (Global.Code==InfoCodeDef.ACE_INFO_COPYING_FILE || Global.Code==InfoCodeDef.ACE_INFO_COPIED_FILE) ? (sACECallbackCopyStruc) Marshal.PtrToStructure(Info, typeof(sACECallbackCopyStruc)) : new sACECallbackCopyStruc();

            // Codes with no case print "Info: " with an empty text.
            switch (Global.Code)
            {
                case InfoCodeDef.ACE_INFO_CREATING_LIST  :
                    OutString = "creating file list";
                    break;
                case InfoCodeDef.ACE_INFO_CREATED_LIST  :
                    OutString = "finished creating file list";
                    break;
                case InfoCodeDef.ACE_INFO_FILE_INSERTED  :
                    OutString = "adding file to file list";
                    break;
                case InfoCodeDef.ACE_INFO_KEY_IS_GENERAL  :
                    OutString = "key is general key! get your personalized one from www.vendor.example";
                	break;
                case InfoCodeDef.ACE_INFO_CREATING_TEMP  :
                    OutString = "creating temporary archive";
                    break;
                case InfoCodeDef.ACE_INFO_CREATED_TEMP  :
                    OutString = "finished creating temporary archive";
					break;
                case InfoCodeDef.ACE_INFO_ADDING_RECOVERY  :
                    OutString = "adding recovery record";
                	break;
                case InfoCodeDef.ACE_INFO_ADDED_RECOVERY  :
                    OutString = "finished adding recovery record";
                	break;
                case InfoCodeDef.ACE_INFO_UNPROTECTING  :
                    OutString = "trying to recover archive by recovery record";
                	break;
                case InfoCodeDef.ACE_INFO_NO_RECOVERY  :
                    OutString = "found no recovery record";
                    break;
                case InfoCodeDef.ACE_INFO_RECOVERED  :
                    OutString = "archive could be recovered";
                    break;
                case InfoCodeDef.ACE_INFO_NOT_DAMAGED  :
                    OutString = "archive not damaged, repair operation aborted";
                    break;
                case InfoCodeDef.ACE_INFO_HEADER_FOUND  :
                    OutString = "found main header";
                    break;
                case InfoCodeDef.ACE_INFO_SORTING_LIST  :
                    OutString = "sorting file list";
                    break;
                case InfoCodeDef.ACE_INFO_SORTED_LIST  :
                    OutString = "finished sorting file list";
                    break;
                case InfoCodeDef.ACE_INFO_COPIED_FILE  :
                    OutString = "finished copying file";
                    break;
                case InfoCodeDef.ACE_INFO_COPYING_FILE  :
                    OutString = "copying file";
                    break;
            }
            // Every code, known or not, prints one line and returns 0.
            Console.WriteLine("Info: " + OutString);
            return 0;
        }

        /// <summary>
        /// Both known global errors return 0; an unknown code returns 2, the same value as Cancel
        /// in UserPrompt.
        /// </summary>
        public static int HandleErrorGlobal(sACECallbackGlobalStruc Global)
        {
            string OutString;
            int RetVal;

            // Only Global.Code is read. For example, ACEDLL_ERROR_NOT_ENOUGH_MEMORY prints a blank
            // line and then "Error: not enough memory", and returns 0.
            switch (Global.Code)
            {
                case ErrorCodeDef.ACEDLL_ERROR_NOT_ENOUGH_MEMORY  :
                    OutString = "not enough memory";
                    RetVal = 0;
                    break;
                case ErrorCodeDef.ACEDLL_ERROR_DETERMINING_FREE_SPACE  :
                    OutString = "could not detect available space on network drive";
                    RetVal = 0;
                    break;
                default : 
                    OutString = "unknown";
                    RetVal = 2;
                    break;
            }

            // The leading newline puts the error on its own line, even after output written with
            // Console.Write that did not end its line.
            Console.WriteLine("\nError: " + OutString);

            return RetVal;
        }

        /// <summary>
        /// Turns an archive-level error code into a message, most of them naming the archive. Known
        /// codes print and return 0, the damaged recovery record case returns UserPrompt's answer
        /// instead of printing, and unknown codes print "unknown" and return 2.
        /// </summary>
        public static int HandleErrorArchive(sACECallbackArchiveStruc Archive)
        {
            sACEGlobalDataStruc GlobalData = (sACEGlobalDataStruc) Marshal.PtrToStructure(Archive.GlobalData, typeof(sACEGlobalDataStruc));
            // The archive name is not in the callback itself; it is read through the ArchiveData
            // pointer in the callback structure.
            sACEArchiveDataStruc ArchiveData = (sACEArchiveDataStruc) Marshal.PtrToStructure(Archive.ArchiveData, typeof(sACEArchiveDataStruc));

            string OutString;
            // Starts at 0, so only the default case has to set a different result.
            int RetVal = 0;
            string ArchiveName = ArchiveData.ArchiveName;
            // The only flag that routes a case to UserPrompt instead of the print and return
            // below; one case sets it.
            bool SkipNormalOutput = false;

            switch (Archive.Code)
            {
                case ErrorCodeDef.ACEDLL_ERROR_INVALID_ARCHIVE  :
                    OutString = ("AV of archive " +  ArchiveName) + " invalid or does not match to yours";
                    break;
                case ErrorCodeDef.ACEDLL_ERROR_OPENING_ARCHIVE_READ  :
                    OutString = "could not open archive " + ArchiveName + " for reading";
                    break;
                case ErrorCodeDef.ACEDLL_ERROR_READING_ARCHIVE  :
                    OutString = "error reading from archive " + ArchiveName;
                    break;
                case ErrorCodeDef.ACEDLL_ERROR_DAMAGED_ARCHIVE  :
                    OutString = "archive " + ArchiveName + " is broken";
                    break;
                case ErrorCodeDef.ACEDLL_ERROR_NO_FILES   :
                    OutString = "no files specified";
                    break;
                case ErrorCodeDef.ACEDLL_ERROR_NO_ACEARCHIVE  :
                    OutString = "file is not an ACE archive";
                    break;
                // Plain numbers stand where no named constant is used; they are compared like the
                // named codes.
                case 561  :
                    OutString = "this Dll version is not able to handle the archive";
                    break;
                case ErrorCodeDef.ACEDLL_ERROR_ARCHIVE_READ_ONLY  :
                    OutString = "volumes can not be modified";
                    break;
                case ErrorCodeDef.ACEDLL_ERROR_ARCHIVE_LOCKED   :
                    OutString = "locked archive " + ArchiveName + " can not be modified";
                    break;
                case ErrorCodeDef.ACEDLL_ERROR_DAMAGED_RECOVERY_RECORD  :
                    OutString = "recovery record of " + ArchiveName + " too damaged, continue with normal repair";
                    // This case asks the user instead of only printing, so the answer decides
                    // whether the normal repair goes on.
                    SkipNormalOutput = true;
                    break;
                case ErrorCodeDef.ACEDLL_ERROR_FILE_EXISTS  :
                    OutString = ArchiveName + " already exists";
                    break;
                case ErrorCodeDef.ACEDLL_ERROR_OPENING_REPAIRED_ARCHIVE  :
                    OutString = "could not create archive " + ArchiveName + " for repairing";
                    break;
                case ErrorCodeDef.ACEDLL_ERROR_OPENING_ARCHIVE_WRITE  :
                    OutString = "could not open archive " + ArchiveName + " for writing";
                    break;
                case ErrorCodeDef.ACEDLL_ERROR_WRITING_ARCHIVE  :
                    OutString = "error writing to archive " + ArchiveName;
                    break;
                case ErrorCodeDef.ACEDLL_ERROR_ALREADY_SELFEXTRACTING  :
                    OutString = "archive " + ArchiveName + " is already selfextracting";
                    break;
                case ErrorCodeDef.ACEDLL_ERROR_SFX_WITH_VOLUMES  :
                    OutString = "can not add SFX module to volumes";
                    break;
                case 557  :
                    OutString = "not enough space to save archive";
                    break;
                case ErrorCodeDef.ACEDLL_ERROR_CREATING_TEMP  :
                    OutString = "could not create file in temp directory";
                    break;
                default :
                    OutString = "unknown";
                    RetVal = 2;
                    break;
            }

            // The second argument here is false, while every request handler passes true.
            // UserPrompt's return value goes straight back to the library instead of RetVal.
            if (SkipNormalOutput) return UserPrompt(OutString, false);

            // Printed as two writes with WriteLine last, so archive errors end their line, unlike
            // the archived-file and real-file errors.
            Console.Write("\nError: ");
            Console.WriteLine(OutString);

            return RetVal;
        }



        /// <summary>
        /// Unknown codes return 2; known ones print and return 0.
        /// </summary>
        public static int HandleErrorArchivedFile(sACECallbackArchivedFileStruc ArchivedFile)
        {
            // The file name is reached in two steps: from the callback structure to FileData, then
            // to its SourceFileName.
            sACEGlobalDataStruc GlobalData = (sACEGlobalDataStruc) Marshal.PtrToStructure(ArchivedFile.GlobalData, typeof(sACEGlobalDataStruc));
            sACEArchiveDataStruc ArchiveData = (sACEArchiveDataStruc) Marshal.PtrToStructure(ArchivedFile.ArchiveData, typeof(sACEArchiveDataStruc));
            
            string OutString;
            int RetVal = 0;
            sACEFileDataStruc FileData = (sACEFileDataStruc) Marshal.PtrToStructure(ArchivedFile.FileData, typeof(sACEFileDataStruc));
            string FileName = FileData.SourceFileName;

            // For example, ACEDLL_ERROR_WRITING_FILE with SourceFileName "a.txt" prints "Error:
            // error writing a.txt" and returns 0.
            switch (ArchivedFile.Code)
            {
                case ErrorCodeDef.ACEDLL_ERROR_NAME_USED   :
                    OutString = "could not extract " + FileName + ": name used by directory";
                    break;
                case ErrorCodeDef.ACEDLL_ERROR_WRITING_FILE   :
                    OutString = "error writing " + FileName;
                    break;
                case ErrorCodeDef.ACEDLL_ERROR_OPENING_FILE_WRITE   :
                    OutString = "error opening " + FileName + " for writing";
                    break;
                case 586   :
                    OutString = "compression method not known to this Dll version";
                    break;
                case 587   :
                    OutString = "not enough space to extract " + FileName;
                    break;
                case ErrorCodeDef.ACEDLL_ERROR_CREATING_FILE   :
                    OutString = "creation of " + FileName + " failed (write-protection?)";
                    break;
                case ErrorCodeDef.ACEDLL_ERROR_CRC_ERROR   :
                    OutString = "encryption of " + FileName + " failed because of CRC-check error";
                    break;
                case ErrorCodeDef.ACEDLL_ERROR_READING_FILE   :
                    OutString = "error reading " + FileName;
                    break;
                case ErrorCodeDef.ACEDLL_ERROR_OPENING_FILE_READ   :
                    OutString = "error opening " + FileName + " for reading";
                    break;
                case ErrorCodeDef.ACEDLL_ERROR_NAME_TOO_LONG   :
                    OutString = "resulting file name too long (" + FileName + ")";
                    break;
                case ErrorCodeDef.ACEDLL_ERROR_CRC_ERROR_COMPRESSING   :
                    OutString = "CRC-check error recompressing " + FileName + " (archive broken or wrong password)";
                    break;
                case ErrorCodeDef.ACEDLL_ERROR_NAME_COLLISION   :
                    OutString = "could not exclude paths; two or more files would have the same name";
                    break;
                default : 
                    OutString = "unknown";
                    RetVal = 2;
                    break;
            }

            // Console.Write without a newline leaves the cursor on this line; the next output
            // stays on it unless it starts with "\n".
            Console.Write("\nError: " + OutString);

            return RetVal;
        }


        /// <summary>
        /// Handles errors about real files on disk. Only ACEDLL_ERROR_DELETE_FILE is known and
        /// returns 0; its message does not name the file. Any other code prints "unknown" and
        /// returns 2.
        /// </summary>
        public static int HandleErrorRealFile(sACECallbackRealFileStruc ErrorRealFile)
        {
            sACEGlobalDataStruc GlobalData = (sACEGlobalDataStruc) Marshal.PtrToStructure(ErrorRealFile.GlobalData, typeof(sACEGlobalDataStruc));
            sACEArchiveDataStruc ArchiveData = (sACEArchiveDataStruc) Marshal.PtrToStructure(ErrorRealFile.ArchiveData, typeof(sACEArchiveDataStruc));
            
            string OutString;
            int RetVal = 0;

            switch (ErrorRealFile.Code)
            {
                case ErrorCodeDef.ACEDLL_ERROR_DELETE_FILE  :
                    OutString = "deletion of file or directory failed";
                    break;
                default : 
                    OutString = "unknown";
                    RetVal = 2;
                    break;
            }

            Console.Write("\nError: " + OutString);

            return RetVal;
        }

        /// <summary>
        /// Passed by ref so the changed Directory reaches ErrorProc, which copies it back to the
        /// library's memory.
        /// </summary>
        public static int HandleErrorSpace(ref sACECallbackSpaceStruc ErrorSpace)
        {
            // Left unassigned on purpose: every case sets both, so the compiler can confirm
            // nothing is returned unset.
            string OutString;
            int RetVal;

            switch (ErrorSpace.Code)
            {
                case ErrorCodeDef.ACEDLL_ERROR_SPACE_TEMP   :
                    // Offers another directory for the library to try, and returns 0 so it goes
                    // on.
                    ErrorSpace.Directory = @"C:\TEMP";
                    // Directory was assigned one line earlier, so the message shows the
                    // replacement path, not the one that ran out of space.
                    OutString = "not enough space at current temp directory (" + ErrorSpace.Directory + ")";
                    RetVal = 0;
                    break;
                case ErrorCodeDef.ACEDLL_ERROR_SPACE_DESTDIR   :
                    // Same pattern for the destination: the drive root is offered and 0 returned.
                    ErrorSpace.Directory = @"C:\";
                    OutString = "not enough space at destination path (" + ErrorSpace.Directory + ")";
                    RetVal = 0;
                    break;
                // Directory is left as the library sent it, but ErrorProc still writes the whole
                // structure back, so nothing changes in that case.
                default :
                    OutString = "unknown";
                    RetVal = 2;
                    break;
            }
            Console.WriteLine("\nError: " + OutString);

            return RetVal;
        }

        /// <summary>
        /// Handles errors while reading the self-extractor module. The name is read straight from
        /// the callback structure, with no pointer to follow.
        /// </summary>
        public static int HandleErrorSFXFile(sACECallbackSFXFileStruc ErrorSFXFile)
        {
            string OutString;
            int RetVal;

            switch (ErrorSFXFile.Code)
            {
                case ErrorCodeDef.ACEDLL_ERROR_READING_SFX_FILE  :
                    OutString = "error reading SFX file " + ErrorSFXFile.SFXFileName;
                    RetVal = 0;
                    break;
                default :
                    OutString = "unknown";
                    RetVal = 2;
                    break;
            }

            Console.WriteLine("\nError: " + OutString);

            return RetVal;
        }

        /// <summary>
        /// Reads the shared header first to learn StructureType, then reads the pointer again as
        /// the matching structure.
        /// </summary>
        public static int ErrorProc( IntPtr Error )
        {
            int RetVal = 0;
            // For the global type this value is passed on as it is, since no larger structure is
            // read for it.
            sACECallbackGlobalStruc Global = (sACECallbackGlobalStruc) Marshal.PtrToStructure(Error, typeof(sACECallbackGlobalStruc));
            
            switch (Global.StructureType)
            {
                case GCallStructDef.GLOBALCALLBACK_TYPE :
                    RetVal = HandleErrorGlobal( Global );
                    break;
                case GCallStructDef.ARCHIVECALLBACK_TYPE :
                    // Each case reads the larger structure from the same Error address that Global
                    // came from, so its leading fields repeat what Global already holds.
                    sACECallbackArchiveStruc Archive = (sACECallbackArchiveStruc) Marshal.PtrToStructure(Error, typeof(sACECallbackArchiveStruc));
                RetVal = HandleErrorArchive(Archive);
                break;

                case GCallStructDef.ARCHIVEDFILECALLBACK_TYPE:
                    sACECallbackArchivedFileStruc ArchivedFile = (sACECallbackArchivedFileStruc) Marshal.PtrToStructure(Error, typeof(sACECallbackArchivedFileStruc));
                RetVal = HandleErrorArchivedFile(ArchivedFile);
                break;

                case GCallStructDef.REALFILECALLBACK_TYPE:
                    sACECallbackRealFileStruc ErrorRealFile = (sACECallbackRealFileStruc) Marshal.PtrToStructure(Error, typeof(sACECallbackRealFileStruc));
                RetVal = HandleErrorRealFile(ErrorRealFile);
                break;

                case GCallStructDef.SPACECALLBACK_TYPE:
                    sACECallbackSpaceStruc space = (sACECallbackSpaceStruc) Marshal.PtrToStructure(Error, typeof(sACECallbackSpaceStruc));
                // space is a managed copy. Passing it by ref lets the handler's assignment reach
                // this local before it is copied back.
                RetVal = HandleErrorSpace(ref space);
                // Writes the space structure back so the library sees the new Directory; without
                // this the change is lost.
                Marshal.StructureToPtr(space, Error, false);
                break;

                case GCallStructDef.SFXERRORCALLBACK_TYPE:
                    sACECallbackSFXFileStruc ErrorSFXFile = (sACECallbackSFXFileStruc) Marshal.PtrToStructure(Error, typeof(sACECallbackSFXFileStruc));
                RetVal = HandleErrorSFXFile(ErrorSFXFile);
                break;

                // Unknown structure types return 2, as unknown codes do.
                default :
                    RetVal = 2;
                    break;
            }

            // Every case assigns RetVal, so the initial 0 is never what gets returned.
            return RetVal;
        }

        /// <summary>
        /// No global request is handled; 2 is always returned.
        /// </summary>
        public static int HandleRequestGlobal(sACECallbackGlobalStruc Request)
        {
            // The request code is never examined, so every global request prints "unknown request"
            // and returns 2.
            sACEGlobalDataStruc GlobalData = (sACEGlobalDataStruc) Marshal.PtrToStructure(Request.GlobalData, typeof(sACEGlobalDataStruc));
            Console.WriteLine("\nunknown request");
            return 2;
        }

        /// <summary>
        /// Answers requests that concern a whole archive: the next volume, solid marking and
        /// overwriting an existing archive file. Each known code builds a message and returns
        /// UserPrompt's answer.
        /// </summary>
        public static int HandleRequestArchive(sACECallbackArchiveStruc Request)
        {
            // The default case returns early, so UserPrompt is only reached after a case has
            // replaced this empty string.
            string OutString = "";
            sACEGlobalDataStruc GlobalData = (sACEGlobalDataStruc) Marshal.PtrToStructure(Request.GlobalData, typeof(sACEGlobalDataStruc));
            sACEArchiveDataStruc ArchiveData = (sACEArchiveDataStruc) Marshal.PtrToStructure(Request.ArchiveData, typeof(sACEArchiveDataStruc));

            switch (Request.Code)
            {
                case RequestCodeDef.ACEDLL_REQUEST_NEXT_VOLUME  :
                    OutString = "ready to process next volume " + ArchiveData.ArchiveName;
                    break;
                case RequestCodeDef.ACEDLL_REQUEST_DOSOLID  :
                    OutString = "mark archive as solid";
                    break;
                case RequestCodeDef.ACEDLL_OVERWRITE  :
                    // The file to be overwritten is named by the archive's own name from
                    // ArchiveData.
                    OutString = "overwrite file " + ArchiveData.ArchiveName + " with archive";
                    break;
                default :
                    Console.WriteLine("\nunknown request");
                    return 2;
            }

            // Unlike the error handlers, the result is not a fixed 0 but whatever UserPrompt
            // returns for this text.
            return UserPrompt( OutString, true );
        }

        /// <summary>
        /// Answers requests about a file inside an archive. Each known code builds a message naming
        /// FileData.SourceFileName and returns UserPrompt's answer; unknown codes print and return
        /// 2.
        /// </summary>
        public static int HandleRequestArchivedFile(sACECallbackArchivedFileStruc ArchivedFile)
        {
            string OutString = "";
            sACEGlobalDataStruc GlobalData = (sACEGlobalDataStruc) Marshal.PtrToStructure(ArchivedFile.GlobalData, typeof(sACEGlobalDataStruc));
            sACEArchiveDataStruc ArchiveData = (sACEArchiveDataStruc) Marshal.PtrToStructure(ArchivedFile.ArchiveData, typeof(sACEArchiveDataStruc));
            sACEFileDataStruc FileData = (sACEFileDataStruc) Marshal.PtrToStructure(ArchivedFile.FileData, typeof(sACEFileDataStruc));

            switch (ArchivedFile.Code)
            {
                case RequestCodeDef.ACEDLL_REQUESTOVERWRITE  :
                        OutString = "overwrite existing file " + FileData.SourceFileName;
                        break;

                case RequestCodeDef.ACEDLL_REQUESTDECRYPT  :
                        // For example, a SourceFileName of "doc.txt" gives "doc.txt is encrypted,
                        // using \"testpassword\" as password".
                        OutString = FileData.SourceFileName + " is encrypted, using \"testpassword\" as password";
                        // Answers the decrypt request by setting the password in the library's
                        // global data; the prompt that follows still asks the user.
                        GlobalData.DecryptPassword = "testpassword";
                        // fDeleteOld is true, so the strings already in the old structure are
                        // freed before it is overwritten.
                        Marshal.StructureToPtr(GlobalData, ArchivedFile.GlobalData, true);
                        break;

                // A numeric code, compared against Code like the named constants.
                case 833  :
                        OutString = "delete system, hidden or read-only file " + FileData.SourceFileName;
                        break;

                case RequestCodeDef.ACEDLL_REQUESTHEADERDAMAGED  :
                        OutString = "found broken file header, add " + FileData.SourceFileName;
                        break;

                default :
                    Console.WriteLine("\nunknown request");
                    return 2;
            }
            // A decrypt request reaches this prompt only after the password has been written back.
            return UserPrompt( OutString, true );
        }

        /// <summary>
        /// Answers requests about a file on disk. Here FileName sits directly in the callback
        /// structure, whereas archived-file requests reach the name through FileData.
        /// </summary>
        public static int HandleRequestRealFile(sACECallbackRealFileStruc RealFile)
        {
            string OutString = "";
            sACEGlobalDataStruc GlobalData = (sACEGlobalDataStruc) Marshal.PtrToStructure(RealFile.GlobalData, typeof(sACEGlobalDataStruc));
            sACEArchiveDataStruc ArchiveData = (sACEArchiveDataStruc) Marshal.PtrToStructure(RealFile.ArchiveData, typeof(sACEArchiveDataStruc));

            switch (RealFile.Code)
            {
                case 864  :
                    OutString = "delete hidden, system or read-only file " + RealFile.FileName;
                    break;
                default :
                    Console.WriteLine("\nunknown request");
                    return 2;
            }

            return UserPrompt( OutString, true );
        }

        /// <summary>
        /// Types with no case, including progress and CRC types, fall through to 2.
        /// </summary>
        public static int RequestProc( IntPtr Request )
        {
            // Only StructureType is used from this read; each handled type reads the pointer again
            // as its own structure.
            sACECallbackGlobalStruc Global = (sACECallbackGlobalStruc) Marshal.PtrToStructure(Request, typeof(sACECallbackGlobalStruc));

            // Each handled type returns from inside the switch. The final return 2 is reached only
            // for types with no case.
            switch (Global.StructureType)
            {
                case GCallStructDef.GLOBALCALLBACK_TYPE:
                    return HandleRequestGlobal( Global );

                case GCallStructDef.ARCHIVECALLBACK_TYPE:
                    sACECallbackArchiveStruc Archive = (sACECallbackArchiveStruc) Marshal.PtrToStructure(Request, typeof(sACECallbackArchiveStruc));
                    return HandleRequestArchive(Archive);

                case GCallStructDef.ARCHIVEDFILECALLBACK_TYPE:
                    sACECallbackArchivedFileStruc ArchivedFile = (sACECallbackArchivedFileStruc) Marshal.PtrToStructure(Request, typeof(sACECallbackArchivedFileStruc));
                    return HandleRequestArchivedFile(ArchivedFile);

                case GCallStructDef.REALFILECALLBACK_TYPE:
                    sACECallbackRealFileStruc RealFile = (sACECallbackRealFileStruc) Marshal.PtrToStructure(Request, typeof(sACECallbackRealFileStruc));
                    return HandleRequestRealFile( RealFile );
            }
            return 2;
        }

        /// <summary>
        /// Prints one line when the library starts an operation on an archive, chosen by Operation
        /// rather than Code. For a comment operation it also fills the comment buffer. It always
        /// returns 0.
        /// </summary>
        public static int HandleStateStartArchive(sACECallbackArchiveStruc Archive)
        {
            sACEGlobalDataStruc GlobalData = (sACEGlobalDataStruc) Marshal.PtrToStructure(Archive.GlobalData, typeof(sACEGlobalDataStruc));
            
            string OutString;
            sACEArchiveDataStruc ArchiveData = (sACEArchiveDataStruc) Marshal.PtrToStructure(Archive.ArchiveData, typeof(sACEArchiveDataStruc));

            string ArchiveName = ArchiveData.ArchiveName;

            // For example, OperationExtract on "x.ace" builds "Extracting x.ace\n"; WriteLine adds
            // a second newline, so a blank line follows.
            switch (Archive.Operation)
            {
                case OperationDef.OperationList :
                    OutString = ("Listing " +  ArchiveName) + "\n";
                    break;

                case OperationDef.OperationTest :
                    OutString = ("Testing " +  ArchiveName) + "\n";
                    break;

                case OperationDef.OperationExtract :
                    OutString = ("Extracting " +  ArchiveName) + "\n";
                    break;

                case OperationDef.OperationAdd :
                    OutString = ("Adding files to " +  ArchiveName) + "\n";
                    break;

                case OperationDef.OperationDelete :
                    OutString = ("Deleting files from " +  ArchiveName) + "\n";
                    break;

                case OperationDef.OperationEncrypt :
                    OutString = ("Encrypting " +  ArchiveName) + "\n";
                    break;

                case OperationDef.OperationRepair :
                    // This message and the ones after it have no trailing "\n", so WriteLine
                    // leaves no blank line after them.
                    OutString = ("Trying to repair " +  ArchiveName) + " (no recovery record found)";
                    break;

                case OperationDef.OperationComment :
                    OutString = ("Changing main comment of " +  ArchiveName);
                    // Sets the new main comment in the buffer before the library reads it for this
                    // archive.
                    SetCommentBuf("This is the changed main comment of " + ArchiveName);
                    break;

                case OperationDef.OperationUnprotect :
                    OutString = "Trying to recover archive using recovery record";
                    break;

                case OperationDef.OperationSearch :
                    OutString = "Searching for headers";
                    break;

                case OperationDef.OperationSearchRec :
                    OutString = "Searching for recovery record";
                    break;

                case OperationDef.OperationMakeSFX :
                    OutString = "Adding SFX to " + ArchiveName;
                    break;

                case OperationDef.OperationLock :
                    OutString = "Locking " + ArchiveName;
                    break;

                case OperationDef.OperationProtect :
                    OutString = "Adding recovery record to " + ArchiveName;
                    break;

                // Operations without a case still print the archive name instead of failing.
                default :
                    OutString = "unknown operation on " + ArchiveName;
                    break;
			}

            Console.WriteLine(OutString);
            return 0;
        }

        /// <summary>
        /// Prints one line per file when the library starts on it: a verb chosen by Operation, the
        /// file name, and its uncompressed and compressed sizes. For a comment operation it first
        /// fills the comment buffer. It always returns 0.
        /// </summary>
        public static int HandleStateStartFile(sACECallbackArchivedFileStruc ArchivedFile)
        {
            sACEGlobalDataStruc GlobalData = (sACEGlobalDataStruc) Marshal.PtrToStructure(ArchivedFile.GlobalData, typeof(sACEGlobalDataStruc));
            sACEArchiveDataStruc ArchiveData = (sACEArchiveDataStruc) Marshal.PtrToStructure(ArchivedFile.ArchiveData, typeof(sACEArchiveDataStruc));
            
            string OutString;
            sACEFileDataStruc FileData = (sACEFileDataStruc) Marshal.PtrToStructure(ArchivedFile.FileData, typeof(sACEFileDataStruc));
            
            switch (ArchivedFile.Operation)
            {
                case OperationDef.OperationList :
                    OutString = "Found";
                    break;

                case OperationDef.OperationTest :
                    OutString = "Testing";
                    break;

                case OperationDef.OperationAnalyze :
                    OutString = "Analyzing";
                    break;

                case OperationDef.OperationExtract :
                    OutString = "Extracting";
                    break;

                case OperationDef.OperationAdd :
                    OutString = "Adding";
                    break;

                case OperationDef.OperationRepack :
                    OutString = "Repacking";
                    break;

                case OperationDef.OperationDelete :
                    OutString = "Deleting";
                    break;

                // Ignored files are reported with the same "Found" wording as listed ones.
                case OperationDef.OperationIgnore :
                    OutString = "Found";
                    break;

                case OperationDef.OperationComment :
                    OutString = ("Changing comment");
                    // Fills the buffer with this file's comment just as the file starts, so each
                    // file gets its own text.
                    SetCommentBuf( "This is the file comment of " + FileData.SourceFileName );
                    break;

                case OperationDef.OperationEncrypt :
                    OutString = ("Encrypting");
                    break;

                case OperationDef.OperationKeep :
                    OutString = ("Keeping");
                    break;

                // Ends with "on" because the file name is appended after it in the line below.
                default :
                    OutString = ("unknown operation on");
                    break;
            }
            // For example, OperationAdd on "a.txt" with Size 1000 and CompressedSize 400 prints "
            // Adding a.txt  (1000 byte uncompressed, 400 byte compressed)".
            Console.Write("  " + OutString + " " + FileData.SourceFileName + "  (" + FileData.Size + " byte uncompressed, " + FileData.CompressedSize + " byte compressed)\n");
            
            return 0;
        }



        /// <summary>
        /// Reads the pointer as the archive structure first only to get StructureType, then reads
        /// it again as the right type; it always returns 0.
        /// </summary>
        public static int StateProc( IntPtr State )
        {
            sACECallbackArchiveStruc Archive = (sACECallbackArchiveStruc) Marshal.PtrToStructure(State, typeof(sACECallbackArchiveStruc));
switch (Archive.StructureType)
{
    // Global state callbacks produce no output and fall through to return 0.
    case GCallStructDef.GLOBALCALLBACK_TYPE : break;
    case GCallStructDef.ARCHIVECALLBACK_TYPE :
        // Only the start-of-archive code prints; other codes on archive structures break and
        // return 0.
        if (Archive.Code==GCallStructDef.STATECALLBACK_START_ARCHIVE)
           return HandleStateStartArchive(Archive);
        break;
    case GCallStructDef.ARCHIVEDFILECALLBACK_TYPE :
        // Archived-file states are read again as the larger structure, because Archive only
        // covered the archive layout.
        sACECallbackArchivedFileStruc ArchivedFile = (sACECallbackArchivedFileStruc) Marshal.PtrToStructure(State, typeof(sACECallbackArchivedFileStruc));
        if (ArchivedFile.Code==GCallStructDef.STATECALLBACK_START_FILE)
            return HandleStateStartFile(ArchivedFile);
        break;
    case GCallStructDef.REALFILECALLBACK_TYPE :
        // Real-file state callbacks are read but produce no output.
        sACECallbackRealFileStruc RealFile = (sACECallbackRealFileStruc) Marshal.PtrToStructure(State, typeof(sACECallbackRealFileStruc));
        break;
    // Numeric structure types are compared like the named types; 7 carries progress data and 8 a
    // CRC result.
    case 7 :
        sACECallbackProgressStruc Progress = (sACECallbackProgressStruc) Marshal.PtrToStructure(State, typeof(sACECallbackProgressStruc));
        // The code is checked again after the type, so other codes with this structure type print
        // nothing.
        if (Progress.Code==GCallStructDef.STATECALLBACK_PROGRESS)
        {
            sACEProgressDataStruc ProgressData = (sACEProgressDataStruc) Marshal.PtrToStructure(Progress.ProgressData, typeof(sACEProgressDataStruc));
            // The progress figures are behind a second pointer. For example, 500 of 1000 bytes of
            // the file and 1500 of 4000 overall prints "    processed: 500 of 1000 bytes (1500 of
            // 4000 bytes)".
            Console.WriteLine("    processed: {0} of {1} bytes ({2} of {3} bytes)", ProgressData.FileProcessedSize, ProgressData.FileSize, ProgressData.TotalProcessedSize, ProgressData.TotalSize);
        }
        break;
    case 8 :
        sACECallbackCRCCheckStruc CRCCheck = (sACECallbackCRCCheckStruc) Marshal.PtrToStructure(State, typeof(sACECallbackCRCCheckStruc));
        if (CRCCheck.Code==GCallStructDef.STATECALLBACK_CRCCHECK)
        {
            // CRCOk is the only field used; either result prints one indented line.
            if (CRCCheck.CRCOk)
                Console.WriteLine("   CRC OK");
            else
                Console.WriteLine("   CRC-check error");
        }
        break;
}
            // Every state path ends here or in a handler that also returns 0.
            return 0;
        }



        /// <summary>
        /// Fills the init structure, copies it to unmanaged memory and starts the library; the
        /// comment buffer and callbacks must be set before the copy, since only the copy is seen.
        /// </summary>
        public static bool CallAceInitDll()
        {
            // 0x2FFFF is 196607 bytes.
            DllData.GlobalData.MaxArchiveTestBytes = 0x2FFFF;
            // The file buffer limit is set to the same value as the archive test limit.
            DllData.GlobalData.MaxFileBufSize = 0x2FFFF;

            // Unmanaged memory that the GC does not free; AllocHGlobal throws OutOfMemoryException
            // if it cannot allocate.
            DllData.GlobalData.Comment.Buf = Marshal.AllocHGlobal(COMMENTBUFSIZE);
            // The same constant is used for the size, so the library's recorded capacity matches
            // the block just allocated.
            DllData.GlobalData.Comment.BufSize = COMMENTBUFSIZE;
            // The same directory that HandleErrorSpace offers when the temp directory runs out of
            // space.
            DllData.GlobalData.TempDir = @"C:\TEMP";

            // The delegates live in the static DllData, which keeps them from being collected
            // while the library may still call them.
            DllData.GlobalData.InfoCallbackProc = new dACEInfoCallback(InfoProc);
            DllData.GlobalData.ErrorCallbackProc = new dACEErrorCallback(ErrorProc);
            DllData.GlobalData.RequestCallbackProc = new dACERequestCallback(RequestProc);
            DllData.GlobalData.StateCallbackProc = new dACEStateCallback(StateProc);

            // Sized from the marshaled layout of DllData rather than its managed size, so the
            // block fits what StructureToPtr writes.
            DllDataPtr = Marshal.AllocHGlobal(Marshal.SizeOf(DllData));
            // fDeleteOld is false because the block was just allocated and holds no earlier
            // structure whose strings would need freeing.
            Marshal.StructureToPtr(DllData, DllDataPtr, false);
            
            OutFunctionCall("ACEInitDll");
            // The library receives only the pointer to the unmanaged copy; later edits to DllData
            // do not reach it unless they are copied again.
            int Result = UnAceFnc.ACEInitDll(DllDataPtr);
            // On failure the buffers are freed at once, so AceDone must not be called again in
            // that case.
            if (Result!=0)
                AceDone();
            // The bool result comes from OutFunctionResult, so callers never see the raw int.
            return OutFunctionResult("ACEInitDll", Result);
         }

         /// <summary>
         /// Reads an archive's header data into the caller's ArchiveData. The caller's structure is
         /// replaced even when the native call fails.
         /// </summary>
         public static bool CallAceReadArchiveData(string ArchiveName, ref sACEArchiveDataStruc ArchiveData)
         {
             int Res;
             // A default structure is passed by ref; the library fills its ArchiveData pointer.
             UnAceFnc.sACEReadArchiveDataStruc Data = new UnAceFnc.sACEReadArchiveDataStruc();
             
             OutFunctionCall("ACEReadArchiveData");
             Res = UnAceFnc.ACEReadArchiveData(ArchiveName, ref Data);
unsafe 
{
    // A null data pointer yields an empty structure instead of reading from address zero.
    ArchiveData = (Data.ArchiveData==IntPtr.Zero) ? new sACEArchiveDataStruc() : (sACEArchiveDataStruc) Marshal.PtrToStructure(Data.ArchiveData, typeof(sACEArchiveDataStruc));
}
             return OutFunctionResult("CallAceReadArchiveData", Res);
         }

         public static bool CallAceList(string ArchiveName, string FileList)
         {
             int Res;
             UnAceFnc.sACEListStruc Helper = new UnAceFnc.sACEListStruc();
             // The list, test and extract calls fill Files the same way: empty source directory
             // and exclude list, no full-name matching, and the caller's FileList as given.
             Helper.Files.SourceDir = "";
             Helper.Files.FileList = FileList;
             Helper.Files.ExcludeList = "";
             Helper.Files.FullMatch = false;
             
             OutFunctionCall("ACEList");
             Res = UnAceFnc.ACEList(ArchiveName, ref Helper);
             return OutFunctionResult("ACEList", Res);
         }

         public static bool CallAceTest(string ArchiveName, string FileList)
         {
             int Res;
             UnAceFnc.sACETestStruc Helper = new UnAceFnc.sACETestStruc();
             Helper.Files.SourceDir = "";
             Helper.Files.FileList = FileList;
             Helper.Files.ExcludeList = "";
             Helper.Files.FullMatch = false;
             // An empty decrypt password is sent. Encrypted files are instead handled by the
             // decrypt request in HandleRequestArchivedFile, which writes a password into the
             // global data.
             Helper.DecryptPassword = "";
             
             OutFunctionCall("ACETest");
             Res = UnAceFnc.ACETest(ArchiveName, ref Helper);
             return OutFunctionResult("ACETest", Res);
         }

         public static bool CallAceExtract(string ArchiveName, string FileList, string DestinationDir, int DoExcludePath)
         {
             int Res;
             UnAceFnc.sACEExtractStruc Helper = new UnAceFnc.sACEExtractStruc();
             Helper.Files.SourceDir = "";
             Helper.Files.FileList = FileList;
             Helper.Files.ExcludeList = "";
             Helper.Files.FullMatch = false;
             Helper.DestinationDir = DestinationDir;
             // The exclude-path flag is passed through as the caller's int without being checked.
             Helper.ExcludePath = DoExcludePath;
             Helper.DecryptPassword = "";
             
             OutFunctionCall("ACEExtract");
             Res = UnAceFnc.ACEExtract(ArchiveName, ref Helper);
             return OutFunctionResult("ACEExtract", Res);
         }

        public static bool CallAceDelete(string ArchiveName, string FileList)
        {
            int Res;
            AceFnc.sACEDeleteStruc Helper = new AceFnc.sACEDeleteStruc();
            Helper.Files.SourceDir = "";
            Helper.Files.FileList = FileList;
            Helper.Files.ExcludeList = "";
            Helper.Files.FullMatch = false;
            Helper.DecryptPassword = "";
            // These compression settings are the same fixed values that CallAceAdd uses.
            Helper.CompressParams.Level = 5;
            Helper.CompressParams.Dictionary = 20;
            Helper.CompressParams.V20Compression.DoUse = true;
            // Every modifying call in this file sets TimeSet to 0.
            Helper.TimeSet = 0;
           
            OutFunctionCall("ACEDelete");
            Res = AceFnc.ACEDelete(ArchiveName, ref Helper);
            return OutFunctionResult("ACEDelete", Res);
        }

        public static bool CallAceAdd(string ArchiveName, string FileList, string DestinationDir, int AddMode)
        {
            int Res;
            AceFnc.sACEAddStruc Helper = new AceFnc.sACEAddStruc();
            Helper.Files.SourceDir = "";
            Helper.Files.FileList = FileList;
            Helper.Files.ExcludeList = "";
            // Unlike the other calls, add uses full-name matching and does not recurse into
            // subfolders.
            Helper.Files.FullMatch = true;
            Helper.Files.RecurseSubDirs = false;
            Helper.DestinationDir = DestinationDir;
            // The caller's mode value is passed through unchecked.
            Helper.Mode = AddMode;
			Helper.SavePath = 0;
			Helper.EncryptPassword = "";
			Helper.DecryptPassword = "";
 			Helper.CompressParams.Level = 5;
            Helper.CompressParams.Dictionary = 20;
            Helper.CompressParams.V20Compression.DoUse = true;
            Helper.VolumeSize = -2;
			Helper.MainComment = true;
			// The main comment is taken from the shared buffer, so it must be set before ACEAdd.
			SetCommentBuf("Hello World!");
			Helper.Solid = true;
			Helper.Lock = false;
			Helper.RecoveryRecord = false;
            // The same "default" module name is used by CallAceAddSFX.
            Helper.SFXName = "default";
            Helper.TimeSet = 0;
         
            OutFunctionCall("ACEAdd");
            // Any request or state callback raised during the add uses the delegates registered at
            // init, not anything in Helper.
            Res = AceFnc.ACEAdd(ArchiveName, ref Helper);
            return OutFunctionResult("ACEAdd", Res);
        }

        public static bool CallAceRepair(string ArchiveName, string FileList)
        {
            int Res;
            AceFnc.sACERepairStruc Helper = new AceFnc.sACERepairStruc();
            // A relative name, so where the repaired archive lands depends on how the library
            // resolves it. FileList is not used by this call.
            Helper.RepairedArchiveName = "REPAIRED.ACE";
         
            OutFunctionCall("ACERepair");
            Res = AceFnc.ACERepair(ArchiveName, ref Helper);
            return OutFunctionResult("ACERepair", Res);
        }

        public static bool CallAceSetComments(string ArchiveName, string FileList)
        {
            int Res;
            AceFnc.sACESetCommentsStruc Helper = new AceFnc.sACESetCommentsStruc();
            // Helper holds no comment text; the state handlers fill the comment buffer through
            // SetCommentBuf when an OperationComment start arrives for the archive or for a file.
            Helper.Files.SourceDir = "";
            // An empty list is passed as null, not as an empty string.
            Helper.Files.FileList = FileList!="" ? FileList : null;
            Helper.Files.ExcludeList = "";
            Helper.Files.FullMatch = false;
            Helper.TimeSet = 0;
         
            OutFunctionCall("ACESetComments");
            Res = AceFnc.ACESetComments(ArchiveName, ref Helper);
            return OutFunctionResult("ACESetComments", Res);
        }

        public static bool CallAceEncryptFiles(string ArchiveName, string FileList, string Password)
        {
            int Res;
            AceFnc.sACEEncryptFilesStruc Helper = new AceFnc.sACEEncryptFilesStruc();
            Helper.Files.SourceDir = "";
            Helper.Files.FileList = FileList;
            Helper.Files.ExcludeList = "";
            Helper.Files.FullMatch = false;
            // The caller's password is the encrypt password, and the decrypt password is empty, as
            // in the other calls.
            Helper.EncryptPassword = Password;
            Helper.DecryptPassword = "";
            Helper.TimeSet = 0;
         
            OutFunctionCall("ACEEncryptFiles");
            Res = AceFnc.ACEEncryptFiles(ArchiveName, ref Helper);
            return OutFunctionResult("ACEEncryptFiles", Res);
        }

        public static bool CallAceAddSFX(string ArchiveName, string FileList)
        {
            int Res;
            AceFnc.sACEAddSFXStruc Helper = new AceFnc.sACEAddSFXStruc();
            // Only the module name and TimeSet are set; FileList is not used.
            Helper.SFXArchiveName = "default";
            Helper.TimeSet = 0;
            
            OutFunctionCall("ACEAddSFX");
            Res = AceFnc.ACEAddSFX(ArchiveName, ref Helper);
            return OutFunctionResult("ACEAddSFX", Res);
        }

        public static bool CallAceLock(string ArchiveName, string FileList)
        {
            int Res;
            AceFnc.sACELockStruc Helper = new AceFnc.sACELockStruc();
            // TimeSet is the only field set; FileList is not used here or in
            // CallAceAddRecoveryRecord.
            Helper.TimeSet = 0;
            
            OutFunctionCall("ACELock");
            Res = AceFnc.ACELock(ArchiveName, ref Helper);
            return OutFunctionResult("ACELock", Res);
        }

        public static bool CallAceAddRecoveryRecord(string ArchiveName, string FileList)
        {
            int Res;
            AceFnc.sACEAddRecoveryRecordStruc Helper = new AceFnc.sACEAddRecoveryRecordStruc();
            Helper.TimeSet = 0;
            
            // Logged and reported the same way as the other wrappers, so the bool result shows
            // only success or failure.
            OutFunctionCall("ACEAddRecoveryRecord");
            Res = AceFnc.ACEAddRecoveryRecord(ArchiveName, ref Helper);
            return OutFunctionResult("ACEAddRecoveryRecord", Res);
        }
	}
}
