using System;
using System.Reflection;
using System.Drawing;
using System.Collections;
using System.IO;
using DravolixPluginInterface;
using Progress = DravolixPluginInterface.Utilities.Progress;

namespace ApplicationPlugins
{
	[Plugin(PluginType.Unknown)]
	public class CTextLineCount : IDravolixPlugin
	{
		private Progress progress;
		private bool cancel;
		private string retourChariot = "";
		
		#region IDravolixPlugin implementation
		
		/// <summary>
		/// Constructor.
		/// </summary>
		public CTextLineCount()
		{
			this.LoadConfiguration();
		}
		
		public string Name
		{
			get { return TextLineCount.Properties.TextLineCount.PluginName; }
		}
		
		public string Description
		{
			get { return TextLineCount.Properties.TextLineCount.PluginDescription; }
		}
		
		public string Extension
		{
			get { return TextLineCount.Properties.TextLineCount.PluginExtension; }
		}
		
		public string ExtensionDescription
		{
			get { return TextLineCount.Properties.TextLineCount.PluginExtensionDescription; }
		}
		
		public string Version
		{
			get { return TextLineCount.Properties.TextLineCount.PluginVersion; }
		}
		
		public string Author
		{
			get { return TextLineCount.Properties.TextLineCount.PluginAuthor; }
		}

		public ExecuteResult Execute(object param)
		{
			try
			{
				progress.TotalTasks = 1;
				progress.TotalItems = 1;
				progress.CurrentTask = 0;
				progress.CurrentItem = 0;
				cancel = false;

				this.DoWork(param);

				// The result comes from the cancel flag, not from DoWork's return value.
				if(cancel == true)
				{
					return ExecuteResult.Cancelled;
				}
				else
				{
					return ExecuteResult.Ok;
				}
			}
			catch(Exception e)
			{
				// Errors raised outside CountLine end up here, such as a param that is not an
				// ArrayList of strings. The host then receives Exception.
				if(EventExceptionOccurred != null) EventExceptionOccurred(this, new PluginEventArgs(progress, "", "Une erreur s'est produite : " + e.Message, e));
				return ExecuteResult.Exception;
			}
		}
		
		public bool Cancel()
		{
			// Cancel only raises a flag, which stops the run before the next file. The file being
			// read stops at its next line only if a processing handler returns Cancel, and the
			// method always reports that the request was accepted.
			cancel = true;
			return true;
		}

		public Image GetIcon()
		{
			return null;
		}

		#region events
		
		/// <summary>
		/// Событие начала.
		/// </summary>
		public event OnStart EventStart;
		
		/// <summary>
		/// Событие конца.
		/// </summary>
		public event OnEnd EventEnd;

		/// <summary>
		/// Событие, происходящее во время выполнения плагина.
		/// </summary>
		public event OnProcessing EventProcessing;
		
		/// <summary>
		/// Raised when an error occurs.
		/// </summary>
		public event OnExceptionOccurred EventExceptionOccurred;

		#endregion

		#endregion

		#region Methods

		private ExecuteResult DoWork(object param)
		{
			ArrayList files = (ArrayList)param;

			this.progress.CurrentItem = 0;
            this.progress.CurrentTask = 0;
            this.progress.TotalTasks = files.Count;

			foreach (string file in files)
			{
				if(cancel == true)
					break;
				string fileName = Path.GetFileName(file);
				if(EventStart != null)
					EventStart(this, new PluginEventArgs(progress, fileName, "Début du traitement.", null));

				progress.CurrentItem = 0;

				int lineCount = this.CountLine(file);

				if(EventEnd != null)
				{
					if(cancel == true)
						EventEnd(this, new PluginEventArgs(progress, fileName, "Le traitement a été annulé.", null));
					else
						EventEnd(this, new PluginEventArgs(progress, fileName, "Traitement terminé : " + lineCount + " ligne(s)",null));
				}

				// CurrentTask advances once per file, so after the loop it equals files.Count.
				progress.CurrentTask++;
			}

			if(cancel == true)
				return ExecuteResult.Cancelled;
			else
				return ExecuteResult.Ok;
		}

		/// <summary>
		/// Count the number of lines in one file.
		/// </summary>
		/// <param name="file"> the path of the file to count</param>
		/// <returns>the number of lines</returns>
		private int CountLine(string file)
		{
			int actualLine = 0;

			try
			{
				// The number of lines is unknown before reading, so the item total stays 0 while
				// the file is counted.
				progress.TotalItems = 0 ;

				progress.CurrentItem += 1 ;

				if(File.Exists(file))
				{
					using(StreamReader reader = File.OpenText(file))
					{
						// ReadLine also returns a last line that has no line break, so "a\nb"
						// counts as 2. An empty file counts as 0.
						while(reader.ReadLine() != null)
						{
							actualLine++;
							if(EventProcessing != null)
							{
								PluginEventArgs e = new PluginEventArgs(progress, System.IO.Path.GetFileName(file), actualLine.ToString(),null);
								EventProcessing(this, e);

								// A handler cancels by setting Cancel on the event args. That sets
								// the shared flag, which Execute and DoWork turn into a Cancelled
								// result.
								if(e.Cancel == true)
								{
									cancel = true;
									break;
								}
							}
						}
					}
				}
			}
			catch (Exception)
			{
				// Any exception while opening or reading the file turns the count into -1, which
				// DoWork then reports as the line count. A missing file is not an error here: it
				// returns 0.
				actualLine=-1;
			}

			return actualLine;
		}
		
		#endregion Methods

		/// <summary>
		/// Loads configuration file.
		/// </summary>
		private void LoadConfiguration()
		{
			// The settings path is the assembly path plus a suffix, for example
			// "Plugin.dll.Settings.xml".
			string configFile = Assembly.GetExecutingAssembly().Location + ".Settings.xml";
			CTextLineCountConfig config = new CTextLineCountConfig(configFile);
			this.retourChariot = config.Config.RetourChariot;
		}
	}
	
	/// <summary>
	/// Description of CTextLineCountConfig.
	/// </summary>
	public class CTextLineCountConfig
	{
		private string fileName = "";
		
		public CTextLineCountConfig(string fileName)
		{
			this.fileName = fileName;
		}
		
		/// <summary>
		/// ConfigStruct.
		/// </summary>
		public struct ConfigStruct
		{
			public string RetourChariot;
		}
		
		/// <summary>
		/// Returns the plugin config.
		/// </summary>
		public ConfigStruct Config
		{
			get
			{
				ConfigStruct config;
				// The line break value is fixed here and does not depend on the settings file.
				config.RetourChariot = "\r\n";
				return config;
			}
		}
	}
	
}
