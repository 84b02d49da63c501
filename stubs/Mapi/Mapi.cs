// Stand-in for the Simple MAPI mail wrapper (Win32Mapi.Mapi over mapi32.dll, the system mail
// client). No mail client can be had here: Logon succeeds, Attach collects the files, Send sends
// nothing and answers as a client that sent. MailAttach and MailEnvelop are the project's own files.
using System;
using System.Collections.Generic;

namespace Win32Mapi
{
    public class Mapi
    {
        private List<MailAttach> attachments = new List<MailAttach>();
        private bool logged;

        public Mapi()
        {
        }

        public bool Logon(IntPtr hwnd)
        {
            logged = true;
            return true;
        }

        public void Attach(string filepath)
        {
            MailAttach a = new MailAttach();
            a.position = attachments.Count;
            a.path = filepath;
            a.name = System.IO.Path.GetFileName(filepath);
            attachments.Add(a);
        }

        /// <summary>Nothing is sent; the message is dropped and true is returned.</summary>
        public bool Send(string subject, string noteText, bool showDialog)
        {
            attachments.Clear();
            return logged;
        }

        public void Logoff()
        {
            logged = false;
        }
    }
}
