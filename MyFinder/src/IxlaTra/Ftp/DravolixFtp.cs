/*
 * Wraps System.Net FtpWebRequest to give one FTP server a set of file operations: a login check,
 * listings, upload, download, server-to-server copy, rename, delete, folder creation and existence
 * tests. Every operation builds its own request through CreateWebRequest with the stored
 * credentials and passive, SSL and binary settings. Most operations go through GetReponse, which
 * retries failed requests and turns any exception into a null response plus a message readable
 * through GetError. Relative paths are resolved against the server address by BuildUrl, so that
 * address must be a valid ftp URL given to the constructor. Listings are parsed line by line with
 * Unix and DOS regular expressions into FtpFileInfo entries; ftpGetList keeps these in a shared
 * list and remembers the listed folder, which ftpRename, RenameInFileInfo and IsDirectory then
 * rely on. Transfers copy through a 32 KB buffer and report to OnCopyProgress subscribers, which
 * can cancel by returning PROGRESS_CANCEL.
 */
using System;
using System.Net;
using System.IO;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Collections;
using IxlaTra;
using IxlaTra.Log;

namespace IxlaTra.Ftp
{
    /// <summary>
    /// Classe DravolixFtp
    /// </summary>
    public class DravolixFtp
    {
        #region Declaration

        /// <summary>
        /// Values a progress subscriber may return. The copy loops compare the returned value only
        /// with PROGRESS_CANCEL, so any other value, including PROGRESS_STOP, lets the copy go on.
        /// </summary>
        public const int PROGRESS_CONTINUE = 0;                     // continue
        public const int PROGRESS_CANCEL = 1;                       // cancel operation and delete destination file
        public const int PROGRESS_STOP = 2;                         // stop operation (can be restarted)
        public const int PROGRESS_QUIET = 3;                        // continue without extra calls to the CopyProgressRoutine

        public const int COPY_FILE_FAIL_IF_EXISTS = 0x00000001;     // do not replace the destination file if it already exists
        public const int COPY_FILE_RESTARTABLE = 0x00000002;        // progress of the copy is tracked in the target file in case 
                                                                    // the copy fails. Failed copies can be restarted at a later 
                                                                    // time by specifying the same values for lpExistingFileName 
                                                                    //and lpNewFileName as those used in the call that failed.
        public const int CALLBACK_CHUNK_FINISHED = 0;
        /// <summary>
        /// The transfer methods pass CALLBACK_STREAM_SWITCH once in the sixth progress argument,
        /// before the first chunk, together with the total size. The per-chunk calls pass 0 in that
        /// position, which is the same value as CALLBACK_CHUNK_FINISHED.
        /// </summary>
        public const int CALLBACK_STREAM_SWITCH = 1;

        public const int MOVEFILE_REPLACE_EXISTING = 0x00000001;
        public const int MOVEFILE_COPY_ALLOWED = 0x00000002;
        public const int MOVEFILE_DELAY_UNTIL_REBOOT = 0x00000004;
        public const int MOVEFILE_WRITE_THROUGH = 0x00000008;
        public const int MOVEFILE_CREATE_HARDLINK = 0x00000010;
        public const int MOVEFILE_FAIL_IF_NOT_TRACKABLE = 0x00000020;

        /// <summary>
        /// Server address as a Uri. It stays null when the constructor's address fails TestUrl, and
        /// every member that reads its AbsoluteUri or concatenates it depends on it being set.
        /// </summary>
        private Uri ftpAdress = null;
        private string userName = null;
        private string userPassword = null;
        /// <summary>
        /// Connection settings copied onto each request in CreateWebRequest. Because keepAlive is
        /// false, each request closes its control connection once it completes.
        /// </summary>
        private bool useSsl = false;
        private bool passiveMode = true;
        private bool keepAlive = false;
        /// <summary>
        /// Folder URL, ending with a slash, of the last ftpGetList call. ftpRename prefixes
        /// relative names with it and RenameInFileInfo rebuilds full paths from it; it is null
        /// until ftpGetList runs.
        /// </summary>
        private string adresseActu;
        /// <summary>
        /// Holds the message from the most recent SetError. Nothing clears it, so a call that
        /// succeeds can leave an older message in place.
        /// </summary>
        private string lastError;
        /// <summary>
        /// ftpUpload sends data only while this is false. Ftp2Ftp, ftpDownload and ftpUpload all
        /// set it back to false before returning.
        /// </summary>
        private bool stop = false;
        /// <summary>
        /// Written only by ftpClose, and only when the constructor created it because logActif was
        /// true.
        /// </summary>
        private DravolixLogFile log;
        private bool logActif = false;

        //DelegateOnCopyProgress
        private CopyProgressDelegate copyProgress;
        /// <summary>
        /// Sent as UseBinary on every request. Only the six-argument constructor changes it from
        /// its default of true.
        /// </summary>
        Boolean binaryMode = true;
        /// <summary>
        /// Holds the FtpFileInfo entries from the last ftpGetList. GetListObject hands out this
        /// same list, and the next ftpGetList clears it.
        /// </summary>
        ArrayList alObjets = new ArrayList();
        /// <summary>
        /// Receives the server status text of each reply obtained through GetReponse, and the
        /// banner and status read in ftpLogin.
        /// </summary>
        private LogDelegate logHandler;
        /// <summary>
        /// ftpClose appends the status text of its final reply here.
        /// </summary>
        List<string> logList = new List<string>();
        /// <summary>
        /// Counts consecutive failures in GetReponse to bound its retries. The count is shared by
        /// every request of this instance and is reset to 0 on a success.
        /// </summary>
        int errorNb = 0;


        // Regular expression used to parse file list
        //-rw-r--r--   1 root     other        531 Jan 29 03:26 README
        private static Regex m_UnixListLineExpression1 = new Regex(@"(?<dir>[\-d])(?<permission>([\-r][\-w][\-xs]){3})\s+\d+\s+\w+\s+\w+\s+(?<size>\d+)\s+(?<timestamp>\w+\s+\d+\s+\d{4})\s+(?<name>.+)");
        /// <summary>
        /// Same as the first pattern, but with an hour:minute time in place of the year, e.g. Jan
        /// 29 03:26.
        /// </summary>
        private static Regex m_UnixListLineExpression2 = new Regex(@"(?<dir>[\-d])(?<permission>([\-r][\-w][\-xs]){3})\s+\d+\s+\w+\s+\w+\s+(?<size>\d+)\s+(?<timestamp>\w+\s+\d+\s+\d{2}:\d{2})\s+(?<name>.+)");

        // drwx------  1 owner    group         0 Aug 28  2002 615689
        private static Regex m_UnixListLineExpression3 = new Regex(@"(?<dir>[\-d])(?<permission>([\-r][\-w][\-xs]){3})\s+\d+\s+\d+\s+(?<size>\d+)\s+(?<timestamp>\w+\s+\d+\s+\d{4})\s+(?<name>.+)");
        /// <summary>
        /// Patterns 3 and 4 expect a single number between the link count and the size, where
        /// patterns 1 and 2 expect owner and group words. Pattern 3 ends its timestamp with a year
        /// and pattern 4 with a time.
        /// </summary>
        private static Regex m_UnixListLineExpression4 = new Regex(@"(?<dir>[\-d])(?<permission>([\-r][\-w][\-xs]){3})\s+\d+\s+\d+\s+(?<size>\d+)\s+(?<timestamp>\w+\s+\d+\s+\d{2}:\d{2})\s+(?<name>.+)");

