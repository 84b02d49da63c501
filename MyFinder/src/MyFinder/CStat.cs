/*
 * Keeps running counts and byte totals for the folders and files of a listing and of its current
 * selection, and shows them as the text of the first item of a status strip. Callers add and
 * remove entries one at a time through the StatDirAdd/StatFicAdd methods and their Del
 * counterparts. They correct a size through the two-argument overloads and reset with StatClear or
 * StatSelClear before a reload. TexteGet builds a sentence from translated labels held by CParam,
 * writes it to the strip and remembers it in texteActu. RefreshText rewrites the last text set by
 * TexteGet or TexteSet.
 */
namespace MyFinder {

    public class CStat {

        /// <summary>
        /// Folder sizes only grow by what callers pass to StatDirAdd, so this can stay 0 when no
        /// folder size was computed; TexteGet then omits the folder size.
        /// </summary>
        public double tailleFichier;
        public double tailleDossier;
        public int nbFichier;
        public int nbDossier;
        public int nbFichierSel;
        public int nbDossierSel;
        /// <summary>
        /// Holds file sizes only: StatDirSelAdd raises the selected folder count without adding any
        /// size here.
        /// </summary>
        public double tailleFichierSel;
        private CParam _param;
        /// <summary>
        /// The strip must have at least one item, since every text write goes to Items[0].
        /// </summary>
        public System.Windows.Forms.StatusStrip _objsb;

        /// <summary>
        /// The double sum is truncated by the cast, e.g. 10.7 + 5.5 = 16.2 gives 16.
        /// </summary>
        public long TailleComplete { get { return (long)(this.tailleDossier+this.tailleFichier); } }

        /// <summary>
        /// Stored as read back from the strip, so it already includes the two leading spaces added
        /// on display.
        /// </summary>
        private string texteActu = "";

        public CStat(System.Windows.Forms.StatusStrip objsb, CParam param) {
            this._objsb = objsb;
            this._param = param;
        }
        /// <summary>
        /// Resets only the selection figures and leaves the listing totals untouched.
        /// </summary>
        public void StatSelClear() {
            this.nbDossierSel = 0;
            this.nbFichierSel = 0;
            this.tailleFichierSel = 0;
        }

        /// <summary>
        /// Full reset of both listing and selection figures, used before counting again from zero.
        /// </summary>
        public void StatClear() {
            this.nbDossier = 0;
            this.nbDossierSel = 0;
            this.nbFichier = 0;
            this.nbFichierSel = 0;
            this.tailleFichier = 0;
            this.tailleFichierSel = 0;
            this.tailleDossier = 0;
        }

        public string TexteGet() {            
            System.Text.StringBuilder s = new System.Text.StringBuilder(100);

            // An empty listing shows only the empty label, even if selection counts are non-zero,
            // because the whole else branch is skipped.
            if ((this.nbDossier + this.nbFichier) == 0) {
                s.Append(_param._trad.Get("labStatVide"));
            } else {
                // les dossiers
                if (this.nbDossier > 1) {
                    if (s.Length > 0) {
                        s.Append(", ");
                    }
                    // The %s% token in the label becomes "s" for two or more and is removed for
                    // exactly one; a count of zero writes nothing for that kind.
                    s.Append(this.nbDossier.ToString() + " " + _param._trad.Get("labStatDossier").Replace("%s%", "s"));
                    // The folder size is shown only when above zero, whereas the file part always
                    // carries a size, even 0.
                    if (this.tailleDossier > 0) {
                        s.Append(" ("+CConversion.TailleFormat(this.tailleDossier, "") + ")");
                    }
                }

                if (this.nbDossier == 1) {
                    if (s.Length > 0) {
                        s.Append(", ");
                    }
                    s.Append(this.nbDossier.ToString() + " " + _param._trad.Get("labStatDossier").Replace("%s%", ""));
                    if (this.tailleDossier > 0) {
                        s.Append(" (" + CConversion.TailleFormat(this.tailleDossier, "") + ")");
                    }
                }

                // les fichiers
                if (this.nbFichier > 1) {
                    if (s.Length > 0) {
                        s.Append(", ");
                    }
                    // Example: nbFichier = 3 and tailleFichier = 2048 give "3 " plus the plural
                    // label plus the formatted size of 2048 in brackets.
                    s.Append(this.nbFichier.ToString() + " " + _param._trad.Get("labStatFichier").Replace("%s%", "s") + " (" + CConversion.TailleFormat(this.tailleFichier, "") + ")");
                }

                if (this.nbFichier == 1) {
                    if (s.Length > 0) {
                        s.Append(", ");
                    }
                    s.Append(this.nbFichier.ToString() + " " + _param._trad.Get("labStatFichier").Replace("%s%", "") + " (" + CConversion.TailleFormat(this.tailleFichier, "") + ")");
                }

                // The dash separates listing and selection parts only when something is selected;
                // each selection part then brings its own leading space.
                if ((this.nbFichierSel + this.nbDossierSel) > 0) {
                    s.Append(" - ");
                }

                // les dossiers sélectionnée
                if (this.nbDossierSel > 1) {                    
                    s.Append(" " + this.nbDossierSel.ToString() + " " + _param._trad.Get("labStatDossier").Replace("%s%", "s"));
                }

                if (this.nbDossierSel == 1) {
                    s.Append(" " + this.nbDossierSel.ToString() + " " + _param._trad.Get("labStatDossier").Replace("%s%", ""));
                }


                // les fichiers selectionné
                if (this.nbFichierSel > 1) {
                    // A comma is added only when a selected folder part has already been written
                    // before the file part.
                    if (this.nbDossierSel > 0) {
                        s.Append(",");
                    }
                    s.Append(" " + this.nbFichierSel.ToString() + " " + _param._trad.Get("labStatFichier").Replace("%s%", "s"));
                }

                if (this.nbFichierSel == 1) {
                    if (this.nbDossierSel > 0) {
                        s.Append(",");
                    }
                    s.Append(" " + this.nbFichierSel.ToString() + " " + _param._trad.Get("labStatFichier").Replace("%s%", ""));
                }

                // les totaux
                if ((this.nbFichierSel + this.nbDossierSel) > 1) {
                    if (this.tailleFichierSel > 0) {
                        s.Append(" " + _param._trad.Get("labStatSel").Replace("%s%", "s") + " (" + CConversion.TailleFormat(this.tailleFichierSel, "") + ") ");
                    } else {
                        s.Append(" " + _param._trad.Get("labStatSel").Replace("%s%", "s"));
                    }
                }

                if ((this.nbFichierSel + this.nbDossierSel) == 1) {
                    if (this.tailleFichierSel > 0) {
                        s.Append(" " + _param._trad.Get("labStatSel").Replace("%s%", "") + " (" + CConversion.TailleFormat(this.tailleFichierSel, "") + ")");
                    } else {
                        s.Append(" " + _param._trad.Get("labStatSel").Replace("%s%", ""));
                    }
                }
            }

            // Two spaces pad the strip text; the returned string does not have them.
            this._objsb.Items[0].Text = "  "+s.ToString();
            this.texteActu = this._objsb.Items[0].Text;

            return s.ToString();
        }

