/*
 * Times named sections of the program and writes their durations to a size-rotated text log next
 * to the executable. Start and Stop stamp wall-clock times for a name, with compteurs and
 * htCompteurs acting as parallel lists in which one index pairs a name with its times. Save writes
 * every pair under a session header, and ReadLog passes the log's path to a new process.
 */
using System;
using IxlaTra;
using System.Collections.Generic;

namespace MyFinder
{
    public class CPerfLog
    {
        /// <summary>
        /// A struct, so an element read from the list is a copy.
        /// </summary>
        public struct TCompteur
        {
            public DateTime debut;
            public DateTime fin;
            public TimeSpan Duree
            {
                get
                {
                    TimeSpan ts = fin - debut;
                    return ts;
                }
            }
        }

        public List<string> compteurs;
        public List<TCompteur> htCompteurs;

        public CPerfLog()
        {
            htCompteurs = new List<TCompteur>();
            compteurs = new List<string>();
        }

        public void Start(string compteur)
        {
            // The index found in compteurs selects the matching entry in htCompteurs, so both
            // lists must grow and shrink together.
            int index = compteurs.IndexOf(compteur);
            if (index >= 0)
            {
                // Copy out, set, and store back; changing only the copy would leave the list
                // unchanged.
                TCompteur c = htCompteurs[index];
                c.debut = DateTime.Now;
                htCompteurs[index] = c;
            }
            else
            {
                TCompteur newTCompteur = new TCompteur();
                newTCompteur.debut = DateTime.Now;
                compteurs.Add(compteur);
                htCompteurs.Add(newTCompteur);
            }

        }
        public void Stop(string compteur)
        {
            // A name that was never started is ignored here.
            int index = compteurs.IndexOf(compteur);
            if (index >= 0)
            {
                TCompteur c = htCompteurs[index];
                c.fin = DateTime.Now;
                htCompteurs[index] = c;
            }
        }

        public void Clear()
        {
            htCompteurs.Clear();
            // Both lists are emptied in the same call so their indexes stay aligned.
            compteurs.Clear();
        }
        public void Save()
        {   
            IxlaTra.Fichier.DravolixLog fpclog = new IxlaTra.Fichier.DravolixLog(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "perflog.txt"));
            fpclog.TypeOfRotation = IxlaTra.Fichier.DravolixLog.TypeRotation.Taille;
            fpclog.LenghtMax = (1<<30);             // 1Go
            fpclog.Add("----------------------------------------------------");
            fpclog.Add("Session du " + DateTime.Now + " - Version " + System.Windows.Forms.Application.ProductVersion);
            fpclog.Add("----------------------------------------------------");

            int i;
            TCompteur TmpCompteur;
            string SzCompteur;


            for (i = 0; i < this.compteurs.Count; i++)
            {
                TmpCompteur = this.htCompteurs[i];
                SzCompteur = this.compteurs[i];
                
                // A 1.5 second section is written as its name with "1.5 s", formatted in the
                // current culture.
                fpclog.Add(SzCompteur, TmpCompteur.Duree.TotalSeconds.ToString() + " s");
            }
            // Disposed only after every counter has been added.
            fpclog.Dispose();
        }

        public void ReadLog()
        {
            string szLogFile = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "perflog.txt");
            if (System.IO.File.Exists(szLogFile))
            {
                System.Diagnostics.Process p=new System.Diagnostics.Process();
                // The log's path, not a program, is what this process is started with.
                p.StartInfo= new System.Diagnostics.ProcessStartInfo(szLogFile);
                p.Start();
            }
        }
    }
}
