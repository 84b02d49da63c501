/*
 * Decides which file-manager actions are available for the current selection and tab, and applies
 * that to Windows Forms menus. The constructor fills a Hashtable with one TActionMenu rule per
 * ActionMenu value. Each rule holds the allowed ranges of selected files and directories, the
 * tab-type flags where the action applies and an optional shortcut. Callers first pass the current
 * counts, archive and picture flags and tab type to Set. Test then checks one action against those
 * stored values, and the two UpdateMenu overloads run Test over each tagged item to enable or hide
 * it and attach its shortcut. Until Set is called, the counts are zero, the flags false and the
 * tab type zero.
 */
using System.Collections;
using System.Windows.Forms;

using MyFinder.interfaces;

namespace MyFinder {
	public class CActionMenu {

		/// <summary>
		/// Availability rule for one action. It passes the count check when the number of selected
		/// files lies in nbFileMin..nbFileMax or the number of selected directories lies in
		/// nbDirMin..nbDirMax. A range whose min exceeds its max can never match, which is how
		/// file-only and directory-only rules shut off the other side.
		/// </summary>
		public struct TActionMenu {
			public int nbFileMin;
			public int nbFileMax;
			public int nbDirMin;
			public int nbDirMax;
			public ActionMenu actionMenu;
			public Keys shortcut;
			/// <summary>
			/// Flags of the tab types where the action applies; Test requires every flag of the
			/// current tab to be present here.
			/// </summary>
			public CFileList.TOnglet typeOnglet;

			public TActionMenu(ActionMenu actionMenu, int nbFileMin, int nbFileMax, int nbDirMin, int nbDirMax, Keys shortcut, CFileList.TOnglet typeOnglets) {
				this.nbDirMax = nbDirMax;
				this.nbDirMin = nbDirMin;
				this.nbFileMax = nbFileMax;
				this.nbFileMin = nbFileMin;

				this.actionMenu = actionMenu;
				this.shortcut = shortcut;
				this.typeOnglet = typeOnglets;
			}
			/// <summary>
			/// Leaves both maxima open at int.MaxValue, so only the minima restrict the selection.
			/// </summary>
			public TActionMenu(ActionMenu actionMenu, int nbFileMin, int nbDirMin, Keys shortcut, CFileList.TOnglet typeOnglets) {
				this.nbDirMax = int.MaxValue;
				this.nbDirMin = nbDirMin;
				this.nbFileMax = int.MaxValue;
				this.nbFileMin = nbFileMin;

				this.actionMenu = actionMenu;
				this.shortcut = shortcut;
				this.typeOnglet = typeOnglets;
			}
			/// <summary>
			/// Accepts any selection, including an empty one.
			/// </summary>
			public TActionMenu(ActionMenu actionMenu, Keys shortcut, CFileList.TOnglet typeOnglets) {
				this.nbDirMax = int.MaxValue;
				this.nbDirMin = 0;
				this.nbFileMax = int.MaxValue;
				this.nbFileMin = 0;

				this.actionMenu = actionMenu;
				this.shortcut = shortcut;
				this.typeOnglet = typeOnglets;
			}
		}

		/// <summary>
		/// Selection state stored by Set and read by Test.
		/// </summary>
		private int nbFile;
		private int nbFileSel;
		private int nbDir;
		private int nbDirSel;
		private bool isPicture;
		private bool isMp3;
		private bool isArchive;
		private CFileList.TOnglet typeOnglet;
		/// <summary>
		/// Maps each ActionMenu value to its boxed TActionMenu rule; filled in the constructor and
		/// only read afterwards.
		/// </summary>
		private Hashtable htMenu = new Hashtable();