        // -r--------   1 ftpwe01  g0000425      5535 Feb 15 11:51 ALF30.LOG 
        private static Regex m_UnixListLineExpression5 = new Regex(@"(?<dir>[\-d])(?<permission>([\-r][\-w][\-xs]){3})(\s+)(?<size>(\d+))(\s+)(?<ctbit>(\w+\s\w+))(\s+)(?<size2>(\d+))\s+(?<timestamp>\w+\s+\d+\s+\d{2}:\d{2})\s+(?<name>.+)");




        // 10-23-01  03:25PM       <DIR>          Append
        // 10-23-01  03:25PM                   520 PurchaseOrder.txt        
        private static Regex m_DosListLineExpression = new Regex(@"(?<timestamp>\d{2}\-\d{2}\-\d{2}\s+\d{2}:\d{2}[Aa|Pp][mM])\s+(?<dir>\<\w+\>){0,1}(?<size>\d+){0,1}\s+(?<name>.+)");

        #endregion

        #region Events

        /// <summary>
        /// Occurs when there is a change in the speed, etc.
        /// </summary>
        public event CopyProgressDelegate OnCopyProgress
        {
            // Subscribers are combined into copyProgress under a lock on this instance. The
            // transfer loops call the field directly and use its return value, which for several
            // subscribers is the value returned by the last one.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { copyProgress = (CopyProgressDelegate)System.Delegate.Combine(copyProgress, value); }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { copyProgress = (CopyProgressDelegate)System.Delegate.Remove(copyProgress, value); }
        }

        /// <summary>
        /// Subscribers receive this instance and a status text, such as the reply to each request
        /// made through GetReponse.
        /// </summary>
        public event LogDelegate OnLog
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { logHandler = (LogDelegate)System.Delegate.Combine(logHandler, value); }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { logHandler = (LogDelegate)System.Delegate.Remove(logHandler, value); }
        }

        #endregion

        #region constructeur

