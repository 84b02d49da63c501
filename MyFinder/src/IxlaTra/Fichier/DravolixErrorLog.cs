using System;
using System.IO;
using System.Windows.Forms;

namespace IxlaTra.Fichier
{
    /// <summary>
    /// Classe de log sur écran ou sur fichier
    /// </summary>
    public class DravolixErrorLog
    {
        /// <summary>
        /// Sortie des messages d'erreur
        /// </summary>
        [FlagsAttribute]
        public enum OutputMode
        {
            /// <summary>
            /// Ecran
            /// </summary>
            Screen,
            /// <summary>
            /// Fichier
            /// </summary>
            LogFile,
            /// <summary>
            /// Console
            /// </summary>
            Console
        }
        /// <summary>
        /// Niveau de l'erreur
        /// </summary>
        public enum ErrorLevel { 
            /// <summary>
            /// Aucune : info simple
            /// </summary>
            Info, 
            /// <summary>
            /// Warning : message à surveiller. Continue le programme
            /// </summary>
            Warning, 
            /// <summary>
            /// Erreur : code d'erreur non bloquant
            /// </summary>
            Error, 
            /// <summary>
            /// Erreur fatale : fin du programme
            /// </summary>
            CriticalError };

        private bool addDateTime;
        private bool horodateLogFile;
        private string logFile = "";
        private string formatHorodateLogFile = "yyyyMMdd_";
        private int historyDelay = 2; // en jours : par défaut : on supprime les anciens logs de plus de deux jours
        private OutputMode outputMode = OutputMode.Console;

        /// <summary>
        /// Constructeur : mode console par défaut
        /// </summary>
        public DravolixErrorLog(OutputMode outputMode, string logFile)
        {
            this.logFile = logFile;
            // Runs with the field values set at this point, so the default delay and format apply;
            // setting HistoryDelay or FormatHorodateLogFile later does not purge again. The
            // outputMode argument is not stored, so the field keeps Console.
            ClearHistory();
        }

        /// <summary>
        /// Ajoute simple
        /// </summary>
        public void Add(string line, ErrorLevel errorLevel)
        {
            switch (errorLevel)
            {
                // Only critical errors reach the user; other levels are dropped.
                case ErrorLevel.CriticalError:
                    MessageBox.Show(line, "MyFinder", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    break;
            }
        }

        /// <summary>
        /// Ajoute d'une exception
        /// </summary>
        public void Add(Exception ex, string message, ErrorLevel errorLevel)
        {
            // Shown whatever the level passed in; the level is not checked here.
            MessageBox.Show(message + "\n\r" + ex.TargetSite + " > " + ex.Message, "MyFinder", MessageBoxButtons.OK, MessageBoxIcon.Stop);
        }

        /// <summary>
        /// Ajout d'une exception
        /// </summary>
        public void Add(Exception ex, ErrorLevel errorLevel)
        {
            // Reuses the overload above with an empty prefix, so the box starts with the line
            // break.
            Add(ex, "", errorLevel);
        }

        /// <summary>
        /// Construction du nom du fichier journal : si on horodate, alors on insère la date dans le nom du fichier
        /// </summary>
        private string BuildLogFileName()
        {
            if (horodateLogFile)
            {
                string logName = Path.GetFileName(logFile);
                string logPath = Path.GetDirectoryName(logFile);
                // Puts the date in front of the file name, not the path, giving for example
                // "logs\20240105_app.log" from "logs\app.log".
                return Path.Combine(logPath, DateTime.Now.ToString(formatHorodateLogFile) + logName);
            }
            else
                return logFile;
        }

        /// <summary>
        /// Supprime tous les anciens fichiers de logs
        /// </summary>
        private void ClearHistory()
        {
            // Without a log file name there is nothing to match, so nothing is purged.
            if (string.IsNullOrEmpty(logFile)) 
                return;

            // Zero or a negative delay turns off the purge entirely.
            if (historyDelay > 0)
            {
                string logName = Path.GetFileName(logFile);
                string logPath = Path.GetDirectoryName(logFile);
                // A bare file name has no directory part, so the current working directory is
                // searched.
                if (string.IsNullOrEmpty(logPath))
                    logPath = ".";
                string dtCompilation;
                DateTime dt;

                // Matches any file ending in the base log name, both the plain file and the dated
                // copies; the loop reuses logName for each match, which the pattern has already
                // consumed.
                foreach (string file in Directory.GetFiles(logPath, "*" + logName))
                {
                    logName = Path.GetFileName(file);
                    // Only a name longer than the date prefix can hold a prefix plus a name; the
                    // plain undated log file fails to parse below and is kept.
                    if (logName.Length > formatHorodateLogFile.Length)
                    {
                        try
                        {
                            dtCompilation = logName.Substring(0, formatHorodateLogFile.Length);
                            // With the default "yyyyMMdd_" a file "20240105_app.log" parses as
                            // midnight of that day; any name whose prefix does not fit the format
                            // throws and is skipped by the empty catch.
                            dt = DateTime.ParseExact(dtCompilation, formatHorodateLogFile, null);
                            // With the default delay of 2 days, the file above is deleted once the
                            // current time passes midnight two days later; a locked or read-only
                            // file also lands in the catch.
                            if (dt.AddDays(historyDelay) < DateTime.Now) File.Delete(file);
                        }
                        catch
                        {
                            // on continue !
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sortie des données : écran ou console
        /// </summary>
        public OutputMode ErrorOutputMode
        {
            get
            {
                return outputMode;
            }
            set
            {
                outputMode = value;
            }
        }

        /// <summary>
        /// Suppression des historiques
        /// </summary>
        public int HistoryDelay
        {
            get
            {
                return historyDelay;
            }
            set
            {
                historyDelay = value;
            }
        }

        /// <summary>
        /// Format d'horodatage du fichier journal
        /// </summary>
        public string FormatHorodateLogFile
        {
            get
            {
                return formatHorodateLogFile;
            }
            set
            {
                formatHorodateLogFile = value;
            }
        }
        
        /// <summary>
        /// Ajustement de l'horodatage du log : Date_nom_log.log
        /// </summary>
        public bool HorodateLogFile
        {
            get
            {
                return horodateLogFile;
            }
            set
            {
                horodateLogFile = value;
            }
        }

        /// <summary>
        /// Ajout de la date et de l'heure
        /// </summary>
        public bool AddDateTime
        {
            get
            {
                return addDateTime;
            }
            set
            {
                addDateTime = value;
            }
        }

        /// <summary>
        /// Fichier journal
        /// </summary>
        public string LogFile
        {
            get
            {
                return logFile;
            }
            set
            {
                logFile = value;
            }
        }
        
    }
}