		//construction des menus avec min et max
		public CActionMenu() {

			// Add keeps the first rule registered for an action, so a second line for the same
			// action has no effect. Overloads taking two counts treat them as minima: Copier with
			// 1, 1 becomes files 1..MaxValue or dirs 1..MaxValue, so any selection of at least one
			// item enables it.
			Add(ActionMenu.Actualiser, Keys.F5);
			Add(ActionMenu.ActualiserLecteur);
			Add(ActionMenu.Affichage1panneau);
			Add(ActionMenu.Affichage2panneauPaysage);
			Add(ActionMenu.Affichage2panneauPortrait);
			Add(ActionMenu.Affichage3panneau);
			// 0, 0 sets both minima to zero with open maxima, so the count check always passes and
			// only the tab type matters.
			Add(ActionMenu.AfficherArborescence, 0, 0, Keys.Alt | Keys.R, CFileList.TOnglet.Disque | CFileList.TOnglet.Ftp);		
			Add(ActionMenu.AfficherFichierCache, 0, 0, CFileList.TOnglet.Disque);
			Add(ActionMenu.AfficherFichierSysteme, 0, 0, CFileList.TOnglet.Disque);
			Add(ActionMenu.Aide);
			Add(ActionMenu.AllerDossierParent, 0, 0, Keys.Back, CFileList.TOnglet.Disque | CFileList.TOnglet.Zip | CFileList.TOnglet.Reseau | CFileList.TOnglet.Ftp |
																							CFileList.TOnglet.Aplat | CFileList.TOnglet.MobileDevice);
			Add(ActionMenu.AllerDossierPrecedent);
			Add(ActionMenu.AllerDossierSuivant);
			Add(ActionMenu.Annuler);
			Add(ActionMenu.AllerRacine, 0,0,Keys.Control | Keys.R, CFileList.TOnglet.Disque | CFileList.TOnglet.Zip | CFileList.TOnglet.Reseau | CFileList.TOnglet.Ftp | CFileList.TOnglet.MobileDevice);
			AddOnlyDirectory(ActionMenu.Aplatir, CFileList.TOnglet.FileSystem);
			Add(ActionMenu.AproposDe);
			// Keys flags combine bitwise: Back (8) | LButton (1) | MButton (4) gives 13, the value
			// of Keys.Enter, so this shortcut is Alt+Enter.
			AddOnlyDirectory(ActionMenu.CalculerTailleDossier, Keys.Alt | Keys.Back | Keys.LButton | Keys.MButton,
																										CFileList.TOnglet.Disque | CFileList.TOnglet.Aplat | CFileList.TOnglet.MobileDevice | CFileList.TOnglet.Recherche | CFileList.TOnglet.Panier | CFileList.TOnglet.DuplicateFinder);
			Add(ActionMenu.ChangerAttributs, 1, 1, CFileList.TOnglet.FileSystem);
			Add(ActionMenu.Coller, Keys.Control | Keys.V);
			Add(ActionMenu.CommandeExterne);
			Add(ActionMenu.ComparaisonDossier);
			Add(ActionMenu.ComparerContenu);
			// Full form with open maxima: at least one file or at least one directory must be
			// selected.
			Add(ActionMenu.Compresser, 1, int.MaxValue, 1, int.MaxValue, Keys.F8, CFileList.TOnglet.FileSystem);
			Add(ActionMenu.Configuration);
			Add(ActionMenu.ConnecterLecteur);
			AddOnlyFile(ActionMenu.ControlerCrc, Keys.Control | Keys.M, CFileList.TOnglet.FileSystem);
			Add(ActionMenu.Copier, 1, 1, Keys.Control | Keys.C, CFileList.TOnglet.Tous);
			Add(ActionMenu.CopierChemin, 1, 1, Keys.Control | Keys.Alt | Keys.D, CFileList.TOnglet.Tous);
			Add(ActionMenu.CopierCheminNom, 1, 1, Keys.Control | Keys.Alt | Keys.S, CFileList.TOnglet.Tous);
			Add(ActionMenu.CopierListeDroite, 1, 1, CFileList.TOnglet.Tous);
			Add(ActionMenu.CopierListeGauche, 1, 1, CFileList.TOnglet.Tous);
			Add(ActionMenu.CopierNom, 1, 1, Keys.Control | Keys.Alt | Keys.F, CFileList.TOnglet.Tous);
			Add(ActionMenu.CopierVers, 1, 1, CFileList.TOnglet.FileSystem);
			Add(ActionMenu.Couper, 1, 1, Keys.Control | Keys.X, CFileList.TOnglet.Tous);
			AddOnlyDirectory(ActionMenu.ChangerIcone, CFileList.TOnglet.FileSystem);
			Add(ActionMenu.Crypter, 1, 1, CFileList.TOnglet.FileSystem);
			AddOnlyFile(ActionMenu.Decompresser, Keys.F3, CFileList.TOnglet.FileSystem);
			Add(ActionMenu.DeconnecterLecteur);			
			Add(ActionMenu.DeplacerListeDroite, 1, 1, CFileList.TOnglet.Tous);
			Add(ActionMenu.DeplacerListeGauche, 1, 1, CFileList.TOnglet.Tous);
			Add(ActionMenu.DeplacerVers, 1, 1, CFileList.TOnglet.FileSystem);
			Add(ActionMenu.Decrypter, 1, 1, CFileList.TOnglet.FileSystem);
			AddOnlyFile(ActionMenu.Editer, Keys.F11, CFileList.TOnglet.Tous);
			Add(ActionMenu.EditerTagsId3, 1, 1, CFileList.TOnglet.FileSystem);
			Add(ActionMenu.EnregistrementLicence);
			Add(ActionMenu.EnregistrementSelection, 1, 1, CFileList.TOnglet.Tous);
			Add(ActionMenu.EnvoyerVers, 1, 1, CFileList.TOnglet.Disque|CFileList.TOnglet.Ftp| CFileList.TOnglet.Aplat | CFileList.TOnglet.Recherche | CFileList.TOnglet.Panier | CFileList.TOnglet.DuplicateFinder);
			Add(ActionMenu.EnvoyerVersBureau, 1, 1, CFileList.TOnglet.Disque | CFileList.TOnglet.Ftp | CFileList.TOnglet.Aplat | CFileList.TOnglet.Recherche | CFileList.TOnglet.Panier | CFileList.TOnglet.DuplicateFinder);
			Add(ActionMenu.EnvoyerVersMail, 1, 1, CFileList.TOnglet.Disque | CFileList.TOnglet.Ftp | CFileList.TOnglet.Aplat | CFileList.TOnglet.Recherche | CFileList.TOnglet.Panier | CFileList.TOnglet.DuplicateFinder);
			Add(ActionMenu.EnvoyerVersSelectApp, 1, 1, CFileList.TOnglet.Disque | CFileList.TOnglet.Ftp | CFileList.TOnglet.Aplat | CFileList.TOnglet.Recherche | CFileList.TOnglet.Panier | CFileList.TOnglet.DuplicateFinder);
			AddOnlyFile(ActionMenu.ExecuterAvecParametre, CFileList.TOnglet.Disque | CFileList.TOnglet.Ftp | CFileList.TOnglet.Aplat | CFileList.TOnglet.Recherche | CFileList.TOnglet.Panier | CFileList.TOnglet.DuplicateFinder);
			// Files 1..1 with directories MaxValue..MaxValue means in practice exactly one
			// selected file. Test has an earlier branch for this action and ExtraireDans that can
			// return the archive flag instead.
			Add(ActionMenu.ExploreArchive, 1, 1, int.MaxValue, int.MaxValue, CFileList.TOnglet.FileSystem);
			Add(ActionMenu.ExtraireDans, 1, 1, int.MaxValue, int.MaxValue, CFileList.TOnglet.FileSystem);
			Add(ActionMenu.FavorisAjouter, 0, 1, Keys.None, CFileList.TOnglet.Disque);
			Add(ActionMenu.FermerOnglet);
			Add(ActionMenu.FermerOngletTous);
			Add(ActionMenu.FichiersDupliques);
			Add(ActionMenu.FilterSelectionne, 1, 1, CFileList.TOnglet.Tous);
			// Files from 1 upward; the directory side only matches a count of exactly
			// int.MaxValue.
			Add(ActionMenu.Fractionner, 1, int.MaxValue, int.MaxValue, int.MaxValue, CFileList.TOnglet.FileSystem);
			Add(ActionMenu.GenererCrc, 1, 1, int.MaxValue, int.MaxValue, CFileList.TOnglet.FileSystem);
			Add(ActionMenu.Imprimer , 1, int.MaxValue, int.MaxValue, int.MaxValue, CFileList.TOnglet.FileSystem);
			Add(ActionMenu.InverserPanneau, Keys.Alt | Keys.I);
			Add(ActionMenu.ListPlugin);
			Add(ActionMenu.MasquerLecteur);
			Add(ActionMenu.ModeApercu, 0, 0, Keys.F9, CFileList.TOnglet.FileSystem);
			Add(ActionMenu.NouveauDossier, 0, 0, Keys.Control | Keys.D, CFileList.TOnglet.Disque | CFileList.TOnglet.Ftp | CFileList.TOnglet.MobileDevice);
			Add(ActionMenu.NouveauFichier, 0, 0, Keys.Control | Keys.N, CFileList.TOnglet.Disque | CFileList.TOnglet.MobileDevice);
			Add(ActionMenu.NouvelOnglet, Keys.Control | Keys.T);
			Add(ActionMenu.OrganiseTabFav);
			Add(ActionMenu.Ouvrir, 1, 1, Keys.Return, CFileList.TOnglet.Disque | CFileList.TOnglet.Reseau | CFileList.TOnglet.Ftp | 
																								CFileList.TOnglet.Aplat | CFileList.TOnglet.MobileDevice | CFileList.TOnglet.Recherche | CFileList.TOnglet.Panier | CFileList.TOnglet.DuplicateFinder);
			// Shift | LButton | MButton | Back adds up to Keys.Enter, so this is Shift+Enter; the
			// drop-down UpdateMenu lists this exact combination among shortcuts shown only as
			// text.
			AddOnlyFile(ActionMenu.OuvrirAvec, Keys.Shift | Keys.LButton | Keys.MButton | Keys.Back, CFileList.TOnglet.Disque | CFileList.TOnglet.Reseau | CFileList.TOnglet.Ftp |
																																				CFileList.TOnglet.Aplat | CFileList.TOnglet.MobileDevice | CFileList.TOnglet.Recherche | CFileList.TOnglet.Panier | CFileList.TOnglet.DuplicateFinder);
			// LButton | RButton | MButton | Space sums to 39, the value of Keys.Right, giving
			// Shift+Right; the drop-down UpdateMenu also shows this one only as text.
			AddOnlyDirectory(ActionMenu.OuvrirDansAutrePanneau, Keys.Shift | Keys.LButton | Keys.RButton | Keys.MButton | Keys.Space,
																																																							CFileList.TOnglet.Tous);
			Add(ActionMenu.PanierAdd, 1, 1, Keys.None, CFileList.TOnglet.FileSystem);
			Add(ActionMenu.PanierDel, 1, 1, Keys.None, CFileList.TOnglet.Panier);
			Add(ActionMenu.PanierAfficher);
			AddOnlyDirectory(ActionMenu.Partager, Keys.None, CFileList.TOnglet.FileSystem);
			Add(ActionMenu.PosteDeTravail, Keys.Control | Keys.B);
			Add(ActionMenu.Plugin);
			Add(ActionMenu.Poubelle, 1, 1, Keys.Delete, CFileList.TOnglet.FileSystem);
			AddOnlyDirectory(ActionMenu.Prompt, Keys.Control | Keys.P, CFileList.TOnglet.FileSystem);
			Add(ActionMenu.Propriétés, 1, 1, Keys.Alt | Keys.P, CFileList.TOnglet.FileSystem);
			Add(ActionMenu.Quitter);
			Add(ActionMenu.Raccourcis, 1, 1, CFileList.TOnglet.FileSystem);
			Add(ActionMenu.RaccourcisClavier);
			Add(ActionMenu.Recherche);
			AddOnlyFile(ActionMenu.Recomposer, CFileList.TOnglet.FileSystem);
			Add(ActionMenu.RedimensionnerColonnes);
			AddOnlyFile(ActionMenu.RedimensionnerImage, CFileList.TOnglet.FileSystem);
			// Exactly one file or exactly one directory selected.
			Add(ActionMenu.Renommer, 1, 1, 1, 1, Keys.F2, CFileList.TOnglet.Tous);
			Add(ActionMenu.RenommerLot);
			Add(ActionMenu.RestaureSelectionFichier);
			Add(ActionMenu.SauvegardeOnglets, 0,0, CFileList.TOnglet.Disque|CFileList.TOnglet.MyComputer);
			Add(ActionMenu.SelectionExtension, 1, int.MaxValue, int.MaxValue, int.MaxValue, Keys.Control | Keys.E, CFileList.TOnglet.Tous);
			Add(ActionMenu.SelectionFichiers, Keys.Alt | Keys.E);		
			Add(ActionMenu.SelectionIdentique, Keys.Control | Keys.U);
			Add(ActionMenu.SelectionInverse, Keys.Control | Keys.I);

			Add(ActionMenu.SignalerBugs);
			// Casting -1 sets every tab flag, so the tab check in Test passes whatever tab is
			// current. RButton | MButton | Back | Space sums to 46, the value of Keys.Delete,
			// giving Shift+Delete.
			Add(ActionMenu.Supprimer, 1, 1, Keys.Shift | Keys.RButton | Keys.MButton | Keys.Back | Keys.Space, (CFileList.TOnglet)(-1));
			Add(ActionMenu.SurveillerDossier, 0, 1, CFileList.TOnglet.Disque);
			Add(ActionMenu.SynchroniserDossier);
			Add(ActionMenu.TestMaj);
			Add(ActionMenu.ToutSelectionner, Keys.Control | Keys.A);
			Add(ActionMenu.TraitementLot);
			Add(ActionMenu.VerrouOngletAsc);
			Add(ActionMenu.VerrouOngletDesc);
			// The same key bits sum to 46 (Keys.Delete), so with Control this is Ctrl+Delete.
			AddOnlyDirectory(ActionMenu.ViderDossier, Keys.Control | Keys.Back | Keys.RButton | Keys.MButton | Keys.Space,
																																										CFileList.TOnglet.Disque | CFileList.TOnglet.Ftp | CFileList.TOnglet.Aplat | CFileList.TOnglet.MobileDevice | CFileList.TOnglet.Recherche | CFileList.TOnglet.Panier | CFileList.TOnglet.DuplicateFinder);
			Add(ActionMenu.VisiterSiteInternet);
		}


