namespace MyFinder
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using System.ComponentModel;

    public partial class FMain : Form
    {
        #region Initlialisation

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FMain));
            this.sbStatut = new System.Windows.Forms.StatusStrip();
            this.sbStatutDisque = new System.Windows.Forms.ToolStripStatusLabel();
            this.mnuMain = new System.Windows.Forms.MenuStrip();
            this.miFichier = new System.Windows.Forms.ToolStripMenuItem();
            this.miNouveauFichier = new System.Windows.Forms.ToolStripMenuItem();
            this.miNouveauDossier = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.miOuvrir = new System.Windows.Forms.ToolStripMenuItem();
            this.miOuvriAvec = new System.Windows.Forms.ToolStripMenuItem();
            this.miRaccourci = new System.Windows.Forms.ToolStripMenuItem();
            this.miCompresser = new System.Windows.Forms.ToolStripMenuItem();
            this.miDecompresser = new System.Windows.Forms.ToolStripMenuItem();
            this.miExploreArchive = new System.Windows.Forms.ToolStripMenuItem();
            this.miEditer = new System.Windows.Forms.ToolStripMenuItem();
            this.miSupprimer = new System.Windows.Forms.ToolStripMenuItem();
            this.miPoubelle = new System.Windows.Forms.ToolStripMenuItem();
            this.miAttributs = new System.Windows.Forms.ToolStripMenuItem();
            this.miRedimensionner = new System.Windows.Forms.ToolStripMenuItem();
            this.miProprietes = new System.Windows.Forms.ToolStripMenuItem();
            this.miImprimer = new System.Windows.Forms.ToolStripMenuItem();
            this.miPlugins = new System.Windows.Forms.ToolStripMenuItem();
            this.miEnvoyerVers = new System.Windows.Forms.ToolStripMenuItem();
            this.miEnvoyerVersSelectApp = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator19 = new System.Windows.Forms.ToolStripSeparator();
            this.miEnvoyerVersBureau = new System.Windows.Forms.ToolStripMenuItem();
            this.miEnvoyerVersMail = new System.Windows.Forms.ToolStripMenuItem();
            this.miEnvoyerVersPanier = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
            this.miGenererCrc = new System.Windows.Forms.ToolStripMenuItem();
            this.miControlerCrc = new System.Windows.Forms.ToolStripMenuItem();
            this.miCrypter = new System.Windows.Forms.ToolStripMenuItem();
            this.miDecrypter = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
            this.miFractionner = new System.Windows.Forms.ToolStripMenuItem();
            this.miRecombiner = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.miPrompt = new System.Windows.Forms.ToolStripMenuItem();
            this.miCalculerTailleDossiers = new System.Windows.Forms.ToolStripMenuItem();
            this.miViderDossier = new System.Windows.Forms.ToolStripMenuItem();
            this.miAplatir = new System.Windows.Forms.ToolStripMenuItem();
            this.miPartager = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.miQuitter = new System.Windows.Forms.ToolStripMenuItem();
            this.miEdition = new System.Windows.Forms.ToolStripMenuItem();
            this.miUndo = new System.Windows.Forms.ToolStripMenuItem();
            this.miCouper = new System.Windows.Forms.ToolStripMenuItem();
            this.miCopier = new System.Windows.Forms.ToolStripMenuItem();
            this.miColler = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.miCopierListeDroite = new System.Windows.Forms.ToolStripMenuItem();
            this.miCopierListeGauche = new System.Windows.Forms.ToolStripMenuItem();
            this.miCopierVersDossier = new System.Windows.Forms.ToolStripMenuItem();
            this.miDeplacerListeDroite = new System.Windows.Forms.ToolStripMenuItem();
            this.miDeplacerListeGauche = new System.Windows.Forms.ToolStripMenuItem();
            this.miDeplacerVersDossier = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.miToutSelectionner = new System.Windows.Forms.ToolStripMenuItem();
            this.miSelectionExtension = new System.Windows.Forms.ToolStripMenuItem();
            this.miSelectionFichiers = new System.Windows.Forms.ToolStripMenuItem();
            this.miSelectionInverse = new System.Windows.Forms.ToolStripMenuItem();
            this.miSelectionIdentique = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator18 = new System.Windows.Forms.ToolStripSeparator();
            this.miEnregistrerSelection = new System.Windows.Forms.ToolStripMenuItem();
            this.miChargerSelection = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator17 = new System.Windows.Forms.ToolStripSeparator();
            this.miSelectionCheminNomClipboard = new System.Windows.Forms.ToolStripMenuItem();
            this.miSelectionNomClipboard = new System.Windows.Forms.ToolStripMenuItem();
            this.miSelectionCheminClipboard = new System.Windows.Forms.ToolStripMenuItem();
            this.miNavigation = new System.Windows.Forms.ToolStripMenuItem();
            this.miNouvelOnglet = new System.Windows.Forms.ToolStripMenuItem();
            this.miFermerOnglet = new System.Windows.Forms.ToolStripMenuItem();
            this.miFermerOngletTous = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.miActualiser = new System.Windows.Forms.ToolStripMenuItem();
            this.miPosteDeTravail = new System.Windows.Forms.ToolStripMenuItem();
            this.miRemonterDossierParent = new System.Windows.Forms.ToolStripMenuItem();
            this.miAllerDossierPrecedent = new System.Windows.Forms.ToolStripMenuItem();
            this.miAllerDossierSuivant = new System.Windows.Forms.ToolStripMenuItem();
            this.miAllerRacine = new System.Windows.Forms.ToolStripMenuItem();
            this.miOpenFolderOtherPanel = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.miConnecterLecteur = new System.Windows.Forms.ToolStripMenuItem();
            this.miDeconnecterLecteur = new System.Windows.Forms.ToolStripMenuItem();
            this.miActualiserLecteur = new System.Windows.Forms.ToolStripMenuItem();
            this.miMasquerLecteur = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.miComparerDossier = new System.Windows.Forms.ToolStripMenuItem();
            this.miArborescence = new System.Windows.Forms.ToolStripMenuItem();
            this.miSurveillandeDossier = new System.Windows.Forms.ToolStripMenuItem();
            this.miVerrouAscendant = new System.Windows.Forms.ToolStripMenuItem();
            this.miVerrouDescendant = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator21 = new System.Windows.Forms.ToolStripSeparator();
            this.miMemOnglet = new System.Windows.Forms.ToolStripMenuItem();
            this.miOrganiserTabFav = new System.Windows.Forms.ToolStripMenuItem();
            this.miAffichage = new System.Windows.Forms.ToolStripMenuItem();
            this.miPanneauUn = new System.Windows.Forms.ToolStripMenuItem();
            this.miPanneauDeuxPortrait = new System.Windows.Forms.ToolStripMenuItem();
            this.miPanneauPaysage = new System.Windows.Forms.ToolStripMenuItem();
            this.miPanneauTrois = new System.Windows.Forms.ToolStripMenuItem();
            this.miPanneauInverser = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.miModePhoto = new System.Windows.Forms.ToolStripMenuItem();
            this.miAfficherPanier = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.miRedimensionColonne = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator20 = new System.Windows.Forms.ToolStripSeparator();
            this.miShowHiddenFile = new System.Windows.Forms.ToolStripMenuItem();
            this.miShowSystemFile = new System.Windows.Forms.ToolStripMenuItem();
            this.miFavoris = new System.Windows.Forms.ToolStripMenuItem();
            this.miOrganiseFavoris = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator22 = new System.Windows.Forms.ToolStripSeparator();
            this.miHistorique = new System.Windows.Forms.ToolStripMenuItem();
            this.miOutils = new System.Windows.Forms.ToolStripMenuItem();
            this.miRecherche = new System.Windows.Forms.ToolStripMenuItem();
            this.miRenommage = new System.Windows.Forms.ToolStripMenuItem();
            this.miEditTags = new System.Windows.Forms.ToolStripMenuItem();
            this.miComparaisonDossier = new System.Windows.Forms.ToolStripMenuItem();
            this.miTraitementLots = new System.Windows.Forms.ToolStripMenuItem();
            this.miComparaisonContenu = new System.Windows.Forms.ToolStripMenuItem();
            this.miFichierDuplique = new System.Windows.Forms.ToolStripMenuItem();
            this.miListPlugins = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.miConfiguration = new System.Windows.Forms.ToolStripMenuItem();
            this.miRaccourcisClavier = new System.Windows.Forms.ToolStripMenuItem();
            this.miInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.miAproposde = new System.Windows.Forms.ToolStripMenuItem();
            this.miSiteInternet = new System.Windows.Forms.ToolStripMenuItem();
            this.miAide = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.miMaj = new System.Windows.Forms.ToolStripMenuItem();
            this.miNotesversion = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator16 = new System.Windows.Forms.ToolStripSeparator();
            this.miSuggestions = new System.Windows.Forms.ToolStripMenuItem();
            this.miBugs = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.miEnregistrementLicence = new System.Windows.Forms.ToolStripMenuItem();
            this.tbToolbar = new System.Windows.Forms.ToolStrip();
            this.pnGauche = new System.Windows.Forms.Panel();
            this.lv_gauche = new System.Windows.Forms.ListView();
            this.chDisques = new System.Windows.Forms.ColumnHeader();
            this.tvDisques = new System.Windows.Forms.TreeView();
            this.spVertical = new System.Windows.Forms.Splitter();
            this.pnDroite = new System.Windows.Forms.Panel();
            this.imgList_Menu = new System.Windows.Forms.ImageList(this.components);
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.cmNotify = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miNotifyAlwaysontop = new System.Windows.Forms.ToolStripMenuItem();
            this.miNotifyNouvelleVersion = new System.Windows.Forms.ToolStripMenuItem();
            this.imgList_Onglet = new System.Windows.Forms.ImageList(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.cmSplitter = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miSpliter5050 = new System.Windows.Forms.ToolStripMenuItem();
            this.miSpliter2575 = new System.Windows.Forms.ToolStripMenuItem();
            this.miSpliter0100 = new System.Windows.Forms.ToolStripMenuItem();
            this.miSpliter7525 = new System.Windows.Forms.ToolStripMenuItem();
            this.miSpliter1000 = new System.Windows.Forms.ToolStripMenuItem();
            this.tbCommande = new System.Windows.Forms.Panel();
            this.cmFiltres = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.pbLogo = new System.Windows.Forms.PictureBox();
            this.cmFolder = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.fcFilter = new FilterControl();
            this.historyBar = new IxlaTra.Control.SmartPathBar();
            this.sbStatut.SuspendLayout();
            this.mnuMain.SuspendLayout();
            this.pnGauche.SuspendLayout();
            this.cmNotify.SuspendLayout();
            this.cmSplitter.SuspendLayout();
            this.tbCommande.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // sbStatut
            // 
            this.sbStatut.AutoSize = false;
            this.sbStatut.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sbStatutDisque});
            this.sbStatut.Location = new System.Drawing.Point(2, 480);
            this.sbStatut.Name = "sbStatut";
            this.sbStatut.Size = new System.Drawing.Size(126, 22);
            this.sbStatut.SizingGrip = false;
            this.sbStatut.TabIndex = 0;
            // 
            // sbStatutDisque
            // 
            this.sbStatutDisque.Name = "sbStatutDisque";
            this.sbStatutDisque.Size = new System.Drawing.Size(0, 17);
            this.sbStatutDisque.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // mnuMain
            // 
            this.mnuMain.BackColor = System.Drawing.SystemColors.MenuBar;
            this.mnuMain.GripMargin = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.mnuMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miFichier,
            this.miEdition,
            this.miNavigation,
            this.miAffichage,
            this.miFavoris,
            this.miHistorique,
            this.miOutils,
            this.miInfo});
            this.mnuMain.Location = new System.Drawing.Point(0, 0);
            this.mnuMain.Name = "mnuMain";
            this.mnuMain.Padding = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.mnuMain.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.mnuMain.Size = new System.Drawing.Size(988, 24);
            this.mnuMain.TabIndex = 1;
            this.mnuMain.Text = "menuStrip1";
            this.mnuMain.Paint += new System.Windows.Forms.PaintEventHandler(this.mnuMain_Paint);
            // 
            // miFichier
            // 
            this.miFichier.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miNouveauFichier,
            this.miNouveauDossier,
            this.toolStripSeparator12,
            this.miOuvrir,
            this.miOuvriAvec,
            this.miRaccourci,
            this.miCompresser,
            this.miDecompresser,
            this.miExploreArchive,
            this.miEditer,
            this.miSupprimer,
            this.miPoubelle,
            this.miAttributs,
            this.miRedimensionner,
            this.miProprietes,
            this.miImprimer,
            this.miPlugins,
            this.miEnvoyerVers,
            this.toolStripSeparator15,
            this.miGenererCrc,
            this.miControlerCrc,
            this.miCrypter,
            this.miDecrypter,
            this.toolStripSeparator14,
            this.miFractionner,
            this.miRecombiner,
            this.toolStripSeparator13,
            this.miPrompt,
            this.miCalculerTailleDossiers,
            this.miViderDossier,
            this.miAplatir,
            this.miPartager,
            this.toolStripSeparator9,
            this.miQuitter});
            this.miFichier.Name = "miFichier";
            this.miFichier.Size = new System.Drawing.Size(54, 20);
            this.miFichier.Tag = "fichier";
            this.miFichier.Text = "Fichier";
            this.miFichier.DropDownOpening += new System.EventHandler(this.miFichier_DropDownOpening);
            // 
            // miNouveauFichier
            // 
            this.miNouveauFichier.Image = ((System.Drawing.Image)(menuIcon.NewFile));
            this.miNouveauFichier.Name = "miNouveauFichier";
            this.miNouveauFichier.Size = new System.Drawing.Size(214, 22);
            this.miNouveauFichier.Text = "Nouveau fichier";
            this.miNouveauFichier.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // miNouveauDossier
            // 
            this.miNouveauDossier.Image = ((System.Drawing.Image)(menuIcon.NewFolder));
            this.miNouveauDossier.Name = "miNouveauDossier";
            this.miNouveauDossier.Size = new System.Drawing.Size(214, 22);
            this.miNouveauDossier.Text = "Nouveau dossier";
            this.miNouveauDossier.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            this.toolStripSeparator12.Size = new System.Drawing.Size(211, 6);
            // 
            // miOuvrir
            // 
            this.miOuvrir.Image = ((System.Drawing.Image)(menuIcon.ouvrir));
            this.miOuvrir.Name = "miOuvrir";
            this.miOuvrir.Size = new System.Drawing.Size(214, 22);
            this.miOuvrir.Text = "Ouvrir";
            this.miOuvrir.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // miOuvriAvec
            // 
            this.miOuvriAvec.Image = ((System.Drawing.Image)(menuIcon.ouvriravec));
            this.miOuvriAvec.Name = "miOuvriAvec";
            this.miOuvriAvec.Size = new System.Drawing.Size(214, 22);
            this.miOuvriAvec.Text = "Ouvrir avec";
            this.miOuvriAvec.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // miRaccourci
            // 
            this.miRaccourci.Image = ((System.Drawing.Image)(menuIcon.shortcut1));
            this.miRaccourci.Name = "miRaccourci";
            this.miRaccourci.Size = new System.Drawing.Size(214, 22);
            this.miRaccourci.Text = "Créer un raccourci";
            this.miRaccourci.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // miCompresser
            // 
            this.miCompresser.Image = ((System.Drawing.Image)(menuIcon.compress));
            this.miCompresser.Name = "miCompresser";
            this.miCompresser.Size = new System.Drawing.Size(214, 22);
            this.miCompresser.Text = "Compresser";
            this.miCompresser.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // miDecompresser
            // 
            this.miDecompresser.Image = ((System.Drawing.Image)(menuIcon.unzip));
            this.miDecompresser.Name = "miDecompresser";
            this.miDecompresser.Size = new System.Drawing.Size(214, 22);
            this.miDecompresser.Text = "Décompresser";
            this.miDecompresser.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // miExploreArchive
            // 
            this.miExploreArchive.Image = ((System.Drawing.Image)(menuIcon.explorearchive));
            this.miExploreArchive.Name = "miExploreArchive";
            this.miExploreArchive.Size = new System.Drawing.Size(214, 22);
            this.miExploreArchive.Text = "Explorer l\'archive";
            this.miExploreArchive.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // miEditer
            // 
            this.miEditer.Image = ((System.Drawing.Image)(menuIcon.EditFile));
            this.miEditer.Name = "miEditer";
            this.miEditer.Size = new System.Drawing.Size(214, 22);
            this.miEditer.Text = "Editer";
            this.miEditer.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // miSupprimer
            // 
            this.miSupprimer.Image = ((System.Drawing.Image)(menuIcon.Delete));
            this.miSupprimer.Name = "miSupprimer";
            this.miSupprimer.Size = new System.Drawing.Size(214, 22);
            this.miSupprimer.Text = "Supprimer";
            this.miSupprimer.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // miPoubelle
            // 
            this.miPoubelle.Image = ((System.Drawing.Image)(menuIcon.SendToBin));
            this.miPoubelle.Name = "miPoubelle";
            this.miPoubelle.Size = new System.Drawing.Size(214, 22);
            this.miPoubelle.Text = "Envoyer dans la corbeille";
            this.miPoubelle.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // miAttributs
            // 
            this.miAttributs.Image = ((System.Drawing.Image)(menuIcon.attributs));
            this.miAttributs.Name = "miAttributs";
            this.miAttributs.Size = new System.Drawing.Size(214, 22);
            this.miAttributs.Text = "Changer les attributs";
            this.miAttributs.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // miRedimensionner
            // 
            this.miRedimensionner.Image = ((System.Drawing.Image)(menuIcon.redimphoto));
            this.miRedimensionner.Name = "miRedimensionner";
            this.miRedimensionner.Size = new System.Drawing.Size(214, 22);
            this.miRedimensionner.Text = "Redimensionner / tourner";
            this.miRedimensionner.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // miProprietes
            // 
            this.miProprietes.Image = ((System.Drawing.Image)(menuIcon.Properties));
            this.miProprietes.Name = "miProprietes";
            this.miProprietes.Size = new System.Drawing.Size(214, 22);
            this.miProprietes.Text = "Propriétés";
            this.miProprietes.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // miImprimer
            // 
            this.miImprimer.Image = ((System.Drawing.Image)(menuIcon.PrintHS));
            this.miImprimer.Name = "miImprimer";
            this.miImprimer.Size = new System.Drawing.Size(214, 22);
            this.miImprimer.Text = "Imprimer";
            this.miImprimer.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // miPlugins
            // 
            this.miPlugins.Image = ((System.Drawing.Image)(menuIcon.plugin));
            this.miPlugins.Name = "miPlugins";
            this.miPlugins.Size = new System.Drawing.Size(214, 22);
            this.miPlugins.Text = "Plugins";
            // 
            // miEnvoyerVers
            // 
            this.miEnvoyerVers.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miEnvoyerVersSelectApp,
            this.toolStripSeparator19,
            this.miEnvoyerVersBureau,
            this.miEnvoyerVersMail,
            this.miEnvoyerVersPanier});
            this.miEnvoyerVers.Image = ((System.Drawing.Image)(menuIcon.envoyervers));
            this.miEnvoyerVers.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.miEnvoyerVers.Name = "miEnvoyerVers";
            this.miEnvoyerVers.Size = new System.Drawing.Size(214, 22);
            this.miEnvoyerVers.Text = "Envoyer vers";
            // 
            // miEnvoyerVersSelectApp
            // 
            this.miEnvoyerVersSelectApp.Name = "miEnvoyerVersSelectApp";
            this.miEnvoyerVersSelectApp.Size = new System.Drawing.Size(224, 22);
            this.miEnvoyerVersSelectApp.Text = "Sélectionner une application";
            this.miEnvoyerVersSelectApp.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // toolStripSeparator19
            // 
            this.toolStripSeparator19.Name = "toolStripSeparator19";
            this.toolStripSeparator19.Size = new System.Drawing.Size(221, 6);
            // 
            // miEnvoyerVersBureau
            // 
            this.miEnvoyerVersBureau.Name = "miEnvoyerVersBureau";
            this.miEnvoyerVersBureau.Size = new System.Drawing.Size(224, 22);
            this.miEnvoyerVersBureau.Text = "Bureau";
            this.miEnvoyerVersBureau.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // miEnvoyerVersMail
            // 
            this.miEnvoyerVersMail.Name = "miEnvoyerVersMail";
            this.miEnvoyerVersMail.Size = new System.Drawing.Size(224, 22);
            this.miEnvoyerVersMail.Text = "Destinataire mail";
            this.miEnvoyerVersMail.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // miEnvoyerVersPanier
            // 
            this.miEnvoyerVersPanier.Image = ((System.Drawing.Image)(menuIcon.panieradd));
            this.miEnvoyerVersPanier.Name = "miEnvoyerVersPanier";
            this.miEnvoyerVersPanier.Size = new System.Drawing.Size(224, 22);
            this.miEnvoyerVersPanier.Text = "Panier";
            this.miEnvoyerVersPanier.Visible = false;
            // 
            // toolStripSeparator15
            // 
            this.toolStripSeparator15.Name = "toolStripSeparator15";
            this.toolStripSeparator15.Size = new System.Drawing.Size(211, 6);
            // 
            // miGenererCrc
            // 
            this.miGenererCrc.Image = ((System.Drawing.Image)(menuIcon.MakeCrc));
            this.miGenererCrc.Name = "miGenererCrc";
            this.miGenererCrc.Size = new System.Drawing.Size(214, 22);
            this.miGenererCrc.Text = "Générer CRC32, MD5";
            this.miGenererCrc.Click += new System.EventHandler(this.miGenererCrc_Click);
            // 
            // miControlerCrc
            // 
            this.miControlerCrc.Image = ((System.Drawing.Image)(menuIcon.ControlCrc));
            this.miControlerCrc.Name = "miControlerCrc";
            this.miControlerCrc.Size = new System.Drawing.Size(214, 22);
            this.miControlerCrc.Text = "Contrôler CRC32, MD5";
            this.miControlerCrc.Click += new System.EventHandler(this.miControlerCrc_Click);
            // 
            // miCrypter
            // 
            this.miCrypter.Image = ((System.Drawing.Image)(menuIcon.crypt));
            this.miCrypter.Name = "miCrypter";
            this.miCrypter.Size = new System.Drawing.Size(214, 22);
            this.miCrypter.Text = "Crypter";
            this.miCrypter.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // miDecrypter
            // 
            this.miDecrypter.Image = ((System.Drawing.Image)(menuIcon.decrypt));
            this.miDecrypter.Name = "miDecrypter";
            this.miDecrypter.Size = new System.Drawing.Size(214, 22);
            this.miDecrypter.Text = "Décrypter";
            this.miDecrypter.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // toolStripSeparator14
            // 
            this.toolStripSeparator14.Name = "toolStripSeparator14";
            this.toolStripSeparator14.Size = new System.Drawing.Size(211, 6);
            // 
            // miFractionner
            // 
            this.miFractionner.Image = ((System.Drawing.Image)(menuIcon.Fractionner));
            this.miFractionner.Name = "miFractionner";
            this.miFractionner.Size = new System.Drawing.Size(214, 22);
            this.miFractionner.Text = "Fractionner";
            this.miFractionner.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // miRecombiner
            // 
            this.miRecombiner.Image = ((System.Drawing.Image)(menuIcon.Recomposer));
            this.miRecombiner.Name = "miRecombiner";
            this.miRecombiner.Size = new System.Drawing.Size(214, 22);
            this.miRecombiner.Text = "Recombiner";
            this.miRecombiner.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // toolStripSeparator13
            // 
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            this.toolStripSeparator13.Size = new System.Drawing.Size(211, 6);
            // 
            // miPrompt
            // 
            this.miPrompt.Image = ((System.Drawing.Image)(menuIcon.Prompt));
            this.miPrompt.Name = "miPrompt";
            this.miPrompt.Size = new System.Drawing.Size(214, 22);
            this.miPrompt.Text = "Prompt";
            this.miPrompt.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // miCalculerTailleDossiers
            // 
            this.miCalculerTailleDossiers.Image = ((System.Drawing.Image)(menuIcon.GetFolderSize));
            this.miCalculerTailleDossiers.Name = "miCalculerTailleDossiers";
            this.miCalculerTailleDossiers.Size = new System.Drawing.Size(214, 22);
            this.miCalculerTailleDossiers.Text = "Calculer la taille du dossier";
            this.miCalculerTailleDossiers.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // miViderDossier
            // 
            this.miViderDossier.Image = ((System.Drawing.Image)(menuIcon.ClearFolder));
            this.miViderDossier.Name = "miViderDossier";
            this.miViderDossier.Size = new System.Drawing.Size(214, 22);
            this.miViderDossier.Text = "Vider le dossier";
            this.miViderDossier.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // miAplatir
            // 
            this.miAplatir.Image = ((System.Drawing.Image)(menuIcon.aplatir));
            this.miAplatir.Name = "miAplatir";
            this.miAplatir.Size = new System.Drawing.Size(214, 22);
            this.miAplatir.Text = "Aplatir";
            this.miAplatir.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // miPartager
            // 
            this.miPartager.Image = ((System.Drawing.Image)(menuIcon.partager));
            this.miPartager.Name = "miPartager";
            this.miPartager.Size = new System.Drawing.Size(214, 22);
            this.miPartager.Text = "Partager";
            this.miPartager.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(211, 6);
            // 
            // miQuitter
            // 
            this.miQuitter.Image = ((System.Drawing.Image)(menuIcon.quitter));
            this.miQuitter.Name = "miQuitter";
            this.miQuitter.Size = new System.Drawing.Size(214, 22);
            this.miQuitter.Tag = "quitter";
            this.miQuitter.Text = "&Quitter";
            this.miQuitter.Click += new System.EventHandler(this.miQuitter_Click);
            // 
            // miEdition
            // 
            this.miEdition.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miUndo,
            this.miCouper,
            this.miCopier,
            this.miColler,
            this.toolStripSeparator10,
            this.miCopierListeDroite,
            this.miCopierListeGauche,
            this.miCopierVersDossier,
            this.miDeplacerListeDroite,
            this.miDeplacerListeGauche,
            this.miDeplacerVersDossier,
            this.toolStripSeparator1,
            this.miToutSelectionner,
            this.miSelectionExtension,
            this.miSelectionFichiers,
            this.miSelectionInverse,
            this.miSelectionIdentique,
            this.toolStripSeparator18,
            this.miEnregistrerSelection,
            this.miChargerSelection,
            this.toolStripSeparator17,
            this.miSelectionCheminNomClipboard,
            this.miSelectionNomClipboard,
            this.miSelectionCheminClipboard});
            this.miEdition.Name = "miEdition";
            this.miEdition.Size = new System.Drawing.Size(56, 20);
            this.miEdition.Tag = "edition";
            this.miEdition.Text = "&Edition";
            this.miEdition.DropDownOpening += new System.EventHandler(this.miEdition_DropDownOpening);
            // 
            // miUndo
            // 
            this.miUndo.Image = ((System.Drawing.Image)(menuIcon.Edit_UndoHS));
            this.miUndo.Name = "miUndo";
            this.miUndo.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z)));
            this.miUndo.Size = new System.Drawing.Size(389, 22);
            this.miUndo.Text = "Annuler";
            this.miUndo.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // miCouper
            // 
            this.miCouper.Image = ((System.Drawing.Image)(menuIcon.Cut));
            this.miCouper.Name = "miCouper";
            this.miCouper.Size = new System.Drawing.Size(389, 22);
            this.miCouper.Tag = "couper";
            this.miCouper.Text = "Couper";
            this.miCouper.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // miCopier
            // 
            this.miCopier.Image = ((System.Drawing.Image)(menuIcon.Copy));
            this.miCopier.Name = "miCopier";
            this.miCopier.Size = new System.Drawing.Size(389, 22);
            this.miCopier.Tag = "copier";
            this.miCopier.Text = "Copier";
            this.miCopier.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // miColler
            // 
            this.miColler.Image = ((System.Drawing.Image)(menuIcon.Paste));
            this.miColler.Name = "miColler";
            this.miColler.Size = new System.Drawing.Size(389, 22);
            this.miColler.Tag = "coller";
            this.miColler.Text = "Coller";
            this.miColler.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(386, 6);
            // 
            // miCopierListeDroite
            // 
            this.miCopierListeDroite.Image = ((System.Drawing.Image)(menuIcon.Copy2right));
            this.miCopierListeDroite.Name = "miCopierListeDroite";
            this.miCopierListeDroite.Size = new System.Drawing.Size(389, 22);
            this.miCopierListeDroite.Tag = "copierlistedroite";
            this.miCopierListeDroite.Text = "Copier vers la liste de droite";
            this.miCopierListeDroite.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // miCopierListeGauche
            // 
            this.miCopierListeGauche.Image = ((System.Drawing.Image)(menuIcon.Copy2left));
            this.miCopierListeGauche.Name = "miCopierListeGauche";
            this.miCopierListeGauche.Size = new System.Drawing.Size(389, 22);
            this.miCopierListeGauche.Tag = "copierlistegauche";
            this.miCopierListeGauche.Text = "Copier vers la liste de gauche";
            this.miCopierListeGauche.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // miCopierVersDossier
            // 
            this.miCopierVersDossier.Image = ((System.Drawing.Image)(menuIcon.Copyinfolder));
            this.miCopierVersDossier.Name = "miCopierVersDossier";
            this.miCopierVersDossier.Size = new System.Drawing.Size(389, 22);
            this.miCopierVersDossier.Tag = "copierversdossier";
            this.miCopierVersDossier.Text = "Copier vers un dossier";
            this.miCopierVersDossier.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // miDeplacerListeDroite
            // 
            this.miDeplacerListeDroite.Image = ((System.Drawing.Image)(menuIcon.DoubleRightArrowHS));
            this.miDeplacerListeDroite.Name = "miDeplacerListeDroite";
            this.miDeplacerListeDroite.Size = new System.Drawing.Size(389, 22);
            this.miDeplacerListeDroite.Text = "Déplacer vers la liste de droite";
            this.miDeplacerListeDroite.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // miDeplacerListeGauche
            // 
            this.miDeplacerListeGauche.Image = ((System.Drawing.Image)(menuIcon.DoubleLeftArrowHS));
            this.miDeplacerListeGauche.Name = "miDeplacerListeGauche";
            this.miDeplacerListeGauche.Size = new System.Drawing.Size(389, 22);
            this.miDeplacerListeGauche.Text = "Déplacer vers la liste de gauche";
            this.miDeplacerListeGauche.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // miDeplacerVersDossier
            // 
            this.miDeplacerVersDossier.Image = ((System.Drawing.Image)(menuIcon.Move2Folder));
            this.miDeplacerVersDossier.Name = "miDeplacerVersDossier";
            this.miDeplacerVersDossier.Size = new System.Drawing.Size(389, 22);
            this.miDeplacerVersDossier.Tag = "deplacerversdossier";
            this.miDeplacerVersDossier.Text = "Déplacer vers un dossier";
            this.miDeplacerVersDossier.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(386, 6);
            // 
            // miToutSelectionner
            // 
            this.miToutSelectionner.Image = ((System.Drawing.Image)(menuIcon.selectall));
            this.miToutSelectionner.Name = "miToutSelectionner";
            this.miToutSelectionner.Size = new System.Drawing.Size(389, 22);
            this.miToutSelectionner.Tag = "toutselectionner";
            this.miToutSelectionner.Text = "Tout sélectionner";
            this.miToutSelectionner.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // miSelectionExtension
            // 
            this.miSelectionExtension.Image = ((System.Drawing.Image)(menuIcon.selectext));
            this.miSelectionExtension.Name = "miSelectionExtension";
            this.miSelectionExtension.Size = new System.Drawing.Size(389, 22);
            this.miSelectionExtension.Tag = "selectionextensionidentique";
            this.miSelectionExtension.Text = "Sélectionner les extensions identiques";
            this.miSelectionExtension.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // miSelectionFichiers
            // 
            this.miSelectionFichiers.Image = ((System.Drawing.Image)(menuIcon.selectfile));
            this.miSelectionFichiers.Name = "miSelectionFichiers";
            this.miSelectionFichiers.Size = new System.Drawing.Size(389, 22);
            this.miSelectionFichiers.Text = "Sélectionner uniquement les fichiers";
            this.miSelectionFichiers.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // miSelectionInverse
            // 
            this.miSelectionInverse.Image = ((System.Drawing.Image)(menuIcon.selectinvert));
            this.miSelectionInverse.Name = "miSelectionInverse";
            this.miSelectionInverse.Size = new System.Drawing.Size(389, 22);
            this.miSelectionInverse.Tag = "inverserselection";
            this.miSelectionInverse.Text = "Inverser la sélection";
            this.miSelectionInverse.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // miSelectionIdentique
            // 
            this.miSelectionIdentique.Image = ((System.Drawing.Image)(menuIcon.selectindentique));
            this.miSelectionIdentique.Name = "miSelectionIdentique";
            this.miSelectionIdentique.Size = new System.Drawing.Size(389, 22);
            this.miSelectionIdentique.Text = "Sélection identique dans l\'autre panneau";
            this.miSelectionIdentique.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // toolStripSeparator18
            // 
            this.toolStripSeparator18.Name = "toolStripSeparator18";
            this.toolStripSeparator18.Size = new System.Drawing.Size(386, 6);
            // 
            // miEnregistrerSelection
            // 
            this.miEnregistrerSelection.Image = ((System.Drawing.Image)(menuIcon.saveselection));
            this.miEnregistrerSelection.Name = "miEnregistrerSelection";
            this.miEnregistrerSelection.Size = new System.Drawing.Size(389, 22);
            this.miEnregistrerSelection.Text = "Enregistrer la sélection dans un fichier";
            this.miEnregistrerSelection.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // miChargerSelection
            // 
            this.miChargerSelection.Image = ((System.Drawing.Image)(menuIcon.LoadSelection));
            this.miChargerSelection.Name = "miChargerSelection";
            this.miChargerSelection.Size = new System.Drawing.Size(389, 22);
            this.miChargerSelection.Text = "Charger la sélection depuis un fichier";
            this.miChargerSelection.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // toolStripSeparator17
            // 
            this.toolStripSeparator17.Name = "toolStripSeparator17";
            this.toolStripSeparator17.Size = new System.Drawing.Size(386, 6);
            // 
            // miSelectionCheminNomClipboard
            // 
            this.miSelectionCheminNomClipboard.Image = ((System.Drawing.Image)(menuIcon.Copy));
            this.miSelectionCheminNomClipboard.Name = "miSelectionCheminNomClipboard";
            this.miSelectionCheminNomClipboard.Size = new System.Drawing.Size(389, 22);
            this.miSelectionCheminNomClipboard.Text = "Copier le chemin et le nom du fichier dans le presse-papiers";
            this.miSelectionCheminNomClipboard.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // miSelectionNomClipboard
            // 
            this.miSelectionNomClipboard.Image = ((System.Drawing.Image)(menuIcon.Copy));
            this.miSelectionNomClipboard.Name = "miSelectionNomClipboard";
            this.miSelectionNomClipboard.Size = new System.Drawing.Size(389, 22);
            this.miSelectionNomClipboard.Text = "Copier le nom du fichier dans le presse-papiers";
            this.miSelectionNomClipboard.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // miSelectionCheminClipboard
            // 
            this.miSelectionCheminClipboard.Image = ((System.Drawing.Image)(menuIcon.Copy));
            this.miSelectionCheminClipboard.Name = "miSelectionCheminClipboard";
            this.miSelectionCheminClipboard.Size = new System.Drawing.Size(389, 22);
            this.miSelectionCheminClipboard.Text = "Copier le chemin dans le presse-papiers";
            this.miSelectionCheminClipboard.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // miNavigation
            // 
            this.miNavigation.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miNouvelOnglet,
            this.miFermerOnglet,
            this.miFermerOngletTous,
            this.toolStripSeparator4,
            this.miActualiser,
            this.miPosteDeTravail,
            this.miRemonterDossierParent,
            this.miAllerDossierPrecedent,
            this.miAllerDossierSuivant,
            this.miAllerRacine,
            this.miOpenFolderOtherPanel,
            this.toolStripSeparator5,
            this.miConnecterLecteur,
            this.miDeconnecterLecteur,
            this.miActualiserLecteur,
            this.miMasquerLecteur,
            this.toolStripSeparator6,
            this.miComparerDossier,
            this.miArborescence,
            this.miSurveillandeDossier,
            this.miVerrouAscendant,
            this.miVerrouDescendant,
            this.toolStripSeparator21,
            this.miMemOnglet,
            this.miOrganiserTabFav});
            this.miNavigation.Name = "miNavigation";
            this.miNavigation.Size = new System.Drawing.Size(77, 20);
            this.miNavigation.Tag = "navigation";
            this.miNavigation.Text = "&Navigation";
            this.miNavigation.DropDownOpening += new System.EventHandler(this.miNavigation_DropDownOpening);
            // 
            // miNouvelOnglet
            // 
            this.miNouvelOnglet.Image = ((System.Drawing.Image)(menuIcon.NewTab));
            this.miNouvelOnglet.Name = "miNouvelOnglet";
            this.miNouvelOnglet.Size = new System.Drawing.Size(271, 22);
            this.miNouvelOnglet.Text = "Nouvel onglet";
            this.miNouvelOnglet.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // miFermerOnglet
            // 
            this.miFermerOnglet.Image = ((System.Drawing.Image)(menuIcon.CloseTab));
            this.miFermerOnglet.Name = "miFermerOnglet";
            this.miFermerOnglet.Size = new System.Drawing.Size(271, 22);
            this.miFermerOnglet.Text = "Fermer l\'onglet actif";
            this.miFermerOnglet.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // miFermerOngletTous
            // 
            this.miFermerOngletTous.Image = ((System.Drawing.Image)(menuIcon.CloseAllTab));
            this.miFermerOngletTous.Name = "miFermerOngletTous";
            this.miFermerOngletTous.Size = new System.Drawing.Size(271, 22);
            this.miFermerOngletTous.Text = "Fermes tous les onglets";
            this.miFermerOngletTous.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(268, 6);
            // 
            // miActualiser
            // 
            this.miActualiser.Image = ((System.Drawing.Image)(menuIcon.Refresh));
            this.miActualiser.Name = "miActualiser";
            this.miActualiser.Size = new System.Drawing.Size(271, 22);
            this.miActualiser.Text = "Actualiser l\'onglet actif";
            this.miActualiser.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // miPosteDeTravail
            // 
            this.miPosteDeTravail.Name = "miPosteDeTravail";
            this.miPosteDeTravail.Size = new System.Drawing.Size(271, 22);
            this.miPosteDeTravail.Text = "Poste de travail";
            this.miPosteDeTravail.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // miRemonterDossierParent
            // 
            this.miRemonterDossierParent.Image = ((System.Drawing.Image)(menuIcon.GoParentFolder));
            this.miRemonterDossierParent.Name = "miRemonterDossierParent";
            this.miRemonterDossierParent.Size = new System.Drawing.Size(271, 22);
            this.miRemonterDossierParent.Text = "Remonter au dossier parent";
            this.miRemonterDossierParent.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // miAllerDossierPrecedent
            // 
            this.miAllerDossierPrecedent.Image = ((System.Drawing.Image)(menuIcon.GoLast));
            this.miAllerDossierPrecedent.Name = "miAllerDossierPrecedent";
            this.miAllerDossierPrecedent.Size = new System.Drawing.Size(271, 22);
            this.miAllerDossierPrecedent.Text = "Dossier Précédent";
            this.miAllerDossierPrecedent.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // miAllerDossierSuivant
            // 
            this.miAllerDossierSuivant.Image = ((System.Drawing.Image)(menuIcon.GoNext));
            this.miAllerDossierSuivant.Name = "miAllerDossierSuivant";
            this.miAllerDossierSuivant.Size = new System.Drawing.Size(271, 22);
            this.miAllerDossierSuivant.Text = "Dossier suivant";
            this.miAllerDossierSuivant.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // miAllerRacine
            // 
            this.miAllerRacine.Image = ((System.Drawing.Image)(menuIcon.GoRoot));
            this.miAllerRacine.Name = "miAllerRacine";
            this.miAllerRacine.Size = new System.Drawing.Size(271, 22);
            this.miAllerRacine.Text = "Aller à la racine";
            this.miAllerRacine.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // miOpenFolderOtherPanel
            // 
            this.miOpenFolderOtherPanel.Image = ((System.Drawing.Image)(MyFinder.Properties.Resources.openotherpanel));
            this.miOpenFolderOtherPanel.Name = "miOpenFolderOtherPanel";
            this.miOpenFolderOtherPanel.Size = new System.Drawing.Size(271, 22);
            this.miOpenFolderOtherPanel.Text = "Ouvre le dossier dans l\'autre panneau";
            this.miOpenFolderOtherPanel.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(268, 6);
            // 
            // miConnecterLecteur
            // 
            this.miConnecterLecteur.Image = ((System.Drawing.Image)(menuIcon.ConnectDrive));
            this.miConnecterLecteur.Name = "miConnecterLecteur";
            this.miConnecterLecteur.Size = new System.Drawing.Size(271, 22);
            this.miConnecterLecteur.Text = "Connecter un lecteur réseau";
            this.miConnecterLecteur.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // miDeconnecterLecteur
            // 
            this.miDeconnecterLecteur.Image = ((System.Drawing.Image)(menuIcon.DisconnectDrive));
            this.miDeconnecterLecteur.Name = "miDeconnecterLecteur";
            this.miDeconnecterLecteur.Size = new System.Drawing.Size(271, 22);
            this.miDeconnecterLecteur.Text = "Déconnecter un lecteur réseau";
            this.miDeconnecterLecteur.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // miActualiserLecteur
            // 
            this.miActualiserLecteur.Image = ((System.Drawing.Image)(resources.GetObject("miActualiserLecteur.Image")));
            this.miActualiserLecteur.Name = "miActualiserLecteur";
            this.miActualiserLecteur.Size = new System.Drawing.Size(271, 22);
            this.miActualiserLecteur.Text = "Actualiser la liste des lecteurs";
            this.miActualiserLecteur.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // miMasquerLecteur
            // 
            this.miMasquerLecteur.Image = ((System.Drawing.Image)(menuIcon.HideDriveList));
            this.miMasquerLecteur.Name = "miMasquerLecteur";
            this.miMasquerLecteur.Size = new System.Drawing.Size(271, 22);
            this.miMasquerLecteur.Text = "Masquer la liste des disques";
            this.miMasquerLecteur.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(268, 6);
            // 
            // miComparerDossier
            // 
            this.miComparerDossier.Image = ((System.Drawing.Image)(menuIcon.CompareFolder));
            this.miComparerDossier.Name = "miComparerDossier";
            this.miComparerDossier.Size = new System.Drawing.Size(271, 22);
            this.miComparerDossier.Text = "Comparer les dossiers";
            this.miComparerDossier.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // miArborescence
            // 
            this.miArborescence.Image = ((System.Drawing.Image)(menuIcon.arbo));
            this.miArborescence.Name = "miArborescence";
            this.miArborescence.Size = new System.Drawing.Size(271, 22);
            this.miArborescence.Text = "Afficher l\'arborscence";
            this.miArborescence.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // miSurveillandeDossier
            // 
            this.miSurveillandeDossier.Image = ((System.Drawing.Image)(menuIcon.logfolder));
            this.miSurveillandeDossier.Name = "miSurveillandeDossier";
            this.miSurveillandeDossier.Size = new System.Drawing.Size(271, 22);
            this.miSurveillandeDossier.Text = "Surveiller le dossier";
            this.miSurveillandeDossier.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // miVerrouAscendant
            // 
            this.miVerrouAscendant.Image = ((System.Drawing.Image)(menuIcon.verrouasc));
            this.miVerrouAscendant.Name = "miVerrouAscendant";
            this.miVerrouAscendant.Size = new System.Drawing.Size(271, 22);
            this.miVerrouAscendant.Text = "Verrouiller l\'onglet asc";
            this.miVerrouAscendant.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // miVerrouDescendant
            // 
            this.miVerrouDescendant.Image = ((System.Drawing.Image)(menuIcon.verroudesc));
            this.miVerrouDescendant.Name = "miVerrouDescendant";
            this.miVerrouDescendant.Size = new System.Drawing.Size(271, 22);
            this.miVerrouDescendant.Text = "Verrouiller l\'onglet desc";
            this.miVerrouDescendant.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // toolStripSeparator21
            // 
            this.toolStripSeparator21.Name = "toolStripSeparator21";
            this.toolStripSeparator21.Size = new System.Drawing.Size(268, 6);
            // 
            // miMemOnglet
            // 
            this.miMemOnglet.Image = ((System.Drawing.Image)(menuIcon.savetabs));
            this.miMemOnglet.Name = "miMemOnglet";
            this.miMemOnglet.Size = new System.Drawing.Size(271, 22);
            this.miMemOnglet.Text = "Mémoriser les onglets";
            this.miMemOnglet.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // miOrganiserTabFav
            // 
            this.miOrganiserTabFav.Image = ((System.Drawing.Image)(MyFinder.Properties.Resources.organizefolder));
            this.miOrganiserTabFav.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.miOrganiserTabFav.Name = "miOrganiserTabFav";
            this.miOrganiserTabFav.Size = new System.Drawing.Size(271, 22);
            this.miOrganiserTabFav.Text = "Organiser les favoris d\'onglets";
            this.miOrganiserTabFav.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // miAffichage
            // 
            this.miAffichage.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miPanneauUn,
            this.miPanneauDeuxPortrait,
            this.miPanneauPaysage,
            this.miPanneauTrois,
            this.miPanneauInverser,
            this.toolStripSeparator2,
            this.miModePhoto,
            this.miAfficherPanier,
            this.toolStripSeparator3,
            this.miRedimensionColonne,
            this.toolStripSeparator20,
            this.miShowHiddenFile,
            this.miShowSystemFile});
            this.miAffichage.Name = "miAffichage";
            this.miAffichage.Size = new System.Drawing.Size(70, 20);
            this.miAffichage.Text = "Affichage";
            this.miAffichage.DropDownOpening += new System.EventHandler(this.miAffichage_DropDownOpening);
            // 
            // miPanneauUn
            // 
            this.miPanneauUn.Image = ((System.Drawing.Image)(menuIcon.Panel1));
            this.miPanneauUn.Name = "miPanneauUn";
            this.miPanneauUn.Size = new System.Drawing.Size(228, 22);
            this.miPanneauUn.Text = "1 panneau";
            this.miPanneauUn.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // miPanneauDeuxPortrait
            // 
            this.miPanneauDeuxPortrait.Image = ((System.Drawing.Image)(menuIcon.Panel2Portrait));
            this.miPanneauDeuxPortrait.Name = "miPanneauDeuxPortrait";
            this.miPanneauDeuxPortrait.Size = new System.Drawing.Size(228, 22);
            this.miPanneauDeuxPortrait.Text = "2 panneaux en portrait";
            this.miPanneauDeuxPortrait.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // miPanneauPaysage
            // 
            this.miPanneauPaysage.Image = ((System.Drawing.Image)(menuIcon.Panel2Landscape));
            this.miPanneauPaysage.Name = "miPanneauPaysage";
            this.miPanneauPaysage.Size = new System.Drawing.Size(228, 22);
            this.miPanneauPaysage.Text = "2 panneaux en paysage";
            this.miPanneauPaysage.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // miPanneauTrois
            // 
            this.miPanneauTrois.Image = ((System.Drawing.Image)(menuIcon.Panel3));
            this.miPanneauTrois.Name = "miPanneauTrois";
            this.miPanneauTrois.Size = new System.Drawing.Size(228, 22);
            this.miPanneauTrois.Text = "3 panneaux";
            this.miPanneauTrois.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // miPanneauInverser
            // 
            this.miPanneauInverser.Image = ((System.Drawing.Image)(menuIcon.InvertPanel));
            this.miPanneauInverser.Name = "miPanneauInverser";
            this.miPanneauInverser.Size = new System.Drawing.Size(228, 22);
            this.miPanneauInverser.Text = "Inverser les panneaux";
            this.miPanneauInverser.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(225, 6);
            // 
            // miModePhoto
            // 
            this.miModePhoto.Image = ((System.Drawing.Image)(menuIcon.PictureMode));
            this.miModePhoto.Name = "miModePhoto";
            this.miModePhoto.Size = new System.Drawing.Size(228, 22);
            this.miModePhoto.Text = "Mode photo";
            this.miModePhoto.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // miAfficherPanier
            // 
            this.miAfficherPanier.Image = ((System.Drawing.Image)(menuIcon.panier));
            this.miAfficherPanier.Name = "miAfficherPanier";
            this.miAfficherPanier.Size = new System.Drawing.Size(228, 22);
            this.miAfficherPanier.Text = "Panier";
            this.miAfficherPanier.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(225, 6);
            // 
            // miRedimensionColonne
            // 
            this.miRedimensionColonne.Image = ((System.Drawing.Image)(menuIcon.RedimColumn));
            this.miRedimensionColonne.Name = "miRedimensionColonne";
            this.miRedimensionColonne.Size = new System.Drawing.Size(228, 22);
            this.miRedimensionColonne.Text = "Redimensionner les colonnes";
            this.miRedimensionColonne.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // toolStripSeparator20
            // 
            this.toolStripSeparator20.Name = "toolStripSeparator20";
            this.toolStripSeparator20.Size = new System.Drawing.Size(225, 6);
            // 
            // miShowHiddenFile
            // 
            this.miShowHiddenFile.Image = ((System.Drawing.Image)(MyFinder.Properties.Resources.showhidden));
            this.miShowHiddenFile.Name = "miShowHiddenFile";
            this.miShowHiddenFile.Size = new System.Drawing.Size(228, 22);
            this.miShowHiddenFile.Text = "Afficher les fichiers cachés";
            this.miShowHiddenFile.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // miShowSystemFile
            // 
            this.miShowSystemFile.Image = ((System.Drawing.Image)(menuIcon.fichiersystem));
            this.miShowSystemFile.Name = "miShowSystemFile";
            this.miShowSystemFile.Size = new System.Drawing.Size(228, 22);
            this.miShowSystemFile.Text = "Afficher les fichiers systèmes";
            this.miShowSystemFile.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // miFavoris
            // 
            this.miFavoris.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miOrganiseFavoris,
            this.toolStripSeparator22});
            this.miFavoris.Name = "miFavoris";
            this.miFavoris.Size = new System.Drawing.Size(56, 20);
            this.miFavoris.Text = "Favoris";
            this.miFavoris.DropDownOpening += new System.EventHandler(this.miFavoris_DropDownOpening);
            // 
            // miOrganiseFavoris
            // 
            this.miOrganiseFavoris.Image = ((System.Drawing.Image)(MyFinder.Properties.Resources.bookmark));
            this.miOrganiseFavoris.Name = "miOrganiseFavoris";
            this.miOrganiseFavoris.Size = new System.Drawing.Size(180, 22);
            this.miOrganiseFavoris.Text = "Organiser les favoris";
            this.miOrganiseFavoris.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // toolStripSeparator22
            // 
            this.toolStripSeparator22.Name = "toolStripSeparator22";
            this.toolStripSeparator22.Size = new System.Drawing.Size(177, 6);
            // 
            // miHistorique
            // 
            this.miHistorique.Name = "miHistorique";
            this.miHistorique.Size = new System.Drawing.Size(74, 20);
            this.miHistorique.Text = "Historique";
            this.miHistorique.DropDownOpening += new System.EventHandler(this.miHistorique_DropDownOpening);
            // 
            // miOutils
            // 
            this.miOutils.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miRecherche,
            this.miRenommage,
            this.miEditTags,
            this.miComparaisonDossier,
            this.miTraitementLots,
            this.miComparaisonContenu,
            this.miFichierDuplique,
            this.miListPlugins,
            this.toolStripSeparator11,
            this.miConfiguration,
            this.miRaccourcisClavier});
            this.miOutils.Name = "miOutils";
            this.miOutils.Size = new System.Drawing.Size(50, 20);
            this.miOutils.Tag = "outils";
            this.miOutils.Text = "&Outils";
            this.miOutils.DropDownOpening += new System.EventHandler(this.miOutils_DropDownOpening);
            // 
            // miRecherche
            // 
            this.miRecherche.Image = ((System.Drawing.Image)(menuIcon.Search));
            this.miRecherche.Name = "miRecherche";
            this.miRecherche.Size = new System.Drawing.Size(215, 22);
            this.miRecherche.Text = "Recherche";
            this.miRecherche.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // miRenommage
            // 
            this.miRenommage.Image = ((System.Drawing.Image)(menuIcon.rename));
            this.miRenommage.Name = "miRenommage";
            this.miRenommage.Size = new System.Drawing.Size(215, 22);
            this.miRenommage.Text = "Renommage";
            this.miRenommage.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // miEditTags
            // 
            this.miEditTags.Image = ((System.Drawing.Image)(menuIcon.EditTag));
            this.miEditTags.Name = "miEditTags";
            this.miEditTags.Size = new System.Drawing.Size(215, 22);
            this.miEditTags.Text = "Edition des tags id3";
            this.miEditTags.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // miComparaisonDossier
            // 
            this.miComparaisonDossier.Image = ((System.Drawing.Image)(menuIcon.CompareFolder));
            this.miComparaisonDossier.Name = "miComparaisonDossier";
            this.miComparaisonDossier.Size = new System.Drawing.Size(215, 22);
            this.miComparaisonDossier.Text = "Synchronisation de dossier";
            this.miComparaisonDossier.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // miTraitementLots
            // 
            this.miTraitementLots.Image = ((System.Drawing.Image)(menuIcon.TraitementLot));
            this.miTraitementLots.Name = "miTraitementLots";
            this.miTraitementLots.Size = new System.Drawing.Size(215, 22);
            this.miTraitementLots.Text = "Traitement par lots";
            this.miTraitementLots.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // miComparaisonContenu
            // 
            this.miComparaisonContenu.Image = ((System.Drawing.Image)(menuIcon.compareversionsHS1));
            this.miComparaisonContenu.Name = "miComparaisonContenu";
            this.miComparaisonContenu.Size = new System.Drawing.Size(215, 22);
            this.miComparaisonContenu.Text = "Comparaison de contenu";
            this.miComparaisonContenu.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // miFichierDuplique
            // 
            this.miFichierDuplique.Image = ((System.Drawing.Image)(menuIcon.filefind));
            this.miFichierDuplique.Name = "miFichierDuplique";
            this.miFichierDuplique.Size = new System.Drawing.Size(215, 22);
            this.miFichierDuplique.Text = "Fichiers dupliqués";
            this.miFichierDuplique.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // miListPlugins
            // 
            this.miListPlugins.Image = ((System.Drawing.Image)(menuIcon.plugin));
            this.miListPlugins.Name = "miListPlugins";
            this.miListPlugins.Size = new System.Drawing.Size(215, 22);
            this.miListPlugins.Text = "Plugins";
            this.miListPlugins.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(212, 6);
            // 
            // miConfiguration
            // 
            this.miConfiguration.Image = ((System.Drawing.Image)(menuIcon.Config));
            this.miConfiguration.Name = "miConfiguration";
            this.miConfiguration.Size = new System.Drawing.Size(215, 22);
            this.miConfiguration.Text = "Configuration";
            this.miConfiguration.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // miRaccourcisClavier
            // 
            this.miRaccourcisClavier.Image = ((System.Drawing.Image)(menuIcon.shortcut));
            this.miRaccourcisClavier.Name = "miRaccourcisClavier";
            this.miRaccourcisClavier.Size = new System.Drawing.Size(215, 22);
            this.miRaccourcisClavier.Text = "Raccourcis clavier";
            this.miRaccourcisClavier.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // miInfo
            // 
            this.miInfo.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miAproposde,
            this.miSiteInternet,
            this.miAide,
            this.toolStripSeparator8,
            this.miMaj,
            this.miNotesversion,
            this.toolStripSeparator16,
            this.miSuggestions,
            this.miBugs,
            this.toolStripSeparator7,
            this.miEnregistrementLicence});
            this.miInfo.Name = "miInfo";
            this.miInfo.Size = new System.Drawing.Size(24, 20);
            this.miInfo.Tag = "?";
            this.miInfo.Text = "?";
            // 
            // miAproposde
            // 
            this.miAproposde.Image = ((System.Drawing.Image)(MyFinder.Properties.Resources.myfinder));
            this.miAproposde.Name = "miAproposde";
            this.miAproposde.Size = new System.Drawing.Size(216, 22);
            this.miAproposde.Text = "A propos de MyFinder";
            this.miAproposde.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // miSiteInternet
            // 
            this.miSiteInternet.Image = ((System.Drawing.Image)(menuIcon.GoWebSite));
            this.miSiteInternet.Name = "miSiteInternet";
            this.miSiteInternet.Size = new System.Drawing.Size(216, 22);
            this.miSiteInternet.Text = "Visiter le site internet";
            this.miSiteInternet.Click += new System.EventHandler(this.miSiteInternet_Click);
            // 
            // miAide
            // 
            this.miAide.Image = ((System.Drawing.Image)(menuIcon.Help));
            this.miAide.Name = "miAide";
            this.miAide.Size = new System.Drawing.Size(216, 22);
            this.miAide.Text = "Aide en ligne";
            this.miAide.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(213, 6);
            // 
            // miMaj
            // 
            this.miMaj.Image = ((System.Drawing.Image)(menuIcon.AlignTableCellMiddleLeftJustHS));
            this.miMaj.Name = "miMaj";
            this.miMaj.Size = new System.Drawing.Size(216, 22);
            this.miMaj.Text = "Rechercher les mises à jour";
            this.miMaj.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // miNotesversion
            // 
            this.miNotesversion.Image = ((System.Drawing.Image)(menuIcon.CommentHS));
            this.miNotesversion.Name = "miNotesversion";
            this.miNotesversion.Size = new System.Drawing.Size(216, 22);
            this.miNotesversion.Text = "Notes de version";
            this.miNotesversion.Click += new System.EventHandler(this.miNotesversion_Click);
            // 
            // toolStripSeparator16
            // 
            this.toolStripSeparator16.Name = "toolStripSeparator16";
            this.toolStripSeparator16.Size = new System.Drawing.Size(213, 6);
            // 
            // miSuggestions
            // 
            this.miSuggestions.Image = ((System.Drawing.Image)(menuIcon.eps_closedHS));
            this.miSuggestions.Name = "miSuggestions";
            this.miSuggestions.Size = new System.Drawing.Size(216, 22);
            this.miSuggestions.Text = "Demande d\'amélioration";
            this.miSuggestions.Click += new System.EventHandler(this.miSuggestions_Click);
            // 
            // miBugs
            // 
            this.miBugs.Image = ((System.Drawing.Image)(menuIcon.SendBug));
            this.miBugs.Name = "miBugs";
            this.miBugs.Size = new System.Drawing.Size(216, 22);
            this.miBugs.Text = "Signaler un bug";
            this.miBugs.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(213, 6);
            // 
            // miEnregistrementLicence
            // 
            this.miEnregistrementLicence.Image = ((System.Drawing.Image)(menuIcon.EnterKey));
            this.miEnregistrementLicence.Name = "miEnregistrementLicence";
            this.miEnregistrementLicence.Size = new System.Drawing.Size(216, 22);
            this.miEnregistrementLicence.Text = "Saisir la clé de licence";
            this.miEnregistrementLicence.Click += new System.EventHandler(this.miDoAction_Click);
            // 
            // tbToolbar
            // 
            this.tbToolbar.AllowDrop = true;
            this.tbToolbar.AutoSize = false;
            this.tbToolbar.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.tbToolbar.GripMargin = new System.Windows.Forms.Padding(0);
            this.tbToolbar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tbToolbar.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.tbToolbar.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.tbToolbar.Location = new System.Drawing.Point(0, 24);
            this.tbToolbar.Name = "tbToolbar";
            this.tbToolbar.Padding = new System.Windows.Forms.Padding(6, 2, 0, 2);
            this.tbToolbar.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.tbToolbar.Size = new System.Drawing.Size(988, 40);
            this.tbToolbar.Stretch = true;
            this.tbToolbar.TabIndex = 3;
            this.tbToolbar.Paint += new System.Windows.Forms.PaintEventHandler(this.tbToolbar_Paint);
            this.tbToolbar.DragOver += new System.Windows.Forms.DragEventHandler(this.tbToolbar_DragOver);
            this.tbToolbar.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.tbToolbar_ItemClicked);
            this.tbToolbar.DragDrop += new System.Windows.Forms.DragEventHandler(this.tbToolbar_DragDrop);
            // 
            // pnGauche
            // 
            this.pnGauche.Controls.Add(this.lv_gauche);
            this.pnGauche.Controls.Add(this.sbStatut);
            this.pnGauche.Controls.Add(this.tvDisques);
            this.pnGauche.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnGauche.Location = new System.Drawing.Point(0, 93);
            this.pnGauche.Name = "pnGauche";
            this.pnGauche.Padding = new System.Windows.Forms.Padding(2, 2, 2, 8);
            this.pnGauche.Size = new System.Drawing.Size(130, 510);
            this.pnGauche.TabIndex = 4;
            // 
            // lv_gauche
            // 
            this.lv_gauche.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chDisques});
            this.lv_gauche.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lv_gauche.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lv_gauche.FullRowSelect = true;
            this.lv_gauche.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lv_gauche.HideSelection = false;
            this.lv_gauche.Location = new System.Drawing.Point(2, 2);
            this.lv_gauche.MultiSelect = false;
            this.lv_gauche.Name = "lv_gauche";
            this.lv_gauche.Scrollable = false;
            this.lv_gauche.Size = new System.Drawing.Size(126, 478);
            this.lv_gauche.TabIndex = 1;
            this.lv_gauche.TabStop = false;
            this.lv_gauche.UseCompatibleStateImageBehavior = false;
            this.lv_gauche.View = System.Windows.Forms.View.Details;
            this.lv_gauche.Resize += new System.EventHandler(this.lv_gauche_Resize);
            this.lv_gauche.ItemMouseHover += new System.Windows.Forms.ListViewItemMouseHoverEventHandler(this.lvDisques_ItemMouseHover);
            this.lv_gauche.DoubleClick += new System.EventHandler(this.lv_gauche_DoubleClick);
            // 
            // chDisques
            // 
            this.chDisques.Text = "";
            // 
            // tvDisques
            // 
            this.tvDisques.Location = new System.Drawing.Point(4, 86);
            this.tvDisques.Name = "tvDisques";
            this.tvDisques.Size = new System.Drawing.Size(116, 386);
            this.tvDisques.TabIndex = 0;
            this.tvDisques.TabStop = false;
            // 
            // spVertical
            // 
            this.spVertical.Location = new System.Drawing.Point(130, 93);
            this.spVertical.Name = "spVertical";
            this.spVertical.Size = new System.Drawing.Size(3, 510);
            this.spVertical.TabIndex = 5;
            this.spVertical.TabStop = false;
            this.spVertical.MouseLeave += new System.EventHandler(this.split_MouseLeave);
            this.spVertical.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.spVertical_SplitterMoved);
            this.spVertical.MouseEnter += new System.EventHandler(this.split_MouseEnter);
            // 
            // pnDroite
            // 
            this.pnDroite.BackColor = System.Drawing.Color.WhiteSmoke;
            this.pnDroite.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnDroite.Location = new System.Drawing.Point(130, 93);
            this.pnDroite.Name = "pnDroite";
            this.pnDroite.Padding = new System.Windows.Forms.Padding(2);
            this.pnDroite.Size = new System.Drawing.Size(858, 510);
            this.pnDroite.TabIndex = 6;
            // 
            // imgList_Menu
            // 
            this.imgList_Menu.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgList_Menu.ImageStream")));
            this.imgList_Menu.TransparentColor = System.Drawing.Color.Transparent;
            this.imgList_Menu.Images.SetKeyName(0, "actualiser.ico");
            this.imgList_Menu.Images.SetKeyName(1, "document texte.ico");
            this.imgList_Menu.Images.SetKeyName(2, "dossier.ico");
            this.imgList_Menu.Images.SetKeyName(3, "4.ico");
            this.imgList_Menu.Images.SetKeyName(4, "5.ico");
            this.imgList_Menu.Images.SetKeyName(5, "taille dossier.ico");
            this.imgList_Menu.Images.SetKeyName(6, "7b.ico");
            this.imgList_Menu.Images.SetKeyName(7, "8.ico");
            this.imgList_Menu.Images.SetKeyName(8, "9.bmp");
            this.imgList_Menu.Images.SetKeyName(9, "10.bmp");
            this.imgList_Menu.Images.SetKeyName(10, "11.bmp");
            this.imgList_Menu.Images.SetKeyName(11, "12.ico");
            this.imgList_Menu.Images.SetKeyName(12, "13.ico");
            this.imgList_Menu.Images.SetKeyName(13, "14.ico");
            this.imgList_Menu.Images.SetKeyName(14, "15.ico");
            this.imgList_Menu.Images.SetKeyName(15, "16.ico");
            this.imgList_Menu.Images.SetKeyName(16, "17.ico");
            this.imgList_Menu.Images.SetKeyName(17, "18.ico");
            this.imgList_Menu.Images.SetKeyName(18, "19.ico");
            this.imgList_Menu.Images.SetKeyName(19, "20.ico");
            this.imgList_Menu.Images.SetKeyName(20, "21.ico");
            this.imgList_Menu.Images.SetKeyName(21, "22.ico");
            this.imgList_Menu.Images.SetKeyName(22, "23.ico");
            this.imgList_Menu.Images.SetKeyName(23, "24.ico");
            this.imgList_Menu.Images.SetKeyName(24, "25.ico");
            this.imgList_Menu.Images.SetKeyName(25, "26.ico");
            this.imgList_Menu.Images.SetKeyName(26, "27.ico");
            this.imgList_Menu.Images.SetKeyName(27, "28.ico");
            this.imgList_Menu.Images.SetKeyName(28, "29.jpg");
            this.imgList_Menu.Images.SetKeyName(29, "30.ico");
            this.imgList_Menu.Images.SetKeyName(30, "31.gif");
            this.imgList_Menu.Images.SetKeyName(31, "32.ico");
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.ContextMenuStrip = this.cmNotify;
            this.notifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon1.Icon")));
            this.notifyIcon1.Text = "MyFinder";
            this.notifyIcon1.DoubleClick += new System.EventHandler(this.notifyIcon1_DoubleClick);
            this.notifyIcon1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon1_MouseDoubleClick);
            // 
            // cmNotify
            // 
            this.cmNotify.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miNotifyAlwaysontop,
            this.miNotifyNouvelleVersion});
            this.cmNotify.Name = "cmNotify";
            this.cmNotify.ShowImageMargin = false;
            this.cmNotify.Size = new System.Drawing.Size(203, 48);
            // 
            // miNotifyAlwaysontop
            // 
            this.miNotifyAlwaysontop.Name = "miNotifyAlwaysontop";
            this.miNotifyAlwaysontop.Size = new System.Drawing.Size(202, 22);
            this.miNotifyAlwaysontop.Text = "Toujours au premier plan";
            this.miNotifyAlwaysontop.Click += new System.EventHandler(this.miNotifyAlwaysontop_Click);
            // 
            // miNotifyNouvelleVersion
            // 
            this.miNotifyNouvelleVersion.Name = "miNotifyNouvelleVersion";
            this.miNotifyNouvelleVersion.Size = new System.Drawing.Size(202, 22);
            this.miNotifyNouvelleVersion.Text = "Vérifier les nouvelles versions";
            this.miNotifyNouvelleVersion.Click += new System.EventHandler(this.miMaj_Click);
            // 
            // imgList_Onglet
            // 
            this.imgList_Onglet.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgList_Onglet.ImageStream")));
            this.imgList_Onglet.TransparentColor = System.Drawing.Color.Transparent;
            this.imgList_Onglet.Images.SetKeyName(0, "verroudesc.png");
            this.imgList_Onglet.Images.SetKeyName(1, "verrouasc.png");
            this.imgList_Onglet.Images.SetKeyName(2, "pda.ico");
            this.imgList_Onglet.Images.SetKeyName(3, "aplatir.png");
            this.imgList_Onglet.Images.SetKeyName(4, "AlignTableCellMiddleLeftJustHS.png");
            this.imgList_Onglet.Images.SetKeyName(5, "compress.gif");
            this.imgList_Onglet.Images.SetKeyName(6, "22.ico");
            this.imgList_Onglet.Images.SetKeyName(7, "ZoomHS.png");
            this.imgList_Onglet.Images.SetKeyName(8, "filefind.png");
            // 
            // cmSplitter
            // 
            this.cmSplitter.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miSpliter5050,
            this.miSpliter2575,
            this.miSpliter0100,
            this.miSpliter7525,
            this.miSpliter1000});
            this.cmSplitter.Name = "cmSplitter";
            this.cmSplitter.ShowImageMargin = false;
            this.cmSplitter.Size = new System.Drawing.Size(105, 114);
            // 
            // miSpliter5050
            // 
            this.miSpliter5050.Name = "miSpliter5050";
            this.miSpliter5050.Size = new System.Drawing.Size(104, 22);
            this.miSpliter5050.Text = "50% - 50%";
            this.miSpliter5050.Click += new System.EventHandler(this.miSpliter5050_Click);
            // 
            // miSpliter2575
            // 
            this.miSpliter2575.Name = "miSpliter2575";
            this.miSpliter2575.Size = new System.Drawing.Size(104, 22);
            this.miSpliter2575.Text = "25% - 75%";
            this.miSpliter2575.Click += new System.EventHandler(this.miSpliter2575_Click);
            // 
            // miSpliter0100
            // 
            this.miSpliter0100.Name = "miSpliter0100";
            this.miSpliter0100.Size = new System.Drawing.Size(104, 22);
            this.miSpliter0100.Text = "0% - 100%";
            this.miSpliter0100.Click += new System.EventHandler(this.miSpliter0100_Click);
            // 
            // miSpliter7525
            // 
            this.miSpliter7525.Name = "miSpliter7525";
            this.miSpliter7525.Size = new System.Drawing.Size(104, 22);
            this.miSpliter7525.Text = "75% - 25%";
            this.miSpliter7525.Click += new System.EventHandler(this.miSpliter7525_Click);
            // 
            // miSpliter1000
            // 
            this.miSpliter1000.Name = "miSpliter1000";
            this.miSpliter1000.Size = new System.Drawing.Size(104, 22);
            this.miSpliter1000.Text = "100% - 0%";
            this.miSpliter1000.Click += new System.EventHandler(this.miSpliter1000_Click);
            // 
            // tbCommande
            // 
            this.tbCommande.Controls.Add(this.fcFilter);
            this.tbCommande.Controls.Add(this.historyBar);
            this.tbCommande.Dock = System.Windows.Forms.DockStyle.Top;
            this.tbCommande.Location = new System.Drawing.Point(0, 64);
            this.tbCommande.Name = "tbCommande";
            this.tbCommande.Size = new System.Drawing.Size(988, 29);
            this.tbCommande.TabIndex = 11;
            this.tbCommande.Paint += new System.Windows.Forms.PaintEventHandler(this.tbCommande_Paint);
            // 
            // cmFiltres
            // 
            this.cmFiltres.Name = "cmFiltres";
            this.cmFiltres.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.cmFiltres.Size = new System.Drawing.Size(61, 4);
            // 
            // pbLogo
            // 
            this.pbLogo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pbLogo.BackColor = System.Drawing.Color.Transparent;
            this.pbLogo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pbLogo.Image = ((System.Drawing.Image)(MyFinder.Properties.Resources.logo_32x32));
            this.pbLogo.Location = new System.Drawing.Point(963, 2);
            this.pbLogo.Name = "pbLogo";
            this.pbLogo.Size = new System.Drawing.Size(24, 20);
            this.pbLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbLogo.TabIndex = 9;
            this.pbLogo.TabStop = false;
            this.pbLogo.Click += new System.EventHandler(this.pbLogo_Click);
            // 
            // cmFolder
            // 
            this.cmFolder.Name = "cmFiltres";
            this.cmFolder.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.cmFolder.Size = new System.Drawing.Size(61, 4);
            // 
            // fcFilter
            // 
            this.fcFilter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.fcFilter.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.fcFilter.DefaultEmptyText = "Aucun filtre";
            this.fcFilter.EmptyColor = System.Drawing.Color.White;
            this.fcFilter.Filter = "*.*";
            this.fcFilter.FilterColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.fcFilter.Location = new System.Drawing.Point(772, 4);
            this.fcFilter.Name = "fcFilter";
            this.fcFilter.Size = new System.Drawing.Size(211, 22);
            this.fcFilter.TabIndex = 10;
            this.fcFilter.TabStop = false;
            this.fcFilter.OnFilter += new System.EventHandler(this.fcFilter_OnFilter);
            this.cmFiltres.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.fcFilter_OnFilterSelected);
            // 
            // historyBar
            // 
            this.historyBar.BookmarkVisible = true;
            this.historyBar.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.historyBar.Location = new System.Drawing.Point(3, 4);
            this.historyBar.Margin = new System.Windows.Forms.Padding(0);
            this.historyBar.Name = "historyBar";
            this.historyBar.PathFolder = "";
            this.historyBar.Size = new System.Drawing.Size(760, 22);
            this.historyBar.SmartMode = true;
            this.historyBar.TabIndex = 9;
            this.historyBar.TabStop = false;
            this.historyBar.OnPathChange += new System.EventHandler(this.historyBar_OnPathChange);
            this.historyBar.OnBookmarkClick += new System.EventHandler(this.historyBar_OnBookmarkClick_1);
            this.historyBar.OnPopup += new System.EventHandler(this.historyBar_OnPopup);
            // 
            // FMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(988, 603);
            this.Controls.Add(this.pbLogo);
            this.Controls.Add(this.spVertical);
            this.Controls.Add(this.pnDroite);
            this.Controls.Add(this.pnGauche);
            this.Controls.Add(this.tbCommande);
            this.Controls.Add(this.tbToolbar);
            this.Controls.Add(this.mnuMain);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MainMenuStrip = this.mnuMain;
            this.Name = "FMain";
            this.Text = "MyFinder";
            this.Load += new System.EventHandler(this.FMain_Load);
            this.ClientSizeChanged += new System.EventHandler(this.FMain_ClientSizeChanged);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FMain_FormClosed);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FMain_KeyPress);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FMain_KeyDown);
            this.sbStatut.ResumeLayout(false);
            this.sbStatut.PerformLayout();
            this.mnuMain.ResumeLayout(false);
            this.mnuMain.PerformLayout();
            this.pnGauche.ResumeLayout(false);
            this.cmNotify.ResumeLayout(false);
            this.cmSplitter.ResumeLayout(false);
            this.tbCommande.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
