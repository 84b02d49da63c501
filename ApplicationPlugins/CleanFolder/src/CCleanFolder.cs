using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Collections;
using System.Runtime.CompilerServices;
using DravolixPluginInterface;
using Progress = DravolixPluginInterface.Utilities.Progress;

namespace ApplicationPlugins
{
	[Plugin(PluginType.Unknown)]
	public class CCleanFolder : IDravolixPlugin
	{
		#region Private attributes
		private Progress               progress;
		private bool                   cancel;
		private OnStart                onStart;
		private OnEnd                  onEnd;
		private OnProcessing           onProcessing;
		private OnExceptionOccurred    onExceptionOccurred;

		private int                    nbFolderDeleted;
		#endregion

		/// <summary>
		/// Constructs the object CCleanFolder.
		/// </summary>
		public CCleanFolder()
		{
			LoadConfiguration();
		}

		#region IDravolixPlugin implementation
		/// <summary>
		/// Name of the plugin.
		/// </summary>
		public string Name
		{
			get
			{
				return "CleanFolder";
			}
		}

		/// <summary>
		/// Description of the plugin.
		/// </summary>
		public string Description
		{
			get 
			{
				return "Supprime les dossiers vides";
			}
		}

		/// <summary>
		/// Input extension used by the plugin.
		/// </summary>
		public string Extension
		{
			get
			{
				return "";
			}
		}

		/// <summary>
		/// Description of the extension.
		/// </summary>
		public string ExtensionDescription
		{
			get
			{
				return "";
			}
		}

		/// <summary>
		/// Version of the plugin.
		/// </summary>
		public string Version
		{
			get
			{
				return "1.0";
			}
		}

		/// <summary>
		/// Author of the plugin.
		/// </summary>
		public string Author
		{
			get
			{
				return "Paul Durand";
			}
		}

		/// <summary>
		/// Execution of the plugin.
		/// </summary>
		/// <param name="param">Parameter of the plugin.</param>
		/// <returns></returns>
		public ExecuteResult Execute(object param)
		{
			try
			{
				progress.TotalTasks = 1;
				progress.TotalItems = 1;
				progress.CurrentTask = 0;
				progress.CurrentItem = 0;
				cancel = false;
				nbFolderDeleted = 0;

				DoWork(param);

				// Cancel may set the flag at any time during DoWork. It is read after DoWork
				// returns to choose Cancelled over Ok.
				if( cancel )
				{
					return ExecuteResult.Cancelled;
				}

				return ExecuteResult.Ok;
			}
			catch(Exception e)
			{
				// FIRE ONEXCEPTIONOCCURRED EVENT
				if( this.onExceptionOccurred != null )
				{
					onExceptionOccurred(this, new PluginEventArgs(progress, "", "Une erreur s'est produite : " + e.Message, e));
				}

				return ExecuteResult.Failed;
			}
		}

		/// <summary>
		/// Cancels the current execution of the process. If your plugin doesn't
		/// need to be cancelled return false.
		/// </summary>
		/// <returns></returns>
		public bool Cancel()
		{
			// Returning true tells the host this plugin supports cancellation.
			cancel = true;

			return true;
		}

		/// <summary>
		/// Provides an icon representing the plugin.
		/// </summary>
		/// <returns>The icon.</returns>
		public Image GetIcon()
		{
			return null;
		}

		/// <summary>
		/// Event triggered when the process starts.
		/// </summary>
		public event OnStart EventStart
		{
			// Synchronized locks on this instance, so concurrent add and remove calls cannot lose
			// a handler while the delegate is being combined.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				onStart = (OnStart)Delegate.Combine(onStart, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				onStart = (OnStart)Delegate.Remove(onStart, value);
			}
		}

