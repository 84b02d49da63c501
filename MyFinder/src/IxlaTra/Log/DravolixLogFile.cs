/*
 * Appends lines to a text log, optionally starting each line with the current time and optionally
 * putting today's date in front of the file name so each day writes its own file. The constructor
 * deletes dated copies older than the history delay; each Add call opens the file, appends one
 * line and closes it.
 */
using System;
using System.IO;
using System.Text;

namespace IxlaTra.Log
{
	public class DravolixLogFile
	{
		bool addDateTime;
		bool horodateLogFile;
		string logFile = "";
		string formatHorodateLogFile = "yyyyMMdd_";
		int historyDelay = 2;
		
		public DravolixLogFile(string logFile)
		{
			this.logFile = logFile;
			// The sweep runs only here, with the default format and delay, because the properties
			// can only be set after construction.
			ClearHistory();
		}
		public void Add(string line)
		{
			string LogName = BuildLogFileName();
			// The true argument opens the file in append mode, creating it if it is missing.
			using (StreamWriter Writer = new StreamWriter(LogName, true, Encoding.Default))
			{
				string now = addDateTime ?  DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss") + ";" :"";

				Writer.WriteLine(now + line);
			}
		}
		string BuildLogFileName()
		{
			if (horodateLogFile)
			{
				string file = Path.GetFileName(logFile);
				string path = Path.GetDirectoryName(logFile);
				
				// The date goes in front of the file name, in the same directory, as in
				// yyyyMMdd_app.log.
				return Path.Combine(path,DateTime.Now.ToString(formatHorodateLogFile) + file);
			}
			return logFile;
		}
		void ClearHistory()
		{
			if (historyDelay > 0)
			{
				string file = Path.GetFileName(logFile);
				string path = Path.GetDirectoryName(logFile);
				
				// This matches every name ending in the log name. A name whose first characters do
				// not parse with the format throws inside the try, and the empty catch skips it,
				// so the undated log itself is kept.
				foreach (string toClear in Directory.GetFiles(string.IsNullOrEmpty(path) ? "." : path,"*"+file))
				{
					if (toClear.Length >= formatHorodateLogFile.Length)
					{
						string f = Path.GetFileName(toClear);
						try
						{
							string date = f.Substring(0,formatHorodateLogFile.Length);
							DateTime d = DateTime.ParseExact(date,formatHorodateLogFile,null);							
							// With a delay of 2, a file dated midnight of day D is deleted once
							// the current time passes midnight of D+2.
							if (d.AddDays(historyDelay) < DateTime.Now)
							{
								File.Delete(toClear);
							}
						}
						catch
						{
						}
					}					
				}
			}
		}

		public int HistoryDelay
		{
			get { return historyDelay;}
			set { historyDelay = value;}
		}
		public string FormatHorodateLogFile
		{
			get { return formatHorodateLogFile;}
			set { formatHorodateLogFile = value;}
		}
		public bool HorodateLogFile
		{
			get { return horodateLogFile;}
			set { horodateLogFile = value;}
		}
		public bool AddDateTime
		{
			get { return addDateTime;}
			set { addDateTime = value;}
		}
	}
}
