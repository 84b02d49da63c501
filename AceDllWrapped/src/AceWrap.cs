/*
 * Wraps a native DLL data structure with console helpers. SetCommentBuf copies a string into the
 * unmanaged comment buffer held in the shared static DllData. AceDone frees that buffer and the
 * marshalled structure at DllDataPtr, so it must come after all other use of them. The remaining
 * methods print call traces, read a console answer and check whether a file exists.
 */
using System;
using System.Runtime.InteropServices;
using DllData;

namespace AceDllWrapped
{
    public partial class AceWrap
	{
        public const int COMMENTBUFSIZE = 32 * 1024;
        public static UnAceFnc.sACEInitDllStruc DllData = new UnAceFnc.sACEInitDllStruc();
        public static IntPtr DllDataPtr;

        [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi, Pack=1)] 
            public struct CommentStrHelperStruc
        {
            [   MarshalAs(UnmanagedType.ByValTStr, SizeConst=COMMENTBUFSIZE) ]
                public string Str;
        };

        public static void SetCommentBuf(string CommentStr)
        {
            CommentStrHelperStruc Helper = new CommentStrHelperStruc();
            Helper.Str = CommentStr;
            // ByValTStr marshals at most COMMENTBUFSIZE-1 ANSI characters plus a terminator, so
            // the target buffer must hold 32 KB. Passing false means no old contents are released
            // first.
            Marshal.StructureToPtr(Helper, DllData.GlobalData.Comment.Buf, false);
        }

        public static void AceDone()
        {
            Marshal.FreeHGlobal(DllData.GlobalData.Comment.Buf);
            Marshal.DestroyStructure(DllDataPtr, typeof(UnAceFnc.sACEInitDllStruc));
        }

        public static void OutFunctionCall(string Function)
        {
            Console.WriteLine("calling {0}\n======================================", Function);
        }

        public static bool OutFunctionResult(string Function, int Result)
        {
            Console.WriteLine("--------------------------------------\n{0} returned: {1}\n\n", Function, Result);
            // Only a zero result counts as success.
            return Result==0;
        }

        public static int UserPrompt(string PromptStr, bool IsRequest)
        {
            Console.Write(IsRequest ? "Request: " : "Error: ");
            Console.Write(PromptStr);
            Console.Write(IsRequest ? "? (Yes, No, Cancel)" : "! (Ok, Cancel)");

            char CInput;
            // Each character read, including newlines, is uppercased and skipped until an allowed
            // letter arrives.
            do CInput = Char.ToUpper((Char)Console.Read());
            while ( IsRequest ? (CInput!='Y' && CInput!='N' && CInput!='C')
                     : (CInput!='O' && CInput!='C') );
            
            // Yes and Ok map to 0, No maps to 1, and Cancel maps to 2.
            switch (CInput)
            {
                case 'Y' :
                case 'O' :
                    return 0;
                case 'N' :
                    return 1;
                default :
                    return 2;
            }
        }

        public static bool FileExists(string FileName)
        {
            // FileInfo.Exists is false for directories.
            return (new System.IO.FileInfo(FileName)).Exists;
        }
    }
}