		/// <summary>
		/// Event triggered when the process ends.
		/// </summary>
		public event OnEnd EventEnd
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				onEnd = (OnEnd)Delegate.Combine(onEnd, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				onEnd = (OnEnd)Delegate.Remove(onEnd, value);
			}
		}

		/// <summary>
		/// Event triggered when the process do its task.
		/// </summary>
		public event OnProcessing EventProcessing
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				onProcessing = (OnProcessing)Delegate.Combine(onProcessing, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				onProcessing = (OnProcessing)Delegate.Remove(onProcessing, value);
			}
		}

		/// <summary>
		/// Event triggered when an exception occurs.
		/// </summary>
		public event OnExceptionOccurred EventExceptionOccurred
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				onExceptionOccurred = (OnExceptionOccurred)Delegate.Combine(onExceptionOccurred, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				onExceptionOccurred = (OnExceptionOccurred)Delegate.Remove(onExceptionOccurred, value);
			}
		}
		#endregion

		#region Private fonctions
		/// <summary>
		/// Do the work.
		/// </summary>
		private ExecuteResult DoWork(object param)
		{
			// param must be an ArrayList of path strings. A wrong type throws here, and Execute
			// turns that into Failed.
			ArrayList alInputFile = (ArrayList)param;

			progress.CurrentItem  = 0;
			progress.CurrentTask  = 0;
			// This replaces the TotalTasks of 1 set in Execute with one task per chosen folder.
			progress.TotalTasks   = alInputFile.Count;

			foreach(string filename in alInputFile)
			{
				if( cancel )
				{
					break;
				}

				// FIRE ONSTART EVENT
				string name = Path.GetFileName(filename);
	
				if( this.onStart != null )
				{
					onStart(this, new PluginEventArgs(progress, name, "Début du traitement.", null));
				}

				progress.CurrentItem = 0;

				// CLEAN FOLDER
				if( Directory.Exists(filename) )
				{
					// Only the subfolders are candidates. The chosen folder itself is never
					// deleted.
					CleanFolderFirst(filename);
				}

				// FIRE ONEND EVENT
				if( this.onEnd != null )
				{
					// cancel is read before each folder, here and after the loop. Setting it does not
					// interrupt a folder already being cleaned.
					if( cancel )
					{
						onEnd(this, new PluginEventArgs(progress, name, "Le traitement a été annulé : " + nbFolderDeleted + " dossier(s) supprimé(s)", null));
					}
					else
					{
						onEnd(this, new PluginEventArgs(progress, name, "Traitement terminé : " + nbFolderDeleted + " dossier(s) supprimé(s)", null));
					}
				}

				progress.CurrentTask++;
			}

			if( cancel )
			{
				return ExecuteResult.Cancelled;
			}
			return ExecuteResult.Ok;
		}

		/// <summary>
		/// Clean the a folder.
		/// </summary>
		/// <param name="folder">Folder to clean.</param>
		private void CleanFolderFirst(string folder)
		{
			// CLEANING THE SUB FOLDERS
			string[] directories = Directory.GetDirectories(folder);

			foreach(string directory in directories)
			{
				CleanFolder(directory);
			}
		}

		/// <summary>
		/// Clean a folder.
		/// </summary>
		/// <param name="folder">Folder to clean.</param>
		/// <returns>True if the folder is deleted, false in other cases.</returns>
		private bool CleanFolder(string folder)
		{
			// SEARCH IF THERE IS A FILE NOT EMPTY IN THE FOLDER
			bool deleted = true;

			string[] files = Directory.GetFiles(folder);

			foreach(string file in files)
			{
				// thumbs.db is matched case-insensitively and skipped whatever its size, and
				// zero-length files never block deletion, so a folder holding only those counts as
				// empty.
				if( string.Compare(Path.GetFileName(file), "thumbs.db", true) != 0 )
				{
					FileInfo fileInfo = new FileInfo(file);

					if( fileInfo.Length > 0 )
					{
						// Returning here means the subfolders of a folder with a non-empty file
						// are never visited, so nothing below it is cleaned.
						return false;
					}
				}
			}

			// CLEANING THE SUB FOLDERS
			string[] directories = Directory.GetDirectories(folder);

			// Every child is recursed into even after one has failed, so empty siblings are still
			// removed. One child that keeps content is enough to keep this folder.
			foreach(string directory in directories)
			{
				if( ! CleanFolder(directory) )
				{
					deleted = false;
				}
			}

			// DELETE THE FOLDER
			try
			{
				if( deleted )
				{
					// The recursive delete also removes the empty files and thumbs.db left in the
					// folder.
					Directory.Delete(folder, true);
					// Each level counts itself. For example, if A holds only an empty folder B, B
					// is deleted first (count 1) and then A (count 2).
					nbFolderDeleted++;
				}
			}
			catch(Exception e)
			{
				// A failed delete is reported through onEnd rather than thrown, and deleted stays
				// true. The parent therefore still tries its own recursive delete.
				if( this.onEnd != null )
				{
					onEnd(this, new PluginEventArgs(progress, folder, "Impossible de supprimer le dossier : " + e.Message, e));
				}
			}

			return deleted;
		}

		/// <summary>
		/// Load the configuration.
		/// </summary>
		private void LoadConfiguration()
		{
			string configFile = Assembly.GetExecutingAssembly().Location;
			configFile		  = configFile + ".Settings.xml";
		}
		#endregion
	}
}