		/// <summary>
		/// Records the current selection and tab so later Test and UpdateMenu calls reflect them.
		/// Call it whenever the selection or the tab changes, before updating menus.
		/// </summary>
		public void Set(int nbFile, int nbFileSel, int nbDir, int nbDirSel, bool isArchive, bool isMp3, bool isPicture, CFileList.TOnglet type) {
			this.nbDir=nbDir;
			this.nbDirSel=nbDirSel;
			this.nbFile=nbFile;
			this.nbFileSel=nbFileSel;

			this.isArchive = isArchive;
			this.isMp3 = isMp3;
			this.isPicture = isPicture;

			this.typeOnglet = type;
		}

		/// <summary>
		/// Base overload that every other Add funnels into. A key already present is skipped
		/// silently, so the first registration of an action is the one kept.
		/// </summary>
		private void Add(ActionMenu actionMenu, int nbFileMin, int nbFileMax, int nbDirMin, int nbDirMax, Keys shortcut, CFileList.TOnglet typeOnglets) {
			if (!htMenu.ContainsKey(actionMenu)) {
				TActionMenu oNew = new TActionMenu(actionMenu, nbFileMin, nbFileMax, nbDirMin, nbDirMax, shortcut, typeOnglets);
				htMenu.Add(actionMenu, oNew);
			}
		}
		private void Add(ActionMenu actionMenu, Keys shortcut) { Add(actionMenu,0, int.MaxValue, 0, int.MaxValue, shortcut, CFileList.TOnglet.Tous); }
		private void Add(ActionMenu actionMenu, int nbFileMin, int nbFileMax, int nbDirMin, int nbDirMax, CFileList.TOnglet typeOnglets) { Add(actionMenu, nbFileMin, nbFileMax, nbDirMin, nbDirMax, Keys.None, typeOnglets); }
		/// <summary>
		/// File-only rule: files 1..MaxValue and directories MaxValue..0, an empty range, so the
		/// item is enabled only when at least one file is selected.
		/// </summary>
		private void AddOnlyFile(ActionMenu actionMenu, Keys shortcut, CFileList.TOnglet typeOnglets) { Add(actionMenu, 1, int.MaxValue, int.MaxValue, 0, shortcut, typeOnglets); }
		/// <summary>
		/// Directory-only mirror: the file range MaxValue..1 is empty, and one or more directories
		/// must be selected.
		/// </summary>
		private void AddOnlyDirectory(ActionMenu actionMenu, Keys shortcut, CFileList.TOnglet typeOnglets) { Add(actionMenu, int.MaxValue, 1, 1, int.MaxValue, shortcut, typeOnglets); }
		/// <summary>
		/// Two-count form: the values are minima and both maxima are left at int.MaxValue.
		/// </summary>
		private void Add(ActionMenu actionMenu, int nbFileMin, int nbDirMin, Keys shortcut, CFileList.TOnglet typeOnglets) { Add(actionMenu, nbFileMin, int.MaxValue, nbDirMin, int.MaxValue, shortcut, typeOnglets); }

