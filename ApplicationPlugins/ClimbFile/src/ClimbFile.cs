using System;
using System.IO;
using System.Collections;
using DravolixPluginInterface;
using Progress = DravolixPluginInterface.Utilities.Progress;
using System.Drawing;

namespace ApplicationPlugins
{
    [Plugin(PluginType.Unknown)]
    public class ClimbFile : IDravolixPlugin
    {
        #region Variables

        private Progress progress;
        private bool cancel;
        #endregion Variables

        #region Constructor

        /// <summary>
        /// Constructor. 
        /// </summary>
        public ClimbFile()
        {
            LoadConfiguration();
        }

        #endregion Constructor

        #region IPlugin Members

        /// <summary>
        /// Get the name of the plugin.
        /// </summary>
        public string Name
        {
            get
            {
                return "ClimbFile";
            }

        }

        /// <summary>
        /// Get the description of the plugin.
        /// </summary>
        public string Description
        {
            get
            {
                return "Déplace les fichiers des sous-dossiers dans le dossier actuel";
            }
        }

        /// <summary>
        /// Get the file extension you wish to work on. Separate multiple values with semi-colons.
        /// </summary>
        public string Extension
        {
            get
            {
                return "";
            }
        }

        /// <summary>
        /// Get the description of the file extension.
        /// </summary>
        public string ExtensionDescription
        {
            get
            {
                return "";
            }
        }

        /// <summary>
        /// Gets the version of the plugin.
        /// </summary>
        public string Version
        {
            get
            {
                return "1.0";
            }
        }

        /// <summary>
        /// Gets the author of the plugin.
        /// </summary>
        public string Author
        {
            get { return "Jean DUPONT"; }
        }

        /// <summary>
        /// Execute plugin. The param holds the lists that are passed to the plugin by the owner
        /// of the plugin. It is an ArrayList. 
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public ExecuteResult Execute(Object param)
        {
            try
            {
                progress.TotalTasks = 1;
                progress.TotalItems = 1;
                progress.CurrentTask = 0;
                progress.CurrentItem = 0;
                cancel = false;

                DoWork(param);

                // DoWork and Climb stop at the next file or folder once the cancel flag is set. It
                // then decides the reported result, and DoWork also uses it to pick each folder's
                // end message.
                if (cancel)
                {
                    return ExecuteResult.Cancelled;
                }
                else
                {
                    return ExecuteResult.Ok;
                }         
            }
            catch (Exception ex)
            {
                if (EventExceptionOccurred != null)
                {
                    EventExceptionOccurred(this, new PluginEventArgs(progress, "", "Une erreur s'est produite : " + ex.Message, ex));
                }
                return ExecuteResult.Failed;
            }
        }

        /// <summary>
        /// Cancel the currently running execution.
        /// </summary>
        public bool Cancel()
        {
            // This only sets the flag that Execute, DoWork and Climb read. It always reports that the
            // request was accepted.
            cancel = true;
            return true;
        }
        public Image GetIcon()
        {
            return null;
        }

        #endregion IPlugin Members

        #region Events

        /// <summary>
        /// The plugin is beginning to execute.
        /// </summary>
        public event OnStart EventStart;

        /// <summary>
        /// The plugin is has ended its execution.
        /// </summary>
        public event OnEnd EventEnd;

        /// <summary>
        /// The plugin is processing a list.
        /// </summary>
        public event OnProcessing EventProcessing;

        /// <summary>
        /// Raised when an exception is occurred.
        /// </summary>
        public event OnExceptionOccurred EventExceptionOccurred;

        #endregion Events

        #region Private methods

        /// <summary>
        /// Do the work. Must only be called from Execute
        /// </summary>
        private ExecuteResult DoWork(object param)
        {
            // The host must pass an ArrayList of strings. Any other type, or a non-string element,
            // throws here or in the loop, and Execute reports it through EventExceptionOccurred
            // and returns Failed.
            ArrayList l = (ArrayList)param;
            

            progress.CurrentItem = 0;
            progress.CurrentTask = 0;
            progress.TotalTasks = l.Count;

            foreach (string fileName in l)
            {
                if (cancel)
                {
                    break;
                }
                // Entries that are not existing folders are skipped silently, with no start or end
                // event. They still count in TotalTasks, so CurrentTask may finish below it.
                if (Directory.Exists(fileName))
                {
                    string nomdossier = Path.GetFileName(fileName);
                    if (EventStart != null)
                    {
                        EventStart(this, new PluginEventArgs(progress, nomdossier, "Début du traitement.", null));
                    }
                    progress.CurrentItem = 0;
                    // The destination is resolved once to a full path and passed unchanged down
                    // the recursion. Files from every depth therefore land directly in this top
                    // folder, not in their parent.
                    Climb(fileName, Path.GetFullPath(fileName));               
                    if(EventEnd != null)
                    {
                        if (cancel)
                        {
                            EventEnd(this, new PluginEventArgs(progress, nomdossier, "Le traitement a été annulé.", null));
                        }
                        else
                        {
                            EventEnd(this, new PluginEventArgs(progress, nomdossier, "Traitement terminé.", null));
                        }
                    }
                    progress.CurrentTask++;
                }
            }

            if (cancel)
            {
                return ExecuteResult.Cancelled;
            }
            else
            {
                return ExecuteResult.Ok;
            }
        }

        private void Climb(string dossier,string dossierDestination)
        {
            try
            {
                // In Climb, TotalItems is kept at 0 and CurrentItem counts folders visited. For
                // example, a folder with two subfolders, each holding one more subfolder, ends at
                // CurrentItem 5.
                progress.TotalItems = 0;
                progress.CurrentItem++;
                //Um..rien à faire !
                if (!Directory.Exists(dossier))
                {
                    return;
                }

                String[] files = Directory.GetFiles(dossier);

                foreach (String file in files)
                {
                    if (cancel)
                    {
                        return;
                    }
                    try
                    {
                        // If a file with the same name already exists in the destination, the move
                        // throws. The file is then left where it is, and the loop goes on to the
                        // next file.
                        File.Move(file, Path.Combine(dossierDestination,Path.GetFileName(file)));
                    }
                    catch(Exception)
                    {

                    }
                }

                // Subfolders are listed after this level's files are moved. The subfolders
                // themselves are never moved or deleted, so they remain in place, emptied of any
                // files that moved.
                String[] dirs = Directory.GetDirectories(dossier);

                foreach (String dir in dirs)
                {
                    if (cancel)
                    {
                        return;
                    }
                    try
                    {
                        // Each subtree is caught separately, so a failure in one subfolder does
                        // not stop its siblings from being processed.
                        Climb(dir, dossierDestination); //Récursif
                    }
                    catch(Exception)
                    {

                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Load the configuration of the plugin. 
        /// </summary>
        private void LoadConfiguration()
        {

        }

        #endregion Private methods


    }
}
