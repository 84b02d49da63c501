using System;


namespace Win32Mapi
{
    /// <summary>
    /// Enveloppe de message mapi
    /// </summary>
    public class MailEnvelop
    {
        /// <summary>
        /// Identifier of the message within the mail store.
        /// </summary>
        public string id;
        public DateTime date;
        public string from;
        public string subject;
        public bool unread;
        /// <summary>
        /// zéro si aucune pièce jointe
        /// </summary>
        public int atts;
    }
}