		private void Add(ActionMenu actionMenu) { Add(actionMenu, 0, int.MaxValue, 0, int.MaxValue, Keys.None, CFileList.TOnglet.Tous); }
		private void Add(ActionMenu actionMenu, int nbFileMin, int nbDirMin, CFileList.TOnglet typeOnglets) { Add(actionMenu, nbFileMin, int.MaxValue, nbDirMin, int.MaxValue, Keys.None, typeOnglets); }
		private void AddOnlyFile(ActionMenu actionMenu, CFileList.TOnglet typeOnglets) { Add(actionMenu, 1, int.MaxValue, int.MaxValue, 0, Keys.None, typeOnglets); }
		private void AddOnlyDirectory(ActionMenu actionMenu, CFileList.TOnglet typeOnglets) { Add(actionMenu, int.MaxValue, 1, 1, int.MaxValue, Keys.None, typeOnglets); }

		/// <summary>
		/// Returns false for an action that was never registered. Otherwise the current tab's flags
		/// must all appear in the rule's flags, and then either count range must match. For
		/// example, with Renommer (files 1..1, dirs 1..1), one file and two directories selected
		/// passes on the file side.
		/// </summary>
		public bool Test(ActionMenu actionMenu) {
			bool ok = false;
			if (htMenu.ContainsKey(actionMenu)) {
				TActionMenu temp = (TActionMenu)htMenu[actionMenu];
				// When the rule's tab flags contain every bit of 913, the two archive actions and
				// RedimensionnerImage skip the tab and count checks. Their answer then comes
				// straight from the flag passed to Set.
				if (((int)temp.typeOnglet & 913) == 913) {
					if (actionMenu == ActionMenu.ExtraireDans)
						return this.isArchive;
					if (actionMenu == ActionMenu.ExploreArchive)
						return this.isArchive;
					if (actionMenu == ActionMenu.RedimensionnerImage)
						return this.isPicture;
				}

				// The right-hand typeOnglet is the field, so a current tab type of 0, as before
				// Set runs, passes this check for every rule.
				if ((this.typeOnglet & temp.typeOnglet) == typeOnglet) {
					// The two ranges are alternatives: matching either one is enough, and both may
					// set ok.
					if (this.nbFileSel >= temp.nbFileMin && this.nbFileSel<=temp.nbFileMax)
						ok = true;
					if (this.nbDirSel >= temp.nbDirMin && this.nbDirSel<=temp.nbDirMax)
						ok = true;
				}		
				return ok;
			}

			return ok;
		}