        /// <summary>
        /// Initializes a new instance of the <see cref="DravolixFtp"/> class.
        /// </summary>
        /// <param name="ftpAdress">The address.</param>
        /// <param name="userName">Name of the user.</param>
        /// <param name="userPassword">The user password.</param>
        /// <param name="ssl">if set to <c>true</c> [SSL].</param>
        /// <param name="modePassif">if set to <c>true</c> [mode passif].</param>
        public DravolixFtp(string ftpAdress, string userName, string userPassword, bool ssl, bool modePassif)
        {
            // An address that is not a valid ftp URL leaves ftpAdress null and records the error,
            // but the instance is still built. Any later call that resolves a path against the
            // server then throws a NullReferenceException.
            if (TestUrl(ftpAdress))
                this.ftpAdress = new Uri(ftpAdress);

            this.userName = userName;
            this.userPassword = userPassword;
            this.useSsl = ssl;
            this.passiveMode = modePassif;
            if (logActif)
            {
                log = new DravolixLogFile("c:\\ftplog.txt");
                log.AddDateTime = true;
                log.HistoryDelay = 3;
                log.HorodateLogFile = true;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DravolixFtp"/> class.
        /// </summary>
        /// <param name="ftpAdress">The address.</param>
        /// <param name="userName">Name of the user.</param>
        /// <param name="userPassword">The user password.</param>
        /// <param name="ssl">if set to <c>true</c> [SSL].</param>
        /// <param name="modePassif">if set to <c>true</c> [mode passif].</param>
        /// <param name="binaryMode">if set to <c>true</c> [binary mode].</param>
        public DravolixFtp(string ftpAdress, string userName, string userPassword, bool ssl, bool modePassif, bool binaryMode)
        {
            // Same setup as the five-argument constructor, plus the transfer mode: true sends
            // files as binary and false as ASCII.
            if (TestUrl(ftpAdress))
                this.ftpAdress = new Uri(ftpAdress);

            this.userName = userName;
            this.userPassword = userPassword;
            this.useSsl = ssl;
            this.passiveMode = modePassif;
            this.binaryMode = binaryMode;

            if (logActif)
            {
                log = new DravolixLogFile("c:\\ftplog.txt");
                log.AddDateTime = true;
                log.HistoryDelay = 3;
                log.HorodateLogFile = true;
            }
        }

        #endregion

        #region Publics

        /// <summary>
        /// Login the FTP server.
        /// </summary>
        /// <returns></returns>
        public Boolean ftpLogin()
        {
            Boolean resultat = false;

            // Sends PWD on the server address. Success only means GetReponse got a reply within
            // its retries, so false covers bad credentials, an unreachable host or any other
            // failure, with the reason available from GetError.
            FtpWebResponse response = GetReponse(this.ftpAdress.AbsoluteUri, WebRequestMethods.Ftp.PrintWorkingDirectory);
            if ((response != null) && logHandler != null) logHandler(this, response.StatusDescription);
            if (response != null)
            {
                resultat = true;
                response.Close();
            }
            // The banner and status are read from the response object already received, so reading
            // them after Close still works.
            if (response != null && logHandler != null) logHandler(this, response.BannerMessage);
            if (response != null && logHandler != null) logHandler(this, response.StatusDescription);
            return resultat;
        }

        /// <summary>
        /// Close the connection to FTP server.
        /// </summary>
        public void ftpClose()
        {
            // Sends PWD with KeepAlive false so the control connection closes once the reply
            // arrives. Unlike most members it calls GetResponse directly, so a failure throws to
            // the caller instead of returning quietly.
            FtpWebRequest currentFTP = CreateWebRequest(this.ftpAdress.AbsoluteUri, WebRequestMethods.Ftp.PrintWorkingDirectory);

            // User authentication
            if (currentFTP != null)
            {
                currentFTP.KeepAlive = false;
                FtpWebResponse response = (FtpWebResponse)currentFTP.GetResponse();


                //  Display a message returned by the server in the Status Bar
                if ((response != null) && (log != null)) log.Add(response.StatusDescription);
                response.Close();
                logList.Add(response.StatusDescription);
            }
        }

        /// <summary>
        /// Copies the specified remote file to a file on another FTP server.
        /// </summary>
        /// <param name="source">Remote Source Filename.</param>
        /// <param name="ftpDestination">Destination FTP server.</param>
        /// <param name="destination">Remote Destination Filename.</param>
        /// <returns>If success returns true.</returns>
        public Boolean Ftp2Ftp (string source, DravolixFtp ftpDestination, string destination)
        {
            // Returns false without sending any request when a name or the destination instance is
            // missing.
            Boolean result = false;
            Stream objStreamUpload = null;
            Stream objStreamDownload = null;

            if (String.IsNullOrEmpty(source) || (ftpDestination == null) || String.IsNullOrEmpty(destination))
                return result;

            // The source resolves against this server and the destination against the other
            // instance's server, so each side uses its own address and credentials.
            source = BuildUrl(source);
            destination = ftpDestination.BuildUrl(destination);

            try
            {
                // The upload request comes from the destination instance, while the download
                // request and the progress callbacks belong to this one.
                FtpWebRequest currentFTP = ftpDestination.CreateWebRequest(destination, WebRequestMethods.Ftp.UploadFile);
                if (currentFTP != null)
                {
                    // SIZE on the source gives the total reported to subscribers. It is 0 when the
                    // size request gets no reply.
                    long fileSize = ftpGetFileSize(source);

                    FtpWebResponse response = GetReponse(source, WebRequestMethods.Ftp.DownloadFile);
                    if (response != null)
                    {
                        objStreamDownload = response.GetResponseStream();
                        // Opening the request stream starts the upload. From here data flows
                        // straight from the download stream into it, with nothing stored locally.
                        objStreamUpload = currentFTP.GetRequestStream();
                        // Notify the caller what the full file size is
                        if (copyProgress != null)
                        {
                            copyProgress(fileSize, 0, 0, 0, 0, CALLBACK_STREAM_SWITCH, 0, 0, 0);
                        }

                        // Allocate a 32k buffer for copying
                        byte[] buff = new byte[32768];

                        // Configure Copy buffers and sizes
                        int start_index = 0;
                        int bytes_read = 0;
                        int total_read = 0;

                        // start_index is reset to 0 each time, so every Read fills the buffer from
                        // its start and each chunk is written whole before the next read. For
                        // example, a 70,000 byte file may arrive in reads of 32,768, 32,768 and
                        // 4,464 bytes, with total_read reported as 32,768, 65,536 and 70,000.
                        while ((bytes_read = objStreamDownload.Read(buff, start_index, buff.Length - start_index)) > 0)
                        {
                            start_index = 0;

                            total_read += bytes_read;

                            // Save it to file
                            objStreamUpload.Write(buff, 0, bytes_read);

                            // Notify the caller of the copy progress
                            if (copyProgress != null && copyProgress(fileSize, total_read, 0, 0, 0, 0, 0, 0, 0) == DravolixFtp.PROGRESS_CANCEL)
                            {
                                // A cancel leaves the loop, and result is still set to true below.
                                break;
                            }
                        }
                        result = true;
                        response.Close();
                    }
                }
            }
            catch (UriFormatException e)
            {
                // Each catch records the message for GetError and sets the result to false. The
                // finally block closes both streams whatever happened.
                SetError(e.Message);
                result = false;
            }
            catch (WebException e)
            {
                SetError(e.Message);
                result = false;
            }
            catch (Exception e)
            {
                SetError(e.Message);
                result = false;
            }
            finally
            {
                if (objStreamDownload != null)
                    objStreamDownload.Close();
                if (objStreamUpload != null)
                    objStreamUpload.Close();
            }

            // Reset so that a following ftpUpload on this instance is not skipped.
            stop = false;
            return result;
        }

        /// <summary>
        /// Downloads the specified remote file to the specified local file.
        /// </summary>
        /// <param name="source">Remote Source Filename.</param>
        /// <param name="destination">Local Destination Filename.</param>
        /// <param name="append">If true and file exists continue the download otherwise overwrite.</param>
        /// <returns>If success returns true.</returns>
        public Boolean ftpDownload(string source, string destination, Boolean append)
        {
            // Starts as true and becomes false only when no reply arrives or an exception is
            // caught.
            Boolean result = true;
            long length = 0;
            Stream objStream = null;
            FileStream localFile = null;
            int bytesRead = 0;
            int FileLocate = 0;

            source = BuildUrl(source);

            try
            {
                // Path.GetDirectoryName returns an empty string for a bare file name such as
                // report.txt. The file then goes to the current directory and no folder is
                // created.
                string destinationDir = Path.GetDirectoryName(destination);
                if (!String.IsNullOrEmpty(destinationDir) && !Directory.Exists(destinationDir))
                    Directory.CreateDirectory(destinationDir);

                // Remote size from SIZE, or 0 if that request fails. It decides whether a resume
                // is possible and is the total sent to subscribers.
                length = ftpGetFileSize(source);

                FtpWebResponse response = GetReponse(source, WebRequestMethods.Ftp.DownloadFile);
                // The stream is taken at once, so the close below also ends the transfer when the
                // local file cannot be opened.
                if (response != null)
                    objStream = response.GetResponseStream();

                // With no reply the local file is never opened, so an existing file is left as it
                // was.
                if (response == null)
                    result = false;
                else if (append && File.Exists(destination))
                {
                    FileInfo FileInformation = new FileInfo(destination);
                    // A resume happens only when the local copy is shorter than the remote file.
                    // For example, with a remote file of 100,000 bytes and a local file of 40,000,
                    // FileLocate becomes 40,000 and the new bytes are appended. A local file of
                    // 100,000 bytes or more, or a remote size of 0, falls to the else branch and
                    // the file is rewritten from the start.
                    if (FileInformation.Length < length)
                    {
                        FileLocate = (int)FileInformation.Length;
                        localFile = new FileStream(destination, FileMode.Append);
                    }
                    else
                    {
                        localFile = new FileStream(destination, FileMode.Create);
                        // append is cleared so that the skip step below does not run for a fresh
                        // file.
                        append = false;
                    }
                }
                else
                {
                    localFile = new FileStream(destination, FileMode.Create);
                    append = false;
                }

                if (response == null)
                    result = false;
                else
                {
                    // An FTP response stream normally cannot seek, so this branch rarely runs. On
                    // a resume the bytes already held locally are then read and skipped.
                    if (append && objStream.CanSeek)
                        try
                        {
                            objStream.Seek(FileLocate, SeekOrigin.Begin);
                        }
                        catch
                        {

                        }
                    else if (append)
                    {
                        byte[] skipBuff = new byte[32768];
                        // Reads and discards FileLocate bytes in chunks of at most 32 KB. With
                        // FileLocate at 40,000 that is one read of 32,768 bytes and one of 7,232,
                        // or more reads if the server sends shorter ones. The loop stops early if
                        // the stream ends.
                        int toSkip = FileLocate;
                        int skipped;
                        while (toSkip > 0 && (skipped = objStream.Read(skipBuff, 0, Math.Min(skipBuff.Length, toSkip))) > 0)
                            toSkip -= skipped;
                    }

                    // Notify the caller what the full file size is
                    if (copyProgress != null)
                    {

                        copyProgress(length, 0, 0, 0, 0, CALLBACK_STREAM_SWITCH, 0, 0, 0);
                    }

                    // Allocate a 32k buffer for copying
                    byte[] buff = new byte[32768];

                    // Configure Copy buffers and sizes
                    int start_index = 0;
                    int total_read = 0;

                    // total_read counts only the bytes written in this call. After a resume it
                    // starts at 0, while the total passed to subscribers is the full remote size.
                    while ((bytesRead = objStream.Read(buff, start_index, buff.Length - start_index)) > 0)
                    {
                        start_index = 0;

                        total_read += bytesRead;

                        // Save it to file
                        localFile.Write(buff, 0, bytesRead);

                        // Notify the caller of the copy progress
                        if (copyProgress != null && copyProgress(length, total_read, 0, 0, 0, 0, 0, 0, 0) == DravolixFtp.PROGRESS_CANCEL)
                        {
                            break;
                        }
                    }

                    response.Close();
                }
            }
            catch (UriFormatException e)
            {
                SetError(e.Message);
                result = false;
            }
            catch (WebException e)
            {
                SetError(e.Message);
                result = false;
            }
            catch (Exception e)
            {
                SetError(e.Message);
                result = false;
            }
            finally
            {
                // FileStream.Close flushes the written bytes to disk, whether the copy succeeded
                // or not.
                if (localFile != null)
                    localFile.Close();
            }

            // Errors while closing the download stream are swallowed, so they never change the
            // result.
            try
            {
                if (objStream != null)
                    objStream.Close();
            }
            catch { }
            stop = false;
            return result;
        }

        /// <summary>
        /// Upload the specified local file to the specified remote file.
        /// </summary>
        /// <param name="source">Local Source Filename.</param>
        /// <param name="destination">Remote Destination Filename.</param>
        /// <returns>If success returns true.</returns>
        public Boolean ftpUpload(string source, string destination)
        {
            Boolean result = true;
            long length = 0;
            Stream objStream = null;
            FileStream fileStream = null;

            // Source file must exist.
            if (!File.Exists(source))
            {
                // The method does not return here. result stays false, and opening the missing
                // file below throws, which the catch then records.
                SetError("Le fichier " + source + " n'existe pas.");
                result = false;
            }

            destination = BuildUrl(destination);
            // When stop is true nothing is sent, result keeps its current value, and stop is reset
            // at the end.
            if (stop == false)
            {
                // Built with CreateWebRequest rather than GetReponse, so an upload is tried once,
                // with no retry and no OnLog message.
                FtpWebRequest currentFTP = CreateWebRequest(destination, WebRequestMethods.Ftp.UploadFile);

                if (currentFTP != null)
                {
                    try
                    {
                        fileStream = new FileStream(source, FileMode.Open, FileAccess.Read);
                        FileInfo FileInformation = new FileInfo(source);

                        length = FileInformation.Length;

                        // GetRequestStream connects and starts the upload. A failure here lands in
                        // the catch, and the local file is still closed in finally.
                        objStream = currentFTP.GetRequestStream();

                        // Notify the caller what the full file size is
                        if (copyProgress != null)
                        {
                            copyProgress(length, 0, 0, 0, 0, CALLBACK_STREAM_SWITCH, 0, 0, 0);
                        }

                        // Allocate a 32k buffer for copying
                        byte[] buff = new byte[32768];

                        // Configure Copy buffers and sizes
                        int start_index = 0;
                        int bytes_read = 0;
                        int total_read = 0;

                        // Same 32 KB chunk loop as the download: each Read fills the buffer from
                        // index 0, and its bytes are written at once.
                        while ((bytes_read = fileStream.Read(buff, start_index, buff.Length - start_index)) > 0)
                        {

                            start_index = 0;

                            total_read += bytes_read;

                            // Save it to file
                            objStream.Write(buff, 0, bytes_read);

                            // Notify the caller of the copy progress
                            if (copyProgress != null && copyProgress(length, total_read, 0, 0, 0, 0, 0, 0, 0) == DravolixFtp.PROGRESS_CANCEL)
                            {
                                break;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        SetError(ex.Message);
                        result = false;
                    }
                    finally
                    {
                        if (fileStream != null)
                            fileStream.Close();
                    }

                    // Closing the upload stream completes the transfer on the server, so a failure
                    // at this point is recorded and sets result to false.
                    try
                    {
                        if (objStream != null)
                            objStream.Close();
                    }
                    catch (Exception ex)
                    {
                        SetError(ex.Message);
                        result = false;
                    }
                }
            }
            stop = false;
            return result;
        }

        /// <summary>
        /// Ftps the get list.
        /// </summary>
        /// <param name="url">The URL.</param>
        /// <returns></returns>
        public Boolean ftpGetList(string url)
        {
            StreamReader listStream = null;
            Boolean resultat = true;


            // Cleared first, so after a failed listing GetListObject returns an empty list or only
            // the entries read before the failure.
            ClearListObjet();

            // Check the URI
            if (!TestUrl(this.ftpAdress + url))
            {
                resultat = false;
            }
            else
            {
                try
                {
                    url = AddSlashes(BuildUrl(url));
                    // Ajout du 10/09/2013 pour la gestion des opérations de transfert
                    adresseActu = url;

                    // adresseActu is already updated before this request is sent, even if the
                    // request then fails.
                    FtpWebResponse response = GetReponse(adresseActu, WebRequestMethods.Ftp.ListDirectoryDetails);
                    if (response == null)
                        resultat = false;
                    else
                    {
                        listStream = new StreamReader(response.GetResponseStream(), System.Text.Encoding.Default);

                        string Line = "";
                        // Read each line of file details
                        while ((Line = listStream.ReadLine()) != null)
                        {
                            // Lines that match no pattern, such as a total 8 header line, record
                            // an error and are otherwise skipped; the result stays true.
                            Match m = MatchingListLine(Line);

                            if (m != null)
                            {
                                // . and .. are left out so the list holds only real entries.
                                if (m.Groups["name"].Value != "." && m.Groups["name"].Value != "..")
                                {
                                    FtpFileInfo ffi = new FtpFileInfo();

                                    ffi.nom = m.Groups["name"].Value;
                                    ffi.chemin = url;
                                    ffi.cheminComplet = url + ffi.nom;
                                    ffi.attributs = m.Groups["permission"].Value;
                                    string tempStr = m.Groups["dir"].Value;
                                    // The dir group is d or - for Unix lines, and <DIR> or empty
                                    // for DOS lines, so anything other than empty or - marks a
                                    // folder. A DOS line has no permission group, which leaves
                                    // attributs empty.
                                    if (tempStr.Length > 0 && tempStr != "-")
                                        ffi.isDir = true;
                                    else
                                    {
                                        ffi.isFile = true;
                                        // Size and date are filled only for files. A size that
                                        // does not parse throws, which ends the listing through
                                        // the catch with false and keeps the entries already
                                        // added.
                                        ffi.Size = long.Parse(m.Groups["size"].Value);
                                        ffi.dateModifStr = m.Groups["timestamp"].Value;
                                        try
                                        {
                                            // If the conversion throws, dateModif stays at
                                            // DateTime.MinValue, while dateModifStr keeps the raw
                                            // text.
                                            ffi.dateModif = ConvertFTPDateToDateTime(m.Groups["timestamp"].Value);
                                        }
                                        catch { }
                                    }
                                    alObjets.Add(ffi);
                                }
                            }
                            else
                                SetError("Error de reconnaissance de ligne");
                        }

                        response.Close();
                    }
                }
                catch (Exception ex)
                {
                    SetError(ex.Message);
                    resultat = false;
                }
                finally
                {
                    if (listStream != null)
                        listStream.Close();
                }
            }
            return resultat;
        }

        /// <summary>
        /// Ftps the get list2.
        /// </summary>
        /// <param name="url">The URL.</param>
        /// <returns></returns>
        public ArrayList ftpGetList2(string url)
        {
            StreamReader listStream = null;
            // Unlike ftpGetList, this builds a fresh list and leaves alObjets and adresseActu
            // untouched.
            ArrayList lstResult = null;

            url = BuildUrl(url);
            url = AddSlashes(url);

            // Check the URI
            if (TestUrl(url))
            {
                try
                {
                    // Returns null when the URL fails TestUrl, an empty list when no reply
                    // arrives, and the entries read so far after a URI or web error. Any other
                    // exception, such as a size that does not parse, propagates to the caller.
                    lstResult = new ArrayList();
                    FtpWebResponse response = GetReponse(url, WebRequestMethods.Ftp.ListDirectoryDetails);
                    if (response != null)
                    {
                        listStream = new StreamReader(response.GetResponseStream(), System.Text.Encoding.Default);

                        string Line = "";
                        
                        // Read each line of file details
                        while ((Line = listStream.ReadLine()) != null)
                        {
                            Match m = MatchingListLine(Line);

                            if (m != null)
                            {
                                // "." and ".." are skipped so that callers never recurse into the
                                // current or parent folder.
                                if (m.Groups["name"].Value == "." || m.Groups["name"].Value == "..")
                                    continue;
                                FtpFileInfo ffi = new FtpFileInfo();

                                ffi.nom = m.Groups["name"].Value;
                                // Each entry carries the listed folder URL with its trailing
                                // slash, so cheminComplet is a full URL.
                                ffi.chemin = url;
                                ffi.cheminComplet = url + ffi.nom;
                                ffi.attributs = m.Groups["permission"].Value;
                                string tempStr = m.Groups["dir"].Value;
                                if (tempStr.Length > 0 && tempStr != "-")
                                    ffi.isDir = true;
                                else
                                {
                                    ffi.isFile = true;
                                    ffi.Size = long.Parse(m.Groups["size"].Value);
                                }
                                lstResult.Add(ffi);
                            }
                            else
                                SetError("Error de reconnaissance de ligne");
                        }

                        response.Close();
                    }
                }
                catch (UriFormatException e)
                {
                    SetError(e.Message);
                }
                catch (WebException e)
                {
                    SetError(e.Message);
                }
                finally
                {
                    if (listStream != null)
                        listStream.Close();
                }
            }

            return lstResult;
        }

        /// <summary>
        /// Gets the file info.
        /// </summary>
        /// <param name="url">The URL.</param>
        /// <param name="filename">The filename.</param>
        /// <returns></returns>
        public FtpFileInfo GetFileInfo(string url, string filename)
        {
            StreamReader listStream = null;
            // Returns null when no entry in the listing has exactly this name, compared
            // case-sensitively. If several entries match, the last one wins because the scan does
            // not stop.
            FtpFileInfo fileResult = null;

            url = BuildUrl(url);
            url = AddSlashes(url);

            // Check the URI
            if (TestUrl(url))
            {
                try
                {
                    FtpWebResponse response = GetReponse(url, WebRequestMethods.Ftp.ListDirectoryDetails);
                    if (response != null)
                    {
                        listStream = new StreamReader(response.GetResponseStream(), System.Text.Encoding.Default);

                        string Line = "";

                        // Read each line of file details
                        while ((Line = listStream.ReadLine()) != null)
                        {
                            Match m = MatchingListLine(Line);

                            if (m != null)
                            {
                                if (m.Groups["name"].Value == filename)
                                {
                                    fileResult = new FtpFileInfo();

                                    fileResult.nom = m.Groups["name"].Value;
                                    fileResult.chemin = url;
                                    fileResult.cheminComplet = url + fileResult.nom;
                                    fileResult.attributs = m.Groups["permission"].Value;
                                    string tempStr = m.Groups["dir"].Value;
                                    if (tempStr.Length > 0 && tempStr != "-")
                                        fileResult.isDir = true;
                                    else
                                    {
                                        fileResult.isFile = true;
                                        fileResult.Size = long.Parse(m.Groups["size"].Value);
                                    }
                                }
                            }
                            else
                                SetError("Error de reconnaissance de ligne");
                        }

                        response.Close();
                    }
                }
                catch (UriFormatException e)
                {
                    SetError(e.Message);
                }
                catch (WebException e)
                {
                    SetError(e.Message);
                }
                finally
                {
                    if (listStream != null)
                        listStream.Close();
                }

            }
            return fileResult;
        }

        /// <summary>
        /// Ftps the delete file.
        /// </summary>
        /// <param name="fichier">The fichier.</param>
        /// <returns></returns>
        public Boolean ftpDeleteFile(string fichier)
        {
            Boolean resultat = true;
            if (!fichier.StartsWith(this.ftpAdress.AbsoluteUri))
                fichier = this.ftpAdress + fichier;

            // Check the URI
            if (!TestUrl(fichier))
            {
                resultat = false;
            }
            else
            {
                try
                {
                    // Success needs reply code 250 (FileActionOK). A refused delete raises an
                    // exception inside GetReponse, which ends in a null response and false after
                    // its retries.
                    FtpWebResponse response = GetReponse(fichier, WebRequestMethods.Ftp.DeleteFile);
                    if (response != null)
                    {
                        resultat = response.StatusCode == FtpStatusCode.FileActionOK;
                        response.Close();
                    }
                    else
                        resultat = false;
                }

                catch (UriFormatException e)
                {
                    // Exceptions other than these two propagate to the caller.
                    SetError(e.Message);
                    resultat = false;
                }
                catch (WebException e)
                {
                    SetError(e.Message);
                    resultat = false;
                }
            }
            return resultat;
        }

        /// <summary>
        /// Ftps the delete dir.
        /// </summary>
        /// <param name="dossier">The dossier.</param>
        /// <returns></returns>
        public Boolean ftpDeleteDir(string dossier)
        {
            Boolean resultat = true;
            if (!dossier.StartsWith(this.ftpAdress.AbsoluteUri))
                dossier = this.ftpAdress + dossier;

            // RMD is sent on the folder URL with a trailing slash, and success needs code 250.
            dossier = AddSlashes(dossier);


            // Check the URI
            if (!TestUrl(dossier))
            {
                resultat = false;
            }
            else
            {
                try
                {
                    FtpWebResponse response = GetReponse(dossier, WebRequestMethods.Ftp.RemoveDirectory);
                    if (response == null)
                        resultat = false;
                    else
                    {
                        resultat = (response.StatusCode == FtpStatusCode.FileActionOK);
                        response.Close();
                    }
                }
                catch (UriFormatException e)
                {
                    SetError(e.Message);
                    resultat = false;
                }
                catch (WebException e)
                {
                    SetError(e.Message);
                    resultat = false;
                }
            }

            return resultat;
        }

        /// <summary>
        /// Ftps the delete dir file.
        /// </summary>
        /// <param name="dossier">The dossier.</param>
        /// <returns></returns>
        public Boolean ftpDeleteDirFile(string dossier)
        {
            Boolean resultat = true;

            dossier = AddSlashes(dossier);

            if (!dossier.StartsWith(this.ftpAdress.AbsoluteUri))
                dossier = this.ftpAdress + dossier;
            
            // Check the URI
            if (!TestUrl(dossier))
            {
                resultat = false;
            }
            else
            {
                try
                {
                    // Lists the folder first and splits its entries into files (al) and subfolders
                    // (al2). The listing is read to its end before any delete starts.
                    FtpWebResponse response = GetReponse(dossier, WebRequestMethods.Ftp.ListDirectoryDetails);
                    if (response == null)
                        resultat = false;
                    else
                    {
                        using (StreamReader listStream = new StreamReader(response.GetResponseStream(), System.Text.Encoding.Default))
                        {
                            string Line = "";
                            ArrayList al = new ArrayList();
                            ArrayList al2 = new ArrayList();
                            // Read each line of file details
                            while ((Line = listStream.ReadLine()) != null)
                            {
                                Match m = MatchingListLine(Line);

                                // Unmatched lines are skipped here without recording an error.
                                if (m != null && m.Groups["name"].Value != "." && m.Groups["name"].Value != "..")
                                {
                                    string tempStr = m.Groups["dir"].Value;
                                    if (tempStr.Length > 0 && tempStr != "-")
                                        al2.Add(dossier + m.Groups["name"].Value);
                                    else
                                        al.Add(dossier + m.Groups["name"].Value);
                                }
                            }
                            // Files go first, then each subfolder is emptied and removed by a
                            // recursive call, and finally the folder itself is removed. For
                            // example, for a/ holding x.txt and b/ with y.txt, the order is DELE
                            // a/x.txt, DELE a/b/y.txt, RMD a/b/, RMD a/.
                            foreach (String sCurr in al)
                                resultat = ftpDeleteFile(sCurr);
                            foreach (String sCurr2 in al2)
                                resultat = ftpDeleteDirFile(sCurr2);
                        }
                        // The outcome of this RMD is not used. resultat holds whatever the last
                        // file or subfolder deletion returned, or true for an empty folder.
                        ftpDeleteDir(dossier);
                        response.Close();
                    }
                }
                catch (UriFormatException e)
                {
                    SetError(e.Message);
                    resultat = false;
                }
                catch (WebException e)
                {
                    SetError(e.Message);
                    resultat = false;
                }
            }
            return resultat;
        }

        /// <summary>
        /// Ftps the clear dir.
        /// </summary>
        /// <param name="dossier">The dossier.</param>
        /// <returns></returns>
        public Boolean ftpClearDir (string dossier)
        {
            Boolean resultat = true;

            if (!dossier.StartsWith(this.ftpAdress.AbsoluteUri))
                dossier = this.ftpAdress + dossier;

            dossier = AddSlashes(dossier);

            // Check the URI
            if (!TestUrl(dossier))
            {
                resultat = false;
            }
            else
            {
                try
                {
                    FtpWebResponse response = GetReponse(dossier, WebRequestMethods.Ftp.ListDirectoryDetails);
                    if (response == null)
                        resultat = false;
                    else
                    {
                        using (StreamReader listStream = new StreamReader(response.GetResponseStream(), System.Text.Encoding.Default))
                        {
                            string Line = "";
                            ArrayList al = new ArrayList();
                            ArrayList al2 = new ArrayList();
                            // Read each line of file details
                            while ((Line = listStream.ReadLine()) != null)
                            {
                                Match m = MatchingListLine(Line);

                                if (m != null && m.Groups["name"].Value != "." && m.Groups["name"].Value != "..")
                                {
                                    string tempStr = m.Groups["dir"].Value;
                                    if (tempStr.Length > 0 && tempStr != "-")
                                        al2.Add(dossier + m.Groups["name"].Value);
                                    else
                                        al.Add(dossier + m.Groups["name"].Value);
                                }
                            }
                            // Files are deleted at every depth, but subfolders are only cleared by
                            // recursion and not removed, so the folder tree stays in place.
                            // resultat reflects only the last call made.
                            foreach (String sCurr in al)
                                resultat = ftpDeleteFile(sCurr);
                            foreach (String sCurr2 in al2)
                                resultat = ftpClearDir(sCurr2);
                        }
                        response.Close();
                    }
                }
                catch (UriFormatException e)
                {
                    SetError(e.Message);
                    resultat = false;
                }
                catch (WebException e)
                {
                    SetError(e.Message);
                    resultat = false;
                }
            }
            return resultat;
        }

        /// <summary>
        /// Ftps the rename.
        /// </summary>
        /// <param name="old">The old.</param>
        /// <param name="nouv">The nouv.</param>
        /// <returns></returns>
        public Boolean ftpRename(string old, string nouv)
        {
            Boolean resultat = true;
            // Relative names are resolved against the folder of the last ftpGetList, not the
            // server address, so before any listing old must already be a full URL. The name as
            // given is kept for updating the cached list afterwards.
            string oldFichier = old;
            // Ajout du 10/09/2013 pour la gestion des opérations de transfert
            if (adresseActu != null && !old.StartsWith((adresseActu)))
                old = this.adresseActu + old;

            // Check the URI
            if (!TestUrl(old))
            {
                resultat = false;
            }
            else
            {
                try
                {
                    // nouv is sent as RenameTo without being resolved against any address.
                    FtpWebResponse response = GetReponse(old, WebRequestMethods.Ftp.Rename, nouv);
                    if (response == null)
                    {
                        resultat = false;
                        return resultat;
                    }
                    // Success needs code 250. Only then is the matching alObjets entry, found by
                    // its file name, renamed.
                    resultat = response.StatusCode == FtpStatusCode.FileActionOK;
                    if (resultat)
                    {
                        RenameInFileInfo(oldFichier, nouv);
                    }
                    response.Close();
                }
                catch (UriFormatException e)
                {
                    SetError(e.Message);
                    resultat = false;
                }
                catch (WebException e)
                {
                    SetError(e.Message);
                    resultat = false;
                }
            }
            return resultat;
        }

        /// <summary>
        /// Ftps the create dir.
        /// </summary>
        /// <param name="dossier">The dossier.</param>
        /// <returns></returns>
        public Boolean ftpCreateDir(string dossier)
        {
            Boolean resultat = true;
            try
            {
                dossier = BuildUrl(dossier);
                dossier = AddSlashes(dossier);

                // MKD counts as a success only with code 257 (PathnameCreated). A refusal, such as
                // for a folder that already exists, raises an exception inside GetReponse, so this
                // returns false.
                FtpWebResponse response = GetReponse(dossier, WebRequestMethods.Ftp.MakeDirectory);
                if (response == null)
                {
                    resultat = false;
                    return resultat;
                }
                if (response.StatusCode != FtpStatusCode.PathnameCreated)
                {
                    SetError(response.StatusDescription);
                    resultat = false;
                }
                response.Close();
            }
            catch (UriFormatException e)
            {
                SetError(e.Message);
                resultat = false;
            }
            catch (WebException e)
            {
                SetError(e.Message);
                resultat = false;
            }
            return resultat;
        }

        /// <summary>
        /// Ftps the directory exists.
        /// </summary>
        /// <param name="dossier">The dossier.</param>
        /// <returns></returns>
        public Boolean ftpDirectoryExists(string dossier)
        {
            Boolean result = false;

            dossier = BuildUrl(dossier);
            try
            {
                // Existence is inferred from NLST succeeding. A missing folder makes GetReponse
                // fail, so the check can cost up to five requests before returning false; no
                // trailing slash is added to the URL here.
                FtpWebResponse response = GetReponse(dossier, WebRequestMethods.Ftp.ListDirectory);
                if (response == null)
                {
                    result = false;
                    return result;
                }

                response.Close();
                result = true;
            }
            catch (Exception e)
            {
                SetError(e.Message);
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Ftps the file exists.
        /// </summary>
        /// <param name="chemin">The chemin.</param>
        /// <param name="fichier">The fichier.</param>
        /// <returns></returns>
        public Boolean ftpFileExists(string chemin, string fichier)
        {
            Boolean result = false;
            StreamReader listStream = null;

            chemin = BuildUrl(chemin);

            try
            {
                // Returns false when the listing fails. As in ftpDirectoryExists, no trailing
                // slash is added before LIST.
                FtpWebResponse response = GetReponse(chemin, WebRequestMethods.Ftp.ListDirectoryDetails);

                if (response == null)
                {
                    result = false;
                    return result;
                }
                else
                {
                    listStream = new StreamReader(response.GetResponseStream(), System.Text.Encoding.Default);

                    string Line = "";
                    // Read each line of file details
                    while ((Line = listStream.ReadLine()) != null)
                    {
                        Match m = MatchingListLine(Line);

                        if (m != null)
                        {
                            string tempStr = m.Groups["dir"].Value;
                            // Only non-folder entries count, and the name must match exactly. The
                            // scan stops at the first match.
                            if ((tempStr.Length <= 0 || tempStr == "-") && (m.Groups["name"].Value == fichier))
                            {
                                result = true;
                                break;
                            }
                        }
                        else
                            SetError("Error de reconnaissance de ligne");
                    }
                    response.Close();
                }
            }
            catch (Exception e)
            {
                SetError(e.Message);
                result = false;
            }
            finally
            {
                if (listStream != null)
                    listStream.Close();
            }

            return result;
        }

        /// <summary>
        /// Ftps the create path.
        /// </summary>
        /// <param name="chemin">The chemin.</param>
        /// <returns></returns>
        public Boolean ftpCreatePath(string chemin)
        {
            Boolean resultat = true;
            ArrayList alRepertoires = new ArrayList();

            chemin = BuildUrl(chemin);
            chemin = AddSlashes(chemin);

            try
            {
                while (!ftpDirectoryExists(chemin) && chemin.Length > 0)
                {
                    alRepertoires.Insert(0, chemin);
                    chemin = DirectoryParent(chemin, false);
                }

                // Folders are created from the top down, and the loop stops at the first failure,
                // leaving the folders already created in place.
                foreach (string dossier in alRepertoires)
                {
                    if (!ftpCreateDir(dossier))
                    {
                        resultat = false;
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                SetError(e.Message);
                resultat = false;
            }
            return resultat;
        }

        /// <summary>
        /// Ftps the size of the get file.
        /// </summary>
        /// <param name="fichier">The fichier.</param>
        /// <returns></returns>
        public long ftpGetFileSize(string fichier)
        {
            long retval = 0;

            fichier = BuildUrl(fichier);

            try
            {
                // The size comes from the ContentLength of the SIZE reply. 0 is returned when no
                // reply arrives, which callers cannot tell apart from an empty file.
                FtpWebResponse response = GetReponse(fichier, WebRequestMethods.Ftp.GetFileSize);
                if (response != null)
                {
                    retval = response.ContentLength;

                    response.Close();
                }
            }
            catch (Exception e)
            {
                SetError(e.Message);
            }
            return retval;
        }

        #endregion

        #region Private functions

        /// <summary>
        /// Creates the web request.
        /// </summary>
        /// <param name="url">The URL.</param>
        /// <param name="methode">The methode.</param>
        /// <param name="renameTo">The rename to.</param>
        /// <returns></returns>
        private FtpWebRequest CreateWebRequest(string url, string methode, string renameTo)
        {
            FtpWebRequest ftp = null;
            try
            {
                // WebRequest.Create picks the request type from the scheme. A non-ftp URL gives
                // another type, the cast throws, and null is returned with the error recorded.
                ftp = (FtpWebRequest)WebRequest.Create(url);
                // Credentials and connection settings are set on every request, since each request
                // is built independently.
                ftp.Credentials = new NetworkCredential(this.userName, this.userPassword);

                // Settings
                ftp.UsePassive = this.passiveMode;
                ftp.EnableSsl = this.useSsl;
                ftp.KeepAlive = keepAlive;
                ftp.UseBinary = this.binaryMode;
                ftp.Method = methode;
                // An empty renameTo means no rename; ftpRename is the only caller that passes a
                // name.
                if (renameTo.Length > 0)
                    ftp.RenameTo = renameTo;
            }
            catch (Exception e)
            {
                SetError(e.Message);
            }

            return ftp;
        }

        /// <summary>
        /// Creates the web request.
        /// </summary>
        /// <param name="url">The URL.</param>
        /// <param name="methode">The methode.</param>
        /// <returns></returns>
        private FtpWebRequest CreateWebRequest(string url, string methode)
        {
            return CreateWebRequest(url, methode, "");
        }

        /// <summary>
        /// Sends the request and returns its response, or null after repeated failures. Each
        /// exception increments errorNb, and the method calls itself again while the count is
        /// between 1 and 4. Callers close the returned response.
        /// </summary>
        private FtpWebResponse GetReponse(string url, string methode, string renameTo)
        {
            FtpWebResponse response = null;
            try
            {
                FtpWebRequest ftp = this.CreateWebRequest(url, methode, renameTo);
                if (ftp != null)
                {
                    response = (FtpWebResponse)ftp.GetResponse();
                    // The status text of each reply is sent to OnLog subscribers.
                    if (logHandler != null) logHandler(this, response.StatusDescription);
                    // make sure the error number is reset
                    errorNb = 0;
                }
            }
            catch (Exception e)
            {
                errorNb++;
                SetError(e.Message);
            }
            // Starting from a count of 0, five failures in a row return null and leave errorNb at
            // 5. The next failing call, from any member, then gets a single attempt, until a
            // success resets the count to 0.
            if (errorNb < 5 && errorNb >0)
                return GetReponse(url, methode, renameTo);
            return response;
        }

        private FtpWebResponse GetReponse(string url, string methode)
        {
            return GetReponse(url, methode, "");
        }

        /// <summary>
        /// Converts the FTP date to date time.
        /// </summary>
        /// <param name="input">The date.</param>
        /// <returns></returns>
        private DateTime ConvertFTPDateToDateTime(string input)
        {
            // Starts at DateTime.MinValue, which is returned when no branch produces a date. A
            // failed TryParse also sets it to MinValue.
            DateTime retval = System.DateTime.MinValue;
            // Parse date
            try
            {
                // The timestamp is either in the format:
                //    Oct 23 01:37
                // or
                //    Jun 23 2001

                if (!DateTime.TryParse(input, out retval))
                {
                    // The fallback reads fixed positions from a 15-character string: month at 0,
                    // day at 3, two-digit year at 6, hour at 10 and minute at 13. Any conversion
                    // or range error is swallowed by the catch and returns MinValue.
                    if (input.Length == 15)
                    {
                        // If it is a file, will be in the format
                        int yr = Convert.ToInt32(input.Substring(6, 2));
                        int mon = Convert.ToInt32(input.Substring(0, 2));
                        int day = Convert.ToInt32(input.Substring(3, 2));
                        int hr = Convert.ToInt32(input.Substring(10, 2));

                        if (input.IndexOf("PM") > -1)
                            hr = hr + 12;

                        int min = Convert.ToInt32(input.Substring(13, 2));

                        retval = new DateTime(yr, mon, day, hr, min, 0);
                    }
                }
            }
            catch { }

            return retval;
        }

        /// <summary>
        /// Tries the five Unix patterns in order, then the DOS pattern, and returns the first
        /// successful match, or null. Matches are not anchored, so a pattern may match inside a
        /// longer line, and a line that fits several patterns is read by the earliest one.
        /// </summary>
        private Match MatchingListLine(string line)
        {
            //Try Unix/Linux directory listing style
            Match m = m_UnixListLineExpression1.Match(line);

            if (m.Success)
                return m;

            m = m_UnixListLineExpression2.Match(line);

            if (m.Success)
                return m;


            m = m_UnixListLineExpression3.Match(line);

            if (m.Success)
                return m;


            m = m_UnixListLineExpression4.Match(line);

            if (m.Success)
                return m;

            m = m_UnixListLineExpression5.Match(line);

            if (m.Success)
                return m;

            m = m_DosListLineExpression.Match(line);

            if (m.Success)
                return m;

            return null;
        }



        /// <summary>
        /// Teste de la validité de l'url
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        private Boolean TestUrl(string url)
        {
            // Accepts only absolute URLs with the ftp scheme. A relative path makes the Uri
            // constructor throw, and other schemes such as http fail the scheme check; both cases
            // record the same error message.
            Uri target = null;
            try
            {
                target = new Uri(url);
            }
            catch
            {
                SetError("L'url n'est pas valide");
                return false;
            }
            if (target.Scheme != Uri.UriSchemeFtp)
            {
                SetError("L'url n'est pas valide");
                return false;
            }
            return true;
        }

        private void ClearListObjet()
        {
            alObjets.Clear();
        }

        /// <summary>
        /// Only the latest message is kept; each call overwrites the previous one.
        /// </summary>
        private void SetError(string error)
        {
            lastError = error;
        }

        #endregion

        #region Public Fonctions

        /// <summary>
        /// Returns the last message recorded by any member, or null if nothing has been recorded
        /// yet.
        /// </summary>
        public string GetError()
        {
            return lastError;
        }

        /// <summary>
        /// Gets the directory.
        /// </summary>
        /// <param name="file">The file.</param>
        /// <returns></returns>
        public static string GetDirectory(string file)
        {
            // Returns null for null or empty input.
            if (String.IsNullOrEmpty(file))
                return null;
            int pos = file.LastIndexOf("/");
            if (pos > 0)
                file = file.Substring(0, pos + 1);

            return file;
        }

        /// <summary>
        /// Gets the name of the file.
        /// </summary>
        /// <param name="file">The file.</param>
        /// <returns></returns>
        public static string GetFileName(string file)
        {
            if (String.IsNullOrEmpty(file))
                return null;
            int pos = file.LastIndexOf("/");
            if (pos > 0)
                file = file.Substring(pos + 1); ;

            return file;
        }

        /// <summary>
        /// Returns the live list rather than a copy. The next ftpGetList clears and refills the
        /// same object.
        /// </summary>
        public ArrayList GetListObject()
        {
            return alObjets;
        }

        /// <summary>
        /// Gets the file info.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        public int GetFileInfo(string name)
        {
            // Linear scan for the first entry whose nom equals name, compared case-sensitively.
            // Returns -1 when no entry matches.
            for (int i = 0; i < alObjets.Count; i++)
            {
                FtpFileInfo fi;
                fi = (FtpFileInfo)alObjets[i];
                if (String.Compare(fi.nom, name, false) == 0)
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// Renames the in file info.
        /// </summary>
        /// <param name="ancNom">The anc nom.</param>
        /// <param name="nouvNom">The nouv nom.</param>
        public void RenameInFileInfo(string ancNom, string nouvNom)
        {
            int i;
            FtpFileInfo fi;
            // The cached entry is found by the last path segment of the old name, so the old name
            // may be a bare name or a full URL.
            i = GetFileInfo(Path.GetFileName(ancNom));
            if (i >= 0)
            {
                fi = (FtpFileInfo)alObjets[i];
                // nom takes the new name as given, cheminComplet is rebuilt from adresseActu, and
                // the entry is written back into the list at the same index.
                fi.nom = nouvNom;
                fi.cheminComplet = adresseActu + fi.nom;
                alObjets[i] = fi;
            }
        }

        /// <summary>
        /// Determines whether the specified nom is directory.
        /// </summary>
        /// <param name="nom">The nom.</param>
        /// <returns>
        /// 	<c>true</c> if the specified nom is directory; otherwise, <c>false</c>.
        /// </returns>
        public Boolean IsDirectory (string nom)
        {
            // Looks up the full URL in the results of the last ftpGetList. A path not in that list
            // reports false, the same as a file.
            foreach (FtpFileInfo ffi in alObjets)
                if (nom == ffi.cheminComplet)
                    return ffi.isDir;
            return false;
        }

        /// <summary>
        /// Adds the slashes.
        /// </summary>
        /// <param name="dossier">The dossier.</param>
        /// <returns></returns>
        public static string AddSlashes(string dossier)
        {
            dossier = CorrectPath(dossier);
            if (!dossier.EndsWith("/"))
                return dossier + "/";
            return dossier;
        }

        /// <summary>
        /// Corrects the path.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns></returns>
        public static string CorrectPath(string path)
        {
            string result = path.Replace("\\", "/");
            if (!result.StartsWith("ftp://"))
                result = result.Replace("ftp:/", "ftp://");
            return result;
        }

        public static string Combine(string item1, string item2)
        {
            item1 = AddSlashes(item1);
            if (item2.StartsWith("/"))
                item2 = item2.Substring(1);
            return CorrectPath(item1 + item2);
        }

        /// <summary>
        /// Builds the URL.
        /// </summary>
        /// <param name="url">The URL.</param>
        /// <returns></returns>
        public string BuildUrl(string url)
        {
            string surl = "";

            url = url.Replace("ftp:\\\\", "ftp://");
            url = url.Replace("ftp:\\", "ftp://");
            url = url.Replace("\\", "/");
            // A URL that already starts with the server address, or is that address without its
            // final slash, is kept as is, which makes this method safe to call twice on the same
            // value.
            if (AddSlashes(url).StartsWith(this.ftpAdress.AbsoluteUri))
                surl = url;
            else if (url == "/")
                surl = this.ftpAdress.AbsoluteUri;
            else if (!url.StartsWith("/"))
            {
                if (this.ftpAdress.AbsoluteUri.EndsWith("/"))
                    surl = this.ftpAdress.AbsoluteUri + url;
                else
                    surl = this.ftpAdress.AbsoluteUri + "/" + url;
            }
            else
            {
                surl = this.ftpAdress.AbsoluteUri + url.Substring(1);
            }
            return surl;
        }

        /// <summary>
        /// Directories the parent.
        /// </summary>
        /// <param name="dossier">dossier</param>
        /// <param name="getRoot"></param>
        /// <returns></returns>
        public string DirectoryParent(string dossier, Boolean getRoot)
        {
            string surl = "";
            if (dossier.EndsWith("/"))
                dossier = dossier.Substring(0, dossier.Length - 1);

            if (dossier.LastIndexOf("/") >= 0)
                surl = dossier.Substring(0, dossier.LastIndexOf("/")) + "/";

            // Si le niveau plus haut est la racine, on peut renvoyer une chaine vide si on veut
            if (!getRoot && surl == this.ftpAdress.AbsoluteUri)
                surl = "";

            return surl;
        }

        /// <summary>
        /// Provides the data, if are a directory.
        /// </summary>
        /// <returns></returns>
        public string GetAdresseActu()
        {
            // Folder URL of the last ftpGetList, ending with a slash, or null before the first
            // listing.
            return this.adresseActu;
        }

        public string AbsoluteUri()
        {
            return this.ftpAdress.AbsoluteUri;
        }
        #endregion


    }


}
