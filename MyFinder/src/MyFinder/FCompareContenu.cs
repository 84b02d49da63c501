/*
 * Shows two text files side by side and colours, position by position, where their lines differ.
 * Lines are compared with no realignment. A comparison starts in btComparer_Click: TestFile checks
 * each path and points a FileSystemWatcher at it, and the two Charge methods read the lines and
 * detect a BOM encoding. InitState and OnLayout then size the view, and Affichage rebuilds lDiff
 * through CompareBuffers and writes its runs into the two rich text boxes, black for identical and
 * red otherwise. The line-number columns are rebuilt from lDiff on scroll and resize, and the
 * IsLoaded flag keeps those handlers idle while the boxes are filled. Each pane can switch to edit
 * mode and be saved with its detected encoding, and watcher events offer to rerun the comparison.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace MyFinder
{
    /// <summary>
    /// Compare le contenu de deux fichiers texte
    /// </summary>
    public partial class FCompareContenu : Form
    {
        /// <summary>
        /// Lines of the origin file as last read. A skipped or failed load leaves the previous
        /// array in place, and InitState needs both arrays to be non-null.
        /// </summary>
        private string[] bufferGauche;
        private string[] bufferDroite;
		/// <summary>
		/// Encoding found from the file's BOM, used for saving and for the toolbar label. Lines are
		/// always read with Encoding.Default, whatever this holds.
		/// </summary>
		private Encoding fichierGaucheEncoding = Encoding.Default;
		private Encoding fichierDroitEncoding = Encoding.Default;
		/// <summary>
		/// Path of the file actually loaded. It is cleared at the start of each load and set only
		/// once reading succeeds; an empty value disables the pane's edit and save buttons.
		/// </summary>
		private string fichierGauche = "";
		private string fichierDroite = "";
		
		/// <summary>
		/// Runs produced by CompareBuffers, ordered by line and then by position within the line.
		/// IsLineDifferent and the navigation buttons rely on that ascending line order.
		/// </summary>
		private List<TDiff> lDiff = new List<TDiff>();
        /// <summary>
        /// Number of lines that fit from startLine, bounded by rowCount and by what remains of
        /// linesCount.
        /// </summary>
        private int displayLinesCount;
        /// <summary>
        /// Rows that fit in the left box, computed by OnLayout; it stays zero until the first
        /// layout pass.
        /// </summary>
        private int rowCount;
        /// <summary>
        /// Supplies the skin and translation applied in the constructor and the translated status
        /// text.
        /// </summary>
        private CParam param;
		
		// declaration
		FileSystemWatcher _spySource;
		/// <summary>
		/// Each watcher is retargeted to one compared file by TestFile through SpySet. Both
		/// watchers share the same Changed and Renamed handlers.
		/// </summary>
		FileSystemWatcher _spyDestination;

        /// <summary>
        /// Larger of the two line counts; it also sets the padding width in formatNumLine.
        /// </summary>
        private int linesCount;
        /// <summary>
        /// First buffer line of the view; InitState resets it to 0.
        /// </summary>
        private int startLine;
        /// <summary>
        /// Count of differing characters, not lines. A whole line present on one side only adds
        /// nothing to it.
        /// </summary>
        private int nbDifference;
        /// <summary>
        /// False while Affichage fills the boxes and while the selection handler moves the caret.
        /// SelectionChanged and VScroll do nothing until it is true again.
        /// </summary>
        private bool IsLoaded;
        /// <summary>
        /// Per-pane edit flags. Affichage resets both to false, and while one is set its pane keeps
        /// free caret placement and its save button is enabled.
        /// </summary>
        private bool editModeLeft;
        private bool editModeRight;
        /// <summary>
        /// Left at its default of false, so lines are compared upper-cased and case is ignored.
        /// </summary>
        private bool caseSensitive;

        #region Classe interne
        /// <summary>
        /// One run of consecutive character positions on a line that share the same state.
        /// CompareBuffers stores the same index in numLigneGauche and numLigneDroite, and carGauche
        /// and carDroite hold the run's text for each side.
        /// </summary>
        private struct TDiff
        {
            /// <summary>
            /// Affichage draws Identique in black and every other state in red. AbsentGauche and
            /// AbsentDroite mark a line present in one file only.
            /// </summary>
            public enum Etat
            {
                Identique = 0,
                Different = 1,
                AbsentGauche = 2,
                AbsentDroite = 3
            }
            ;
            public Etat etat;
            public int numLigneGauche;
            public int numLigneDroite;
            public int numCaractereDebutGauche;
            public int numCaractereFinGauche;
            public int numCaractereDebutDroite;
            public int numCarctereFinDroite;
            public string carGauche;
            public string carDroite;
        };
        #endregion

        /// <summary>
        /// The two paths only fill the text boxes. When both are non-empty, the comparison starts
        /// at once through btComparer_Click, after the watchers exist, because TestFile retargets
        /// them.
        /// </summary>
        public FCompareContenu(string fichierGauche, string fichierDroite, CParam param)
        {
            InitializeComponent();

            this.param = param;
			tbFicSource.Text = fichierGauche;
            tbFicNouveau.Text = fichierDroite;
			
			// skin
			this.param.skin.SkinApply(this);

            panel3.BorderStyle = BorderStyle.FixedSingle;
            panel2.BorderStyle = BorderStyle.FixedSingle;
            splitter1.BorderStyle = BorderStyle.FixedSingle;
			
			// traduction
			this.param._trad.TraducApply(this);
            this.param._trad.SaveKeyUnknow();

			// These watchers are replaced straight away by SpyInit, which disposes them and
			// creates the ones that carry the event handlers.
			_spySource = new System.IO.FileSystemWatcher();
			_spyDestination = new System.IO.FileSystemWatcher();

            SpyInit();

            // Lancement de la comparaison si les deux fichiers sont chargés

            if (tbFicSource.Text.Length > 0 && tbFicNouveau.Text.Length > 0)
            {
                btComparer_Click(null, null);
            }
        }

        /// <summary>
        /// Charge un fichier dans le premier affichage
        /// </summary>
        /// <param name="fichier"></param>
        private void ChargeFichierGauche(string fichier)
        {
            // Cleared first, so a skipped or failed load leaves the pane marked as having no file,
            // which disables its edit and save buttons.
            fichierGauche = "";
            // An empty or missing path returns before the try block. bufferGauche keeps its
            // previous lines and the encoding label is not updated.
            if (fichier.Length == 0)
            {
                return;
            }
            else if (!File.Exists(fichier))
            {
				return;
            }
            try
            {
				fichierGaucheEncoding = Encoding.Default;
                // The detected encoding does not affect reading; it is only stored for saving and
                // for the label.
                bufferGauche = File.ReadAllLines(fichier, Encoding.Default);
                fichierGauche = fichier;
				// DetectEncoding opens the file a second time, only to inspect its first bytes.
				fichierGaucheEncoding = DetectEncoding(fichier);
            }
            catch
            {
                throw;
            }
            finally
            {
                // Runs even when reading throws, so the label then shows the Encoding.Default
                // value set just before the read.
                tsEncodingGauche.Text = fichierGaucheEncoding.EncodingName;
            }
        }

        /// <summary>
        /// Charge un fichier dans le second affichage
        /// </summary>
        /// <param name="fichier"></param>
        private void ChargeFichierDroite(string fichier)
        {
            // Mirror of ChargeFichierGauche for the right pane, with the same early returns and
            // label update.
            fichierDroite = "";
            if (fichier.Length == 0)
            {
                return;
            }
            else if (!File.Exists(fichier))
            {
				return;
            }
            try
            {
				fichierDroitEncoding = Encoding.Default;
                bufferDroite = File.ReadAllLines(fichier, Encoding.Default);
                fichierDroite = fichier;
				fichierDroitEncoding = DetectEncoding(fichier);
            }
            catch
            {
                throw;
            }
            finally
            {
                tsEncodingDroite.Text = fichierDroitEncoding.EncodingName;
            }
        }
		
		/// <summary>
		/// Initialiser le variables pour l'affichage
		/// </summary>
        private void InitState()
        {
            // Example: 120 left lines and 95 right lines give linesCount 120. With rowCount still
            // 0 before the first OnLayout, displayLinesCount becomes 0 here, and OnLayout
            // recomputes it afterwards.
            linesCount = bufferGauche.Length > bufferDroite.Length
                                      ? bufferGauche.Length
                                      : bufferDroite.Length;
            startLine = 0;

            if (linesCount > rowCount)
            {
                displayLinesCount = rowCount;
            }
            else
            {
                displayLinesCount = linesCount;
            }
            // Asks the form to repaint with the new state.
            Invalidate();
        }

        /// <summary>
        /// Parameterless delegate that lets Affichage call itself again through Invoke.
        /// </summary>
        private delegate void UpdateAffichageCallback();
        private void Affichage()
        {
			// Rebuilds the whole view from both buffers. When called off the UI thread, it
			// re-enters itself on that thread through Invoke and returns.
			if (rtGauche.InvokeRequired)
            {
				var d = new UpdateAffichageCallback(Affichage);
				rtGauche.Invoke(d, new object[] { });				
				return;
			}

            string[] left = bufferGauche;
            string[] right = bufferDroite;
			
			// Both panes leave edit mode on every rebuild, and UpdateToolbar gives them the
			// read-only background.
			editModeRight = false;
			editModeLeft = false;
			UpdateToolbar();            

            rtGauche.Clear();
            rtDroite.Clear();
            // lDiff and nbDifference must be reset before CompareBuffers, which only appends to
            // the list and adds to the counter.
            lDiff.Clear();
            nbDifference = 0;

            CompareBuffers(left, right);
            // affichage
            rtGauche.SuspendLayout();
            rtDroite.SuspendLayout();

            int currentLineGauche = -1;
            int currentLineDroite = -1;
            // Kept false while text is appended, so the SelectionChanged and VScroll handlers
            // ignore the events raised during filling.
            IsLoaded = false;
            for (int i = 0; i < lDiff.Count; i++)
            {
                TDiff d = lDiff[i];
                // Colonnnes de numero
                if (currentLineGauche != d.numLigneGauche)
                {
					if (i > 0)
                    {
                        SetText(rtGauche, Color.Black, "", true);
                    }
                    currentLineGauche = d.numLigneGauche;
                }
                if (currentLineDroite != d.numLigneDroite)
                {
					if (i > 0)
                    {
                        SetText(rtDroite, Color.Black, "", true);
                    }
                    currentLineDroite = d.numLigneDroite;
                }
				// Colonnnes de texte
                Color color = (d.etat == TDiff.Etat.Identique)
                                  ? Color.Black
                                  : Color.Red;
                // Each run is appended in its own colour. For "abc" against "abd", the left pane
                // shows "ab" in black and then "c" in red.
                SetText(rtGauche, color, d.carGauche, false);
                SetText(rtDroite, color, d.carDroite, false);
            }

            // The caret is moved to the top before IsLoaded is restored, so this move does not
            // trigger the whole-line selection.
            rtGauche.SelectionStart = 0;
            rtDroite.SelectionStart = 0;
            rtGauche.ResumeLayout();
            rtDroite.ResumeLayout();
            IsLoaded = true;
            // The number columns are built once the text and lDiff are complete, because their
            // colouring reads lDiff.
            updateNumberLabel(rtGauche, rtGaucheLine);
            updateNumberLabel(rtDroite, rtDroiteLine);

            // The translated text holds a %s% marker, replaced by "s" when there is more than one
            // difference and removed otherwise. So 0 and 1 give the singular, and 3 gives "3 "
            // followed by the plural form.
            string s = param._trad.Get("labDiffCaracteres");
            if (nbDifference > 1)
            {
                s = s.Replace("%s%", "s");
            }
            else
            {
                s = s.Replace("%s%", "");
            }
            slNbDifference.Text = nbDifference + " " + s;
        }  
		
		#region Calcul des différences
        private string[] ComposeLineBuffer(string[] buffer, int startLine, int line)
        {
            string[] r;
            if (buffer.Length <= startLine + line)
            {
                r = new string[buffer.Length - startLine];
            }
            else
            {
                r = new string[line];
            }

            for (int i = 0; i < r.Length; i++)
            {
                r[i] = buffer[startLine + i];
            }
            return r;
        }
		
        /// <summary>
        /// Formate un numéro de ligne
        /// </summary>
		private string formatNumLine(int ligne)
		{
            // The custom format "0:" writes the number followed by a colon, padded to one more
            // than the digit count of linesCount. With 120 lines, 7 becomes "  7:".
            return (ligne.ToString("0:").PadLeft(linesCount.ToString().Length + 1));
		}
		
        /// <summary>
        /// Formate les afichage de la colonne de nimero
        /// </summary>
		private void updateNumberLabel(RichTextBox rt, RichTextBox rtLine)
		{
			// The box's top-left corner gives the first visible character, and from it the first
			// visible line.
			Point pt = new Point(0,0);
			int indexFirstCharacter = rt.GetCharIndexFromPosition(pt);
			int lineTopIndex = rt.GetLineFromCharIndex(indexFirstCharacter);
			

            // The bottom point is taken from the form's client size, not the box's.
            // GetCharIndexFromPosition returns the character nearest that point, and its line
            // serves as the last visible one.
            pt.X = this.ClientRectangle.Width;
            pt.Y = this.ClientRectangle.Height;			
			int indexLastCharacter = rt.GetCharIndexFromPosition( pt );
			int lineBottomIndex = rt.GetLineFromCharIndex( indexLastCharacter );


			pt = rt.GetPositionFromCharIndex(indexLastCharacter);			
			
			// Display stuff
			rtLine.Text = "";
			for (int i = lineTopIndex; i <= lineBottomIndex + 1; i++)
			{
				// The colour is set before each append so the appended number takes it. Red marks
				// a line that holds any non-identical run.
				if (IsLineDifferent(i))
                {
					rtLine.SelectionColor = Color.Red;
                }
                else
                {
					rtLine.SelectionColor = Color.Black;
                }
				rtLine.AppendText((i+1) +"\n");
			}
			
		}
		
		
        /// <summary>
        /// Verifie qu'une ligne contient une différence
        /// </summary>
		private bool IsLineDifferent(int line)
		{
			// Scans lDiff from the start and stops at the first run past the requested line,
			// relying on ascending line order. Only numLigneGauche is checked, which equals
			// numLigneDroite for every run, so the result also serves the right pane.
			bool linediff = false;
			for (int j = 0; j < lDiff.Count; j++)
			{
			    TDiff d = lDiff[j];
			    if (d.numLigneGauche > line)
			    {
					break;
			    }
				else if (d.numLigneGauche == line && d.etat != TDiff.Etat.Identique)
				{
					linediff = true;
					break;
				}
			}
            return linediff;
		}
        /// <summary>
        /// Packs the arguments into a TDiff and appends it. Callers must add runs in line order,
        /// because every reader of lDiff depends on it.
        /// </summary>
        private void AddDiff(TDiff.Etat etat, int numLigneGauche, int numLigneDroite,
                             int numCarDebutGauche, int numCarFinGauche, int numCarDebutDroite, int numCarFinDroite,
                             string carGauche, string carDroite)
        {
            TDiff diff = new TDiff();
            diff.etat = etat;
            diff.numCaractereDebutDroite = numCarDebutDroite;
            diff.numCaractereDebutGauche = numCarDebutGauche;
            diff.numCaractereFinGauche = numCarFinGauche;
            diff.numCarctereFinDroite = numCarFinDroite;
            diff.numLigneDroite = numLigneDroite;
            diff.numLigneGauche = numLigneGauche;
            diff.carGauche = carGauche;
            diff.carDroite = carDroite;
            lDiff.Add(diff);
        }

        /// <summary>
        /// Compares line i against line i and, within a line, character j against character j, with
        /// no realignment, so one inserted line can make every following line differ. Each line is
        /// cut into runs of identical or differing positions appended to lDiff, and each differing
        /// position adds one to nbDifference.
        /// </summary>
        private void CompareBuffers(string[] bufferGauche, string[] bufferDroite)
        {
            // Calcul du nb de lignes
            int nbLigne = bufferGauche.Length > bufferDroite.Length
                              ? bufferGauche.Length
                              : bufferDroite.Length;

            int posDebut = -1;
            int posFin = -1;
            TDiff.Etat etat = TDiff.Etat.Identique;
            string carGauche = "";
            string carDroite = "";
            // Counts the current line's differing characters. It is added to nbDifference at the
            // start of the next line and once more after the loop.
            int nbCarDiff = 0;

            for (int i = 0; i < nbLigne; i++)
            {
                nbDifference += nbCarDiff;
                nbCarDiff = 0;

                etat = TDiff.Etat.Identique;
                // posDebut is reset to 0 for every line, so the final AddDiff below always runs,
                // even for a line empty on both sides. That empty run keeps a text line for it in
                // the display.
                posDebut = 0;
                posFin = 0;
                carGauche = "";
                carDroite = "";

                // la ligne existe dans les deux buffers
                if (i < bufferGauche.Length && i < bufferDroite.Length)
                {
                    string og = bufferGauche[i];
                    string od = bufferDroite[i];
                    string ll = og;
                    string lr = od;
                    if (!caseSensitive)
                    {
                        // When the comparison ignores case, the upper-cased copies are compared
                        // while the runs keep the original characters.
                        ll = ll.ToUpper();
                        lr = lr.ToUpper();
                    }
                    // The scan covers the longer line, so trailing characters on either side are
                    // visited.
                    int nbCar = ll.Length > lr.Length ? ll.Length : lr.Length;
                    for (int j = 0; j < nbCar; j++)
                    {
                        // le caractère existe dans les deux lignes
                        if (j < ll.Length && j < lr.Length)
                        {
                            // c'est le même caracrtère
                            if (ll[j] == lr[j] && etat == TDiff.Etat.Identique)
                            {
                                // A matching position extends a run that is still identical. The
                                // original characters are kept, not the upper-cased copies.
                                carGauche += og[j];
                                carDroite += od[j];
                                posFin = j;
                            }
                            else if (ll[j] != lr[j] && etat == TDiff.Etat.Different)
                            {
                                // la difference se poursuit
                                carGauche += og[j];
                                carDroite += od[j];
                                posFin = j;
                                nbCarDiff++;
                            }
                            else
                            {
                                // A change of state closes the current run; at j 0 there is no run
                                // yet, so nothing is emitted. For "abc" against "abd", the
                                // identical run "ab" (positions 0 to 1) is emitted at j 2, and a
                                // differing run "c"/"d" starts at 2 and is emitted after the loop.
                                if (j > 0)
                                {
                                    AddDiff(etat, i, i, posDebut, posFin, posDebut, posFin, carGauche, carDroite);
                                }
                                posDebut = j;
                                posFin = j;
                                carGauche = og[j].ToString();
                                carDroite = od[j].ToString();
                                etat = (ll[j] == lr[j])
                                           ? TDiff.Etat.Identique
                                           : TDiff.Etat.Different;
                                if (etat == TDiff.Etat.Different)
                                {
                                    nbCarDiff++;
                                }
                            }
                        }
                        else if (j < ll.Length && j >= lr.Length)
                        {
                            // caractere existe dans le buffeGauche uniquement
                            etat = TDiff.Etat.Different;
                            // Characters beyond the end of the right line go to the left text only
                            // and each counts as one differing character.
                            carGauche += og[j];
                            posFin = j;
                            nbCarDiff++;
                        }
                        else if (j >= ll.Length && j < lr.Length)
                        {
                            // caractere existe dans le buffeDroite uniquement
                            etat = TDiff.Etat.Different;
                            // Characters beyond the end of the left line go to the right text only
                            // and each counts as one differing character.
                            carDroite += od[j];
                            posFin = j;
                            nbCarDiff++;
                        }
                    }
                    // Emits the last run still open for this line.
                    if (posDebut >= 0)
                    {
                        AddDiff(etat, i, i, posDebut, posFin, posDebut, posFin, carGauche, carDroite);
                    }
                }
                    // la ligne n'existe que dans le buffer Gauche
                else if (i < bufferGauche.Length && i >= bufferDroite.Length)
                {
                    // A line only the left file has becomes one AbsentDroite run with the whole
                    // line on the left and an empty right text, so the right pane shows an empty
                    // line there.
                    carGauche = bufferGauche[i].ToString();
                    carDroite = "";
                    etat = TDiff.Etat.AbsentDroite;
                    AddDiff(etat, i, i, 0, bufferGauche.Length, 0, 0, carGauche, "");
                }
                else if (i >= bufferGauche.Length && i < bufferDroite.Length)
                {
                    // La ligne n'existe que dans le Buffer Droite
                    carDroite = bufferDroite[i].ToString();
                    carGauche = "";
                    etat = TDiff.Etat.AbsentGauche;
                    // Mirror case: a line only the right file has gives an empty left line and the
                    // whole line on the right.
                    AddDiff(etat, i, i, 0, 0, 0, bufferDroite.Length, "", carDroite);
                }
            }
            // Adds the last line's count, which the loop only adds at the start of a following
            // iteration.
            nbDifference += nbCarDiff;
        } 
		
		#endregion
		
		#region Fonction d'affichage
        /// <summary>
        /// Dimenssionner les éléments 
        /// </summary>
        protected void OnLayout()
        {
            // Assumes 21 pixels per row after a 10-pixel margin: a 431-pixel box gives (431 - 10)
            // / 21 = 20 rows.
            int newRowCount =(rtGauche.Height - 10) / 21;
            // When the row count is unchanged, the method returns early and displayLinesCount
            // keeps its value.
            if ((newRowCount >= 0) && (newRowCount != rowCount))
            {
                // we stored the amount of rows we can handle, so that we can use that for scrolling..so we can show as much rows as possible.
                rowCount = newRowCount;
            }
            else
            {
                return;
            }

            // now the amount of rows is updates, and we can calculatie how many rows we should try to display from the startline
            displayLinesCount = startLine + rowCount < linesCount
                                    ? rowCount
                                    : linesCount - startLine;
        }

        /// <summary>
        /// Colorie la ligne
        /// </summary>
        private void SetText(RichTextBox rt, Color color, string text, bool eol)
        {
            // Setting SelectionColor before AppendText gives the appended piece that colour; eol
            // adds a CRLF line break.
            rt.SelectionColor = color;
            rt.AppendText(text);
            if (eol)
            {
                rt.AppendText("\r\n");
            }
        } 
		#endregion
		
        #region Traitement d'un changement de fichier
        /// <summary>
        /// Initialisation de la surveillance 
        /// </summary>
public void SpyInit()
		{
			// Disposes any existing watchers before creating fresh ones with the Changed and
			// Renamed handlers attached. The new watchers raise nothing until SpySet enables them.
			if (_spySource != null) _spySource.Dispose();
			if (_spyDestination != null) _spyDestination.Dispose();
			_spySource = new System.IO.FileSystemWatcher();
		    _spySource.Changed += new FileSystemEventHandler(Fct_FileEventChanged);
		    _spySource.Renamed += new RenamedEventHandler(Fct_FileEventRenamed);
		
		    _spyDestination = new System.IO.FileSystemWatcher();
		    _spyDestination.Changed += new FileSystemEventHandler(Fct_FileEventChanged);
		    _spyDestination.Renamed += new RenamedEventHandler(Fct_FileEventRenamed);
		}
		
		/// <summary>
        /// Action sur un fichier modifié
        /// </summary>
        public void Fct_FileEventChanged(object sender, System.IO.FileSystemEventArgs e)
        {
            // Watcher events are raised on a worker thread, so the handler posts itself to the UI
            // thread with BeginInvoke before showing the message box.
            if (InvokeRequired)
            {
                BeginInvoke(new FileSystemEventHandler(Fct_FileEventChanged), sender, e);
                return;
            }
            // Only Changed notifications prompt. Agreeing reruns the whole comparison, and an
            // IOException from reading is shown rather than thrown.
            if (e.ChangeType == System.IO.WatcherChangeTypes.Changed)
            {
                // Recharger les deux fichiers
                if (MessageBox.Show("Le fichier " + e.Name + " a été modifié. Voulez-vous refaire la comparaison ? ", "", MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
                    try
                    {
                        this.btComparer_Click(null, null);
                    }
                    catch (IOException ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
				}
            }
        }
		
		/// <summary>
        /// Action sur le renommage d'un fichier
        /// </summary>
        private void Fct_FileEventRenamed(object sender, System.IO.RenamedEventArgs e)
        {
            // Keeps the path boxes in step with a rename, checking the new-file box first, so the
            // next comparison reads the renamed file.
            if (tbFicNouveau.Text == e.OldFullPath)
            {
                tbFicNouveau.Text = e.FullPath;
            }
			else if (tbFicSource.Text == e.OldFullPath)
            {
                tbFicSource.Text = e.FullPath;
            }
        }

        /// <summary>
        /// Supprimer la surveillance 
        /// </summary>
        private void Fct_FileWatchStop(System.IO.FileSystemWatcher fileWatch)
        {
            // Stops notifications without releasing the watcher, so it can be retargeted and
            // enabled again.
            fileWatch.EnableRaisingEvents = false;
        }

        /// <summary>
        /// Libère la surveillance à la fermeture
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Both watchers are released when the form closes; the constructor guarantees they
            // exist by then.
            _spySource.Dispose();
            _spyDestination.Dispose();
            base.OnFormClosed(e);
        }

        /// <summary>
        /// Modifier la surveillance 
        /// </summary>
        public virtual void SpySet(System.IO.FileSystemWatcher _spy, string path, string fic)
        {
            // Retargets the watcher to a single file. Its directory becomes Path and its file name
            // the Filter, subfolders are excluded, and events resume for FileName, Size and
            // LastWrite changes.
            Fct_FileWatchStop(_spy);
            _spy.Path = path;
            _spy.IncludeSubdirectories = false;
            _spy.Filter = fic;
            _spy.NotifyFilter = System.IO.NotifyFilters.FileName |
                                System.IO.NotifyFilters.Size |
                                System.IO.NotifyFilters.LastWrite;
            _spy.EnableRaisingEvents = true;
        }
        #endregion
		
		
		#region Evenements utilisateurs
        private void btComparer_Click(object sender, EventArgs e)
        {
			// Both paths must pass TestFile before anything is loaded; the new-file path goes to
			// _spySource and the origin path to _spyDestination. Because of &&, a failing new-file
			// path skips the origin check. The following steps depend on this order: InitState
			// needs both buffers, OnLayout needs linesCount, and Affichage builds the diff.
			if (TestFile(tbFicNouveau.Text, _spySource) &&
				    TestFile(tbFicSource.Text, _spyDestination))
			{
                ChargeFichierGauche(tbFicSource.Text);
                ChargeFichierDroite(tbFicNouveau.Text);
                InitState();
                OnLayout();
                Affichage();
			}
        }

        private bool TestFile(string file, FileSystemWatcher _spy)
        {
			// An empty path fails silently, while a missing file shows a message. Only an existing
			// file repoints the watcher and returns true.
			if (file.Length == 0)
			{
				return false;
			}
			else if (!File.Exists(file))
			{
                MessageBox.Show("Le fichier " + file + " est introuvable.");
				return false;
			}
			
			SpySet(_spy,Path.GetDirectoryName(file), Path.GetFileName(file)); 
			return (true);
        }

        private void FCompareContenu_Resize(object sender, EventArgs e)
        {
            // The left pane is docked left, so giving it half the form width leaves the rest to
            // the fill-docked right pane.
            panel1.Width = Width/2;
        }

        /// <summary>
        /// Shared by both boxes. Outside edit mode, any caret move is widened to select the whole
        /// current line.
        /// </summary>
        private void rtGauche_SelectionChanged(object sender, EventArgs e)
        {
            // verré le déplacement du cursré sur la premiére colonne de caractéres
            if (IsLoaded)
            {
                RichTextBox rt = (RichTextBox) sender;
                bool changeSelectionStart = true;
                // Pas de déplcament si l'édition est activée
                if (rt == rtGauche && editModeLeft)
                {
                    changeSelectionStart = false;
                }
                else if (rt == rtDroite && editModeRight)
                {
                    changeSelectionStart = false;
                }

                if (changeSelectionStart)
                {
                    int currentLineStartPos = rt.GetFirstCharIndexOfCurrentLine();
                    int lineIndex = rt.GetLineFromCharIndex(currentLineStartPos);
                    int taillecolonneligne = (lineIndex.ToString("0:").PadLeft(linesCount.ToString().Length + 1)).Length;
					// The offset for a number prefix is forced to 0, so the selection starts at
					// the line's first character.
					taillecolonneligne = 0;
                    // Mono raises SelectionChanged again on each set below: IsLoaded is dropped
                    // meanwhile so that this handler does not call itself without end.
                    IsLoaded = false;
                    rt.SelectionStart = currentLineStartPos + taillecolonneligne;
                    // Guards the Lines lookup for an empty box, which has no line to index.
                    if (rt.Lines.Length > 0)
                    {
                        rt.SelectionLength = rt.Lines[lineIndex].Length - taillecolonneligne;
                    }
                    IsLoaded = true;
                }
            }
        }

        /// <summary>
        /// Shared VScroll handler. It refreshes only the sender's number column, and does nothing
        /// while Affichage is still filling the boxes.
        /// </summary>
        private void scrollBar_ValueChanged(object sender, EventArgs e)
        {
            // mise à jour de la colonne des n° de ligne
            if (IsLoaded)
            {
                RichTextBox rt = (RichTextBox) sender;
                if (rt == rtGauche)
                {
                    updateNumberLabel(rtGauche, rtGaucheLine);
                }
                else
                {
                    updateNumberLabel(rtDroite, rtDroiteLine);
                }
            }
        }

        /// <summary>
        /// Mise à jour des colonnes de numéros après un redimensionnement
        /// </summary>
        private void rtDroite_SizeChanged(object sender, EventArgs e)
        {
            // A size change in either box refreshes both columns, passing each box as sender so
            // scrollBar_ValueChanged picks its column.
            scrollBar_ValueChanged(rtGauche, null);
            scrollBar_ValueChanged(rtDroite, null);
        }


        private delegate void UpdateToolBarCallback();
        
        /// <summary>
        /// Called from Affichage and the edit toggles, and run on the UI thread through Invoke when
        /// needed. Edit is enabled only when a file is loaded, and save only when edit is enabled
        /// and the pane's mode is on.
        /// </summary>
        private void UpdateToolbar()
        {
            if (rtGauche.InvokeRequired)
            {
                var d = new UpdateToolBarCallback(UpdateToolbar);
				rtGauche.Invoke(d, new object[] {});
				return ;
            }
			// Bar du  premier fichier
			tsEditLeft.Enabled = fichierGauche.Length > 0 ;
			tsEditLeft.Checked = editModeLeft;
			tsSaveLeft.Enabled = tsEditLeft.Enabled ? editModeLeft: false;

			// Barr du second fichier
			tsEditRight.Enabled = tsEditRight.Checked = fichierDroite.Length > 0;
			tsEditRight.Checked = editModeRight;
			tsSaveRight.Enabled = tsEditRight.Enabled ? editModeRight : false;
			
			// mode édition du fichier
			rtGauche.BackColor = editModeLeft ? Color.White : Color.WhiteSmoke;
			// As for the left pane, white marks edit mode and WhiteSmoke marks a read-only pane.
			rtDroite.BackColor = editModeRight ? Color.White : Color.WhiteSmoke;
        }
        
        /// <summary>
        /// Mode edition du panneau gauche
        /// </summary>
        private void tsEditLeft_Click(object sender, EventArgs e)
        {
            // The flag and ReadOnly are flipped together. While the flag is on, SelectionChanged
            // no longer widens the caret to whole lines, so text can be typed.
            editModeLeft = !editModeLeft;
            rtGauche.ReadOnly = !editModeLeft ;
            UpdateToolbar();
        }

        /// <summary>
        /// Mode edition du panneau droit
        /// </summary>
        private void tsEditRight_Click(object sender, EventArgs e)
        {
            // Right-pane counterpart of tsEditLeft_Click.
            editModeRight = !editModeRight;
            rtDroite.ReadOnly = !editModeRight ;
            UpdateToolbar();
        }
        
        /// <summary>
        /// Sauvegarde le panneau gauche
        /// </summary>
        private void SaveLeft()
        {
			try
            {
                // Overwrites the loaded file with the box's lines in the detected encoding.
                // WriteLine ends every line, the last included, with the writer's newline, and any
                // error is shown instead of thrown.
                using(System.IO.StreamWriter file =  new System.IO.StreamWriter(fichierGauche,   false, fichierGaucheEncoding))
                {
					foreach (string line in rtGauche.Lines)
					{
						file.WriteLine(line);
					}
                }
			}
			catch(Exception ex)
			{ 
				MessageBox.Show( ex.Message );
			}
        }
        
        /// <summary>
        /// Sauvegarde le panneau droit
        /// </summary>
        private void SaveRight()
        {
			try
            {
                // Same as SaveLeft for the right pane, written to fichierDroite with its own
                // detected encoding.
                using(System.IO.StreamWriter file =  new System.IO.StreamWriter(fichierDroite, false ,fichierDroitEncoding))
                {
					foreach (string line in rtDroite.Lines)
					{
						file.WriteLine(line);
					}
                }			
			}
			catch(Exception ex)
			{ 
				MessageBox.Show( ex.Message );
			}
        }


		/// <summary>
		/// Bouton de sauvegarde du panneau gauche
		/// </summary>
        private void tsSaveLeft_Click(object sender, EventArgs e)
        {
            // Saving is ignored outside edit mode, on top of the button being disabled then.
            if (editModeLeft)
            {
                SaveLeft();
            }
        }
        
		/// <summary>
		/// Bouton de sauvegarde du panneau droit
		/// </summary>
        private void tsSaveRight_Click(object sender, EventArgs e)
        {
			if (editModeRight)
            {
                SaveRight();
            }
        }
        
		/// <summary>
		/// Allé à la search suibvante de type différence du fichier gauche
		/// </summary>
        private void tsLeftDiffSuivante_Click(object sender, EventArgs e)
        {
			 // Moves the caret to the first line after the current one that holds a non-identical
			 // run; since lDiff is in ascending line order, the first match is the nearest. The
			 // lDiff index is used as the box line index, which holds while each buffer line fills
			 // one box line. Past the last difference, nothing moves.
			 int currentLineStartPos = rtGauche.GetFirstCharIndexOfCurrentLine();

            int lineIndex = rtGauche.GetLineFromCharIndex(currentLineStartPos);

			for (int j = 0; j < lDiff.Count; j++)
			{
			    TDiff d = lDiff[j];
			    if (d.etat != TDiff.Etat.Identique && d.numLigneGauche > lineIndex)
			    {
					int indexLine = rtGauche.GetFirstCharIndexFromLine(d.numLigneGauche);
					
					// Moving SelectionStart raises SelectionChanged, which then selects the whole
					// line outside edit mode.
					rtGauche.SelectionStart = indexLine;
					break;
			    }
			}
        }

		/// <summary>
		/// Allé à la search précedente de type différence du fichier gauche
		/// </summary>
        private void tsLeftDiffPrecedente_Click(object sender, EventArgs e)
        {
			// Scans lDiff backwards, so the first match is the nearest differing line above the
			// caret.
			int currentLineStartPos = rtGauche.GetFirstCharIndexOfCurrentLine();
			
            int lineIndex = rtGauche.GetLineFromCharIndex(currentLineStartPos);
			
			for (int j = lDiff.Count - 1; j >= 0 ; j--)
			{
			    TDiff d = lDiff[j];
			    if (d.etat != TDiff.Etat.Identique && d.numLigneGauche < lineIndex)
			    {
					int indexLine = rtGauche.GetFirstCharIndexFromLine(d.numLigneGauche);
					
					rtGauche.SelectionStart = indexLine;
					break;
			    }
			}
        }

		/// <summary>
		/// Allé à la search précedente de type différence du fichier droit
		/// </summary>
        private void tsRightDiffPrecedente_Click(object sender, EventArgs e)
        {
			// Right-pane counterpart of tsLeftDiffPrecedente_Click, reading numLigneDroite.
			int currentLineStartPos = rtDroite.GetFirstCharIndexOfCurrentLine();

            int lineIndex = rtDroite.GetLineFromCharIndex(currentLineStartPos);
			
			for (int j = lDiff.Count - 1; j >= 0 ; j--)
			{
			    TDiff d = lDiff[j];
			    if (d.etat != TDiff.Etat.Identique && d.numLigneDroite < lineIndex)
			    {
					int indexLine = rtDroite.GetFirstCharIndexFromLine(d.numLigneDroite);
					
					rtDroite.SelectionStart = indexLine;
					break;
			    }
			}
        }

		/// <summary>
		/// Allé à la search suivante de type différence du fichier droit
		/// </summary>
        private void tsRightDiffSuivante_Click(object sender, EventArgs e)
        {
			// Right-pane counterpart of tsLeftDiffSuivante_Click, reading numLigneDroite.
			int currentLineStartPos = rtDroite.GetFirstCharIndexOfCurrentLine();

            int lineIndex = rtDroite.GetLineFromCharIndex(currentLineStartPos);
			
			for (int j = 0; j < lDiff.Count ; j++)
			{
			    TDiff d = lDiff[j];
			    if (d.etat != TDiff.Etat.Identique && d.numLigneDroite > lineIndex)
			    {
					int indexLine = rtDroite.GetFirstCharIndexFromLine(d.numLigneDroite);
					
					rtDroite.SelectionStart = indexLine;
					break;
			    }
			}
        }
		
		/// <summary>
		/// Choix de la police du fichier de gauche
		/// </summary>
        private void tsPoliceLeft_Click(object sender, EventArgs e)
        {
            // The dialog starts on the pane's current font, and the choice applies only to this
            // text box, not to its number column.
            using (FontDialog dlg = new FontDialog())
            {
                dlg.Font = rtGauche.Font;
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    rtGauche.Font = dlg.Font;
                }
            }
        }
      
		/// <summary>
		/// Choix de la police du fichier de droite
		/// </summary>
        private void tsPoliceRight_Click(object sender, EventArgs e)
        {
            // Same as tsPoliceLeft_Click for the right pane.
            using (FontDialog dlg = new FontDialog())
            {
                dlg.Font = rtDroite.Font;
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    rtDroite.Font = dlg.Font;
                }
            }    
        }
        #endregion

        /// <summary>
        /// Détecte l'encding d'un fichier
        /// </summary>
        private Encoding DetectEncoding(string cheminFichier)
        {
            // Only a byte order mark is recognised. EF BB BF gives UTF-8, FF FE or 00 00 FE FF
            // gives Encoding.Unicode, FE FF gives BigEndianUnicode, and anything else, including a
            // file with no BOM, falls back to Encoding.Default.
            Encoding r = null;
            using (FileStream fs = new FileStream(cheminFichier, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                if (fs.CanSeek)
                {
                    byte[] bom = new byte[4]; // on lit les quatre premiers octets pour détecter d'éventuels BOM
                    // Read may return fewer than four bytes for a short file, leaving the
                    // remaining slots at their initial zero.
                    fs.Read(bom, 0, 4);

                    // BOM Analysis
                    if ((bom[0] == 0xEF && bom[1] == 0xBB && bom[2] == 0xBF))
                    {
                        // EF BB BF UTF-8 
                        r = Encoding.UTF8;
                    }
                    else if ((bom[0] == 0xFF && bom[1] == 0xFE) || (bom[0] == 0x00 && bom[1] == 0x00 && bom[2] == 0xFE && bom[3] == 0xFF))
                    {
                        // FF FE UTF-16, little endian 
                        // FE FF UTF-16, big endian 
                        // FF FE 00 00 UTF-32, little endian 
                        // 00 00 FE FF UTF-32, big endian 
                        r = Encoding.Unicode;
                    }
                    else if (bom[0] == 0xFE && bom[1] == 0xFF)
                    {
                        // FF FE UTF-16, little endian 
                        // FE FF UTF-16, big endian 
                        // FF FE 00 00 UTF-32, little endian 
                        // 00 00 FE FF UTF-32, big endian 
                        r = Encoding.BigEndianUnicode;
                    }
                    else
                    {
                        r = Encoding.Default;
                    }

                    // Position successful !!
                    fs.Seek(0, SeekOrigin.Begin);
                }
                else
                {
                    // A stream that cannot seek is not inspected and gets Encoding.Default.
                    r = Encoding.Default;
                }
            }

            return r;
        }

        private void btSource_Click(object sender, EventArgs e)
		{
		    // Only fills the origin path box; the comparison runs when Comparer is clicked. The
		    // dialog starts from the current path when it names an existing file.
		    OpenFileDialog dlg = new OpenFileDialog();
		    if (File.Exists(tbFicSource.Text))
		    {
		        dlg.InitialDirectory = Path.GetFullPath(tbFicSource.Text);
        }
			if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				tbFicSource.Text = dlg.FileName;
			}
			dlg.Dispose();
		}

		private void btNouveau_Click(object sender, EventArgs e)
		{
			// Same as btSource_Click for the new-file path box.
			OpenFileDialog dlg = new OpenFileDialog();
			if (File.Exists(tbFicNouveau.Text))
			 {
		        dlg.InitialDirectory = Path.GetFullPath(tbFicNouveau.Text);
         }
			if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				tbFicNouveau.Text = dlg.FileName;
			}
			dlg.Dispose();
		}
	}
}