		/// <summary>
		/// Updates a context menu. Each item whose Tag holds an ActionMenu is shown and enabled
		/// only if Test passes, and its registered shortcut is attached. Items without a Tag are
		/// always shown.
		/// </summary>
		public void UpdateMenu(ContextMenuStrip menu) {
			bool separatorInvisible = false;

			foreach (ToolStripItem o in menu.Items) {
				ToolStripMenuItem m = o as ToolStripMenuItem;
				if (m!=null) {
					if (m.Tag != null) {
						// The Tag must be a boxed ActionMenu registered in the constructor, since
						// the rule is looked up by it just below.
						ActionMenu a = (ActionMenu)m.Tag;
						m.Visible = m.Enabled = Test(a);
						Keys temp = ((TActionMenu)htMenu[a]).shortcut;
						if (temp != Keys.None) {
							// The ShortcutKeys setter rejects combinations it considers invalid.
							// The key name is then shown as display text instead, without binding
							// the key. Backspace, which Mono accepts, is shown as text too, so the
							// text boxes keep it.
							try {
								if (temp == Keys.Back)
									m.ShortcutKeyDisplayString = temp.ToString();
								else
									m.ShortcutKeys = ((TActionMenu)htMenu[a]).shortcut;
							} catch {
								m.ShortcutKeyDisplayString = temp.ToString();
							}
						}

						// separatorInvisible records whether nothing enabled has appeared since
						// the last separator.
						if (m.Enabled)
							separatorInvisible = false;
					}
					else {
						separatorInvisible = false;
						m.Visible = true;
					}
				} else if (o is ToolStripSeparator) {
					// A separator that follows another one with no enabled item between them is
					// hidden, so groups of hidden items don't leave stacked separators. A
					// separator at the very top stays visible because the flag starts false.
					if (separatorInvisible)
						o.Visible = false;
					// Every separator, hidden or not, starts a new group.
					separatorInvisible = true;
				}

			}
		}

