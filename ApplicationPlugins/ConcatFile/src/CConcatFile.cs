/*
 * Joins a list of files into one output file that the user picks in a file dialog, copying each
 * input's bytes in list order. Execute resets progress and the cancel flag, then passes its
 * parameter to DoWork, which raises a start event and an end event for each file. Cancel only sets
 * a shared flag, and DoWork checks it between files. Any exception from the work is raised through
 * EventExceptionOccurred and mapped to ExecuteResult.Exception.
 */
using System;
using System.IO;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using DravolixPluginInterface;
using Progress = DravolixPluginInterface.Utilities.Progress;

namespace ApplicationPlugins {
	[PluginAttribute(PluginType.Unknown)]
	public class CConcatFile: DravolixPluginInterface.IDravolixPlugin {

		// EVENTS

		public event OnStart			EventStart;
		public event	OnEnd			EventEnd;
		public event OnProcessing		EventProcessing;
		public event OnExceptionOccurred EventExceptionOccurred;

		// MEMBERS
		Progress						progress;
		/// <summary>
		/// Set by Cancel and cleared by Execute; DoWork reads it before and after each file.
		/// </summary>
		bool							cancel;

		// METHODS
		public CConcatFile() {
			LoadConfiguration();
		}

		#region PROPERTIES
		public string Name{
			get{return "ConcatFile";}
		}
		public string Description{
			get{return "Concatène des fichiers";}
		}
		public string Extension{
			get{return "";}
		}
		public string ExtensionDescription{
			get{return "";}
		}
		public string Version{
			get{return "1.0";}
		}
		public string Author{
			get{return "Jean Exemple";}
		}
		#endregion

		#region PUBLIC METHODS
		/// <summary>
		/// DoWork replaces TotalTasks with the number of files, and any DoWork result other than
		/// Cancelled is returned as Ok.
		/// </summary>
		public DravolixPluginInterface.ExecuteResult Execute(Object param) {
			try {
				progress.TotalTasks	= 1;
				progress.TotalItems	= 1;
				progress.CurrentTask	= 0;
				progress.CurrentItem	= 0;
				cancel = false;
				if (DoWork(param) == ExecuteResult.Cancelled) {
					return ExecuteResult.Cancelled;
				} else {
					return ExecuteResult.Ok;
				}
			} catch (Exception e) {
				if(EventExceptionOccurred!=null) {
					EventExceptionOccurred(this, new PluginEventArgs(progress, "", "Une erreur s'est produite : "+e.Message, e));
				}
				return ExecuteResult.Exception;
			}
		}

		/// <summary>
		/// Returns true whether or not any work is running.
		/// </summary>
		public bool Cancel(){
			cancel = true;
			return true;
		}

		public Image GetIcon() {
			return null;
		}
		#endregion

		#region PRIVATE METHODS
		private ExecuteResult DoWork(Object param) {
			// The parameter must be an ArrayList of paths. Anything else throws
			// InvalidCastException, which Execute turns into Exception.
			ArrayList	files			= (ArrayList)param;

			progress.CurrentItem	= 0;
			progress.CurrentTask	= 0;
			progress.TotalTasks		= files.Count;

			OpenFileDialog		saveFileDialog	= null;

			// With CheckFileExists turned off, the open dialog lets the user name a file that does
			// not exist yet; cancelling here returns before any file is opened.
			saveFileDialog					= new OpenFileDialog();
			saveFileDialog.CheckFileExists	= false;
			if(saveFileDialog.ShowDialog() == DialogResult.Cancel) {
				if(EventEnd != null) {
					EventEnd(this, new PluginEventArgs(progress, "", "Traitement annulé.", null));
				}
				return ExecuteResult.Cancelled;
			}
			string	fileSave					= saveFileDialog.FileName;
			saveFileDialog.Dispose();

			// FileMode.Create empties an existing target, so the inputs are appended to an empty
			// file in list order.
			FileStream		outputFile			= new FileStream(fileSave, FileMode.Create);
			BinaryWriter	outputFileWrite		= new BinaryWriter(outputFile);
			foreach(string file in files) {
				if(cancel == true) {
					break;
				}
				string fileName = Path.GetFileName(file);
				if(EventStart!=null) {
					EventStart(this, new PluginEventArgs(progress, fileName,"Début du traitement de "+fileName, null));
				}
				progress.CurrentItem = 0;

				FileStream		inputFile			= new FileStream(file, FileMode.Open, FileAccess.Read);
				BinaryReader	inputFileRead		= new BinaryReader(inputFile);
				int				bufferSize			= 64400;
				// Each pass reads up to 64400 bytes, so a 150000-byte file takes three reads of
				// 64400, 64400 and 21200 bytes.
				for(int position = 0; position < inputFile.Length; position += bufferSize) {
					byte[] buffer	= inputFileRead.ReadBytes(bufferSize);
					outputFileWrite.Write(buffer);
				}

				if(inputFileRead != null) { inputFileRead.Close(); }
				if(inputFile != null) { inputFile.Close(); inputFile.Dispose(); }
				if(EventEnd != null) {
					// The cancel flag is read before each file and after it has been fully copied;
					// it does not stop a file already being copied.
					if(cancel == true) {
						EventEnd(this, new PluginEventArgs(progress, fileName, "Le traitement a été annulé.", null));
					} else {
						EventEnd(this, new PluginEventArgs(progress, fileName, "Traitement terminé : " + fileSave, null));
					}
				}
				// Counts files as they finish, so after a run that copies every file, CurrentTask
				// equals TotalTasks.
				progress.CurrentTask++;
			}
			if(outputFile != null) { outputFile.Close(); }
			if(outputFileWrite != null) { outputFileWrite.Close(); }

			if(cancel == true) {
				return ExecuteResult.Cancelled;
			} else {
				return ExecuteResult.Ok;
			}
		}

		/// <summary>
		/// Builds the settings path by appending ".Settings.xml" to the assembly's location, so
		/// Plugin.dll becomes Plugin.dll.Settings.xml.
		/// </summary>
		private void LoadConfiguration() {
			string			userDir				= Assembly.GetExecutingAssembly().Location;
			string			filePath			= userDir + ".Settings.xml";
		}
		#endregion

	}
}
