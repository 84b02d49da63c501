/*
 * Builds the main window of a file manager: a drive list on the left and file panels named Gauche,
 * Droite and Bas inside pnDroite. FMain_Load creates the shared CParam first, then the caches,
 * plugins, CFileCopy, the drive list and the panels, so every later handler can rely on param.
 * Menu items carry their ActionMenu in Tag, and clicks, toolbar buttons, shortcut keys and panel
 * events feed DoAction, which acts on param.lvActif and param.tabActif as they stand when it runs.
 * The panel layout depends on param.NbPanneau together with the ratio field, and PanneauxAffiche
 * and Separateur keep the two in step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using DravolixPluginInterface;
using IxlaTra.Control;
using IxlaTra.Fichier;
using MyFinder.interfaces;

namespace MyFinder
{
	/// <summary>
	/// Fenêtre principale : la liste des disques à gauche, les panneaux de fichiers "Gauche",
	/// "Droite" et "Bas" à droite, les menus et la barre d'outils. Toutes les actions des menus, de
	/// la barre d'outils, du clavier et des listes passent par DoAction.
	/// </summary>
	public partial class FMain : Form
	{
		#region Contrôles du designer
		private System.ComponentModel.IContainer components;
		private MenuStrip mnuMain;
		private ToolStripMenuItem miFichier, miNouveauFichier, miNouveauDossier, miOuvrir, miOuvriAvec, miRaccourci, miCompresser, miDecompresser,
			miExploreArchive, miEditer, miSupprimer, miPoubelle, miAttributs, miRedimensionner, miProprietes, miImprimer, miPlugins, miEnvoyerVers,
			miEnvoyerVersSelectApp, miEnvoyerVersBureau, miEnvoyerVersMail, miEnvoyerVersPanier, miGenererCrc, miControlerCrc, miCrypter, miDecrypter,
			miFractionner, miRecombiner, miPrompt, miCalculerTailleDossiers, miViderDossier, miAplatir, miPartager, miQuitter;
		private ToolStripMenuItem miEdition, miUndo, miCouper, miCopier, miColler, miCopierListeDroite, miCopierListeGauche, miCopierVersDossier,
			miDeplacerListeDroite, miDeplacerListeGauche, miDeplacerVersDossier, miToutSelectionner, miSelectionExtension, miSelectionFichiers,
			miSelectionInverse, miSelectionIdentique, miEnregistrerSelection, miChargerSelection, miSelectionCheminNomClipboard,
			miSelectionNomClipboard, miSelectionCheminClipboard;
		private ToolStripMenuItem miNavigation, miNouvelOnglet, miFermerOnglet, miFermerOngletTous, miActualiser, miPosteDeTravail,
			miRemonterDossierParent, miAllerDossierPrecedent, miAllerDossierSuivant, miAllerRacine, miOpenFolderOtherPanel, miConnecterLecteur,
			miDeconnecterLecteur, miActualiserLecteur, miMasquerLecteur, miComparerDossier, miArborescence, miSurveillandeDossier,
			miVerrouAscendant, miVerrouDescendant, miMemOnglet, miOrganiserTabFav;
		private ToolStripMenuItem miAffichage, miPanneauUn, miPanneauDeuxPortrait, miPanneauPaysage, miPanneauTrois, miPanneauInverser,
			miModePhoto, miAfficherPanier, miRedimensionColonne, miShowHiddenFile, miShowSystemFile, miFavoris, miOrganiseFavoris, miHistorique;
		private ToolStripMenuItem miOutils, miRecherche, miRenommage, miEditTags, miComparaisonDossier, miTraitementLots, miComparaisonContenu,
			miFichierDuplique, miListPlugins, miConfiguration, miRaccourcisClavier, miInfo, miAproposde, miSiteInternet, miAide, miMaj,
			miNotesversion, miSuggestions, miBugs, miEnregistrementLicence;
		private ToolStripMenuItem miNotifyAlwaysontop, miNotifyNouvelleVersion, miSpliter5050, miSpliter2575, miSpliter0100, miSpliter7525, miSpliter1000;
		private ToolStripSeparator toolStripSeparator1, toolStripSeparator2, toolStripSeparator3, toolStripSeparator4, toolStripSeparator5,
			toolStripSeparator6, toolStripSeparator7, toolStripSeparator8, toolStripSeparator9, toolStripSeparator10, toolStripSeparator11,
			toolStripSeparator12, toolStripSeparator13, toolStripSeparator14, toolStripSeparator15, toolStripSeparator16, toolStripSeparator17,
			toolStripSeparator18, toolStripSeparator19, toolStripSeparator20, toolStripSeparator21, toolStripSeparator22;
		private ToolStrip tbToolbar;
		private StatusStrip sbStatut;
		private ToolStripStatusLabel sbStatutDisque;
		private Panel pnGauche, pnDroite, tbCommande;
		private ListView lv_gauche;
		private ColumnHeader chDisques;
		private TreeView tvDisques;
		private Splitter spVertical;
		private ImageList imgList_Menu, imgList_Onglet;
		private NotifyIcon notifyIcon1;
		private ContextMenuStrip cmNotify, cmSplitter, cmFiltres, cmFolder;
		private ToolTip toolTip1;
		private PictureBox pbLogo;
		private FilterControl fcFilter;
		private SmartPathBar historyBar;
		#endregion

		#region Déclarations
		/// <summary>
		/// Static so other classes can reach the single instances that FMain_Load creates; until
		/// load runs they are null.
		/// </summary>
		public static CFolderSizeCache folderSizeCache;
		/// <summary>
		/// WndProc forwards shell menu messages to this only while it is not null.
		/// </summary>
		public static DravolixFileContextMenu.IContextMenu3 icontextMenu;
		public static CPanier panier;

		/// <summary>
		/// Created in FMain_Load, not in the constructor, so handlers that can run earlier
		/// (FMain_ClientSizeChanged, Degrade) test it for null first.
		/// </summary>
		private CParam param;
		private CActionMenu actionMenu;
		private CFileCopy copy;
		private CDisquesList disques;
		private CToolbar toolbar;
		private CPerformance perf;
		// séparateurs des panneaux de fichiers et part du premier panneau en %
		private Splitter splitPanneau = new Splitter();
		private Splitter splitBas = new Splitter();
		/// <summary>
		/// Percentage of pnDroite given to the Gauche panel. Separateur clamps it to 0–100, and
		/// splitPanneau_SplitterMoved recomputes it after a drag.
		/// </summary>
		private int ratio = 50;
		#endregion

		/// <summary>
		/// MenuTagInit has to follow InitializeComponent, because that is where the menu items it
		/// tags are created; param and the panels only exist once FMain_Load has run.
		/// </summary>
		public FMain()
		{
			InitializeComponent();
			MenuTagInit();
			actionMenu = new CActionMenu();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		public SmartPathBar History
		{
			get { return historyBar; }
		}

		#region Initialisation
		/// <summary>
		/// Chaque élément de menu porte son action : CActionMenu, FEditToolbar et FShortcut la lisent.
		/// </summary>
		private void MenuTagInit()
		{
			// miDoAction_Click casts Tag straight to ActionMenu, so any item routed through it
			// needs its tag set here.
			miNouveauFichier.Tag = ActionMenu.NouveauFichier;
			miNouveauDossier.Tag = ActionMenu.NouveauDossier;
			miOuvrir.Tag = ActionMenu.Ouvrir;
			miOuvriAvec.Tag = ActionMenu.OuvrirAvec;
			miRaccourci.Tag = ActionMenu.Raccourcis;
			miCompresser.Tag = ActionMenu.Compresser;
			miDecompresser.Tag = ActionMenu.Decompresser;
			miExploreArchive.Tag = ActionMenu.ExploreArchive;
			miEditer.Tag = ActionMenu.Editer;
			miSupprimer.Tag = ActionMenu.Supprimer;
			miPoubelle.Tag = ActionMenu.Poubelle;
			miAttributs.Tag = ActionMenu.ChangerAttributs;
			miRedimensionner.Tag = ActionMenu.RedimensionnerImage;
			miProprietes.Tag = ActionMenu.Propriétés;
			miImprimer.Tag = ActionMenu.Imprimer;
			miEnvoyerVers.Tag = ActionMenu.EnvoyerVers;
			miEnvoyerVersSelectApp.Tag = ActionMenu.EnvoyerVersSelectApp;
			miEnvoyerVersBureau.Tag = ActionMenu.EnvoyerVersBureau;
			miEnvoyerVersMail.Tag = ActionMenu.EnvoyerVersMail;
			miEnvoyerVersPanier.Tag = ActionMenu.PanierAdd;
			// The add-to-basket item has its click handler attached in code, and it goes through
			// miDoAction_Click and its Tag.
			miEnvoyerVersPanier.Click += new EventHandler(miDoAction_Click);
			miGenererCrc.Tag = ActionMenu.GenererCrc;
			miControlerCrc.Tag = ActionMenu.ControlerCrc;
			miCrypter.Tag = ActionMenu.Crypter;
			miDecrypter.Tag = ActionMenu.Decrypter;
			miFractionner.Tag = ActionMenu.Fractionner;
			miRecombiner.Tag = ActionMenu.Recomposer;
			miPrompt.Tag = ActionMenu.Prompt;
			miCalculerTailleDossiers.Tag = ActionMenu.CalculerTailleDossier;
			miViderDossier.Tag = ActionMenu.ViderDossier;
			miAplatir.Tag = ActionMenu.Aplatir;
			miPartager.Tag = ActionMenu.Partager;
			miQuitter.Tag = ActionMenu.Quitter;

			miUndo.Tag = ActionMenu.Annuler;
			miCouper.Tag = ActionMenu.Couper;
			miCopier.Tag = ActionMenu.Copier;
			miColler.Tag = ActionMenu.Coller;
			miCopierListeDroite.Tag = ActionMenu.CopierListeDroite;
			miCopierListeGauche.Tag = ActionMenu.CopierListeGauche;
			miCopierVersDossier.Tag = ActionMenu.CopierVers;
			miDeplacerListeDroite.Tag = ActionMenu.DeplacerListeDroite;
			miDeplacerListeGauche.Tag = ActionMenu.DeplacerListeGauche;
			miDeplacerVersDossier.Tag = ActionMenu.DeplacerVers;
			miToutSelectionner.Tag = ActionMenu.ToutSelectionner;
			miSelectionExtension.Tag = ActionMenu.SelectionExtension;
			miSelectionFichiers.Tag = ActionMenu.SelectionFichiers;
			miSelectionInverse.Tag = ActionMenu.SelectionInverse;
			miSelectionIdentique.Tag = ActionMenu.SelectionIdentique;
			miEnregistrerSelection.Tag = ActionMenu.EnregistrementSelection;
			miChargerSelection.Tag = ActionMenu.RestaureSelectionFichier;
			miSelectionCheminNomClipboard.Tag = ActionMenu.CopierCheminNom;
			miSelectionNomClipboard.Tag = ActionMenu.CopierNom;
			miSelectionCheminClipboard.Tag = ActionMenu.CopierChemin;

			miNouvelOnglet.Tag = ActionMenu.NouvelOnglet;
			miFermerOnglet.Tag = ActionMenu.FermerOnglet;
			miFermerOngletTous.Tag = ActionMenu.FermerOngletTous;
			miActualiser.Tag = ActionMenu.Actualiser;
			miPosteDeTravail.Tag = ActionMenu.PosteDeTravail;
			miRemonterDossierParent.Tag = ActionMenu.AllerDossierParent;
			miAllerDossierPrecedent.Tag = ActionMenu.AllerDossierPrecedent;
			miAllerDossierSuivant.Tag = ActionMenu.AllerDossierSuivant;
			miAllerRacine.Tag = ActionMenu.AllerRacine;
			miOpenFolderOtherPanel.Tag = ActionMenu.OuvrirDansAutrePanneau;
			miConnecterLecteur.Tag = ActionMenu.ConnecterLecteur;
			miDeconnecterLecteur.Tag = ActionMenu.DeconnecterLecteur;
			miActualiserLecteur.Tag = ActionMenu.ActualiserLecteur;
			miMasquerLecteur.Tag = ActionMenu.MasquerLecteur;
			miComparerDossier.Tag = ActionMenu.ComparaisonDossier;
			miArborescence.Tag = ActionMenu.AfficherArborescence;
			miSurveillandeDossier.Tag = ActionMenu.SurveillerDossier;
			miVerrouAscendant.Tag = ActionMenu.VerrouOngletAsc;
			miVerrouDescendant.Tag = ActionMenu.VerrouOngletDesc;
			miMemOnglet.Tag = ActionMenu.SauvegardeOnglets;
			miOrganiserTabFav.Tag = ActionMenu.OrganiseTabFav;

			miPanneauUn.Tag = ActionMenu.Affichage1panneau;
			miPanneauDeuxPortrait.Tag = ActionMenu.Affichage2panneauPortrait;
			miPanneauPaysage.Tag = ActionMenu.Affichage2panneauPaysage;
			miPanneauTrois.Tag = ActionMenu.Affichage3panneau;
			miPanneauInverser.Tag = ActionMenu.InverserPanneau;
			miModePhoto.Tag = ActionMenu.ModeApercu;
			miAfficherPanier.Tag = ActionMenu.PanierAfficher;
			miRedimensionColonne.Tag = ActionMenu.RedimensionnerColonnes;
			miShowHiddenFile.Tag = ActionMenu.AfficherFichierCache;
			miShowSystemFile.Tag = ActionMenu.AfficherFichierSysteme;

			miRecherche.Tag = ActionMenu.Recherche;
			miRenommage.Tag = ActionMenu.RenommerLot;
			miEditTags.Tag = ActionMenu.EditerTagsId3;
			miComparaisonDossier.Tag = ActionMenu.SynchroniserDossier;
			miTraitementLots.Tag = ActionMenu.TraitementLot;
			miComparaisonContenu.Tag = ActionMenu.ComparerContenu;
			miFichierDuplique.Tag = ActionMenu.FichiersDupliques;
			miListPlugins.Tag = ActionMenu.ListPlugin;
			miConfiguration.Tag = ActionMenu.Configuration;
			miRaccourcisClavier.Tag = ActionMenu.RaccourcisClavier;

			// miOrganiseFavoris, miInfo, miNotesversion and miSuggestions get no tag;
			// miDoAction_Click deals with miOrganiseFavoris before it reads Tag.
			miAproposde.Tag = ActionMenu.AproposDe;
			miSiteInternet.Tag = ActionMenu.VisiterSiteInternet;
			miAide.Tag = ActionMenu.Aide;
			miMaj.Tag = ActionMenu.TestMaj;
			miBugs.Tag = ActionMenu.SignalerBugs;
			miEnregistrementLicence.Tag = ActionMenu.EnregistrementLicence;
		}

		private void FMain_Load(object sender, EventArgs e)
		{
			// Paramètres relus par le constructeur, traduction et skin
			param = new CParam();
			// param keeps the form and its handle for the code that reads them; reading Handle
			// also forces the window handle to be created.
			param._mainFrm = this;
			param.mainFormHandle = Handle;
			param._trad.TraducApply(this);
			param._trad.TraducApplyToolStrip(cmNotify);
			param._trad.TraducApplyToolStrip(cmSplitter);
			param.skin.SkinApplyControl(this);

			// The order matters: copy must exist before CDisquesList and PanneauCreer, since both
			// take it in their constructors, and PluginsCharger fills param's plugin lists before
			// any menu opens.
			folderSizeCache = new CFolderSizeCache();
			panier = new CPanier(param);
			PluginsCharger();
			copy = new CFileCopy(Handle, param);

			// Barre de chemin et filtres prédéfinis (les extensions des paramètres)
			historyBar.Param = param;
			fcFilter.FilterColor = param.filterColor;
			string[] noms = { "Images", "Audio", "Vidéo", "Archives" };
			string[] extensions = { param.extPicture, param.extAudio, param.extVideo, param.extArchive };
			// Each predefined filter stores its pattern in Tag by putting "*" before every
			// extension, e.g. ".jpg;.png" becomes "*.jpg;*.png"; Ctrl+Alt+1 to 9 pick these items
			// by index.
			for (int i = 0; i < noms.Length; i++)
				cmFiltres.Items.Add(noms[i]).Tag = "*" + extensions[i].Replace(";", ";*");
			// Les clics arrivent par cmFiltres.ItemClicked : sous Mono, le DropDownItemClicked du
			// bouton ne reçoit pas ceux d'un DropDown qu'on lui donne
			fcFilter.ButtonLeft.DropDown = cmFiltres;

			// Liste des disques
			tvDisques.Visible = false;
			// Needed so that the tooltip text set in lvDisques_ItemMouseHover is actually shown.
			lv_gauche.ShowItemToolTips = true;
			// The selection handler is subscribed before ListAff fills the list, so no selection
			// raised while filling can go unhandled.
			disques = new CDisquesList(lv_gauche, param, new DravolixFileInfoIcon(), copy);
			disques.OnSelectedItem += new CDisquesAbstract.DelegateSelectedItem(disques_OnSelectedItem);
			disques.ListAff(false);

			// Panneaux de fichiers : "Gauche" est actif au départ
			splitPanneau.ContextMenuStrip = splitBas.ContextMenuStrip = cmSplitter;
			// Both width and height are set because splitPanneau docks Left in two-panel mode and
			// Top in mode 12.
			splitPanneau.Width = splitPanneau.Height = splitBas.Height = 3;
			splitPanneau.MouseEnter += new EventHandler(split_MouseEnter);
			splitPanneau.MouseLeave += new EventHandler(split_MouseLeave);
			splitPanneau.SplitterMoved += new SplitterEventHandler(splitPanneau_SplitterMoved);
			splitBas.MouseEnter += new EventHandler(split_MouseEnter);
			splitBas.MouseLeave += new EventHandler(split_MouseLeave);
			// Droite is created first and Gauche second. PanneauCreer leaves param.lvActif on the
			// last panel it created, so this order is what makes Gauche start active.
			PanneauCreer("Droite");
			PanneauCreer("Gauche");
			PanneauxAffiche();

			toolbar = new CToolbar(tbToolbar, param, mnuMain);
			perf = new CPerformance(sbStatut, param);
			perf.Start();

			// Surveillances à relancer au démarrage (chaque fenêtre se réinscrit), raccourcis des menus
			List<CParam.TSpy> espions = new List<CParam.TSpy>(param.lSpy);
			param.lSpy.Clear();
			foreach (CParam.TSpy spy in espions)
				new FEspion(param, spy).Show();
			// Running MenuMaj once per top menu sets enabled states and shortcuts before any menu
			// has been opened.
			foreach (ToolStripMenuItem menu in new ToolStripMenuItem[] { miFichier, miEdition, miNavigation, miAffichage, miOutils })
				MenuMaj(menu);
			// The tray icon is shown only once loading has finished; FMain_FormClosed hides it
			// again.
			notifyIcon1.Visible = true;
		}

		/// <summary>
		/// Charge les plugins actifs (nom de fichier dans lPluginsActive) du dossier plugins.
		/// </summary>
		private void PluginsCharger()
		{
			// Each active entry is a file name inside the plugins folder next to the executable.
			// The file is scanned once per plugin kind, and each kind goes into its own list in
			// param.
			string dossier = Path.Combine(Application.StartupPath, "plugins");
			foreach (string actif in param.lPluginsActive)
			{
				// An exception stops only the rest of the current file: plugins already added from
				// it stay, and the loop moves on to the next file.
				try
				{
					string fichier = Path.Combine(dossier, actif);
					foreach (string nom in Utilities.GetPlugins(fichier, PluginType.Unknown))
						param._lplugins.Add(Utilities.GetPlugin(fichier, nom));
					foreach (string nom in Utilities.GetPlugins(fichier, PluginType.DrivesList))
						param._lpluginsDrive.Add(Utilities.GetPluginDriveList(fichier, nom));
					foreach (string nom in Utilities.GetPlugins(fichier, PluginType.Performance))
						param._lpluginsPerf.Add(Utilities.GetPluginPerf(fichier, nom));
				}
				catch
				{
					;
				}
			}
		}

		private void FMain_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Settings are saved before the basket, the performance monitor and the panels are
			// torn down.
			param.Save("");
			panier.Dispose();
			perf.Stop();
			// Les panneaux libèrent leurs onglets ici plutôt que dans leur finaliseur
			foreach (Panel panel in param._lPanel)
				((CFileList)panel.Tag).Dispose();
			notifyIcon1.Visible = false;
		}

		/// <summary>
		/// disques is null until FMain_Load, so device messages that arrive earlier are only passed
		/// on. base.WndProc runs for every message, so the default handling always still happens.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			// WM_DEVICECHANGE : un lecteur arrive ou part
			if (m.Msg == 0x219 && disques != null)
				disques.notify.ProcessDeviceChange(ref m);
			// WM_INITMENUPOPUP, WM_DRAWITEM, WM_MEASUREITEM : sous-menus du menu contextuel du shell
			if (icontextMenu != null && (m.Msg == 0x117 || m.Msg == 0x2B || m.Msg == 0x2C))
				icontextMenu.HandleMenuMsg((uint)m.Msg, m.WParam, m.LParam);
			base.WndProc(ref m);
		}
		#endregion

		#region Panneaux
		/// <summary>
		/// Finds a panel by its current Name, not by creation order, because InverserPanneau swaps
		/// the names. It returns null for Bas until three panels have been shown once.
		/// </summary>
		private Panel PanneauGet(string nom)
		{
			foreach (Panel panel in param._lPanel)
			{
				if (panel.Name == nom)
					return panel;
			}
			return null;
		}

		/// <summary>
		/// Un panneau de fichiers (CFileList dans Tag) avec un onglet ouvert sur la racine du disque
		/// du programme.
		/// </summary>
		private Panel PanneauCreer(string nom)
		{
			// The panel is added to pnDroite here, but PanneauxAffiche later clears pnDroite and
			// re-adds the panels in docking order.
			Panel panel = new Panel();
			panel.Name = nom;
			panel.Padding = new Padding(2);
			pnDroite.Controls.Add(panel);
			// Every CFileList shares the same copy helper, tab image list and filter control.
			CFileList fl = new CFileList(panel, param, copy, null, 0, null, imgList_Onglet, fcFilter);
			panel.Tag = fl;
			param._lPanel.Add(panel);
			fl.OnEventAction += new DelegateAction(fl_OnEventAction);
			fl.EventSetPath += new CFileList.DelegateSetPath(fl_EventSetPath);
			fl.EventTabDoubleClick += new CFileList.DelegateSetPath(fl_EventTabDoubleClick);
			// The first tab opens on the root of the drive the program runs from, e.g. C:\ for a
			// program under C:\Apps.
			fl.OngletAdd(CheminDepart(), CFileList.TOnglet.Disque, true);
			fl.GetListOngletActif().SetPath(CheminDepart(), true);
			fl.Focus();
			// The newest panel becomes the active list, so when Bas is created on first use it
			// takes over from the current one.
			param.lvActif = fl.GetListOngletActif();
			return panel;
		}

		/// <summary>
		/// Path.GetPathRoot gives "C:\" for a local path and the server and share part for a UNC
		/// path.
		/// </summary>
		private static string CheminDepart()
		{
			return Path.GetPathRoot(Application.StartupPath);
		}

		/// <summary>
		/// NbPanneau : 1 = un panneau, 2 = côte à côte, 12 = l'un sur l'autre, 3 = deux côte à côte
		/// et un en bas.
		/// </summary>
		private void PanneauxAffiche()
		{
			// Bas is created the first time mode 3 is chosen and then kept in param._lPanel; in
			// other modes it is simply left out of pnDroite.
			Panel gauche = PanneauGet("Gauche"), droite = PanneauGet("Droite"), bas = PanneauGet("Bas");
			if (param.NbPanneau == 3 && bas == null)
				bas = PanneauCreer("Bas");

			pnDroite.SuspendLayout();
			// Clearing and re-adding is what changes the docking order; SuspendLayout keeps the
			// panel from laying out in between.
			pnDroite.Controls.Clear();
			// Le dernier contrôle ajouté est ancré le premier : "Droite" prend la place qui reste
			if (param.NbPanneau != 1)
				pnDroite.Controls.AddRange(new Control[] { droite, splitPanneau });
			// In mode 3, Bas and splitBas are added after Gauche, so they dock first and Bas spans
			// the full width under both side panels.
			pnDroite.Controls.Add(gauche);
			if (param.NbPanneau == 3)
			{
				pnDroite.Controls.AddRange(new Control[] { splitBas, bas });
				bas.Dock = splitBas.Dock = DockStyle.Bottom;
				// Bas gets a third of the height every time the layout is rebuilt, e.g. 600 px of
				// client height gives 200.
				bas.Height = pnDroite.ClientSize.Height / 3;
			}
			droite.Dock = DockStyle.Fill;
			// Mode 1 fills the area, mode 12 docks Top, and modes 2 and 3 dock Left.
			gauche.Dock = param.NbPanneau == 1 ? DockStyle.Fill : param.NbPanneau == 12 ? DockStyle.Top : DockStyle.Left;
			// The splitter docks to the same side as Gauche so that it sits on Gauche's free edge;
			// with one panel it is not in pnDroite at all.
			if (param.NbPanneau != 1)
				splitPanneau.Dock = gauche.Dock;
			pnDroite.ResumeLayout();
			// Docking keeps Gauche's old size, so the stored ratio is applied again for the new
			// orientation.
			Separateur(ratio);
			// Avec un panneau, la liste active est l'onglet actif du panneau visible
			if (param.NbPanneau == 1)
				((CFileList)gauche.Tag).GetListOngletActif().lv_Enter(this, EventArgs.Empty);
		}

		/// <summary>
		/// Place le séparateur des panneaux "Gauche" et "Droite" à pourcent % de pnDroite.
		/// </summary>
		private void Separateur(int pourcent)
		{
			// Worked example: with a client width of 1000, a splitter 3 px wide and a ratio of 25,
			// (1000 - 3) * 25 / 100 = 249 px. Mode 12 sizes by height instead, and mode 1 changes
			// nothing, but ratio is still stored so it applies when two panels come back.
			ratio = Math.Max(0, Math.Min(100, pourcent));
			Panel gauche = PanneauGet("Gauche");
			if (param.NbPanneau == 12)
				gauche.Height = (pnDroite.ClientSize.Height - splitPanneau.Height) * ratio / 100;
			else if (param.NbPanneau != 1)
				gauche.Width = (pnDroite.ClientSize.Width - splitPanneau.Width) * ratio / 100;
		}

		private void splitPanneau_SplitterMoved(object sender, SplitterEventArgs e)
		{
			Panel gauche = PanneauGet("Gauche");
			// The inverse of Separateur: 249 px out of 997 gives 24900 / 997 = 24 with integer
			// division. Math.Max(1, ...) prevents a division by zero when pnDroite is no larger
			// than the splitter.
			if (param.NbPanneau == 12)
				ratio = gauche.Height * 100 / Math.Max(1, pnDroite.ClientSize.Height - splitPanneau.Height);
			else
				ratio = gauche.Width * 100 / Math.Max(1, pnDroite.ClientSize.Width - splitPanneau.Width);
		}

		/// <summary>
		/// Re-applying the ratio keeps Gauche at the same percentage as the window is resized.
		/// </summary>
		private void FMain_ClientSizeChanged(object sender, EventArgs e)
		{
			// Appelé par InitializeComponent avant le chargement
			if (param != null)
				Separateur(ratio);
		}

		/// <summary>
		/// Fixed splits from the splitter's context menu: 0 collapses Gauche, and 100 gives it
		/// everything except the splitter.
		/// </summary>
		private void miSpliter5050_Click(object sender, EventArgs e) { Separateur(50); }
		private void miSpliter2575_Click(object sender, EventArgs e) { Separateur(25); }
		private void miSpliter0100_Click(object sender, EventArgs e) { Separateur(0); }
		private void miSpliter7525_Click(object sender, EventArgs e) { Separateur(75); }
		private void miSpliter1000_Click(object sender, EventArgs e) { Separateur(100); }

		private void split_MouseEnter(object sender, EventArgs e)
		{
			((Splitter)sender).BackColor = SystemColors.GradientActiveCaption;
		}

		/// <summary>
		/// Reads param, which is why these hover handlers are only attached in FMain_Load.
		/// </summary>
		private void split_MouseLeave(object sender, EventArgs e)
		{
			((Splitter)sender).BackColor = param.gradientStartColor;
		}

		private void spVertical_SplitterMoved(object sender, SplitterEventArgs e)
		{
			// lv_gauche_Resize recale la colonne ; la largeur n'a pas de paramètre
		}

		/// <summary>
		/// Actions raised by a panel's CFileList come back to DoAction, the same entry point the
		/// main menu uses.
		/// </summary>
		private void fl_OnEventAction(object sender, ActionMenu action)
		{
			DoAction(action);
		}

		/// <summary>
		/// When a panel changes folder, the drive list is given the root of the new path; a tab
		/// double click passes the full path and true instead.
		/// </summary>
		private void fl_EventSetPath(string path)
		{
			disques.SelectItem(Path.GetPathRoot(path), false);
		}

		private void fl_EventTabDoubleClick(string path)
		{
			disques.SelectItem(path, true);
		}
		#endregion

		#region Actions
		/// <summary>
		/// Exécute une action : celles de la fenêtre et les outils ici, celles des onglets par
		/// CFileList, les autres par la liste active (CList puis son CFilesystem).
		/// </summary>
		public void DoAction(ActionMenu action)
		{
			// The active list and tab are read when the call is made, so the action applies to
			// whatever param holds as active at that moment.
			CList lv = param.lvActif;
			CFileList tab = param.tabActif;
			// Le fichier sélectionné (le dossier pour Aplatir) : sans lui ces actions ne font rien
			string fichier = lv.GetPathOfFirstElementSel(action == ActionMenu.Aplatir, action != ActionMenu.Aplatir);
			ActionMenu[] surFichier = { ActionMenu.Aplatir, ActionMenu.ExploreArchive, ActionMenu.Decompresser, ActionMenu.ExtraireDans,
				ActionMenu.Fractionner, ActionMenu.Recomposer, ActionMenu.ExecuterAvecParametre };
			// Only the actions listed in surFichier are cancelled when no path was found; others,
			// such as Compresser, work from the whole selection and go on.
			if (fichier.Length == 0 && Array.IndexOf(surFichier, action) >= 0)
				return;

			switch (action)
			{
				// Affichage
				case ActionMenu.Affichage1panneau:
					param.NbPanneau = 1;
					PanneauxAffiche();
					break;
				case ActionMenu.Affichage2panneauPortrait:
					param.NbPanneau = 2;
					PanneauxAffiche();
					break;
				case ActionMenu.Affichage2panneauPaysage:
					param.NbPanneau = 12;
					PanneauxAffiche();
					break;
				case ActionMenu.Affichage3panneau:
					param.NbPanneau = 3;
					PanneauxAffiche();
					break;
				// Swapping the names swaps the roles, because PanneauxAffiche places panels by
				// Name. The old Droite now docks as Gauche and takes the ratio.
				case ActionMenu.InverserPanneau:
					Panel gauche = PanneauGet("Gauche");
					// gauche must be fetched before this rename: afterwards two panels would be
					// named Gauche, and PanneauGet would return the first one it finds.
					PanneauGet("Droite").Name = "Gauche";
					gauche.Name = "Droite";
					PanneauxAffiche();
					break;
				case ActionMenu.MasquerLecteur:
					// The drive pane and its splitter toggle together;
					// miNavigation_DropDownOpening reads pnGauche.Visible to set the check mark.
					pnGauche.Visible = spVertical.Visible = !pnGauche.Visible;
					break;
				case ActionMenu.ActualiserLecteur:
					disques.ListAff(false);
					break;
				case ActionMenu.AfficherFichierCache:
				case ActionMenu.AfficherFichierSysteme:
					// Every list in every panel is refreshed, not just the active one, so all of
					// them follow the new flag.
					if (action == ActionMenu.AfficherFichierCache)
						param.attrHidden = !param.attrHidden;
					else
						param.attrSystem = !param.attrSystem;
					foreach (Panel panel in param._lPanel)
					{
						foreach (CList l in ((CFileList)panel.Tag).GetAllList())
							l.RefreshList();
					}
					break;
				case ActionMenu.ModeApercu:
					lv.SetApercuMode(!lv.GetApercuMode());
					break;
				case ActionMenu.RedimensionnerColonnes:
					lv.RedimensionnerColonnes();
					break;
				case ActionMenu.Quitter:
					Close();
					break;

				// Onglets
				case ActionMenu.NouvelOnglet:
					// A new tab starts on the same drive root as the tabs PanneauCreer opens.
					tab.OngletAdd(CheminDepart(), CFileList.TOnglet.Disque, true);
					tab.GetListOngletActif().SetPath(CheminDepart(), true);
					break;
				case ActionMenu.FermerOnglet:
					tab.OngletCloseActif();
					break;
				case ActionMenu.FermerOngletTous:
					tab.OngletClose();
					break;
				case ActionMenu.SurveillerDossier:
				case ActionMenu.VerrouOngletAsc:
				case ActionMenu.VerrouOngletDesc:
				case ActionMenu.AllerRacine:
				case ActionMenu.SauvegardeOnglets:
				case ActionMenu.AfficherArborescence:
				case ActionMenu.PanierAfficher:
					// These tab-level actions are handed to the active CFileList.
					tab.DoAction(action);
					break;
				case ActionMenu.Aplatir:
					tab.OngletAdd(fichier, CFileList.TOnglet.Aplat, true);
					tab.GetListOngletActif().SetPath(fichier, true);
					break;
				case ActionMenu.ExploreArchive:
					tab.OngletAdd(fichier, CFileList.TOnglet.Zip, true);
					((CZip)tab.GetListOngletActif()._clist).SetZipFile(fichier);
					tab.GetListOngletActif().SetPath(fichier, true);
					break;
				case ActionMenu.Recherche:
					// Search and duplicate-finder tabs receive the menu item's text as their first
					// argument in place of a folder path.
					tab.OngletAdd(miRecherche.Text, CFileList.TOnglet.Recherche, true);
					break;
				case ActionMenu.FichiersDupliques:
					tab.OngletAdd(miFichierDuplique.Text, CFileList.TOnglet.DuplicateFinder, true);
					break;

				// Liste active
				case ActionMenu.AllerDossierPrecedent:
					lv.HistoPrec();
					break;
				case ActionMenu.AllerDossierSuivant:
					lv.HistoNext();
					break;
				case ActionMenu.SelectionExtension:
					lv.LvSelectExt(true);
					break;
				case ActionMenu.SelectionFichiers:
					lv.LvSelectOnlyFile();
					break;
				case ActionMenu.EnregistrementSelection:
					lv.EnregistrerSelection();
					break;
				case ActionMenu.CopierListeDroite:
				case ActionMenu.DeplacerListeDroite:
					// For the ...Droite actions the panel names go in the order Gauche then
					// Droite, and the reverse for ...Gauche; the flag is true for the move
					// variants.
					lv.CopyToOtherPanel("Gauche", "Droite", action == ActionMenu.DeplacerListeDroite);
					break;
				case ActionMenu.CopierListeGauche:
				case ActionMenu.DeplacerListeGauche:
					lv.CopyToOtherPanel("Droite", "Gauche", action == ActionMenu.DeplacerListeGauche);
					break;
				case ActionMenu.CopierVers:
				case ActionMenu.DeplacerVers:
					using (FolderBrowserDialog dlg = new FolderBrowserDialog())
					{
						if (dlg.ShowDialog(this) == DialogResult.OK)
						{
							// Copy and Paste receive the same move flag, and Paste gets the folder
							// chosen in the dialog; cancelling the dialog does nothing.
							lv._clist.Copy(null, action == ActionMenu.DeplacerVers);
							lv._clist.Paste(dlg.SelectedPath, action == ActionMenu.DeplacerVers);
						}
					}
					break;
				case ActionMenu.Annuler:
					param.undoList.Annuler();
					break;
				case ActionMenu.PanierAdd:
					// Each selected path is wrapped in a FileInfo for the basket. PanierDel
					// refreshes the list afterwards so removed entries disappear from view.
					foreach (string p in lv.GetArrayListOfItemSel(true))
						panier.AddItem(new TFIC(new FileInfo(p)));
					break;
				case ActionMenu.PanierDel:
					foreach (string p in lv.GetArrayListOfItemSel(true))
						panier.Delete(p);
					lv.RefreshList();
					break;
				case ActionMenu.EnvoyerVersSelectApp:
					using (OpenFileDialog dlg = new OpenFileDialog())
					{
						if (dlg.ShowDialog(this) == DialogResult.OK)
							lv._clist.EnvoyerVers(dlg.FileName);
					}
					break;
				case ActionMenu.ExecuterAvecParametre:
					using (FInputDialog dlg = new FInputDialog("Paramètres :", miOuvrir.Text, ""))
					{
						// The text typed in the dialog is passed to copy.Execute as the second
						// argument alongside the selected file.
						if (dlg.ShowDialog(this) == DialogResult.OK)
							copy.Execute(fichier, dlg._text);
					}
					break;
				case ActionMenu.Imprimer:
					foreach (string p in lv.GetArrayListOfItemSel(false))
						copy.PrintDocument(p);
					break;
				case ActionMenu.ChangerAttributs:
					copy.ShowAttributs(lv.GetArrayListOfItemSel(true));
					lv.RefreshList();
					break;
				case ActionMenu.ConnecterLecteur:
					copy.ConnectNetworkDrive(Handle);
					disques.ListAff(false);
					break;
				case ActionMenu.DeconnecterLecteur:
					copy.DisconnectNetworkDrive(Handle);
					disques.ListAff(false);
					break;

				// Outils
				case ActionMenu.Compresser:
					// The archive name is derived from the selection by GenerateArchiveName, and
					// no dialog is shown.
					FCompress fc = new FCompress(param);
					ArrayList items = lv.GetArrayListOfItemSel(true);
					fc.Compress(items, fc.GenerateArchiveName(items));
					break;
				case ActionMenu.Decompresser:
					// Extracts into the archive's own folder; ExtraireDans asks for the target
					// folder instead.
					new FCompress(param).Uncompress(fichier, Path.GetDirectoryName(fichier));
					break;
				case ActionMenu.ExtraireDans:
					using (FolderBrowserDialog dlg = new FolderBrowserDialog())
					{
						if (dlg.ShowDialog(this) == DialogResult.OK)
							new FCompress(param).Uncompress(fichier, dlg.SelectedPath);
					}
					break;
				case ActionMenu.Crypter:
				case ActionMenu.Decrypter:
					FCrypt fcrypt = new FCrypt(action == ActionMenu.Crypter ? FCrypt.ModeCrypt.Crypter : FCrypt.ModeCrypt.Decrypter, param);
					fcrypt.SetListOfFile(lv.GetArrayListOfTagItemSel);
					fcrypt.ShowDialog(this);
					break;
				case ActionMenu.GenererCrc:
					new FMd5(param, lv.GetArrayListOfItemSel(false)).ShowDialog(this);
					break;
				case ActionMenu.ControlerCrc:
					new FVerifCrc(param, lv.GetArrayListOfItemSel(false)).ShowDialog(this);
					break;
				case ActionMenu.Fractionner:
					new FSpit(param, fichier, "").ShowDialog(this);
					break;
				case ActionMenu.Recomposer:
					// Recomposer runs without showing the FSpit dialog and refreshes the list
					// afterwards.
					new FSpit(param, fichier, "").Recomposer(fichier);
					lv.RefreshList();
					break;
				case ActionMenu.RedimensionnerImage:
					new FPictureResize(lv.GetArrayListOfItemSel(false), param).ShowDialog(this);
					break;
				case ActionMenu.EditerTagsId3:
					FTagEdit ftag = new FTagEdit(param);
					ftag.LoadList(lv.GetListOfItemSel(true));
					ftag.Show();
					break;
				case ActionMenu.RenommerLot:
					new FRenomme(param, lv.GetArrayListOfItemSel(true), lv.GetPathActu()).ShowDialog(this);
					lv.RefreshList();
					break;
				case ActionMenu.ComparerContenu:
					// The second file is the first selection in the other tab's list, or an empty
					// string when GetListOtherOnglet returns null.
					CList autre = tab.GetListOtherOnglet();
					new FCompareContenu(fichier, autre != null ? autre.GetPathOfFirstElementSel(false, true) : "", param).Show();
					break;
				case ActionMenu.TraitementLot:
					new FTraitementLot(lv.GetPathActu(), param).ShowDialog(this);
					break;
				case ActionMenu.ListPlugin:
					new FPlugins(param).ShowDialog(this);
					break;
				case ActionMenu.RaccourcisClavier:
					new FShortcut(param, mnuMain).ShowDialog(this);
					break;
				case ActionMenu.OrganiseTabFav:
					new FFavorisTab(param).ShowDialog(this);
					break;
				case ActionMenu.EnregistrementLicence:
					new FEnregistrement(param).ShowDialog(this);
					break;
				case ActionMenu.TestMaj:
					// Execute returns false when the updater cannot be started, and the user then
					// gets the translated error with the file name.
					if (!copy.Execute(Path.Combine(Application.StartupPath, "AutoUpdater.exe")))
						FMessageBox.Show(param._trad.Get("ErrorUnknown") + " AutoUpdater.exe", param.delayMessage, MessageBoxIcon.Error);
					break;

				// Les autres vont à la liste active, qui ignore celles que rien ne fait (Aide,
				// AproposDe, Configuration, SynchroniserDossier ...)
				default:
					// Everything not matched above is passed to the active list.
					lv.DoAction(action);
					break;
			}
		}

		/// <summary>
		/// The favorites organiser is checked before the Tag cast because it carries no ActionMenu;
		/// after its dialog closes, the drive list reloads its bookmarks.
		/// </summary>
		private void miDoAction_Click(object sender, EventArgs e)
		{
			// "Organiser les favoris" n'a pas d'action
			if (sender == miOrganiseFavoris)
			{
				new FFavorisOrganise(param).ShowDialog(this);
				disques.RefreshBookmark();
				return;
			}
			DoAction((ActionMenu)((ToolStripItem)sender).Tag);
		}

		/// <summary>
		/// These handlers pass a fixed action rather than reading Tag.
		/// </summary>
		private void miGenererCrc_Click(object sender, EventArgs e) { DoAction(ActionMenu.GenererCrc); }
		private void miControlerCrc_Click(object sender, EventArgs e) { DoAction(ActionMenu.ControlerCrc); }
		private void miQuitter_Click(object sender, EventArgs e) { DoAction(ActionMenu.Quitter); }
		private void miMaj_Click(object sender, EventArgs e) { DoAction(ActionMenu.TestMaj); }
		private void miSiteInternet_Click(object sender, EventArgs e) { DoAction(ActionMenu.VisiterSiteInternet); }
		// Ni notes de version ni page de suggestions dans le programme
		private void miNotesversion_Click(object sender, EventArgs e) { }
		private void miSuggestions_Click(object sender, EventArgs e) { }
		private void pbLogo_Click(object sender, EventArgs e) { }

		/// <summary>
		/// Ouvre un élément de la liste des disques dans l'onglet actif, ou dans un nouvel onglet.
		/// </summary>
		private void disques_OnSelectedItem(object sender, TDisques disque, bool openAsNewTab)
		{
			// Only drives and bookmarks can open a new tab; FTP, network and mobile entries always
			// reuse the active tab and switch its list type.
			CFileList tab = param.tabActif;
			bool estDisque = disque._type == (int)CDisquesList.TTypeDisques.Disque || disque._type == (int)CDisquesList.TTypeDisques.Favoris;
			if (openAsNewTab && estDisque)
				tab.OngletAdd(disque._path, CFileList.TOnglet.Disque, true);
			CList l = tab.GetListOngletActif();

			switch ((CDisquesList.TTypeDisques)disque._type)
			{
				case CDisquesList.TTypeDisques.Disque:
				case CDisquesList.TTypeDisques.Favoris:
					// A Disque tab keeps its list. Any other kind, such as a search tab, is
					// switched back to Disque before a bookmark path is set.
					if (l._type != CFileList.TOnglet.Disque)
						l.SetListType(CFileList.TOnglet.Disque, null);
					l.SetPath(disque._path, true);
					break;
				case CDisquesList.TTypeDisques.Ftp:
					l.SetListType(CFileList.TOnglet.Ftp, disque._ftp);
					// The FTP path is the server text and the stored path joined directly, e.g.
					// "srv" + "/pub" gives "srv/pub".
					l.SetPath(disque._ftp.serveur + disque._ftp.path, true);
					break;
				case CDisquesList.TTypeDisques.Reseau:
					l.SetListType(CFileList.TOnglet.Reseau, null);
					l.SetPath("/", true, disque.resssourceNetwork);
					break;
				case CDisquesList.TTypeDisques.MobileDevice:
					// The marker path is set without changing the list type;
					// historyBar_OnPathChange also leaves paths starting with "**" alone.
					l.SetPath("**mobile**", true);
					break;
			}
		}

		private void FMain_KeyDown(object sender, KeyEventArgs e)
		{
			// disque stays null unless a key below picks a drive or bookmark; only then is it
			// opened through disques_OnSelectedItem in the active tab.
			TDisques disque = null;
			if (e.Alt && !e.Control && (e.KeyCode == Keys.PageUp || e.KeyCode == Keys.PageDown))
				disque = e.KeyCode == Keys.PageUp ? disques.GetPreviousDrive() : disques.GetNextDrive();
			else if (e.Control && !e.Shift && e.KeyCode >= Keys.D1 && e.KeyCode <= Keys.D9)
			{
				// Ctrl+n : favori n, Ctrl+Alt+n : filtre prédéfini n
				int n = e.KeyCode - Keys.D1;
				// n runs from 0 for Ctrl+1 to 8 for Ctrl+9, since Keys.D1 to D9 are consecutive.
				// With Alt, an n beyond the number of filters is ignored.
				if (!e.Alt)
					disque = disques.GetBookmarkByIndex(n);
				else if (n < cmFiltres.Items.Count)
					fcFilter_OnFilterSelected(cmFiltres, new ToolStripItemClickedEventArgs(cmFiltres.Items[n]));
				// Any Ctrl+digit is marked handled, even when no bookmark or filter matched.
				e.Handled = true;
			}
			else if (e.Control && e.KeyCode == Keys.Multiply)
			{
				// Ctrl+* empties the filter and re-applies it to the active list.
				fcFilter.Filter = "";
				fcFilter_OnFilter(fcFilter, new FilterControl.EventArgsFilter(fcFilter.Filter));
				e.Handled = true;
			}
			else if (e.Shift && e.Alt && (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right))
			{
				// Steps of 5 points; Separateur clamps the result, so 100 + 5 stays at 100.
				Separateur(ratio + (e.KeyCode == Keys.Left ? -5 : 5));
				e.Handled = true;
			}

			// A null result from drive or bookmark lookup leaves the key unhandled, except for
			// Ctrl+digit, which was marked handled above.
			if (disque != null)
			{
				disques_OnSelectedItem(this, disque, false);
				e.Handled = true;
			}
		}

		private void FMain_KeyPress(object sender, KeyPressEventArgs e)
		{
			// '*' : se placer dans la zone filtre
			if (e.KeyChar == '*' && ActiveControl != fcFilter)
			{
				// Handled stops the '*' from also being typed into the control that has focus.
				fcFilter.SetFocus();
				e.Handled = true;
			}
		}
		#endregion

		#region Menus
		/// <summary>
		/// Active les éléments du menu selon la sélection de la liste active et pose leurs raccourcis.
		/// </summary>
		private void MenuMaj(ToolStripMenuItem menu)
		{
			// Counts and selection flags from the active list go to CActionMenu, which then
			// updates the given menu. This has to run again whenever the selection changes, so
			// each top menu calls it when opening.
			CList lv = param.lvActif;
			CStat stat = lv._clist._stat;
			actionMenu.Set(stat.nbFichier, stat.nbFichierSel, stat.nbDossier, stat.nbDossierSel, lv.isArchiveSelected, lv.isMp3Selected, lv.isPictureSelected, lv._type);
			actionMenu.UpdateMenu(menu);
		}

		private void miFichier_DropDownOpening(object sender, EventArgs e)
		{
			MenuMaj(miFichier);

			// Plugins pour les extensions de la sélection (sans extension : tous les fichiers)
			miPlugins.DropDownItems.Clear();
			// The match is a substring test on upper-cased text, e.g. a plugin extension "JPG;PNG"
			// accepts a selection containing "png". An empty selected extension never matches on
			// its own.
			List<string> extensions = param.lvActif.GetListOfExtensionSel;
			foreach (IDravolixPlugin plugin in param._lplugins)
			{
				string ext = plugin.Extension.ToUpper();
				bool ok = ext.Length == 0 || ext == "*";
				foreach (string extSel in extensions)
				{
					if (extSel.Length > 0 && ext.Contains(extSel.ToUpper()))
						ok = true;
				}
				if (ok)
					miPlugins.DropDownItems.Add(plugin.Name, plugin.GetIcon(), new EventHandler(miPlugin_Click)).Tag = plugin;
			}
		}

		private void miPlugin_Click(object sender, EventArgs e)
		{
			// The plugin object travels in the item's Tag; the active list refreshes after it
			// runs.
			new FPluginLog().ExecutePlugin((IDravolixPlugin)((ToolStripItem)sender).Tag, param.lvActif.GetArrayListOfItemSel(true));
			param.lvActif.RefreshList();
		}

		private void miEdition_DropDownOpening(object sender, EventArgs e)
		{
			MenuMaj(miEdition);
		}

		private void miNavigation_DropDownOpening(object sender, EventArgs e)
		{
			MenuMaj(miNavigation);
			// The lock check marks reflect the active list, so they change when another list
			// becomes active.
			miVerrouAscendant.Checked = param.lvActif.VerrouAscendant;
			miVerrouDescendant.Checked = param.lvActif.VerrouDescendant;
			miMasquerLecteur.Checked = !pnGauche.Visible;
		}

		private void miAffichage_DropDownOpening(object sender, EventArgs e)
		{
			MenuMaj(miAffichage);
			miPanneauUn.Checked = param.NbPanneau == 1;
			miPanneauDeuxPortrait.Checked = param.NbPanneau == 2;
			miPanneauPaysage.Checked = param.NbPanneau == 12;
			miPanneauTrois.Checked = param.NbPanneau == 3;
			miModePhoto.Checked = param.lvActif.GetApercuMode();
			// Checked is the inverse of the flag DoAction toggles for these items.
			miShowHiddenFile.Checked = !param.attrHidden;
			miShowSystemFile.Checked = !param.attrSystem;
		}

		private void miOutils_DropDownOpening(object sender, EventArgs e)
		{
			MenuMaj(miOutils);
		}

		private void miFavoris_DropDownOpening(object sender, EventArgs e)
		{
			// Les favoris suivent le séparateur
			while (miFavoris.DropDownItems.Count > miFavoris.DropDownItems.IndexOf(toolStripSeparator22) + 1)
				miFavoris.DropDownItems.RemoveAt(miFavoris.DropDownItems.Count - 1);
			for (int i = 0; i < param._lFav.Count; i++)
				miFavoris.DropDownItems.Add(param._lFav[i].ToString(), null, new EventHandler(miChemin_Click)).Tag = param._lFavPath[i].ToString();
		}

		private void miHistorique_DropDownOpening(object sender, EventArgs e)
		{
			// Le plus récent en premier, chaque dossier une fois
			miHistorique.DropDownItems.Clear();
			List<string> vus = new List<string>();
			// Walking from the end puts the newest first, and vus drops the older repeats, e.g. A,
			// B, A becomes A, B.
			for (int i = param.historique.Count - 1; i >= 0; i--)
			{
				string path = param.historique[i].ToString();
				if (vus.Contains(path))
					continue;
				vus.Add(path);
				miHistorique.DropDownItems.Add(path, null, new EventHandler(miChemin_Click)).Tag = path;
			}
		}

		private void miChemin_Click(object sender, EventArgs e)
		{
			// Favorites, history and path-bar popup items all open their Tag path as a Disque
			// entry in the active tab, never in a new tab.
			disques_OnSelectedItem(this, new TDisques((int)CDisquesList.TTypeDisques.Disque, (string)((ToolStripItem)sender).Tag), false);
		}
		#endregion

		#region Barre de chemin, filtre, disques
		private void historyBar_OnPathChange(object sender, EventArgs e)
		{
			// Paths starting with "**", such as the mobile marker, keep the current list type.
			string path = ((SmartPathBar.OnPathChangeArgs)e).path;
			// Un chemin disque tapé sur le poste de travail ouvre un onglet Disque, comme la liste des disques
			if (param.lvActif._type == CFileList.TOnglet.MyComputer && !path.StartsWith("**"))
				param.lvActif.SetListType(CFileList.TOnglet.Disque, null);
			param.lvActif.SetPath(path, true);
		}

		private void historyBar_OnBookmarkClick_1(object sender, EventArgs e)
		{
			// Toggles the bookmark for the folder shown in the path bar, using its last path
			// segment as the name. The settings are saved right away and the drive list and star
			// state are refreshed.
			string path = History.PathFolder;
			if (param.FavorisExist(path) >= 0)
				param.FavorisDelete(path);
			else
				param.FavorisAdd(Path.GetFileName(path), path);
			param.Save("");
			disques.RefreshBookmark();
			History.BookmarkState = param.FavorisExist(path) >= 0;
		}

		/// <summary>
		/// Remplit la flèche d'un dossier de la barre de chemin avec ses sous-dossiers ("**" : les
		/// lecteurs).
		/// </summary>
		private void historyBar_OnPopup(object sender, EventArgs e)
		{
			SmartPathBar.OnPopupArgs args = (SmartPathBar.OnPopupArgs)e;
			args.popup.Clear();
			// For a drive such as "C:\", Path.GetFileName returns an empty string, so the drive
			// text itself is shown.
			foreach (string dossier in args.path == "**" ? Directory.GetLogicalDrives() : Directory.GetDirectories(args.path))
			{
				string nom = Path.GetFileName(dossier);
				args.popup.Add(nom.Length > 0 ? nom : dossier, null, new EventHandler(miChemin_Click)).Tag = dossier;
			}
		}

		private void fcFilter_OnFilter(object sender, EventArgs e)
		{
			param.lvActif.SetFiltre(((FilterControl.EventArgsFilter)e).filter);
			param.lvActif.RefreshList();
		}

		private void fcFilter_OnFilterSelected(object sender, ToolStripItemClickedEventArgs e)
		{
			// Also called by Ctrl+Alt+n with a built event. Tag holds the pattern built in
			// FMain_Load, and it is shown in the filter box before being applied.
			fcFilter.Filter = (string)e.ClickedItem.Tag;
			fcFilter_OnFilter(sender, new FilterControl.EventArgsFilter(fcFilter.Filter));
		}

		private void lv_gauche_Resize(object sender, EventArgs e)
		{
			// The single column is kept as wide as the list's client area.
			chDisques.Width = lv_gauche.ClientSize.Width;
		}

		private void lv_gauche_DoubleClick(object sender, EventArgs e)
		{
			// CDisquesListview traite le double-clic (diskDoubleClicSelection)
		}

		private void lvDisques_ItemMouseHover(object sender, ListViewItemMouseHoverEventArgs e)
		{
			// Items whose Tag is not a TDisques get no tooltip; otherwise the tooltip text is used
			// when present, and the path when it is not.
			TDisques disque = e.Item.Tag as TDisques;
			if (disque != null)
				e.Item.ToolTipText = disque.tooltips.Length > 0 ? disque.tooltips : disque._path;
		}
		#endregion

		#region Barre d'outils, icône de notification, dessin
		private void tbToolbar_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			// Items without a ToolBarCommand tag are ignored. External commands run through
			// copy.Execute with their stored arguments; every other command goes to DoAction.
			if (e.ClickedItem.Tag is CToolbar.ToolBarCommand)
			{
				CToolbar.ToolBarCommand commande = (CToolbar.ToolBarCommand)e.ClickedItem.Tag;
				if (commande.actionMenu == ActionMenu.CommandeExterne)
					copy.Execute(commande.commande, commande.param);
				else
					DoAction(commande.actionMenu);
			}
		}

		private void tbToolbar_DragOver(object sender, DragEventArgs e)
		{
			// Only file drops are accepted, and they show the copy cursor.
			e.Effect = e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
		}

		/// <summary>
		/// Chaque fichier déposé devient un bouton qui le lance.
		/// </summary>
		private void tbToolbar_DragDrop(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				foreach (string path in (string[])e.Data.GetData(DataFormats.FileDrop))
				{
					// The dropped path becomes the command with empty arguments, and the file name
					// fills the third and fourth constructor arguments.
					CToolbar.ToolBarCommand commande = new CToolbar.ToolBarCommand(path, "", Path.GetFileName(path), Path.GetFileName(path), ActionMenu.CommandeExterne);
					// Kept in param.lToolbar too, so the editor's OK and param.xml keep the button.
					param.lToolbar.Add(commande);
					toolbar.AddItem(commande);
				}
			}
		}

		private void notifyIcon1_DoubleClick(object sender, EventArgs e)
		{
			// Shows the window, restores it from minimised and brings it to the front, in that
			// order.
			Show();
			WindowState = FormWindowState.Normal;
			Activate();
		}

		private void notifyIcon1_MouseDoubleClick(object sender, MouseEventArgs e)
		{
		}

		private void miNotifyAlwaysontop_Click(object sender, EventArgs e)
		{
			// Toggles TopMost and keeps the menu check mark in step with it in a single
			// assignment.
			TopMost = miNotifyAlwaysontop.Checked = !TopMost;
		}

		/// <summary>
		/// Fond dégradé du skin pour le menu, la barre d'outils et la barre de chemin.
		/// </summary>
		private void Degrade(object sender, PaintEventArgs e)
		{
			Control c = (Control)sender;
			// param is null before load, and a LinearGradientBrush cannot be built on an empty
			// rectangle, so both cases return without painting.
			if (param == null || c.ClientRectangle.Width == 0 || c.ClientRectangle.Height == 0)
				return;
			using (LinearGradientBrush brush = new LinearGradientBrush(c.ClientRectangle, param.skin.gradient_StartColor, param.skin.gradient_EndColor, LinearGradientMode.Vertical))
				e.Graphics.FillRectangle(brush, c.ClientRectangle);
		}

		/// <summary>
		/// The menu, the toolbar and tbCommande share the same gradient painting.
		/// </summary>
		private void mnuMain_Paint(object sender, PaintEventArgs e) { Degrade(sender, e); }
		private void tbToolbar_Paint(object sender, PaintEventArgs e) { Degrade(sender, e); }
		private void tbCommande_Paint(object sender, PaintEventArgs e) { Degrade(sender, e); }
		#endregion
	}
}