		/// <summary>
		/// Drop-down variant: only Enabled changes, items stay visible, separators are left alone
		/// and a null menu is ignored.
		/// </summary>
		public void UpdateMenu(ToolStripMenuItem menu) {
			if (menu == null)
				return;

			foreach (ToolStripItem o in menu.DropDownItems) {
				ToolStripMenuItem m = o as ToolStripMenuItem;
				if (m != null) {
					if (m.Tag != null) {
						ActionMenu a = (ActionMenu)m.Tag;
						m.Enabled = Test(a);
						Keys temp = ((TActionMenu)htMenu[a]).shortcut;

						switch (temp) {
						case Keys.None:
							break;
						// These shortcuts are displayed as text but never assigned to
						// ShortcutKeys, so the menu item does not capture them (Backspace
						// stays with the text boxes; the list handles it in its KeyDown).
						case Keys.Back:
						case Keys.Return:
						case Keys.Shift | Keys.LButton | Keys.MButton | Keys.Back:
						case Keys.Shift | Keys.LButton | Keys.RButton | Keys.MButton | Keys.Space:
							m.ShortcutKeyDisplayString = temp.ToString();
							break;
						// Other combinations are assigned as real shortcuts; if the setter rejects
						// one, the key name is shown as text instead.
						default:
							try {
								m.ShortcutKeys = temp;
							} catch {
								m.ShortcutKeyDisplayString = temp.ToString();
							}
							break;
						}
					}
					else {
						// Items without a Tag are always enabled.
						m.Enabled = true;
					}
				}
			}
		}
	}
}
