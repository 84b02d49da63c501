using System;

namespace DravolixPluginInterface
{
    /// <summary>
    /// Plugin Events Params
    /// </summary>
    public class PluginEventArgs : System.EventArgs
    {
        /// <summary>
        /// Progress is a struct, so this field holds a copy: later changes to the raiser's own
        /// value do not show here, and e.Progress cannot be modified in place.
        /// </summary>
        private Utilities.Progress m_Progress;
        private Exception m_RaisedException;
        private Boolean m_Cancel;
        private String m_Object = "";
        private String m_Message = "";

        /// <summary>
        /// Initialize Class
        /// </summary>
        /// <param name="progress">Progress Struct</param>
        /// <param name="objectName">Object name</param>
        /// <param name="message">Message</param>
        /// <param name="raisedException">Raised Exception</param>
        public PluginEventArgs(Utilities.Progress progress, String objectName, String message, Exception raisedException)
        {
            // These assignments replace the empty-string defaults above, so a null objectName or
            // message stays null.
            m_Object = objectName;
            m_Progress = progress;
            m_Message = message;
            m_RaisedException = raisedException;
        }

        /// <summary>
        /// Get Object's Progress
        /// </summary>
        public Utilities.Progress Progress
        {
            get
            {
                return m_Progress;
            }
        }

        /// <summary>
        /// Get Event Message
        /// </summary>
        public String Message
        {
            get
            {
                return m_Message;
            }
        }
        /// <summary>
        /// Get Object Name
        /// </summary>
        public String Object
        {
            get
            {
                return m_Object;
            }
        }
        /// <summary>
        /// Get Raised Exception
        /// </summary>
        public Exception RaisedException
        {
            get
            {
                return m_RaisedException;
            }
        }
        /// <summary>
        /// Get/Set Cancel Flag
        /// </summary>
        public Boolean Cancel
        {
            get
            {
                return m_Cancel;
            }
            // Cancel starts false and is the only member a handler can set, so it is the one way
            // to send a request back to the plugin that raised the event.
            set
            {
                m_Cancel = value;
            }
        }
    }
}
