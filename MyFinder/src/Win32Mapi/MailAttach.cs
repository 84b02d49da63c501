namespace Win32Mapi
{
    /// <summary>
    /// Fichier attacheé à un message
    /// </summary>
    public class MailAttach
    {
        /// <summary>
        /// Position of the attachment within its message.
        /// </summary>
        public int position;
        public string path;
        public string name;
    }
}
