/*
 * Shows the current date and time, in French long format with the week number, in a status-strip
 * label. Execute resets the progress counters and the cancel flag, then hands the label to
 * SetStatusPanelValue. That method re-enters itself on the thread owning the label's strip when
 * needed, and only then formats the text. Cancel just raises a flag that Execute reads after the
 * update. Of the four lock-guarded events, only EventExceptionOccurred is raised here.
 */
using System;

namespace ApplicationPlugins
{
    using System.Globalization;
    using System.Windows.Forms;
    using DravolixPluginInterface;
    using Progress = DravolixPluginInterface.Utilities.Progress;

    [Plugin(PluginType.Performance)]
    public class CCompleteDate : IDravolixPluginPerf
    {
        /// <summary>
        /// Same signature as SetStatusPanelValue, so that method can be wrapped and passed to
        /// Control.Invoke.
        /// </summary>
        private delegate void SetStatusPanelValueCallBack(ToolStripStatusLabel label);

        private Progress progress;
        /// <summary>
        /// Set only by Cancel, cleared at the start of Execute and read at its end.
        /// </summary>
        private bool cancel;
        private bool isBuild;

        public CCompleteDate()
        {
        }

        #region IPlugin Members

        /// <summary>
        /// Tells the host this plugin drives a ToolStripLabel.
        /// </summary>
        public ETypeOfControl TypeOfControl { get { return ETypeOfControl.ToolStripLabel; } }
        public string Name { get { return "CompleteDate"; } }
        public string Description { get { return "Affiche la date/heure complète"; } }
        public string Extension { get { return ""; } }
        public string ExtensionDescription { get { return ""; } }
        public string Version { get { return "1.0"; } }
        public string Author { get { return "Jean DUPONT"; } }

        public ExecuteResult Execute(object param, ToolStripStatusLabel label)
        {
            try
            {
                // Each run is described as one task with one item, and both positions restart at
                // zero.
                this.progress.TotalTasks = 1;
                this.progress.TotalItems = 1;
                this.progress.CurrentTask = 0;
                this.progress.CurrentItem = 0;
                this.cancel = false;
                // The target comes from param, not label. If param is not a ToolStripLabel, "as"
                // yields null, the Owner access throws, and the catch returns Exception.
                this.SetStatusPanelValue(param as ToolStripLabel);
                // cancel was cleared just above and only Cancel() sets it, so Cancelled means
                // Cancel() ran while the label was being updated.
                return this.cancel == true ? ExecuteResult.Cancelled : ExecuteResult.Ok;
            }
            catch (Exception e)
            {
                // Reporting is optional; with no subscriber the exception is only reflected by the
                // Exception result.
                if (this.OnEventExceptionOccurred != null)
                    this.OnEventExceptionOccurred(this, new PluginEventArgs(this.progress, "", "Une erreur s'est produite : " + e.Message, e));
                // Returning a result instead of rethrowing keeps the failure from propagating to
                // the host's caller.
                return ExecuteResult.Exception;
            }
        }

        /// <summary>
        /// Raises the flag without interrupting anything, and always reports success.
        /// </summary>
        public bool Cancel()
        {
            this.cancel = true;
            return true;
        }
        #endregion

        #region Add Events IPlugin
        /// <summary>
        /// Backing delegate for EventStart. The accessors lock on this instance because += and -=
        /// on a delegate field read and then write it, so concurrent subscriptions could otherwise
        /// lose a handler.
        /// </summary>
        private OnStart OnEventStart;
        public event OnStart EventStart
        {
            add
            {
                lock (this)
                {
                    this.OnEventStart += value;
                }
            }
            remove
            {
                lock (this)
                {
                    this.OnEventStart -= value;
                }
            }
        }
        /// <summary>
        /// Backing delegate for EventEnd, guarded like EventStart.
        /// </summary>
        private OnEnd OnEventEnd;
        public event OnEnd EventEnd
        {
            add
            {
                lock (this)
                {
                    this.OnEventEnd += value;
                }
            }
            remove
            {
                lock (this)
                {
                    this.OnEventEnd -= value;
                }
            }
        }
        /// <summary>
        /// Backing delegate for EventProcessing, guarded like EventStart.
        /// </summary>
        private OnProcessing OnEventProcessing;
        public event OnProcessing EventProcessing
        {
            add
            {
                lock (this)
                {
                    this.OnEventProcessing += value;
                }
            }
            remove
            {
                lock (this)
                {
                    this.OnEventProcessing -= value;
                }
            }
        }
        /// <summary>
        /// Backing delegate for EventExceptionOccurred; Execute raises it from its catch block.
        /// </summary>
        private OnExceptionOccurred OnEventExceptionOccurred;
        public event OnExceptionOccurred EventExceptionOccurred
        {
            add
            {
                lock (this)
                {
                    this.OnEventExceptionOccurred += value;
                }
            }
            remove
            {
                lock (this)
                {
                    this.OnEventExceptionOccurred -= value;
                }
            }
        }
        #endregion

        /// <summary>
        /// Fonction pour les traitements en temps réel
        /// </summary>
        private ExecuteResult DoWork(object param, ToolStripStatusLabel label)
        {
            // Here a direct cast is used, so a non-ToolStripLabel param throws
            // InvalidCastException, and nothing in this method catches it.
            this.SetStatusPanelValue((ToolStripLabel)param);
            return ExecuteResult.Ok;
        }

        /// <summary>
        /// Set the value of a StatusStrip item
        /// </summary>
        /// <param name="info">The status item</param>
        private void SetStatusPanelValue(ToolStripLabel info)
        {
            // Owner is the ToolStrip holding the label; a label on no strip makes this throw.
            // Invoke blocks until the call runs on the strip's thread, where InvokeRequired is
            // false, so the second pass does the formatting.
            if (info.Owner.InvokeRequired)
            {
                info.Owner.Invoke(new SetStatusPanelValueCallBack(SetStatusPanelValue), info);
                return;
            }

            // The culture is fixed to fr-FR whatever the machine's culture, so the "F" pattern and
            // day and month names come out in French.
            CultureInfo ci = new CultureInfo("fr-FR");
            Calendar cal = ci.Calendar;
            DateTime now = DateTime.Now;
            // Weeks start on Monday, and week 1 is the first week with at least four days in the
            // new year. If January 1 is a Thursday, the week from Monday December 29 counts as
            // week 1.
            info.Text = now.ToString("F", ci) + " - semaine " + cal.GetWeekOfYear(now, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
        }

        private void LoadConfiguration()
        {
        }
    }
}