        /* positionne le texte */
        public void TexteSet(string texte) {
            // Arbitrary text shown this way also becomes what RefreshText restores.
            this._objsb.Items[0].Text = "  " + texte;
            this.texteActu = this._objsb.Items[0].Text;
        }

        public void RefreshText() {
            // Puts back the remembered text as is, without rebuilding it from the counters.
            this._objsb.Items[0].Text = this.texteActu;
        }

        public int NbElemSel() {
            return this.nbFichierSel + this.nbDossierSel;
        }

        public int NbElem() {
            return this.nbFichier + this.nbDossier;
        }

        /// <summary>
        /// Only the count changes, so selected folders never contribute to the selection size.
        /// </summary>
        public void StatDirSelAdd() {            
            this.nbDossierSel ++;
        }
        public void StatFicSelAdd(double taille) {            
            this.nbFichierSel ++;
            this.tailleFichierSel += taille;
        }

        /// <summary>
        /// Adjusts the size by the difference without touching the count, e.g. a file going from
        /// 100 to 150 adds 50; unlike the Del methods the result is not clamped at zero.
        /// </summary>
        public void StatFicAdd(double taille, double ancTaille) {            
            this.tailleFichier += taille - ancTaille;            
        }

        public void StatFicAdd(double taille) {            
            this.nbFichier ++;
            this.tailleFichier += taille;
        }


        public void StatDirAdd(double taille) {            
            this.nbDossier ++;
            this.tailleDossier += taille;
        }

        /// <summary>
        /// Same size-only correction for folders, e.g. a folder going from 400 to 300 removes 100
        /// from tailleDossier.
        /// </summary>
        public void StatDirAdd(double taille, double ancTaille) {            
            this.tailleDossier += taille - ancTaille;
        }

        /// <summary>
        /// Both count and size are clamped at zero so that extra removals cannot leave negative
        /// figures on screen.
        /// </summary>
        public void StatDirDel(double taille) {            
            this.nbDossier --;
            if (this.nbDossier < 0) {
                this.nbDossier = 0;
            }

            this.tailleDossier -= taille;
            if (this.tailleDossier < 0) {
                this.tailleDossier = 0;
            }
        }

        public void StatFicDel(double taille) {            
            this.nbFichier --;
            if (this.nbFichier < 0) {
                this.nbFichier = 0;
            }

            this.tailleFichier -= taille;
            if (this.tailleFichier < 0) {
                this.tailleFichier = 0;
            }
        }

        /// <summary>
        /// Mirrors StatFicSelAdd in reverse, clamping the selected count and size at zero.
        /// </summary>
        public void StatSelFicDel(double taille) {            
            this.nbFichierSel --;
            if (this.nbFichierSel < 0) {
                this.nbFichierSel = 0;
            }

            this.tailleFichierSel -= taille;
            if (this.tailleFichierSel < 0) {
                this.tailleFichierSel = 0;
            }
        }

        /// <summary>
        /// Only the selected folder count is lowered, clamped at zero.
        /// </summary>
        public void StatSelDirDel(double taille) {            
            this.nbDossierSel --;
            if (this.nbDossierSel < 0) {
                this.nbDossierSel = 0;
            }
        }        
    }
}
