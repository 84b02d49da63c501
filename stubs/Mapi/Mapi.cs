// Stand-in for the Simple MAPI mail wrapper (Win32Mapi.Mapi over mapi32.dll, the system mail
// client). No mail client can be had here: Logon succeeds, Attach and Logoff do nothing, Send
// sends nothing and answers as a client that sent. MailAttach and MailEnvelop are the project's
// own files.
using System;

namespace Win32Mapi
{
    public class Mapi
    {
        public Mapi()
        {
        }

        public bool Logon(IntPtr hwnd)
        {
            return true;
        }

        public void Attach(string filepath)
        {
        }

        /// <summary>Nothing is sent; the message is dropped and true is returned.</summary>
        public bool Send(string subject, string noteText, bool showDialog)
        {
            return true;
        }

        public void Logoff()
        {
        }
    }
}
