/*
 * Copies or moves a selection between a local disk, an FTP server, a zip archive and a mobile
 * device, and shows overall and per-file progress, a queue of items and the errors met. StartCopy
 * either hands a disk-to-disk job straight to the Windows shell through SHFileOperation, or shows
 * the form; on load tmStart starts a BackgroundWorker whose DoWork picks a branch from the source
 * and destination kinds. Each branch first fills the parallel lists listSource and
 * listDestination, plus a list of empty folders, then transfers entry by entry. Transfer callbacks
 * (Progress) update shared byte counters and reach the controls only through Invoke, while the
 * pause, passer and stop flags set by the buttons are polled inside those callbacks and loops.
 * When the worker drives nbFichierRestant to 0, tmClose ends the run: shutdown if asked, undo
 * record handed over, optional close. On closing, errors gathered in htFileError are listed when
 * the silent mode is on.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Text;
using System.Diagnostics;
using IxlaTra;
using MyFinder.Properties;
using System.Runtime.CompilerServices;


namespace MyFinder
{
	public class FCopy : Form
	{
		/// <summary>
		/// FO_ values go into SHFILEOPSTRUCT.wFunc and FOF_ values into fFlags, so a number shared
		/// by one FO_ and one FOF_ member (FO_COPY and FOF_CONFIRMMOUSE are both 2) never meets in
		/// the same field; C# allows equal values inside one enum.
		/// </summary>
		private enum FO : int
		{
			FO_COPY = 0x0002,
			FO_DELETE = 0x0003,
			FO_MOVE = 0x0001,
			FO_RENAME = 0x0004,

			FOF_CONFIRMMOUSE = 0x0002,
			FOF_ALLOWUNDO = 0x0040,
			FOF_FILESONLY = 0x0080,
			FOF_MULTIDESTFILES = 0x0001,
			FOF_NOCONFIRMATION = 0x0010,
			FOF_NOCONFIRMMKDIR = 0x0200,
			FOF_NO_CONNECTED_ELEMENTS = 0x1000,
			FOF_NOCOPYSECURITYATTRIBS = 0x0800,
			FOF_NOERRORUI = 0x0400,
			FOF_RENAMEONCOLLISION = 0x0008,
			FOF_SILENT = 0x0004,
			FOF_SIMPLEPROGRESS = 0x0100,
			FOF_WANTMAPPINGHANDLE = 0x0020,
			FOF_WANTNUKEWARNING = 0x2000,
			FOF_NORECURSION = 0x1000,
		}


		/// <summary>
		/// Sequential Unicode layout so the structure marshals field by field as the shell expects
		/// when passed by ref to SHFileOperation; pFrom and pTo are path lists where each path ends
		/// with a null character and the whole list with a second one, which CopyWithWindows
		/// builds.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		public struct SHFILEOPSTRUCT
		{
			public IntPtr hwnd;
			public UInt32 wFunc;

			public string pFrom;
			public string pTo;

			/// <summary>
			/// ushort matches the native 16-bit flags word; CopyWithWindows fills it from the FOF_
			/// values of FO.
			/// </summary>
			public ushort fFlags;

			public int fAnyOperationsAborted;
			public IntPtr hNameMappings;
			[MarshalAs(UnmanagedType.LPWStr)]
			public string lpszProgressTitle;
		}

		/// <summary>
		/// Describes what to transfer. lContenu holds TFIC entries. The constructor without a
		/// device argument creates its own DravolixPocketPc.
		/// </summary>
		public struct TCopyInfoSource
		{
			/// <summary>
			/// Together with the destination's typeObject this picks which single branch of
			/// worker_DoWork runs, and whether StartCopy goes through the shell instead.
			/// </summary>
			public CFileList.TOnglet typeObject;
			public IxlaTra.Mobile.DravolixPocketPc mobile;
			public ArrayList lContenu;
			/// <summary>
			/// True for a move: worker_DoWork copies it into the move field, and CopyWithWindows
			/// chooses FO_MOVE instead of FO_COPY from it.
			/// </summary>
			public bool modeDeplacement;
			/// <summary>
			/// Archive read by the Zip branch, which also subscribes Progress to its
			/// OnCopyProgress.
			/// </summary>
			public IxlaTra.Fichier.DravolixZip zipFichier;
			public CParamFtp ftp;

			public TCopyInfoSource(CFileList.TOnglet type, bool modeDeplacement, ArrayList lContenu, IxlaTra.Fichier.DravolixZip zipFichier, CParamFtp ftp)
			{
				typeObject = type;
				this.lContenu = lContenu;
				this.zipFichier = zipFichier;
				this.modeDeplacement = modeDeplacement;
				this.ftp = ftp;

				this.mobile = new IxlaTra.Mobile.DravolixPocketPc(true);
			}

			public TCopyInfoSource(CFileList.TOnglet type, bool modeDeplacement, ArrayList lContenu, IxlaTra.Fichier.DravolixZip zipFichier, CParamFtp ftp, IxlaTra.Mobile.DravolixPocketPc mobile)
			{
				typeObject = type;
				this.lContenu = lContenu;
				this.zipFichier = zipFichier;
				this.modeDeplacement = modeDeplacement;
				this.ftp = ftp;
				this.mobile = mobile;
			}

			/// <summary>
			/// Joins the selected paths with a single null character between them and none at the
			/// end; CopyWithWindows adds the closing pair. Example: entries C:\a\x.txt and C:\a\y
			/// give "C:\a\x.txt" + '\0' + "C:\a\y". An empty list gives an empty string, which
			/// CopyWithWindows treats as nothing to do.
			/// </summary>
			public string GetContenuString()
			{
				StringBuilder sb = new StringBuilder();
				for (int i = 0; i < lContenu.Count; i++)
				{
					if (sb.Length > 0)
					{
						sb.Append('\0');
					}

					// The cast expects every element of lContenu to be a TFIC; any other element
					// throws here.
					TFIC fic = (TFIC)lContenu[i];
					sb.Append(fic.path);
				}

				return sb.ToString();
			}
		}

		/// <summary>
		/// chemin is the destination root folder; its format depends on typeObject (local path, FTP
		/// path or device path) and every per-file destination is built from it by the preparation
		/// methods.
		/// </summary>
		public struct TCopyInfoDestination
		{
			public CFileList.TOnglet typeObject;
			/// <summary>
			/// Root folder the selected items land in; the builders combine it with each path
			/// relative to the source root.
			/// </summary>
			public string chemin;
			public IxlaTra.Mobile.DravolixPocketPc mobile;
			public IxlaTra.Fichier.DravolixZip zipFichier;
			public CParamFtp ftp;

			public TCopyInfoDestination(CFileList.TOnglet type, string chemin, IxlaTra.Fichier.DravolixZip zipFichier, CParamFtp ftp)
			{
				typeObject = type;
				this.chemin = chemin;
				this.zipFichier = zipFichier;
				this.ftp = ftp;

				this.mobile = new IxlaTra.Mobile.DravolixPocketPc(true); 
			}
			public TCopyInfoDestination(CFileList.TOnglet type, string chemin, IxlaTra.Fichier.DravolixZip zipFichier, CParamFtp ftp, IxlaTra.Mobile.DravolixPocketPc mobile)
			{
				typeObject = type;
				this.chemin = chemin;
				this.zipFichier = zipFichier;
				this.ftp = ftp;
				this.mobile = mobile;
			}

		}




		/// <summary>
		/// Queue-row states; UpdateQueue turns each into an image index of imageList1 (Erreur 0,
		/// Passer 1, Encours 2, Valide 3, AFaire -1 for no icon) and leaves the icon alone for
		/// Pause.
		/// </summary>
		private enum StatutCopie : int
		{
			AFaire = 0,
			Erreur = 1,
			Encours = 2,
			Pause = 3,
			Passer = 4,
			Valide = 5,
		}

		/// <summary>
		/// Return codes of a copy progress routine; Progress and Progress2 only ever return
		/// PROGRESS_CONTINUE or PROGRESS_CANCEL.
		/// </summary>
		public const int PROGRESS_CONTINUE = 0;
		public const int PROGRESS_CANCEL = 1;
		public const int PROGRESS_STOP = 2;
		public const int PROGRESS_QUIET = 3;


		/// <summary>
		/// Copy passes COPY_FILE_RESTARTABLE to CopyFileEx for plain copies.
		/// </summary>
		public const int COPY_FILE_FAIL_IF_EXISTS = 0x00000001;
		public const int COPY_FILE_RESTARTABLE = 0x00000002;

		/// <summary>
		/// Values of the callback-reason argument (cr) that Progress switches on: a finished chunk
		/// or the start of a new stream.
		/// </summary>
		public const int CALLBACK_CHUNK_FINISHED = 0x00000000;
		public const int CALLBACK_STREAM_SWITCH = 0x00000001;

		/// <summary>
		/// Copy combines REPLACE_EXISTING, COPY_ALLOWED and WRITE_THROUGH for moves, so a move
		/// across volumes may fall back to copy-then-delete and overwrites an existing destination.
		/// </summary>
		public const int MOVEFILE_REPLACE_EXISTING = 0x00000001;
		public const int MOVEFILE_COPY_ALLOWED = 0x00000002;
		public const int MOVEFILE_DELAY_UNTIL_REBOOT = 0x00000004;
		public const int MOVEFILE_WRITE_THROUGH = 0x00000008;
		public const int MOVEFILE_CREATE_HARDLINK = 0x00000010;
		public const int MOVEFILE_FAIL_IF_NOT_TRACKABLE = 0x00000020;

		/// <summary>
		/// Values of param._copyConfirmEcraserFichierExistant: 0 ask, 1 overwrite, 2 keep the
		/// existing file. The Test* methods and the radio-button handlers use the same numbers as
		/// literals.
		/// </summary>
		private const int Ks_Demander = 0;
		private const int Ks_Ecraser = 1;
		private const int Ks_NePasEcraser = 2;

		/// <summary>
		/// pbCancel is read by Windows during the copy; Copy passes a local bool taken from stop at
		/// the start of the call, so a later stop request reaches the copy through the callback's
		/// return value instead.
		/// </summary>
		[DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
		private static extern bool CopyFileEx(string lpExistingFileName,
											 string lpNewFileName,
											 CopyProgressDelegate lpProgressRoutine,
											 IntPtr lpData,
											 ref bool pbCancel,
											 uint dwCopyFlags);

		/// <summary>
		/// Used by Copy for moves; it reports progress through the same Progress routine as
		/// CopyFileEx.
		/// </summary>
		[DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
		private static extern bool MoveFileWithProgress(string lpExistingFileName,
											 string lpNewFileName,
											 CopyProgressDelegate lpProgressRoutine,
											 IntPtr lpData,
											 uint dwFlags);

		[DllImport("kernel32.dll", CharSet = CharSet.Auto)]
		public static extern int GetLastError();

		/// <summary>
		/// Copy calls this with FORMAT_MESSAGE_FROM_SYSTEM to turn the Win32 error code of a failed
		/// copy into text for the error dialog or htFileError.
		/// </summary>
		[DllImport("Kernel32.dll", CharSet = CharSet.Auto)]
		public static extern int FormatMessage(
		int dwFlags,
		string lpSource,
		int dwMessageId,
		int dwLanguageId,
		StringBuilder lpBuffer,
		int nSize,
		string[] Arguments
		);

		/// <summary>
		/// Returns 0 when the shell operation succeeds; CopyWithWindows hands the value back to its
		/// caller unchanged.
		/// </summary>
		[DllImport("shell32.dll", CharSet = CharSet.Unicode)]
		public static extern int SHFileOperation(ref SHFILEOPSTRUCT lpFileOp);

		/// <summary>
		/// Holds the two timers and the image list, so Dispose releases them with the form.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private Panel pnHaut;
		private Panel pnCentre;
		private ProgressBar pbActu;
		private Panel panel1;
		private Label lbDureeRestante;
		private Label lbElementEnCours;
		private Label lbTailleRestante;
		private Button btPasser;
		private Label lbFicRestant;
		private ProgressBar pbTous;
		private Button btAnnuler;
		private Button btPause;
		private Label lbTailleTotalRestante;
		private Label lbDureeTotalRestante;
		private Timer tmClose;
		private Timer tmStart;
		private Button btDetails;
		private Label lbVitesse;
		private CheckBox ckModeSilencieux;
		private Panel panel2;
		private ListView lvQueue;
		private ColumnHeader columnHeader1;
		private ColumnHeader columnHeader2;
		private ImageList imageList1;
		private CheckBox ckShutdown;
		private Label lbMsgCopie;
		private RadioButton rbCopyNePasRemplacer;
		private RadioButton rbCopyRemplacer;
		private RadioButton rbCopyDemander;
		private Button btOptions;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout: pnCentre starts hidden, tmClose ticks every 1000 ms and tmStart every
		/// 500 ms. The overwrite options, silent-mode and shutdown boxes sit at x 382 or more,
		/// beyond the 381-pixel client width, so they only show once btOptions widens the form to
		/// 768.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FCopy));
            this.pnHaut = new System.Windows.Forms.Panel();
            this.ckModeSilencieux = new System.Windows.Forms.CheckBox();
            this.lbMsgCopie = new System.Windows.Forms.Label();
            this.rbCopyNePasRemplacer = new System.Windows.Forms.RadioButton();
            this.rbCopyRemplacer = new System.Windows.Forms.RadioButton();
            this.ckShutdown = new System.Windows.Forms.CheckBox();
            this.rbCopyDemander = new System.Windows.Forms.RadioButton();
            this.lbVitesse = new System.Windows.Forms.Label();
            this.pbTous = new System.Windows.Forms.ProgressBar();
            this.lbTailleTotalRestante = new System.Windows.Forms.Label();
            this.lbDureeTotalRestante = new System.Windows.Forms.Label();
            this.lbFicRestant = new System.Windows.Forms.Label();
            this.pnCentre = new System.Windows.Forms.Panel();
            this.pbActu = new System.Windows.Forms.ProgressBar();
            this.lbTailleRestante = new System.Windows.Forms.Label();
            this.lbDureeRestante = new System.Windows.Forms.Label();
            this.lbElementEnCours = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btOptions = new System.Windows.Forms.Button();
            this.btDetails = new System.Windows.Forms.Button();
            this.btPause = new System.Windows.Forms.Button();
            this.btAnnuler = new System.Windows.Forms.Button();
            this.btPasser = new System.Windows.Forms.Button();
            this.tmClose = new System.Windows.Forms.Timer(this.components);
            this.tmStart = new System.Windows.Forms.Timer(this.components);
            this.panel2 = new System.Windows.Forms.Panel();
            this.lvQueue = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.pnHaut.SuspendLayout();
            this.pnCentre.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnHaut
            // 
            this.pnHaut.Controls.Add(ckModeSilencieux);
            this.pnHaut.Controls.Add(lbMsgCopie);
            this.pnHaut.Controls.Add(rbCopyNePasRemplacer);
            this.pnHaut.Controls.Add(rbCopyRemplacer);
            this.pnHaut.Controls.Add(ckShutdown);
            this.pnHaut.Controls.Add(rbCopyDemander);
            this.pnHaut.Controls.Add(this.lbVitesse);
            this.pnHaut.Controls.Add(this.pbTous);
            this.pnHaut.Controls.Add(this.lbTailleTotalRestante);
            this.pnHaut.Controls.Add(this.lbDureeTotalRestante);
            this.pnHaut.Controls.Add(this.lbFicRestant);
            this.pnHaut.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnHaut.Location = new System.Drawing.Point(4, 4);
            this.pnHaut.Name = "pnHaut";
            this.pnHaut.Padding = new System.Windows.Forms.Padding(4);
            this.pnHaut.Size = new System.Drawing.Size(373, 70);
            this.pnHaut.TabIndex = 0;
            // 
            // ckModeSilencieux
            // 
            this.ckModeSilencieux.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right));
            this.ckModeSilencieux.AutoSize = true;
            this.ckModeSilencieux.Location = new System.Drawing.Point(384, 36);
            this.ckModeSilencieux.Name = "ckModeSilencieux";
            this.ckModeSilencieux.Size = new System.Drawing.Size(244, 17);
            this.ckModeSilencieux.TabIndex = 3;
            this.ckModeSilencieux.Text = "Afficher les erreurs uniquement en fin de copie";
            this.ckModeSilencieux.UseVisualStyleBackColor = true;
            this.ckModeSilencieux.Click += this.ckModeSilencieux_Click;
            // 
            // lbMsgCopie
            // 
            this.lbMsgCopie.Location = new System.Drawing.Point(382, 4);
            this.lbMsgCopie.Name = "lbMsgCopie";
            this.lbMsgCopie.Size = new System.Drawing.Size(360, 16);
            this.lbMsgCopie.TabIndex = 31;
            this.lbMsgCopie.Text = "Si lors d\'une copie, un élement existe déjà, toujours faire l\'action suivante :";
            // 
            // rbCopyNePasRemplacer
            // 
            this.rbCopyNePasRemplacer.Location = new System.Drawing.Point(606, 19);
            this.rbCopyNePasRemplacer.Name = "rbCopyNePasRemplacer";
            this.rbCopyNePasRemplacer.Size = new System.Drawing.Size(136, 16);
            this.rbCopyNePasRemplacer.TabIndex = 30;
            this.rbCopyNePasRemplacer.Text = "Ne pas remplacer";
            this.rbCopyNePasRemplacer.Click += this.rbCopyNePasRemplacer_Click;
            // 
            // rbCopyRemplacer
            // 
            this.rbCopyRemplacer.Location = new System.Drawing.Point(494, 19);
            this.rbCopyRemplacer.Name = "rbCopyRemplacer";
            this.rbCopyRemplacer.Size = new System.Drawing.Size(101, 16);
            this.rbCopyRemplacer.TabIndex = 29;
            this.rbCopyRemplacer.Text = "Remplacer";
            this.rbCopyRemplacer.Click += this.rbCopyRemplacer_Click;
            // 
            // ckShutdown
            // 
            this.ckShutdown.AutoSize = true;
            this.ckShutdown.Location = new System.Drawing.Point(384, 52);
            this.ckShutdown.Name = "ckShutdown";
            this.ckShutdown.Size = new System.Drawing.Size(208, 17);
            this.ckShutdown.TabIndex = 6;
            this.ckShutdown.Text = "Eteindre l\'ordinateur à la fin de la copie";
            this.ckShutdown.UseVisualStyleBackColor = true;
            this.ckShutdown.Click += this.ckShutdown_Click;
            // 
            // rbCopyDemander
            // 
            this.rbCopyDemander.Location = new System.Drawing.Point(398, 19);
            this.rbCopyDemander.Name = "rbCopyDemander";
            this.rbCopyDemander.Size = new System.Drawing.Size(92, 16);
            this.rbCopyDemander.TabIndex = 28;
            this.rbCopyDemander.Text = "Demander";
            this.rbCopyDemander.Click += this.rbCopyDemander_Click;
            // 
            // lbVitesse
            // 
            this.lbVitesse.Location = new System.Drawing.Point(244, 5);
            this.lbVitesse.Name = "lbVitesse";
            this.lbVitesse.Size = new System.Drawing.Size(121, 17);
            this.lbVitesse.TabIndex = 5;
            this.lbVitesse.Text = "0 Ko / s";
            this.lbVitesse.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // pbTous
            // 
            this.pbTous.Location = new System.Drawing.Point(4, 42);
            this.pbTous.Name = "pbTous";
            this.pbTous.Size = new System.Drawing.Size(366, 21);
            this.pbTous.TabIndex = 1;
            // 
            // lbTailleTotalRestante
            // 
            this.lbTailleTotalRestante.Location = new System.Drawing.Point(163, 22);
            this.lbTailleTotalRestante.Name = "lbTailleTotalRestante";
            this.lbTailleTotalRestante.Size = new System.Drawing.Size(202, 17);
            this.lbTailleTotalRestante.TabIndex = 4;
            this.lbTailleTotalRestante.Text = "0 Mo";
            this.lbTailleTotalRestante.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbDureeTotalRestante
            // 
            this.lbDureeTotalRestante.Location = new System.Drawing.Point(4, 22);
            this.lbDureeTotalRestante.Name = "lbDureeTotalRestante";
            this.lbDureeTotalRestante.Size = new System.Drawing.Size(131, 17);
            this.lbDureeTotalRestante.TabIndex = 3;
            this.lbDureeTotalRestante.Text = "Durée restante : 0 min";
            // 
            // lbFicRestant
            // 
            this.lbFicRestant.Location = new System.Drawing.Point(4, 4);
            this.lbFicRestant.Name = "lbFicRestant";
            this.lbFicRestant.Size = new System.Drawing.Size(273, 17);
            this.lbFicRestant.TabIndex = 2;
            this.lbFicRestant.Text = "Calcul du nombre d\'éléments à copier en cours...";
            // 
            // pnCentre
            // 
            this.pnCentre.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.pnCentre.Controls.Add(this.pbActu);
            this.pnCentre.Controls.Add(this.lbTailleRestante);
            this.pnCentre.Controls.Add(this.lbDureeRestante);
            this.pnCentre.Controls.Add(this.lbElementEnCours);
            this.pnCentre.Location = new System.Drawing.Point(4, 76);
            this.pnCentre.Name = "pnCentre";
            this.pnCentre.Padding = new System.Windows.Forms.Padding(4);
            this.pnCentre.Size = new System.Drawing.Size(373, 85);
            this.pnCentre.TabIndex = 1;
            this.pnCentre.Visible = false;
            // 
            // pbActu
            // 
            this.pbActu.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.pbActu.Location = new System.Drawing.Point(6, 40);
            this.pbActu.Name = "pbActu";
            this.pbActu.Size = new System.Drawing.Size(366, 21);
            this.pbActu.TabIndex = 0;
            // 
            // lbTailleRestante
            // 
            this.lbTailleRestante.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.lbTailleRestante.Location = new System.Drawing.Point(161, 23);
            this.lbTailleRestante.Name = "lbTailleRestante";
            this.lbTailleRestante.Size = new System.Drawing.Size(202, 17);
            this.lbTailleRestante.TabIndex = 3;
            this.lbTailleRestante.Text = "0 Mo";
            this.lbTailleRestante.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbDureeRestante
            // 
            this.lbDureeRestante.Location = new System.Drawing.Point(4, 23);
            this.lbDureeRestante.Name = "lbDureeRestante";
            this.lbDureeRestante.Size = new System.Drawing.Size(131, 17);
            this.lbDureeRestante.TabIndex = 2;
            this.lbDureeRestante.Text = "Durée restante : 0 min";
            // 
            // lbElementEnCours
            // 
            this.lbElementEnCours.Location = new System.Drawing.Point(4, 4);
            this.lbElementEnCours.Name = "lbElementEnCours";
            this.lbElementEnCours.Size = new System.Drawing.Size(333, 17);
            this.lbElementEnCours.TabIndex = 1;
            this.lbElementEnCours.Text = "Aucun élément en cours de traitement";
            // 
            // panel1
            // 
            this.panel1.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right));
            this.panel1.Controls.Add(this.btOptions);
            this.panel1.Controls.Add(this.btDetails);
            this.panel1.Controls.Add(this.btPause);
            this.panel1.Controls.Add(this.btAnnuler);
            this.panel1.Controls.Add(this.btPasser);
            this.panel1.Location = new System.Drawing.Point(4, 456);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(4);
            this.panel1.Size = new System.Drawing.Size(373, 34);
            this.panel1.TabIndex = 2;
            // 
            // btOptions
            // 
            this.btOptions.Image =  Resources.contracter_droite;
            this.btOptions.Location = new System.Drawing.Point(301, 5);
            this.btOptions.Name = "btOptions";
            this.btOptions.Size = new System.Drawing.Size(70, 24);
            this.btOptions.TabIndex = 4;
            this.btOptions.Text = "Options";
            this.btOptions.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btOptions.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btOptions.UseVisualStyleBackColor = true;
            this.btOptions.Click += this.btOptions_Click;
            // 
            // btDetails
            // 
            this.btDetails.Image =  Resources.deployer;
            this.btDetails.Location = new System.Drawing.Point(1, 5);
            this.btDetails.Name = "btDetails";
            this.btDetails.Size = new System.Drawing.Size(71, 24);
            this.btDetails.TabIndex = 3;
            this.btDetails.Text = "Détails";
            this.btDetails.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btDetails.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btDetails.UseVisualStyleBackColor = true;
            this.btDetails.Click += this.btDetails_Click;
            // 
            // btPause
            // 
            this.btPause.Image =  Resources.arreter;
            this.btPause.Location = new System.Drawing.Point(142, 5);
            this.btPause.Name = "btPause";
            this.btPause.Size = new System.Drawing.Size(88, 24);
            this.btPause.TabIndex = 1;
            this.btPause.Text = "Pause";
            this.btPause.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btPause.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btPause.UseVisualStyleBackColor = true;
            this.btPause.Click += this.btPause_Click;
            // 
            // btAnnuler
            // 
            this.btAnnuler.Image =  Resources.annuler;
            this.btAnnuler.Location = new System.Drawing.Point(72, 5);
            this.btAnnuler.Name = "btAnnuler";
            this.btAnnuler.Size = new System.Drawing.Size(70, 24);
            this.btAnnuler.TabIndex = 2;
            this.btAnnuler.Text = "Annuler";
            this.btAnnuler.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btAnnuler.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btAnnuler.UseVisualStyleBackColor = true;
            this.btAnnuler.Click += this.btAnnuler_Click;
            // 
            // btPasser
            // 
            this.btPasser.Image =  Resources.passer;
            this.btPasser.Location = new System.Drawing.Point(231, 5);
            this.btPasser.Name = "btPasser";
            this.btPasser.Size = new System.Drawing.Size(70, 24);
            this.btPasser.TabIndex = 0;
            this.btPasser.Text = "Passer";
            this.btPasser.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btPasser.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btPasser.UseVisualStyleBackColor = true;
            this.btPasser.Click += this.btPasser_Click;
            // 
            // tmClose
            // 
            this.tmClose.Interval = 1000;
            this.tmClose.Tick += this.tmClose_Tick;
            // 
            // tmStart
            // 
            this.tmStart.Interval = 500;
            this.tmStart.Tick += this.tmStart_Tick;
            // 
            // panel2
            // 
            this.panel2.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right)));
            this.panel2.Controls.Add(this.lvQueue);
            this.panel2.Location = new System.Drawing.Point(4, 164);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(374, 380);
            this.panel2.TabIndex = 3;
            // 
            // lvQueue
            // 
            this.lvQueue.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right))));
            this.lvQueue.Columns.AddRange(new ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.lvQueue.FullRowSelect = true;
            this.lvQueue.Location = new System.Drawing.Point(0, 0);
            this.lvQueue.Name = "lvQueue";
            this.lvQueue.Size = new System.Drawing.Size(374, 380);
            this.lvQueue.SmallImageList = this.imageList1;
            this.lvQueue.TabIndex = 0;
            this.lvQueue.UseCompatibleStateImageBehavior = false;
            this.lvQueue.View = System.Windows.Forms.View.Details;
            this.lvQueue.KeyDown += this.lvQueue_KeyDown;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Fichier";
            this.columnHeader1.Width = 260;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Taille";
            this.columnHeader2.Width = 85;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = (ImageListStreamer)(resources.GetObject("imageList1.ImageStream"));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "19.ico");
            this.imageList1.Images.SetKeyName(1, "Edit_RedoHS.png");
            this.imageList1.Images.SetKeyName(2, "GoToNextHS.png");
            this.imageList1.Images.SetKeyName(3, "32.ico");
            this.imageList1.Images.SetKeyName(4, "BreakpointHS.png");
            // 
            // FCopy
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6.0F, 13.0F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(381, 491);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pnCentre);
            this.Controls.Add(this.pnHaut);
            this.Controls.Add(this.panel2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "FCopy";
            this.Padding = new System.Windows.Forms.Padding(4);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Copie";
            this.Load += FCopy_Load;
            this.FormClosing += FCopy_FormClosing;
            this.pnHaut.ResumeLayout(false);
            this.pnHaut.PerformLayout();
            this.pnCentre.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Backing delegate of OnFileCopied; the accessors below combine into and remove from it.
        /// </summary>
        private EventHandler onFileCopied;
        /// <summary>
        /// Synchronized accessors lock the form instance, so two threads adding or removing
        /// handlers at once cannot lose one another's change to onFileCopied.
        /// </summary>
        public event EventHandler OnFileCopied
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				onFileCopied = (EventHandler) Delegate.Combine(onFileCopied, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				onFileCopied = (EventHandler) Delegate.Remove(onFileCopied, value);
			}
		}

		/// <summary>
		/// Folder part of the selected archive entry, with a trailing separator, set by
		/// ZipExtractBuildList and stripped from entry paths by ZipExtractBuildListDirectory.
		/// </summary>
		private string racine = "";
		/// <summary>
		/// Written by ZipExtractBuildListDirectory while building the destination of an archive
		/// folder that has no entries.
		/// </summary>
		private string destination = "";
		/// <summary>
		/// StartCopy replaces %g, giving a title such as "Préparation de la copie en cours" until
		/// UpdateTimer writes the percentage.
		/// </summary>
		private string labelCalcul = "Préparation %g";
		/// <summary>
		/// Maps a file path to its last error message when errors are not shown at once; AddError
		/// keeps one message per path and FCopy_FormClosing lists them.
		/// </summary>
		private Hashtable htFileError;
		private DateTime lastTime = DateTime.MinValue;
		/// <summary>
		/// Time since the last refresh of the estimates; UpdateTimer resets and restarts it after
		/// each refresh, so its elapsed time pairs with the bytes counted since then.
		/// </summary>
		private Stopwatch watch = new Stopwatch();
		/// <summary>
		/// Kept by StartCopy for tmStart to hand to the worker; the copy helpers and the mobile
		/// preparation methods also read the mobile device from this field rather than from worker
		/// arguments.
		/// </summary>
		private TCopyInfoSource copyInfoSource;
		private TCopyInfoDestination copyInfoDestination;
		/// <summary>
		/// Connection of the current FTP branch; it is created before the preparation pass because
		/// listing and overwrite tests go through it, and set back to null when the branch ends.
		/// </summary>
		private IxlaTra.Ftp.DravolixFtp ftp;
		/// <summary>
		/// Second connection, used only by the FTP-to-FTP branch as the target server.
		/// </summary>
		private IxlaTra.Ftp.DravolixFtp ftpDest;
		/// <summary>
		/// Parallel lists: entry i of listSource (a TFIC) is copied to the path at entry i of
		/// listDestination, so every add or removal must touch both at the same index, as AddFile
		/// and LvQueueDeleteItem do.
		/// </summary>
		private ArrayList listSource, listDestination;
		/// <summary>
		/// Destination folders that had no file of their own; each branch creates them after the
		/// file loop because folders with files are created on the way by the per-file helpers.
		/// </summary>
		private ArrayList listDossierCreer;
		/// <summary>
		/// Kept parallel to listSource in the FTP-to-disk path only; true asks Download to resume
		/// onto the existing local file instead of replacing it.
		/// </summary>
		private List<bool> listAppend;
		/// <summary>
		/// _copyStopOnError true makes each failure stop with a dialog; false files it in
		/// htFileError to be shown when the form closes.
		/// </summary>
		private bool move, _copyStopOnError;
		/// <summary>
		/// Prefix cut from each source path by the Build*Destination methods and the root that
		/// replaces it; both are recomputed for each top-level item during preparation.
		/// </summary>
		private string racineSource = "", racineDestination = "";
		private BackgroundWorker worker;

		/// <summary>
		/// Loads the error and overwrite settings into the option controls (a setting value other
		/// than 0, 1 or 2 leaves all three radios unchecked), creates the helper used to delete
		/// moved folders, and wires the worker with cancellation enabled. The undo record starts
		/// with no action; worker_DoWork sets it to Copy or Rename.
		/// </summary>
		public FCopy(CParam param, CUndoList undo)
		{
			InitializeComponent();
			this.param = param;
			this.undoList = undo;
			this.undo = new CUndo(CUndo.TypeOfAction.None);

			htFileError = new Hashtable();

			_copyStopOnError = this.param._copyStopOnError;
			// The box reads "show errors only at the end", so it is checked when stopping on each
			// error is off.
			ckModeSilencieux.Checked = !_copyStopOnError;

			switch (this.param._copyConfirmEcraserFichierExistant)
			{
				case Ks_Demander:
					this.rbCopyDemander.Checked = true;
					break;
				case Ks_Ecraser:
					this.rbCopyRemplacer.Checked = true;
					break;
				case Ks_NePasEcraser:
					this.rbCopyNePasRemplacer.Checked = true;
					break;
			}

			fcopy = new CFileCopy(this.param.mainFormHandle, this.param);
			param.skin.SkinApply(this);
			listSource = new ArrayList();
			listDestination = new ArrayList();
			listDossierCreer = new ArrayList();
			listAppend = new List<bool>();

			worker = new BackgroundWorker();
			worker.DoWork += worker_DoWork;
			worker.RunWorkerCompleted += worker_RunWorkerCompleted;
			worker.WorkerSupportsCancellation = true;
		}
		/// <summary>
		/// Uses the undo list held by the settings object.
		/// </summary>
		public FCopy(CParam param) : this(param, param.undoList)
		{
		}

		/// <summary>
		/// Bytes of every queued file, summed by the preparation methods; the percentages and
		/// remaining sizes are computed against it.
		/// </summary>
		private long tailleTotale;
		private long tailleTotaleRestante;
		/// <summary>
		/// Bytes transferred so far in the whole run, grown by each chunk delta in Progress.
		/// </summary>
		private long tailleTotaleEffectue;
		/// <summary>
		/// Bytes counted since the last estimate refresh; UpdateTimer sets it back to zero.
		/// </summary>
		private long tailleTotaleLastCopiee;
		/// <summary>
		/// Size of the file in progress, from the stream-switch callback or seeded by the worker
		/// from the queued size.
		/// </summary>
		private long tailleEnCoursTotal;
		private long tailleEnCoursRestante;
		private long tailleEnCoursEffectue;
		/// <summary>
		/// Bytes of the current file counted since the last refresh; UpdateTimer divides by it to
		/// estimate remaining time and then clears it.
		/// </summary>
		private long tailleEncoursLastCopiee;
		/// <summary>
		/// bytesTsf of the previous chunk callback, so each chunk's size is the difference between
		/// two callbacks.
		/// </summary>
		private long lastTailleCopieeTimer;
		/// <summary>
		/// -1 while preparing, the remaining file count during the run, and 0 once finished, which
		/// tmClose waits for.
		/// </summary>
		private int nbFichierRestant;
		/// <summary>
		/// Set on the UI thread by the buttons and closing, read on the worker thread in the
		/// callbacks and loops; passer only applies to the file in progress.
		/// </summary>
		private bool stop, passer, pause;

		#region Traitement lors d'un transfert (CopyFileEx)
		/// <summary>
		/// Same shape as Progress, kept under another name; it differs in how
		/// tailleEncoursLastCopiee is kept and divides by the totals without first testing them for
		/// zero.
		/// </summary>
		public long Progress2(long fileSize, long bytesTsf, long ss, long sTsf, uint sNum, uint cr, uint sf, uint df, uint data)
		{
			long tailleDiff;
			int pourcent;

			switch (cr)
			{
				case CALLBACK_CHUNK_FINISHED:
					{
						tailleDiff = bytesTsf - lastTailleCopieeTimer;
						lastTailleCopieeTimer = bytesTsf;

						// When the stored value and bytesTsf minus it differ by more than 100000,
						// this assignment and the next one together leave the field unchanged;
						// otherwise the field becomes bytesTsf minus its old value.
						if (Math.Abs(tailleEncoursLastCopiee - (bytesTsf - tailleEncoursLastCopiee)) > 100000)
						{
							tailleEncoursLastCopiee = bytesTsf - tailleEncoursLastCopiee;
						}

						tailleEncoursLastCopiee = bytesTsf - tailleEncoursLastCopiee;

						tailleEnCoursEffectue = bytesTsf;
						tailleTotaleLastCopiee += tailleDiff;
						tailleTotaleEffectue += tailleDiff;

						tailleEnCoursRestante = tailleEnCoursTotal - tailleEnCoursEffectue;
						tailleTotaleRestante = tailleTotale - tailleTotaleEffectue;


						pourcent = Convert.ToInt32((tailleTotaleEffectue * 100) / tailleTotale);

						if (pourcent > 100)
						{
							pourcent = 100;
						}
						if (pourcent <= 0)
						{
							pourcent = 1;
						}

						UpdateProgressAll(pourcent);

						pourcent = Convert.ToInt32((tailleEnCoursEffectue * 100) / tailleEnCoursTotal);

						if (pourcent > 100)
						{
							pourcent = 100;
						}
						if (pourcent <= 0)
						{
							pourcent = 1;
						}

						UpdateProgressActu(pourcent);
						UpdateTimer();


						break;
					}
				case CALLBACK_STREAM_SWITCH:
					tailleEnCoursEffectue = 0;
					tailleEncoursLastCopiee = 0;
					lastTailleCopieeTimer = 0;
					tailleTotaleLastCopiee = 0;
					// Resets the run-wide refresh counter at each new stream, unlike Progress
					// which keeps it.
					tailleTotaleLastCopiee = 0;
					if (fileSize > 0)
					{
						tailleEnCoursRestante = fileSize;
						tailleEnCoursTotal = fileSize;
					}

					UpdateProgressActu(0);
					UpdateTimer();
					break;
			}

			while (pause)
			{
				System.Threading.Thread.Sleep(1000);
				Application.DoEvents();
			}

			if (stop || passer)
			{
				return FCopy.PROGRESS_CANCEL;
			}

			return FCopy.PROGRESS_CONTINUE;
		}

		/// <summary>
		/// Copy progress routine for CopyFileEx and MoveFileWithProgress, and the OnCopyProgress
		/// handler of the FTP, zip and mobile objects, so it runs on whichever thread drives the
		/// transfer, here the worker. It turns each callback into byte deltas, refreshes both bars
		/// and the estimates, holds the transfer while paused, and asks for cancellation when stop
		/// or passer is set.
		/// </summary>
		public long Progress(long fileSize, long bytesTsf, long ss, long sTsf, uint sNum, uint cr, uint sf, uint df, uint data)
		{
			long tailleDiff;
			int pourcent;

			switch (cr)
			{
				case CALLBACK_CHUNK_FINISHED:
					{
						// Example: the previous callback reported 1,048,576 bytes and this one
						// 2,097,152, so 1,048,576 bytes are added to the run total and to both
						// refresh counters.
						tailleDiff = bytesTsf - lastTailleCopieeTimer;
						lastTailleCopieeTimer = bytesTsf;


						tailleEncoursLastCopiee += tailleDiff;

						tailleEnCoursEffectue = bytesTsf;
						tailleTotaleLastCopiee += tailleDiff;
						tailleTotaleEffectue += tailleDiff;

						tailleEnCoursRestante = tailleEnCoursTotal - tailleEnCoursEffectue;
						tailleTotaleRestante = tailleTotale - tailleTotaleEffectue;

						// Each percentage is only computed when its total is above zero, to avoid
						// a division by zero, and is held to 1..100 because the bars keep the
						// default range of 0..100 and reject values outside it. Example: 250 MB
						// done of 1,000 MB gives 25.
						pourcent = 0;
						if (tailleTotale > 0)
						{
							pourcent = Convert.ToInt32((tailleTotaleEffectue * 100) / tailleTotale);
							if (pourcent > 100)
							{
								pourcent = 100;
							}
							if (pourcent <= 0)
							{
								pourcent = 1;
							}

							UpdateProgressAll(pourcent);
						}

						if (tailleEnCoursTotal > 0)
						{
							pourcent = Convert.ToInt32((tailleEnCoursEffectue * 100) / tailleEnCoursTotal);

							if (pourcent > 100)
							{
								pourcent = 100;
							}
							if (pourcent <= 0)
							{
								pourcent = 1;
							}

							UpdateProgressActu(pourcent);
						}

						UpdateTimer();
					}
					break;
				// A new stream starts: the per-file counters go back to zero and the file size is
				// taken from the callback when it is known; otherwise the size seeded by the
				// worker stays.
				case CALLBACK_STREAM_SWITCH:
					tailleEnCoursEffectue = 0;
					tailleEncoursLastCopiee = 0;
					lastTailleCopieeTimer = 0;
					if (fileSize > 0)
					{
						tailleEnCoursRestante = fileSize;
						tailleEnCoursTotal = fileSize;
					}

					UpdateProgressActu(0);
					UpdateTimer();
					break;
			}

			// Holds the transfer inside the callback in one-second sleeps while paused, so the
			// copy engine waits for this routine to return.
			while (pause)
			{
				System.Threading.Thread.Sleep(1000);
				Application.DoEvents();
			}

			// For CopyFileEx and MoveFileWithProgress, PROGRESS_CANCEL stops the operation and the
			// partial destination is deleted; the worker loop clears passer before the next file.
			if (stop || passer)
			{
				return FCopy.PROGRESS_CANCEL;
			}

			return FCopy.PROGRESS_CONTINUE;
		}
		#endregion

		/// <summary>
		/// Event data naming a copied file, its destination and the undo action type of the
		/// operation.
		/// </summary>
		public class OnFileCopiedArgs : System.EventArgs
		{
			public string sourceFile = "";
			public string destinationFile = "";
			public CUndo.TypeOfAction action;

			public OnFileCopiedArgs(string sourceFile, string destination, CUndo.TypeOfAction action)
			{
				this.sourceFile = sourceFile;
				this.destinationFile = destination;
				this.action = action;
			}
		}
		private CParam param;
		/// <summary>
		/// Remembered answer of the overwrite dialog when its "always" choice is ticked: 0 ask each
		/// time, 1 overwrite, 2 skip. It is shared by all Test* methods for the life of the form,
		/// so one answer covers every later conflict of the run.
		/// </summary>
		private int localAlwaysDoThat = 0;
		/// <summary>
		/// Used to delete source folders after a successful move from disk.
		/// </summary>
		private CFileCopy fcopy;
		private bool shutdownAtEnd = false;
		/// <summary>
		/// undo collects the actions of this run and is handed to undoList by tmClose when the run
		/// ends.
		/// </summary>
		CUndoList undoList;
		CUndo undo;
		/// <summary>
		/// Runs on the worker thread. Each if below tests a distinct pair of source and destination
		/// kinds, so at most one branch runs per job. setTimeStamp becomes true as soon as one file
		/// fails, and a move then keeps its source folders. Early returns on cancellation leave the
		/// remaining entries unprocessed.
		/// </summary>
		private void worker_DoWork(object sender, DoWorkEventArgs e)
		{
			object[] args = (object[])e.Argument;
			TCopyInfoSource copyinfoSource = (TCopyInfoSource)args[0];
			TCopyInfoDestination copyInfoDestination = (TCopyInfoDestination)args[1];
			bool setTimeStamp = false;

			// May be set back to false by a preparation method when the source folder is the
			// destination folder, turning a move into a renamed copy.
			this.move = copyinfoSource.modeDeplacement;

			if (undo != null)
				undo.Action = (move ? CUndo.TypeOfAction.Rename : CUndo.TypeOfAction.Copy);

			if (copyinfoSource.typeObject == CFileList.TOnglet.Disque && copyInfoDestination.typeObject == CFileList.TOnglet.Disque)
			{
				// Fills listSource, listDestination and listDossierCreer and sums tailleTotale;
				// overwrite conflicts are asked here, before any copying.
				DiskPrepareCopy(copyinfoSource, copyInfoDestination);
				// With nothing to copy or create, nbFichierRestant goes to 0 so the next tmClose
				// tick ends the run.
				if (listSource.Count + listDossierCreer.Count > 0)
				{
					//test espace
					if (TestEspaceDisque(copyInfoDestination.chemin, this.tailleTotale))
					{
						this.LoadQueue();

						//copie add file
						for (int i = 0; i < listSource.Count; i++)
						{
							// Cleared per file so a Passer click applies only to the file in
							// progress.
							this.passer = false;
							if (this.stop)
								break;

							if (worker != null && worker.CancellationPending)
								return;


							string sourceFile = ((TFIC)listSource[i]).path;
							UpdateQueue(sourceFile, StatutCopie.Encours);

							// Count minus index is the number of files still to do, counting the
							// current one: with 5 files the first shows 5 and the last 1.
							UpdateTitreProgress(Path.GetFileName(sourceFile), listSource.Count - i);

							string dest = listDestination[i].ToString();
							bool error = Copy(sourceFile, dest);
							setTimeStamp |= error;

							// passer is tested first, so a skipped file shows as Passer even
							// though its interrupted copy may also report an error.
							if (this.passer)
								UpdateQueue(sourceFile, StatutCopie.Passer);
							else
								UpdateQueue(sourceFile, (error ? StatutCopie.Erreur : StatutCopie.Valide));

						}

						//creation des dossiers
						foreach (string s in listDossierCreer)
						{
							if (worker != null && worker.CancellationPending)
								return;
							if (!Directory.Exists(s))
								Directory.CreateDirectory(s);
						}

						//suppression des dossiers si move
						if (move && !setTimeStamp)
						{
							foreach (TFIC dir in copyinfoSource.lContenu)
							{
								if (worker != null && worker.CancellationPending)
									return;
								if (dir.dossier)
								{
									this.fcopy.Supprime(dir.path);
								}
							}
						}

						// With 0 remaining this writes the end text and sets nbFichierRestant to
						// 0, which tmClose is polling for.
						UpdateTitreProgress("", 0);

						stop = false;
					}//test espace
				}
				else
				{
					this.nbFichierRestant = 0;
				}
			} //fin copie from windows

			#region copie from disk to ftp
			if (copyinfoSource.typeObject == CFileList.TOnglet.Disque && copyInfoDestination.typeObject == CFileList.TOnglet.Ftp)
			{
				// Without a stored password the user is asked; the answer only goes into
				// motdepassetemp, and a cancelled dialog leaves that field as it was.
				if (string.IsNullOrEmpty(copyInfoDestination.ftp.motdepasse))
				{
					FInputDialog fi = new FInputDialog(param._trad.Get("password"), param._trad.Get("labFolderGroupFtp"), "");
					if (fi.ShowDialog() == DialogResult.OK)
					{
						copyInfoDestination.ftp.motdepassetemp = fi._text;
					}
				}
				else
				{
					copyInfoDestination.ftp.motdepassetemp = copyInfoDestination.ftp.motdepasse;
				}

				// The connection exists before Disk2Ftp_PrepareCopy because its overwrite test
				// queries the server through this field.
				this.ftp = new IxlaTra.Ftp.DravolixFtp(copyInfoDestination.ftp.serveur, copyInfoDestination.ftp.login, copyInfoDestination.ftp.motdepassetemp, copyInfoDestination.ftp.enableSSL, copyInfoDestination.ftp.modePassif, true);
				this.ftp.OnCopyProgress += Progress;


                // Sizes here come from the local files through AddFile, so the upload progress
                // uses real lengths.
                Disk2Ftp_PrepareCopy(copyinfoSource, copyInfoDestination);

				this.LoadQueue();
				//copie add file
				for (int i = 0; i < listSource.Count; i++)
				{
					this.passer = false;
					if (this.stop)
						break;

					if (worker != null && worker.CancellationPending)
						return;

					string sourceFile = ((TFIC)listSource[i]).path;
					// Seeds the per-file counters from the size recorded at preparation, before
					// any callback of the FTP library arrives.
					this.tailleEnCoursRestante = (long)((TFIC)listSource[i]).taille;
					this.tailleEnCoursTotal = (long)((TFIC)listSource[i]).taille;
					UpdateQueue(sourceFile, StatutCopie.Encours);

					UpdateTitreProgress(Path.GetFileName(sourceFile), listSource.Count - i);

					bool error = Upload(sourceFile, listDestination[i].ToString());
					setTimeStamp |= error;

					if (this.passer)
						UpdateQueue(sourceFile, StatutCopie.Passer);
					else
						UpdateQueue(sourceFile, (error ? StatutCopie.Erreur : StatutCopie.Valide));
				}
				foreach (string s in listDossierCreer)
				{
					if (worker != null && worker.CancellationPending)
						return;

					// Empty folders are created on the server after the uploads.
					this.ftp.ftpCreateDir(s);
				}

				this.nbFichierRestant = 0;
				UpdateTitreProgress("", 0);

				// Dropping the connection lets a later run of the form build its own.
				this.ftp = null;
			}
			#endregion

			#region copie from ftp to disk
			if (copyinfoSource.typeObject == CFileList.TOnglet.Ftp && copyInfoDestination.typeObject == CFileList.TOnglet.Disque)
			{
				if (string.IsNullOrEmpty(copyinfoSource.ftp.motdepasse))
				{
					FInputDialog fi = new FInputDialog(param._trad.Get("password"), param._trad.Get("labFolderGroupFtp"), "");
					if (fi.ShowDialog() == DialogResult.OK)
					{
						copyinfoSource.ftp.motdepassetemp = fi._text;
					}
				}
				else
				{
					copyinfoSource.ftp.motdepassetemp = copyinfoSource.ftp.motdepasse;
				}

				this.ftp = new IxlaTra.Ftp.DravolixFtp(copyinfoSource.ftp.serveur, copyinfoSource.ftp.login, copyinfoSource.ftp.motdepassetemp, copyinfoSource.ftp.enableSSL, copyinfoSource.ftp.modePassif, true);
				this.ftp.OnCopyProgress += Progress;


				// The listing is read through this.ftp, so the connection must be open first;
				// files that conflict locally are asked about here and may be marked for resume in
				// listAppend.
				this.Ftp2Disk_PrepareCopy(copyinfoSource, copyInfoDestination);

				this.LoadQueue();
				//copie add file
				for (int i = 0; i < listSource.Count; i++)
				{
					if (worker != null && worker.CancellationPending)
						return;

					this.passer = false;
					if (this.stop)
						break;

					string sourceFile = ((TFIC)listSource[i]).path;
					this.tailleEnCoursRestante = (long)((TFIC)listSource[i]).taille;
					this.tailleEnCoursTotal = (long)((TFIC)listSource[i]).taille;
					UpdateQueue(sourceFile, StatutCopie.Encours);

					UpdateTitreProgress(Path.GetFileName(sourceFile), listSource.Count - i);

					string dest = listDestination[i].ToString();
					// The destination comes from a server listing; if it resolves outside the
					// chosen folder (for example D:\dl plus ..\win\x gives D:\win\x) the file is
					// recorded as an error and skipped.
					if (!IsInsideFolder(copyInfoDestination.chemin, dest))
					{
						AddError(sourceFile, "Chemin de destination invalide : " + dest);
						UpdateQueue(sourceFile, StatutCopie.Erreur);
						setTimeStamp = true;
						continue;
					}

					// listAppend[i] true resumes onto the existing local file instead of replacing
					// it.
					bool error = Download(sourceFile, dest, listAppend[i]);
					setTimeStamp |= error;

					if (this.passer)
						UpdateQueue(sourceFile, StatutCopie.Passer);
					else
						UpdateQueue(sourceFile, (error ? StatutCopie.Erreur : StatutCopie.Valide));
				}
				foreach (string s in listDossierCreer)
				{
					if (worker != null && worker.CancellationPending)
						return;

					// Same containment test for folders to create, so a listed folder name cannot
					// place a folder outside the chosen root.
					if (IsInsideFolder(copyInfoDestination.chemin, s) && !Directory.Exists(s))
						Directory.CreateDirectory(s);
				}

				this.nbFichierRestant = 0;
				UpdateTitreProgress("", 0);

				this.ftp = null;
			}
			#endregion

			#region copie from ftp to ftp
			if (copyinfoSource.typeObject == CFileList.TOnglet.Ftp && copyInfoDestination.typeObject == CFileList.TOnglet.Ftp)
			{
				if (string.IsNullOrEmpty(copyinfoSource.ftp.motdepasse))
				{
					FInputDialog fi = new FInputDialog(param._trad.Get("password"), param._trad.Get("labFolderGroupFtp"), "");
					if (fi.ShowDialog() == DialogResult.OK)
					{
						copyinfoSource.ftp.motdepassetemp = fi._text;
					}
				}
				else
				{
					copyinfoSource.ftp.motdepassetemp = copyinfoSource.ftp.motdepasse;
				}

				if (string.IsNullOrEmpty(copyInfoDestination.ftp.motdepasse))
				{
					FInputDialog fi = new FInputDialog(param._trad.Get("password"), param._trad.Get("labFolderGroupFtp"), "");
					if (fi.ShowDialog() == DialogResult.OK)
					{
						copyInfoDestination.ftp.motdepassetemp = fi._text;
					}
				}
				else
				{
					copyInfoDestination.ftp.motdepassetemp = copyInfoDestination.ftp.motdepasse;
				}

				// Two connections are opened, one per server, and both report through Progress.
				this.ftp = new IxlaTra.Ftp.DravolixFtp(copyinfoSource.ftp.serveur, copyinfoSource.ftp.login, copyinfoSource.ftp.motdepassetemp, copyinfoSource.ftp.enableSSL, copyinfoSource.ftp.modePassif, true);
				this.ftp.OnCopyProgress += Progress;
				this.ftpDest = new IxlaTra.Ftp.DravolixFtp(copyInfoDestination.ftp.serveur, copyInfoDestination.ftp.login, copyInfoDestination.ftp.motdepassetemp, copyInfoDestination.ftp.enableSSL, copyInfoDestination.ftp.modePassif, true);
				this.ftpDest.OnCopyProgress += Progress;


				// Lists the source server through this.ftp and builds target paths from the
				// destination root.
				this.Ftp2Ftp_PrepareCopy(copyinfoSource, copyInfoDestination);

				this.LoadQueue();
				//copie add file
				for (int i = 0; i < listSource.Count; i++)
				{
					if (worker != null && worker.CancellationPending)
						return;

					this.passer = false;
					if (this.stop)
						break;

					string sourceFile = ((TFIC)listSource[i]).path;
					this.tailleEnCoursRestante = (long)((TFIC)listSource[i]).taille;
					this.tailleEnCoursTotal = (long)((TFIC)listSource[i]).taille;
					UpdateQueue(sourceFile, StatutCopie.Encours);

					UpdateTitreProgress(Path.GetFileName(sourceFile), listSource.Count - i);

					bool error = Ftp2Ftp(sourceFile, listDestination[i].ToString());
					setTimeStamp |= error;

					if (this.passer)
						UpdateQueue(sourceFile, StatutCopie.Passer);
					else
						UpdateQueue(sourceFile, (error ? StatutCopie.Erreur : StatutCopie.Valide));
				}
				foreach (string s in listDossierCreer)
				{
					if (worker != null && worker.CancellationPending)
						return;

					// Empty folders are created through the destination connection.
					this.ftpDest.ftpCreateDir(s);
				}

				this.nbFichierRestant = 0;
				UpdateTitreProgress("", 0);

				this.ftp = null;
				this.ftpDest = null;
			}
			#endregion

			#region copie from zip
			if (copyinfoSource.typeObject == CFileList.TOnglet.Zip && copyInfoDestination.typeObject == CFileList.TOnglet.Disque)
			{
				// The archive reports extraction progress through the same handler as the other
				// transfers.
				copyinfoSource.zipFichier.OnCopyProgress += Progress;

				ZipExtractBuildList(copyinfoSource, copyInfoDestination);

				//affichage file
				this.LoadQueue();
				for (int i = 0; i < listSource.Count; i++)
				{
					if (worker != null && worker.CancellationPending)
						return;

					this.passer = false;
					if (this.stop)
						break;

					string sourceFile = ((TFIC)listSource[i]).path;
					this.tailleEnCoursRestante = (long)((TFIC)listSource[i]).taille;
					this.tailleEnCoursTotal = (long)((TFIC)listSource[i]).taille;

					UpdateTitreProgress(Path.GetFileName(sourceFile), listSource.Count - i);

					string dest = listDestination[i].ToString();
					// Archive entry names may contain ".." parts; any entry whose resolved
					// destination leaves the chosen folder is recorded as an error and not
					// extracted.
					if (!IsInsideFolder(copyInfoDestination.chemin, dest))
					{
						AddError(sourceFile, "Chemin de destination invalide : " + dest);
						UpdateQueue(sourceFile, StatutCopie.Erreur);
						setTimeStamp = true;
						continue;
					}

					// The parent folder is created first so the extraction writes into an existing
					// directory.
					string directoryDest = Path.GetDirectoryName(dest);
					if (!Directory.Exists(directoryDest))
					{
						Directory.CreateDirectory(directoryDest);
					}

					// The row turns to Encours only after the path check, so a rejected entry goes
					// straight to Erreur.
					UpdateQueue(sourceFile, StatutCopie.Encours);
					// The value returned by ExtractItemTo is used as the error flag, like the
					// return values of the other per-file helpers.
					bool error = copyinfoSource.zipFichier.ExtractItemTo(sourceFile, dest);
					setTimeStamp |= error;

					if (this.passer)
						UpdateQueue(sourceFile, StatutCopie.Passer);
					else
						UpdateQueue(sourceFile, (error ? StatutCopie.Erreur : StatutCopie.Valide));
				}
				foreach (string s in listDossierCreer)
				{
					if (worker != null && worker.CancellationPending)
						return;

					if (IsInsideFolder(copyInfoDestination.chemin, s) && !Directory.Exists(s))
						Directory.CreateDirectory(s);
				}


				this.nbFichierRestant = 0;
				UpdateTitreProgress("", 0);

			}
			#endregion

			#region copie from pda to disk

			if (copyinfoSource.typeObject == CFileList.TOnglet.MobileDevice && copyInfoDestination.typeObject == CFileList.TOnglet.Disque)
			{
				// Progress is attached to the source device, which performs the copy.
				copyinfoSource.mobile.OnCopyProgress += Progress;

				PDA2Disk_PrepareCopy(copyinfoSource, copyInfoDestination);

				// Nothing to copy or create ends the run at once through nbFichierRestant.
				if (listSource.Count + listDossierCreer.Count > 0)
				{
					//test espace
					if (TestEspaceDisque(copyInfoDestination.chemin, this.tailleTotale))
					{
						this.LoadQueue();

						//copie add file
						for (int i = 0; i < listSource.Count; i++)
						{
							if (worker != null && worker.CancellationPending)
								return;

							this.passer = false;
							if (this.stop)
								break;

							string sourceFile = ((TFIC)listSource[i]).path;
							UpdateQueue(sourceFile, StatutCopie.Encours);

							UpdateTitreProgress(Path.GetFileName(sourceFile), listSource.Count - i);

							string dest = listDestination[i].ToString();
							bool error = CopyFromPdaToDisque(sourceFile, dest);
							setTimeStamp |= error;

							if (this.passer)
								UpdateQueue(sourceFile, StatutCopie.Passer);
							else
								UpdateQueue(sourceFile, (error ? StatutCopie.Erreur : StatutCopie.Valide));
						}

						//creation des dossiers
						foreach (string s in listDossierCreer)
						{
							if (worker != null && worker.CancellationPending)
								return;

							if (!Directory.Exists(s))
								Directory.CreateDirectory(s);
						}

						//suppression des dossiers si move
						if (move && !setTimeStamp)
						{
							foreach (TFIC dir in copyinfoSource.lContenu)
							{
								if (worker != null && worker.CancellationPending)
									return;

								if (dir.dossier)
								{
									// After a successful move, each selected top-level folder is
									// removed from the device.
									copyinfoSource.mobile.DeleteDirectory(dir.path);
								}
							}
						}

						UpdateTitreProgress("", 0);

						stop = false;
					}//test espace
				}
				else
				{
					this.nbFichierRestant = 0;
				}
			}
			#endregion

			#region copie from disk to pda
			if (copyinfoSource.typeObject == CFileList.TOnglet.Disque && copyInfoDestination.typeObject == CFileList.TOnglet.MobileDevice)
			{
				// Progress is attached to the destination device, which receives the files.
				copyInfoDestination.mobile.OnCopyProgress += Progress;
				Disk2PDA_PrepareCopy(copyinfoSource, copyInfoDestination);

				if (listSource.Count + listDossierCreer.Count > 0)
				{
					//test espace
					if (TestEspaceDisque(copyInfoDestination.chemin, this.tailleTotale))
					{
						this.LoadQueue();

						//copie add file
						for (int i = 0; i < listSource.Count; i++)
						{
							if (worker != null && worker.CancellationPending)
								return;

							this.passer = false;
							if (this.stop)
								break;

							string sourceFile = ((TFIC)listSource[i]).path;
							UpdateQueue(sourceFile, StatutCopie.Encours);

							UpdateTitreProgress(Path.GetFileName(sourceFile), listSource.Count - i);

							string dest = listDestination[i].ToString();
							bool error = CopyFromDisqueToPda((TFIC)listSource[i], dest);
							setTimeStamp |= error;

							if (this.passer)
								UpdateQueue(sourceFile, StatutCopie.Passer);
							else
								UpdateQueue(sourceFile, (error ? StatutCopie.Erreur : StatutCopie.Valide));
						}

						//creation des dossiers
						foreach (string s in listDossierCreer)
						{
							if (worker != null && worker.CancellationPending)
								return;

							// Folders to create are checked and created on the device, not on the
							// local disk.
							if (!copyInfoDestination.mobile.DirectoryExist(s))
								copyInfoDestination.mobile.CreateDirectory(s);
						}

						//suppression des dossiers si move
						if (move && !setTimeStamp)
						{
							foreach (TFIC dir in copyinfoSource.lContenu)
							{
								if (worker != null && worker.CancellationPending)
									return;

								if (dir.dossier)
								{
									// A successful move removes the selected local source folders
									// through fcopy.
									this.fcopy.Supprime(dir.path);
								}
							}
						}

						UpdateTitreProgress("", 0);

						stop = false;
					}//test espace
				}
				else
				{
					this.nbFichierRestant = 0;
				}
			}
			#endregion

			#region copie from smartphone to smartphone
			// Device to device has no free-space test; both source and destination go through the
			// device objects.
			if (copyinfoSource.typeObject == CFileList.TOnglet.MobileDevice && copyInfoDestination.typeObject == CFileList.TOnglet.MobileDevice)
			{
				copyinfoSource.mobile.OnCopyProgress += Progress;
				PDA2PDA_PrepareCopy(copyinfoSource, copyInfoDestination);

				if (listSource.Count + listDossierCreer.Count > 0)
				{
					this.LoadQueue();

					//copie add file
					for (int i = 0; i < listSource.Count; i++)
					{
						if (worker != null && worker.CancellationPending)
							return;

						this.passer = false;
						if (this.stop)
							break;

						string sourceFile = ((TFIC)listSource[i]).path;
						UpdateQueue(sourceFile, StatutCopie.Encours);

						UpdateTitreProgress(Path.GetFileName(sourceFile), listSource.Count - i);

						string dest = listDestination[i].ToString();
						bool error = CopyFromPdaToPda((TFIC)listSource[i], dest);
						setTimeStamp |= error;

						if (this.passer)
							UpdateQueue(sourceFile, StatutCopie.Passer);
						else
							UpdateQueue(sourceFile, (error ? StatutCopie.Erreur : StatutCopie.Valide));
					}

					//creation des dossiers
					foreach (string s in listDossierCreer)
					{
						if (worker != null && worker.CancellationPending)
							return;

						if (!copyInfoDestination.mobile.DirectoryExist(s))
							copyInfoDestination.mobile.CreateDirectory(s);
					}

					//suppression des dossiers si move
					if (move && !setTimeStamp)
					{
						foreach (TFIC dir in copyinfoSource.lContenu)
						{
							if (worker != null && worker.CancellationPending)
								return;

							if (dir.dossier)
							{
								this.copyInfoSource.mobile.DeleteDirectory(dir.path);
							}
						}
					}

					UpdateTitreProgress("", 0);

					stop = false;
					// Returns at the end of this branch since no later branch could apply to the
					// same pair.
					return;
				}
				else
				{
					this.nbFichierRestant = 0;
				}
			}

			#endregion
		}

		/// <summary>
		/// An exception that ended the worker, such as a folder that cannot be read, is reported
		/// as the other errors are, and the run ends so that tmClose finishes the dialog.
		/// </summary>
		private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			if (e.Error == null || this.IsDisposed)
				return;

			// The error is filed under a single-space key, so a second worker-level error replaces
			// the first in htFileError.
			if (_copyStopOnError)
			{
				FMessageBox.Show(param._trad.Get("ErrorUnknown") + " " + e.Error.Message, param.delayMessage, MessageBoxIcon.Hand);
			}
			else
			{
				AddError(" ", e.Error.Message);
			}
			this.nbFichierRestant = 0;
		}

		/// <summary>
		/// Returns false only when there is no selection list. A disk-to-disk job, unless the
		/// internal engine is chosen, runs synchronously through the shell and the form is never
		/// shown. Otherwise the totals are reset, nbFichierRestant is set to -1 so tmClose waits
		/// for the worker, the jobs are stored for tmStart, and the form is shown modeless or
		/// modal.
		/// </summary>
		public bool StartCopy(TCopyInfoSource copyInfoSource, TCopyInfoDestination copyInfoDestination, bool modal)
		{
			bool retour = true;
			if (copyInfoSource.lContenu == null)
			{
				return false;
			}


			if (!param._copyUserInternSystem && copyInfoSource.typeObject == CFileList.TOnglet.Disque && copyInfoDestination.typeObject == CFileList.TOnglet.Disque)
			{
				CopyWithWindows(copyInfoSource, copyInfoDestination);
			}
			else
			{
				watch.Start();

				this.Text = labelCalcul.Replace("%g", (copyInfoSource.modeDeplacement ? "du déplacement" : "de la copie") + " en cours");
				this.tailleTotaleRestante = 0;
				this.tailleTotale = 0;
				this.tailleTotaleEffectue = 0;

				nbFichierRestant = -1;
				this.copyInfoSource = copyInfoSource;
				this.copyInfoDestination = copyInfoDestination;

				// The worker still starts and prepares the lists; the transfer holds in the first
				// progress callback until Reprendre.
				if (param.copyStartPaused)
					Pause();

				if (param.copyStartExpanded)
				{
					Deploie();
				}
				else
				{
					Contracte();
				}

				this.ShowInTaskbar = true;

				if (!modal)
				{
					this.Show(param._mainFrm);
				}
				else
				{
					// ShowDialog blocks until the form closes, so the end timer must be started
					// before it; the assignment after this block only matters for the modeless
					// case.
					this.tmClose.Enabled = true;
					this.ShowDialog(param._mainFrm);
				}


				tmClose.Enabled = true;
			}

			return retour;
		}
		public bool StartCopy(TCopyInfoSource copyInfoSource, TCopyInfoDestination copyInfoDestination)
		{
			return StartCopy(copyInfoSource, copyInfoDestination, false);
		}

		/// <summary>
		/// For each top-level item the roots are recomputed from that item, so items from different
		/// folders keep their own relative paths. When the source folder equals the destination
		/// (case-insensitive), the item is copied beside itself under a free name and a move
		/// becomes a copy. Example: C:\a\doc.txt copied into C:\a gives C:\a\doc (1).txt. Thumbs.db
		/// files are left out.
		/// </summary>
		private void DiskPrepareCopy(TCopyInfoSource copyInfoSource, TCopyInfoDestination copyInfoDestination)
		{
			//test des doublons 
			this.listSource.Clear();
			this.listDestination.Clear();
			this.listDossierCreer.Clear();

			this.racineSource = "";
			//récupération racine source
			foreach (TFIC item in copyInfoSource.lContenu)
			{
				if (worker != null && worker.CancellationPending)
					return;

				//folder of file or folder
				//exception sur fichier thumbs.db
				if (item.path.EndsWith("thumbs.db", StringComparison.InvariantCultureIgnoreCase))
					continue;

				this.racineDestination = AddSlashes(copyInfoDestination.chemin);
				this.racineSource = Path.GetDirectoryName(item.path);
				// A drive root such as C:\ has no parent, so the item's own path becomes the root.
				if (string.IsNullOrEmpty(racineSource))
					this.racineSource = item.path;
				this.racineSource = AddSlashes(racineSource);



				if (string.Compare(this.racineSource, this.racineDestination, true) == 0)
				{
					move = false;
					if (item.dossier)
					{
						// For a folder copied into its own parent, later files are rebased under
						// the new free name, for example C:\a\Photos (1)\.
						this.racineDestination = (AddSlashes(GetDestinationName(item.path)));
					}
				}

				if (item.dossier)
				{
					DiskPrepareCopy(item.path);
				}
				else
				{
					//file
					string dest = "";
					if (string.Compare(this.racineSource, this.racineDestination, true) == 0)
					{
						dest = GetDestinationName(item.path);
					}
					else
					{
						dest = DiskBuildDestination(item.path);
					}

					// A false answer from the overwrite test skips the file without adding it to
					// the queue.
					if (!TestCopie(item.path, dest))
					{
						continue;
					}

					AddFile(item.path, dest);
				}
			}
		}

		/// <summary>
		/// Recursive part of DiskPrepareCopy for one folder: queues its files, records the folder
		/// for creation when it holds no file, then descends. Directory.GetFiles and GetDirectories
		/// throw on an unreadable folder; the exception ends the worker and
		/// worker_RunWorkerCompleted reports it.
		/// </summary>
		private void DiskPrepareCopy(string source)
		{
			bool folderHaveFile = false;
			foreach (string file in Directory.GetFiles(source))
			{
				if (worker.CancellationPending)
					return;

				// Thumbs.db is skipped before folderHaveFile is set, so a folder holding only that
				// file is treated as empty and recreated as such.
				if (file.EndsWith("thumbs.db", StringComparison.InvariantCultureIgnoreCase))
					continue;

				folderHaveFile = true;
				string dest = DiskBuildDestination(file);
				if (!TestCopie(file, dest))
				{
					continue;
				}

				AddFile(file, dest);
			}

			// A folder with subfolders but no files of its own is also recorded here; creating it
			// first does no harm since CreateDirectory is only called when it is missing.
			if (!folderHaveFile)
			{
				string dest = DiskBuildDestination(source);
				listDossierCreer.Add(dest);
			}

			foreach (string directory in Directory.GetDirectories(source))
			{
				if (worker.CancellationPending)
					break;

				DiskPrepareCopy(directory);
			}
		}

		/// <summary>
		/// Example: root C:\src\, file C:\src\sub\x.txt and destination root D:\dst\ give
		/// D:\dst\sub\x.txt. Only the leading root is cut, so the root "\" of a mobile device keeps
		/// the separators inside the path.
		/// </summary>
		private string DiskBuildDestination(string source)
		{
			string temp = source.StartsWith(this.racineSource, StringComparison.Ordinal) ? source.Substring(this.racineSource.Length) : source;
			string dest = this.racineDestination;
			return Path.Combine(dest, temp);
		}

		/// <summary>
		/// Takes the size from the file system at queue time, so AddFile is used for local sources
		/// only (disk to disk, to FTP and to device).
		/// </summary>
		private void AddFile(string source, string destination)
		{
			FileInfo info = new FileInfo(source);
			TFIC finfo = new TFIC(info);
			listSource.Add(finfo);
			listDestination.Add(destination);
			tailleTotale += info.Length;
		}
		/// <summary>
		/// Older disk preparation marked obsolete; it builds destinations with string.Replace of
		/// the root text instead of cutting a leading prefix.
		/// </summary>
		[Obsolete]
		private void PrepareCopy(FCopy.TCopyInfoSource copyInfoSource, FCopy.TCopyInfoDestination copyInfoDestination)
		{
			//test des doublons 
			this.listSource.Clear();
			this.listDestination.Clear();
			this.listDossierCreer.Clear();

			string rootSource = "";
			string rootDestination = "";

			//récupération racine source
			foreach (TFIC item in copyInfoSource.lContenu)
			{
				if (worker != null && worker.CancellationPending)
					return;

				//folder of file or folder
				string source = item.path;
				rootSource = Path.GetDirectoryName(source);
				if (string.IsNullOrEmpty(rootSource))
					rootSource = source;
				if (!rootSource.EndsWith(Path.DirectorySeparatorChar.ToString()))
					rootSource += Path.DirectorySeparatorChar;


				//folder of destination files
				rootDestination = copyInfoDestination.chemin;
				if (!rootDestination.EndsWith(Path.DirectorySeparatorChar.ToString()))
					rootDestination += Path.DirectorySeparatorChar;

				//test si pas de différence dossier source et destination
				if (rootSource == rootDestination)
				{
					move = false;
					rootDestination = GetDestinationName(source);
					if (item.dossier)
					{
						if (!rootDestination.EndsWith(Path.DirectorySeparatorChar.ToString()))
							rootDestination += Path.DirectorySeparatorChar;
					}
					rootSource = source;
					if (item.dossier)
					{
						if (!rootSource.EndsWith(Path.DirectorySeparatorChar.ToString()))
							rootSource += Path.DirectorySeparatorChar;
					}
				}

				if (Directory.Exists(source))
				{
					//folder
					if (item.dossier)
					{
						if (!source.EndsWith(Path.DirectorySeparatorChar.ToString()))
							source += Path.DirectorySeparatorChar;
					}


					PrepareCopy2(copyInfoSource, copyInfoDestination, source, rootSource, rootDestination);
				}
				else
				{
					//file
					string dest = source.Replace(rootSource, rootDestination);

					if (!TestCopie(source, dest))
						continue;
					
					FileInfo info = new FileInfo(source);
					TFIC finfo = new TFIC(info);
					listSource.Add(finfo);
					listDestination.Add(dest);

					info = new FileInfo(source);
					tailleTotale += info.Length;
				}

			}
			tailleTotaleRestante = tailleTotale;
		}
		/// <summary>
		/// Recursive part of the obsolete preparation; any exception while listing a folder is
		/// shown in a message box and that folder's remaining content is left out.
		/// </summary>
		[Obsolete]
		private void PrepareCopy2(FCopy.TCopyInfoSource copyInfoSource, FCopy.TCopyInfoDestination copyInfoDestination, string source, string racineSource, string racineDestination)
		{
			bool folderHaveFile = false;
			string dest = "";
			try
			{
				//files
				foreach (string file in Directory.GetFiles(source))
				{
					if (worker != null && worker.CancellationPending)
						return;

					folderHaveFile = true;
					dest = file.Replace(racineSource, racineDestination);
					if (!TestCopie(file, dest))
						continue;

					FileInfo info = new FileInfo(file);
					TFIC finfo = new TFIC(info);
					listSource.Add(finfo);
					listDestination.Add(dest);

					info = new FileInfo(file);
					tailleTotale += info.Length;
				}
				if (!folderHaveFile)
				{
					dest = source.Replace(racineSource, racineDestination);
					listDossierCreer.Add(dest);
				}

				//folders
				foreach (string item in Directory.GetDirectories(source))
				{
					PrepareCopy2(copyInfoSource, copyInfoDestination, item, racineSource, racineDestination);
				}
			}
			catch (Exception e)
			{
				FMessageBox.Show(param._trad.Get("ErrorUnknown") + " " + e.Message, param.delayMessage, MessageBoxIcon.Hand);
			}
		}
		/// <summary>
		/// Another obsolete preparation that computes each destination by removing the parent
		/// folder text from the source path and joining the rest to chemin.
		/// </summary>
		[Obsolete]
		private void PrepareCopy3(FCopy.TCopyInfoSource copyInfoSource, FCopy.TCopyInfoDestination copyInfoDestination)
		{
			string dest;
			string racine;
			string subracineDestination;
			string subracineSource;
			string source;


			//récupération racine source
			foreach (TFIC item in copyInfoSource.lContenu)
			{
				if (worker != null && worker.CancellationPending)
					return;

				dest = "";
				racine = "";
				subracineDestination = "";
				subracineSource = "";
				source = item.path;

				racine = Path.GetDirectoryName(source);
				if (!racine.EndsWith(Path.DirectorySeparatorChar.ToString()))
					racine += Path.DirectorySeparatorChar;
				dest = source.Replace(racine, "");
				dest = Path.Combine(copyInfoDestination.chemin, dest);

				//test si pas de différence dossier source et destination
				if (dest == source)
				{
					move = false;
					dest = GetDestinationName(dest);
					if (!dest.EndsWith(Path.DirectorySeparatorChar.ToString()))
						dest += Path.DirectorySeparatorChar;
					if (!source.EndsWith(Path.DirectorySeparatorChar.ToString()))
						source += Path.DirectorySeparatorChar;
					subracineDestination = dest.Replace(racine, "");
					subracineSource = source.Replace(racine, "");
				}

				if (!racine.EndsWith(Path.DirectorySeparatorChar.ToString()))
					racine += Path.DirectorySeparatorChar;

				if (!this.TestCopie(source, dest))
					continue;

				if (Directory.Exists(source))
				{
					//folder
					PrepareCopy3(copyInfoSource, copyInfoDestination, source, dest, racine, subracineDestination, subracineSource);
				}
				else
				{
					//file
					FileInfo info = new FileInfo(source);
					TFIC finfo = new TFIC(info);
					listSource.Add(finfo);
					listDestination.Add(dest);
					info = new FileInfo(source);
					tailleTotale += info.Length;
				}
			}
			tailleTotaleRestante = tailleTotale;
		}
		/// <summary>
		/// Recursive companion of the obsolete PrepareCopy3, descending through every subfolder
		/// with the same roots.
		/// </summary>
		[Obsolete]
		public void PrepareCopy3(FCopy.TCopyInfoSource copyInfoSource, FCopy.TCopyInfoDestination copyInfoDestination, string source, string cheminDestination, string racine, string subracineDestination, string subracineSource)
		{
			bool folderHaveFile = false;
			string dest = "";
			//files
			foreach (string file in Directory.GetFiles(source))
			{
				if (worker != null && worker.CancellationPending)
					return;

				folderHaveFile = true;

				dest = file.Replace(racine, "");
				dest = file.Replace(subracineSource, subracineDestination);
				dest = Path.Combine(copyInfoDestination.chemin, dest);
				if (!TestCopie(file, dest))
					continue;

				FileInfo info = new FileInfo(file);
				TFIC finfo = new TFIC(info);
				listSource.Add(finfo);
				listDestination.Add(dest);
				info = new FileInfo(file);
				tailleTotale += info.Length;
			}
			if (!folderHaveFile)
			{
				dest = source.Replace(racine, "");
				dest = Path.Combine(copyInfoDestination.chemin, dest);
				listDossierCreer.Add(dest);
			}

			//folders
			foreach (string item in Directory.GetDirectories(source))
			{
				PrepareCopy3(copyInfoSource, copyInfoDestination, item, cheminDestination, racine, subracineDestination, subracineSource);
			}
		}

		/// <summary>
		/// Disk-to-FTP preparation: the remote root is normalized with the FTP helper, the local
		/// root with AddSlashes; there is no same-folder rename and no thumbs.db filter here.
		/// </summary>
		private void Disk2Ftp_PrepareCopy(TCopyInfoSource copyInfoSource, TCopyInfoDestination copyInfoDestination)
		{
			//test des doublons 
			this.listSource.Clear();
			this.listDestination.Clear();
			this.listDossierCreer.Clear();

			this.racineSource = "";
			//récupération racine source
			foreach (TFIC item in copyInfoSource.lContenu)
			{
				if (worker != null && worker.CancellationPending)
					return;

				//folder of file or folder

				this.racineDestination = IxlaTra.Ftp.DravolixFtp.AddSlashes(copyInfoDestination.chemin);
				this.racineSource = Path.GetDirectoryName(item.path);
				if (string.IsNullOrEmpty(racineSource))
					this.racineSource = item.path;
				racineSource = AddSlashes(racineSource);


				if (item.dossier)
				{
					Disk2Ftp_PrepareCopy(item.path);
				}
				else
				{
					//file
					string dest = "";
					dest = FtpBuildDestination(item.path);

					if (!this.Disk2FtpTestCopie(item.path, dest))
					{
						continue;
					}

					AddFile(item.path, dest);
				}
			}
		}

		/// <summary>
		/// Recursive part for one local folder; an empty folder's target is built with
		/// DiskBuildDestination and later handed to ftpCreateDir.
		/// </summary>
		private void Disk2Ftp_PrepareCopy(string source)
		{
			bool folderHaveFile = false;
			foreach (string file in Directory.GetFiles(source))
			{
				if (worker.CancellationPending)
					return;

				folderHaveFile = true;
				string dest = FtpBuildDestination(file);
				if (!this.Disk2FtpTestCopie(file, dest))
				{
					continue;
				}

				AddFile(file, dest);
			}

			if (!folderHaveFile)
			{
				string dest = DiskBuildDestination(source);
				listDossierCreer.Add(dest);
			}

			foreach (string directory in Directory.GetDirectories(source))
			{
				if (worker.CancellationPending)
					break;

				Disk2Ftp_PrepareCopy(directory);
			}
		}

		private string FtpBuildDestination(string source)
		{
			string temp = source.Replace(this.racineSource, "");
			string dest = this.racineDestination;
			return IxlaTra.Ftp.DravolixFtp.Combine(dest, temp);
		}

		/// <summary>
		/// Only queries the server when param.ftpUploadTestBeforeSend is set; otherwise every file
		/// is accepted. In ask mode, a file whose details the server does not return is accepted
		/// without asking; mode 1 overwrites and any other mode skips existing files.
		/// </summary>
		private bool Disk2FtpTestCopie(string fileSource, string filedest)
		{
			bool retour = true;


			if (!param.ftpUploadTestBeforeSend)
				return retour;
			string dir = IxlaTra.Ftp.DravolixFtp.GetDirectory(filedest);
			string name = IxlaTra.Ftp.DravolixFtp.GetFileName(filedest);

			if (param._copyConfirmEcraserFichierExistant == 0)
			{
				//Demander
				if (ftp.ftpFileExists(dir, name))
				{
					switch (this.localAlwaysDoThat)
					{
						case 0:
							IxlaTra.Ftp.FtpFileInfo finfoDest = ftp.GetFileInfo(dir, name);
							if (finfoDest == null)
								break;

							FCopySameFile fdialog = new FCopySameFile(this.param, this);
							if (fdialog.ShowMe(fileSource, finfoDest) == DialogResult.No)
							{
								//non on ne remplace pas
								localAlwaysDoThat = fdialog.GetAlwaysDoThatAction() == true ? 2 : 0;
								retour = false;
							}
							else
							{
								localAlwaysDoThat = fdialog.GetAlwaysDoThatAction() == true ? 1 : 0;
							}
							fdialog.Dispose();
							fdialog = null;
							break;
						case 1:
							retour = true;
							break;
						case 2:
							retour = false;
							break;
					}
				}
			}
			else
			{
				if (ftp.ftpFileExists(dir, name))
				{
					//non on ne remplace pas
					retour = param._copyConfirmEcraserFichierExistant == 1 ? true : false;
				}
			}
			return retour;
		}

		
		/// <summary>
		/// FTP-to-disk preparation. Top-level files get a three-way test (0 skip, 1 replace, 2
		/// resume, stored in listAppend); folders are expanded by Ftp2Ftp_PrepareCopy(string),
		/// which lists through this.ftp and adds files through AddFtpFile.
		/// </summary>
		private void Ftp2Disk_PrepareCopy(TCopyInfoSource copyInfoSource, TCopyInfoDestination copyInfoDestination)
		{
			//test des doublons 
			this.listSource.Clear();
			this.listDestination.Clear();
			this.listDossierCreer.Clear();

			this.racineSource = "";
			//récupération racine source
			foreach (TFIC item in copyInfoSource.lContenu)
			{
				if (worker != null && worker.CancellationPending)
					return;


				//folder of file or folder

				this.racineDestination = AddSlashes(copyInfoDestination.chemin);
				this.racineSource = IxlaTra.Ftp.DravolixFtp.CorrectPath(Path.GetDirectoryName(item.path));
				if (string.IsNullOrEmpty(racineSource))
					this.racineSource = item.path;
				racineSource = IxlaTra.Ftp.DravolixFtp.AddSlashes(racineSource);


				if (item.dossier)
				{
					Ftp2Ftp_PrepareCopy(item.path);
				}
				else
				{
					//file
					string dest = "";
					dest = FtpBuildDestination(item.path);

					int test = Ftp2DiskTestCopie(item, dest);
					if (test > 0)
					{
						listSource.Add(item);
						listDestination.Add(dest);
						listAppend.Add((test == 2 ? true : false));
						tailleTotale += (long)((TFIC)item).taille;
					}
				}
			}
		}

		/// <summary>
		/// Recursive FTP lister that builds local destinations with DiskBuildDestination and
		/// records folders without files for creation.
		/// </summary>
		private void Ftp2Disk_PrepareCopy(string source)
		{
			bool folderHaveFile = false;
			System.Collections.ArrayList lFic = ftp.ftpGetList2(source);
			string dest;
			foreach (IxlaTra.Ftp.FtpFileInfo item in lFic)
			{
				string path = item.cheminComplet;
				if (worker.CancellationPending)
					return;

				if (item.isFile)
				{
					folderHaveFile = true;
					dest = DiskBuildDestination(path);

					AddFtpFile(item, dest);
				}
				else if (item.isDir)
				{
					Ftp2Disk_PrepareCopy(path);
				}
			}

			if (!folderHaveFile)
			{
				dest = DiskBuildDestination(source);
				listDossierCreer.Add(dest);
			}
		}

		/// <summary>
		/// Returns 1 to replace, 0 to skip, 2 to resume. A Retry answer gives 2 without changing
		/// the remembered "always" choice; any dialog result other than Yes, No or Retry keeps 1.
		/// With mode 1 an existing file is replaced, with any other non-zero mode it is skipped.
		/// </summary>
		private int Ftp2DiskTestCopie(TFIC fileSource, string filedest)
		{
			int resultat = 1; //1 remplacer, 0 non, 2 reprendre le fichier, 

			if (param._copyConfirmEcraserFichierExistant == 0)
			{
				//Demander
				if (System.IO.File.Exists(filedest))
				{
					switch (this.localAlwaysDoThat)
					{
						case 0:
							FCopySameFile fdialog = new FCopySameFile(this.param, this);
							DialogResult d = fdialog.ShowMe(fileSource, filedest);
							switch (d)
							{
								case DialogResult.No:
									//non on ne remplace pas
									localAlwaysDoThat = fdialog.GetAlwaysDoThatAction() == true ? 2 : 0;
									resultat = 0;
									break;
								case DialogResult.Yes:
									localAlwaysDoThat = fdialog.GetAlwaysDoThatAction() == true ? 1 : 0;
									resultat = 1;
									break;
								case DialogResult.Retry:
									resultat = 2;
									break;
							}

							fdialog.Dispose();
							fdialog = null;
							break;
						case 1:
							resultat = 1;
							break;
						case 2:
							resultat = 0;
							break;
					}
				}
			}
			else
			{
				if (System.IO.File.Exists(filedest))
				{
					//non on ne remplace pas
					resultat = param._copyConfirmEcraserFichierExistant == 1 ? 1 : 0;
				}
			}
			return resultat;
		}

		/// <summary>
		/// Builds a TFIC from the server listing (path, date, size, extension), then queues it only
		/// if the test accepts it, keeping listAppend at the same index as listSource.
		/// </summary>
		private void AddFtpFile(IxlaTra.Ftp.FtpFileInfo finfo, string destination)
		{
			TFIC ficinfo = new TFIC();
			ficinfo.path = finfo.cheminComplet;
			ficinfo.dmodif = finfo.dateModif;
			ficinfo.dossier = finfo.isDir;
			ficinfo.taille = finfo.Size;
			ficinfo.ext = Path.GetExtension(finfo.cheminComplet);

			int accept = Ftp2DiskTestCopie(ficinfo, destination);
			if (accept > 0)
			{
				listSource.Add(ficinfo);
				listDestination.Add(destination);
				listAppend.Add((accept == 2 ? true : false));
				this.tailleTotale += finfo.Size;
			}
		}

		/// <summary>
		/// FTP-to-FTP preparation: top-level files are queued without an overwrite test, with
		/// DiskBuildDestination cutting the source root; folders go through the recursive overload,
		/// whose files pass through AddFtpFile.
		/// </summary>
		private void Ftp2Ftp_PrepareCopy(TCopyInfoSource copyInfoSource, TCopyInfoDestination copyInfoDestination)
		{
			//test des doublons 
			this.listSource.Clear();
			this.listDestination.Clear();
			this.listDossierCreer.Clear();

			this.racineSource = "";
			//récupération racine source
			foreach (TFIC item in copyInfoSource.lContenu)
			{
				if (worker != null && worker.CancellationPending)
					return;


				//folder of file or folder

				this.racineDestination = IxlaTra.Ftp.DravolixFtp.AddSlashes(copyInfoDestination.chemin);
				this.racineSource = IxlaTra.Ftp.DravolixFtp.CorrectPath(Path.GetDirectoryName(item.path));
				if (string.IsNullOrEmpty(racineSource))
					this.racineSource = item.path;
				racineSource = IxlaTra.Ftp.DravolixFtp.AddSlashes(racineSource);


				if (item.dossier)
				{
					Ftp2Ftp_PrepareCopy(item.path);
				}
				else
				{
					//file
					string dest = "";
					dest = DiskBuildDestination(item.path);

					listSource.Add(item);
					listDestination.Add(dest);
					tailleTotale += (long)((TFIC)item).taille;
				}
			}
		}

		/// <summary>
		/// Lists one remote folder through this.ftp, queues its files with FtpBuildDestination and
		/// recurses into subfolders.
		/// </summary>
		private void Ftp2Ftp_PrepareCopy(string source)
		{
			bool folderHaveFile = false;
			System.Collections.ArrayList lFic = ftp.ftpGetList2(source);
			string dest;
			foreach (IxlaTra.Ftp.FtpFileInfo item in lFic)
			{
				string path = item.cheminComplet;
				if (worker.CancellationPending)
					return;

				if (item.isFile)
				{
					folderHaveFile = true;
					dest = FtpBuildDestination(path);

					AddFtpFile(item, dest);
				}
				else if (item.isDir)
				{
					Ftp2Ftp_PrepareCopy(path);
				}
			}

			if (!folderHaveFile)
			{
				dest = FtpBuildDestination(source);
				listDossierCreer.Add(dest);
			}
		}
		/// <summary>
		/// Same decision table as TestCopie, taking the source as a TFIC; the existence test is
		/// File.Exists on the target path.
		/// </summary>
		private bool Ftp2FtpTestCopie(TFIC fileSource, string filedest)
		{
			bool retour = true;

			if (param._copyConfirmEcraserFichierExistant == 0)
			{
				//Demander
				if (System.IO.File.Exists(filedest))
				{
					switch (localAlwaysDoThat)
					{
						case 0:
							FCopySameFile fdialog = new FCopySameFile(this.param, this);
							if (fdialog.ShowMe(fileSource, filedest) == DialogResult.No)
							{
								//non on ne remplace pas
								localAlwaysDoThat = fdialog.GetAlwaysDoThatAction() == true ? 2 : 0;
								retour = false;
							}
							else
							{
								localAlwaysDoThat = fdialog.GetAlwaysDoThatAction() == true ? 1 : 0;
							}
							fdialog.Dispose();
							fdialog = null;
							break;
						case 1:
							retour = true;
							break;
						case 2:
							retour = false;
							break;
					}
				}
			}
			else
			{
				if (System.IO.File.Exists(filedest))
				{
					//non on ne remplace pas
					retour = param._copyConfirmEcraserFichierExistant == 1 ? true : false;
				}
			}
			return retour;
		}

		/// <summary>
		/// Device-to-disk preparation; the source root is normalized with the device helpers so it
		/// can match device paths, and the same-folder rule of DiskPrepareCopy applies. Sizes come
		/// from the TFIC entries of the selection.
		/// </summary>
		private void PDA2Disk_PrepareCopy(TCopyInfoSource copyInfoSource, TCopyInfoDestination copyInfoDestination)
		{
			//test des doublons 
			this.listSource.Clear();
			this.listDestination.Clear();
			this.listDossierCreer.Clear();

			this.racineSource = "";
			//récupération racine source
			foreach (TFIC item in copyInfoSource.lContenu)
			{
				if (worker != null && worker.CancellationPending)
					return;


				this.racineDestination = AddSlashes(copyInfoDestination.chemin);
				this.racineSource = Path.GetDirectoryName(item.path);
				if (string.IsNullOrEmpty(racineSource))
					this.racineSource = item.path;
				this.racineSource = IxlaTra.Mobile.DravolixPocketPc.AddSlashes(racineSource);
				this.racineSource = IxlaTra.Mobile.DravolixPocketPc.CorrectPath(racineSource);

				if (string.Compare(this.racineSource, this.racineDestination, true) == 0)
				{
					move = false;
					if (item.dossier)
					{
						this.racineDestination = (AddSlashes(GetDestinationName(item.path)));
					}
				}

				if (item.dossier)
				{
					PDA2Disk_PrepareCopy(item.path);
				}
				else
				{
					//file
					string dest = "";
					if (string.Compare(this.racineSource, this.racineDestination, true) == 0)
					{
						dest = GetDestinationName(item.path);
					}
					else
					{
						dest = DiskBuildDestination(item.path);
					}

					if (!TestCopiePdaToDisque(item.path, dest))
					{
						continue;
					}

					listSource.Add(item);
					listDestination.Add(dest);
					tailleTotale += (long)((TFIC)item).taille;
				}
			}
		}

		/// <summary>
		/// Reads the folder through copyInfoSource.mobile, the field set by StartCopy, with the "*"
		/// pattern; subfolders recurse and files pass the overwrite test before AddMobileFile.
		/// </summary>
		private void PDA2Disk_PrepareCopy(string source)
		{
			bool folderHaveFile = false;
			foreach (IxlaTra.Mobile.DravolixPocketPc.TItemData item in copyInfoSource.mobile.GetItem(source, "*"))
			{
				string sourceFile = item.pathName;
				if (worker.CancellationPending)
					return;

				string dest = DiskBuildDestination(sourceFile);

				if (item.isFolder)
				{
					PDA2Disk_PrepareCopy(sourceFile);
				}
				else
				{
					folderHaveFile = true;
					if (TestCopiePdaToDisque(sourceFile, dest))
					{
						AddMobileFile(item, dest);
					}
				}
			}

			if (!folderHaveFile)
			{
				string dest = DiskBuildDestination(source);
				listDossierCreer.Add(dest);
			}
		}

		/// <summary>
		/// Converts a device item to a TFIC and queues it, with its size from the device listing,
		/// when TestCopiePdaToDisque accepts it.
		/// </summary>
		private void AddMobileFile(IxlaTra.Mobile.DravolixPocketPc.TItemData finfo, string destination)
		{
			TFIC ficinfo = new TFIC(finfo);

			if (TestCopiePdaToDisque(finfo.pathName, destination))
			{
				listSource.Add(ficinfo);
				listDestination.Add(destination);
				this.tailleTotale += finfo.size;
			}
		}
		/// <summary>
		/// Disk-to-device preparation; the destination root is normalized with the device
		/// AddSlashes and paths are joined by PDABuildDestination. Existing targets are looked up
		/// on the device.
		/// </summary>
		private void Disk2PDA_PrepareCopy(TCopyInfoSource copyInfoSource, TCopyInfoDestination copyInfoDestination)
		{
			//test des doublons 
			this.listSource.Clear();
			this.listDestination.Clear();
			this.listDossierCreer.Clear();

			this.racineSource = "";
			//récupération racine source
			foreach (TFIC item in copyInfoSource.lContenu)
			{
				if (worker != null && worker.CancellationPending)
					return;

				this.racineDestination = IxlaTra.Mobile.DravolixPocketPc.AddSlashes(copyInfoDestination.chemin);
				this.racineSource = Path.GetDirectoryName(item.path);
				if (string.IsNullOrEmpty(racineSource))
					this.racineSource = item.path;
				this.racineSource = AddSlashes(racineSource);


				if (string.Compare(this.racineSource, this.racineDestination, true) == 0)
				{
					move = false;
					if (item.dossier)
					{
						this.racineDestination = IxlaTra.Mobile.DravolixPocketPc.AddSlashes(GetDestinationName(item.path));
					}
				}

				if (item.dossier)
				{
					Disk2PDA_PrepareCopy(item.path);
				}
				else
				{
					//file
					string dest = "";
					if (string.Compare(this.racineSource, this.racineDestination, true) == 0)
					{
						dest = GetDestinationName(item.path);
					}
					else
					{
						dest = PDABuildDestination(item.path);
					}

					if (!TestCopieDisqueToPda(item.path, dest))
					{
						continue;
					}

					AddFile(item.path, dest);
				}
			}
		}

		/// <summary>
		/// Recursive part for one local folder; each file is tested against the device and queued
		/// with its local size.
		/// </summary>
		private void Disk2PDA_PrepareCopy(string source)
		{
			bool folderHaveFile = false;
			foreach (string file in Directory.GetFiles(source))
			{
				if (worker.CancellationPending)
					return;

				folderHaveFile = true;
				string dest = PDABuildDestination(file);
				if (!TestCopieDisqueToPda(file, dest))
				{
					continue;
				}

				AddFile(file, dest);
			}


			if (!folderHaveFile)
			{
				string dest = PDABuildDestination(source);
				listDossierCreer.Add(dest);
			}

			foreach (string directory in Directory.GetDirectories(source))
			{
				if (worker.CancellationPending)
					break;

				Disk2PDA_PrepareCopy(directory);
			}
		}

		/// <summary>
		/// Cuts the leading source root (ordinal match) and joins the rest with the FTP path
		/// helper. Example: root C:\src\, file C:\src\a\b.txt and device root \Docs\ give
		/// Combine("\Docs\", "a\b.txt"); a path outside the root is joined whole.
		/// </summary>
		private string PDABuildDestination(string source)
		{
			string temp = source.StartsWith(this.racineSource, StringComparison.Ordinal) ? source.Substring(this.racineSource.Length) : source;
			string dest = this.racineDestination;
			return IxlaTra.Ftp.DravolixFtp.Combine(dest, temp);
		}

		/// <summary>
		/// Device-to-device preparation; top-level files are queued without an overwrite test and
		/// without adding to tailleTotale, and folders go through the recursive overload.
		/// </summary>
		private void PDA2PDA_PrepareCopy(TCopyInfoSource copyInfoSource, TCopyInfoDestination copyInfoDestination)
		{
			//test des doublons 
			this.listSource.Clear();
			this.listDestination.Clear();
			this.listDossierCreer.Clear();

			this.racineSource = "";
			//récupération racine source
			foreach (TFIC item in copyInfoSource.lContenu)
			{
				if (worker != null && worker.CancellationPending)
					return;

				this.racineDestination = AddSlashes(copyInfoDestination.chemin);
				this.racineSource = Path.GetDirectoryName(item.path);
				if (string.IsNullOrEmpty(racineSource))
					this.racineSource = item.path;
				this.racineSource = IxlaTra.Mobile.DravolixPocketPc.AddSlashes(racineSource);
				this.racineSource = IxlaTra.Mobile.DravolixPocketPc.CorrectPath(racineSource);

				if (string.Compare(this.racineSource, this.racineDestination, true) == 0)
				{
					move = false;
					if (item.dossier)
					{
						this.racineDestination = IxlaTra.Mobile.DravolixPocketPc.AddSlashes(GetDestinationName(item.path));
					}
				}

				if (item.dossier)
				{
					PDA2PDA_PrepareCopy(item.path);
				}
				else
				{
					//file
					string dest = "";
					if (string.Compare(this.racineSource, this.racineDestination, true) == 0)
					{
						dest = GetDestinationName(item.path);
					}
					else
					{
						dest = PDABuildDestination(item.path);
					}

					listSource.Add(item);
					listDestination.Add(dest);
				}
			}
		}

		/// <summary>
		/// Lists a device folder through copyInfoSource.mobile, queues its files through
		/// AddMobileFile and records folders without files.
		/// </summary>
		private void PDA2PDA_PrepareCopy(string source)
		{
			bool folderHaveFile = false;
			foreach (IxlaTra.Mobile.DravolixPocketPc.TItemData item in copyInfoSource.mobile.GetItem(source, "*"))
			{
				string sourceFile = item.pathName;
				if (worker.CancellationPending)
					return;

				string dest = PDABuildDestination(sourceFile);

				if (item.isFolder)
				{
					PDA2PDA_PrepareCopy(sourceFile);
				}
				else
				{
					folderHaveFile = true;
					AddMobileFile(item, dest);
				}
			}

			if (!folderHaveFile)
			{
				string dest = PDABuildDestination(source);
				listDossierCreer.Add(dest);
			}
		}

		
		/// <summary>
		/// Accepts every file; it makes no check.
		/// </summary>
		private bool FtpTestCopie(string fileSource, string filedest)
		{
			bool retour = true;


			return retour;
		}

		/// <summary>
		/// Returns true when the file failed. The remote parent folder is created first; if that
		/// fails the upload is not tried. With a null connection nothing happens and false is
		/// returned.
		/// </summary>
		private bool Upload(string source, string destination)
		{
			bool setTimeStamp = false;
			if (ftp != null)
			{
				if (!ftp.ftpCreatePath(Path.GetDirectoryName(destination)))
				{
					if (this._copyStopOnError)
					{
						System.Windows.Forms.MessageBox.Show(ftp.GetError());
					}
					else
					{
						AddError(destination, ftp.GetError());
					}
					return true;
				}

				if (!this.ftp.ftpUpload(source, destination))
				{
					if (this._copyStopOnError)
					{
						System.Windows.Forms.MessageBox.Show(ftp.GetError());
					}
					else
					{
						AddError(source, ftp.GetError());
					}
					setTimeStamp = true;
				}
			}

			return setTimeStamp;
		}

		/// <summary>
		/// Same pattern as Upload across two servers: folders are created through ftpDest, the
		/// transfer runs on ftp, and each error text is read from the connection that failed.
		/// </summary>
		private bool Ftp2Ftp(string source, string destination)
		{
			bool setTimeStamp = false;
			if (ftp != null && ftpDest != null)
			{
				if (!ftpDest.ftpCreatePath(Path.GetDirectoryName(destination)))
				{
					if (this._copyStopOnError)
					{
						System.Windows.Forms.MessageBox.Show(ftpDest.GetError());
					}
					else
					{
						AddError(destination, ftpDest.GetError());
					}
					return true;
				}

				if (!this.ftp.Ftp2Ftp(source, ftpDest, destination))
				{
					if (this._copyStopOnError)
					{
						System.Windows.Forms.MessageBox.Show(ftp.GetError());
					}
					else
					{
						AddError(source, ftp.GetError());
					}
					setTimeStamp = true;
				}
			}

			return setTimeStamp;
		}

		/// <summary>
		/// Same decision table as TestCopie with the source given as a TFIC.
		/// </summary>
		private bool FtpDownloadTestCopie(TFIC fileSource, string filedest)
		{
			bool retour = true;

			if (param._copyConfirmEcraserFichierExistant == 0)
			{
				if (System.IO.File.Exists(filedest))
				{
					switch (this.localAlwaysDoThat)
					{
						case 0:
							FCopySameFile fdialog = new FCopySameFile(this.param, this);
							if (fdialog.ShowMe(fileSource, filedest) == DialogResult.No)
							{
								//non on ne remplace pas
								localAlwaysDoThat = fdialog.GetAlwaysDoThatAction() == true ? 2 : 0;
								retour = false;
							}
							else
							{
								localAlwaysDoThat = fdialog.GetAlwaysDoThatAction() == true ? 1 : 0;
							}
							fdialog.Dispose();
							fdialog = null;
							break;
						case 1:
							retour = true;
							break;
						case 2:
							retour = false;
							break;
					}
				}
			}
			else
			{
				if (System.IO.File.Exists(filedest))
				{
					//non on ne remplace pas
					retour = param._copyConfirmEcraserFichierExistant == 1 ? true : false;
				}
			}
			return retour;
		}

		/// <summary>
		/// Creates the local parent folder, then downloads; a source ending in "/" is treated as a
		/// folder and skipped, which counts as success. append resumes onto an existing file.
		/// </summary>
		private bool Download(string source, string destination, bool append)
		{
			bool setTimeStamp = false;
			if (ftp != null)
			{
				if (!Directory.Exists(Path.GetDirectoryName(destination)))
					Directory.CreateDirectory(Path.GetDirectoryName(destination));

				if (!source.EndsWith("/"))
				{
					if (!this.ftp.ftpDownload(source, destination, append))
					{
						if (this._copyStopOnError)
						{
							FMessageBox.Show(ftp.GetError(), param.delayMessage, MessageBoxIcon.Hand);
						}
						else
						{
							AddError(source, ftp.GetError());
						}
						setTimeStamp = true;
					}
				}
			}

			return setTimeStamp;
		}

		/// <summary>
		/// Runs the whole selection through SHFileOperation in one call on the caller's thread,
		/// which waits while the shell shows its own progress. Errors thrown here are shown or
		/// filed like the others, and the shell's return code is returned.
		/// </summary>
		public long CopyWithWindows(TCopyInfoSource copyInfoSource, TCopyInfoDestination copyInfoDestination)
		{
			long result = 0;
			string source = "";
			try
			{
				source = copyInfoSource.GetContenuString();
				if (source.Length > 0)
				{
					SHFILEOPSTRUCT fileop = new SHFILEOPSTRUCT();

					// 0x2220 is FOF_WANTNUKEWARNING, FOF_NOCONFIRMMKDIR and FOF_WANTMAPPINGHANDLE
					// of FO combined.
					fileop.fFlags = 0x2220;

					// When the first item's folder is the destination, the shell is told to give
					// copies a new name instead of colliding with the originals.
					if (TestMustRename(source, copyInfoDestination.chemin))
					{
						fileop.fFlags = (ushort)(fileop.fFlags | (ushort)FO.FOF_RENAMEONCOLLISION);
					}

					if (copyInfoSource.modeDeplacement)
						fileop.wFunc = (uint)FO.FO_MOVE;
					else
						fileop.wFunc = (uint)FO.FO_COPY;

					// The two trailing null characters close the double-null-terminated lists the
					// structure requires; pTo holds a single folder that receives every source.
					fileop.pFrom = source + '\0' + '\0';
					fileop.pTo = copyInfoDestination.chemin + '\0' + '\0';
					fileop.fAnyOperationsAborted = 1;


					result = SHFileOperation(ref fileop);
				}
			}
			catch (Exception e)
			{
				if (_copyStopOnError)
				{
					FMessageBox.Show(param._trad.Get("ErrorUnknown") + " " + e.Message, param.delayMessage, MessageBoxIcon.Hand);
				}
				else
				{
					AddError(" ", e.Message);
				}
			}

			return result;
		}

		/// <summary>
		/// Compares the parent of the first path with the destination exactly, case and trailing
		/// separator included. Example: first path C:\a\x.txt with destination C:\a gives true;
		/// with C:\a\ it gives false.
		/// </summary>
		private bool TestMustRename(string src, string dest)
		{
			string[] s1 = src.Split('\0');
			string[] s2 = dest.Split('\0');
			return (Path.GetDirectoryName(s1[0]) == s2[0]);
		}
		/// <summary>
		/// Retries until success or a decision to give up, and returns true only when giving up.
		/// With stop-on-error, any answer but Cancel in FCopyError tries again; in silent mode the
		/// error is filed and the loop ends at once. The move flag lets the device call remove the
		/// source.
		/// </summary>
		public bool CopyFromPdaToDisque(string source, string destination)
		{
			if (!Directory.Exists(Path.GetDirectoryName(destination)))
				Directory.CreateDirectory(Path.GetDirectoryName(destination));

			bool resultat = false;
			bool sign = false;

			while (resultat == false)
			{
				string error = "Impossible de copier le fichier";
				try
				{
					resultat = copyInfoSource.mobile.CopyFileFromPDA(source, destination, move);
				}
				catch (Exception e)
				{
					error = e.Message;
					resultat = false;
				}

				if (resultat == false)
				{
					if (_copyStopOnError)
					{
						FCopyError form = new FCopyError(Path.GetFileName(source), error);
						if (form.ShowDialog() == DialogResult.Cancel)
						{
							resultat = true;
							sign = true;
						}
					}
					else
					{
						resultat = true;
						sign = true;
						AddError(source, error);
					}
				}
			}
			return sign;
		}
		/// <summary>
		/// Same retry rule as CopyFromPdaToDisque; when the device call returns false its
		/// ErrorDescription replaces the default text.
		/// </summary>
		public bool CopyFromDisqueToPda(TFIC source, string destination)
		{
			if (!copyInfoDestination.mobile.DirectoryExist(Path.GetDirectoryName(destination)))
				copyInfoDestination.mobile.CreateDirectory(Path.GetDirectoryName(destination));

			bool resultat = false;
			bool sign = false;

			while (resultat == false)
			{
				string error = "Impossible de copier le fichier";
				try
				{
					resultat = copyInfoDestination.mobile.CopyFileToPDA(source.path, destination, move);
					if (!resultat)
						error = copyInfoDestination.mobile.ErrorDescription;
				}
				catch (Exception e)
				{
					error = e.Message;
					resultat = false;
				}

				if (resultat == false)
				{
					if (_copyStopOnError)
					{
						FCopyError form = new FCopyError(Path.GetFileName(source.path), error);
						if (form.ShowDialog() == DialogResult.Cancel)
						{
							resultat = true;
							sign = true;
						}
					}
					else
					{
						resultat = true;
						sign = true;
						AddError(source.path, error);
					}
				}
			}
			return sign;
		}
		/// <summary>
		/// Success here means the device call did not throw; its return value is not read.
		/// </summary>
		public bool CopyFromPdaToPda(TFIC source, string destination)
		{
			if (!this.copyInfoDestination.mobile.DirectoryExist(Path.GetDirectoryName(destination)))
				copyInfoDestination.mobile.CreateDirectory(Path.GetDirectoryName(destination));

			bool resultat = false;
			bool sign = false;

			while (resultat == false)
			{
				string error = "Impossible de copier le fichier";
				try
				{
					copyInfoDestination.mobile.CopyFilePda2Pda(source.path, destination, move);
					resultat = true;
				}
				catch (Exception e)
				{
					error = e.Message;
					resultat = false;
				}

				if (resultat == false)
				{
					if (_copyStopOnError)
					{
						FCopyError form = new FCopyError(Path.GetFileName(source.path), error);
						if (form.ShowDialog() == DialogResult.Cancel)
						{
							resultat = true;
							sign = true;
						}
					}
					else
					{
						resultat = true;
						sign = true;
						AddError(source.path, error);
					}
				}
			}
			return sign;
		}

		/// <summary>
		/// Zip preparation: racine is set to the folder part of the selected entry so the directory
		/// pass can strip it, and a selected top-level file lands directly in chemin under its own
		/// name. Folders are expanded by ZipExtractBuildListDirectory.
		/// </summary>
		private void ZipExtractBuildList(TCopyInfoSource copyInfoSource, TCopyInfoDestination copyInfoDestination)
		{
			//test des doublons et récupération de la taille 
			this.listSource.Clear();
			this.listDestination.Clear();
			this.listDossierCreer.Clear();

			string dest;
			foreach (TFIC item in copyInfoSource.lContenu)
			{
				dest = "";
				racine = "";
				string source = item.path;
				string sourceName = Path.GetFileName(source);

				//folder of file or folder
				racine = Path.GetDirectoryName(source);
				if (racine.Length > 0)
				{
					if (!racine.EndsWith(Path.DirectorySeparatorChar.ToString()))
						racine += Path.DirectorySeparatorChar;
				}

				if (item.dossier)
				{
					if (!source.EndsWith("/"))
						source += "/";
				}

				dest = Path.Combine(copyInfoDestination.chemin, sourceName);

				if (item.dossier)
				{
					//folder/file
					ZipExtractBuildListDirectory(item.path, copyInfoSource, copyInfoDestination);
				}
				else
				{
					//file
					if (!ZipExtractTestCopie(item, dest))
					{
						continue;
					}
					else
					{
						listSource.Add(item);
						listDestination.Add(dest);
						tailleTotale += (long)((TFIC)item).taille;
					}
				}
			}
			tailleTotaleRestante = tailleTotale;
		}

		/// <summary>
		/// Lists the entries under source, strips racine from each and joins the rest to chemin;
		/// files are tested and queued with the archive's size, and folders recurse. When a folder
		/// has no entries at all it is recorded for creation.
		/// </summary>
		public void ZipExtractBuildListDirectory(string source, TCopyInfoSource copyInfoSource, FCopy.TCopyInfoDestination copyInfoDestination)
		{
			System.Collections.ArrayList lFic = copyInfoSource.zipFichier.GetDirectories(source);
			int i = 0;
			string dest;

			foreach (IxlaTra.Fichier.DravolixZip.FileZipInfo item in lFic)
			{
				i++;

				dest = item.Path;

				if (racine.Length > 0)
				{
					dest = dest.Replace(racine, "");
				}

				dest = Path.Combine(copyInfoDestination.chemin, dest);

				if (item.IsFile)
				{
					TFIC finfo = new TFIC();
					finfo.path = item.Path;
					finfo.dmodif = item.Datetime;
					finfo.dossier = item.IsDirectory;
					finfo.taille = item.Size;
					finfo.ext = Path.GetExtension(item.Path);

					if (this.ZipExtractTestCopie(finfo, dest))
					{
						listSource.Add(finfo);
						listDestination.Add(dest);
						tailleTotale += item.Size;
					}
				}

				if (item.IsDirectory)
				{
					ZipExtractBuildListDirectory(item.Path, copyInfoSource, copyInfoDestination);
				}
				else
				{
					tailleTotale += item.Size;
				}
			}

			if (i == 0)
			{
				//pas de fichier dans le dossier, on le crée quand même
				destination = source;
				if (racine.Length > 0)
				{
					destination = destination.Replace(racine, "");
				}


				// A backslash is inserted only when chemin does not end with one and the relative
				// part does not start with "/", so the two are joined without doubling a
				// separator.
				if (!copyInfoDestination.chemin.EndsWith("\\") && !destination.StartsWith("/"))
				{
					destination = copyInfoDestination.chemin + "\\" + destination;
				}
				else
				{
					destination = copyInfoDestination.chemin + destination;
				}



				listDossierCreer.Add(destination);
			}
		}

		/// <summary>
		/// Same decision table as TestCopie for an archive entry and a local target.
		/// </summary>
		private bool ZipExtractTestCopie(TFIC fileSource, string filedest)
		{
			bool retour = true;

			if (param._copyConfirmEcraserFichierExistant == 0)
			{
				//Demander
				if (System.IO.File.Exists(filedest))
				{
					switch (this.localAlwaysDoThat)
					{
						case 0:
							FCopySameFile fdialog = new FCopySameFile(this.param, this);
							if (fdialog.ShowMe(fileSource, filedest) == DialogResult.No)
							{
								//non on ne remplace pas
								localAlwaysDoThat = fdialog.GetAlwaysDoThatAction() == true ? 2 : 0;
								retour = false;
							}
							else
							{
								localAlwaysDoThat = fdialog.GetAlwaysDoThatAction() == true ? 1 : 0;
							}
							fdialog.Dispose();
							fdialog = null;
							break;
						case 1:
							retour = true;
							break;
						case 2:
							retour = false;
							break;
					}
				}
			}
			else
			{
				if (System.IO.File.Exists(filedest))
				{
					//non on ne remplace pas
					retour = param._copyConfirmEcraserFichierExistant == 1 ? true : false;
				}
			}
			return retour;
		}

		/// <summary>
		/// Returns true only when a file is given up after errors. The parent folder is created,
		/// and recorded for undo, only when the source folder exists on disk. Each failure with a
		/// Win32 code counts; the first two retry silently, the third produces a message. With
		/// stop-on-error every later failure shows the dialog again until Cancel.
		/// </summary>
		public bool Copy(string source, string destination)
		{
			string sdir;
			if (Directory.Exists(Path.GetDirectoryName(source)))
			{
				if (!Directory.Exists(Path.GetDirectoryName(destination)))
				{
					sdir = Path.GetDirectoryName(destination);
					Directory.CreateDirectory(sdir);
					if (undo != null)
						undo.Add(sdir, sdir, CUndo.TypeOfAction.CreateDirectory);
				}
			}

			bool sortie = false;
			bool resultat = false;
			int nbError = 0;
			bool setTimeStamp = false;
			bool stopCopy = this.stop;
			// A copy over a file that was already there is not undoable: its undo would delete it.
			bool remplace = !move && File.Exists(destination);


			while (sortie == false)
			{
				if (File.Exists(source))
				{
					if (move)
                    {
                        resultat = MoveFileWithProgress(source, destination, new CopyProgressDelegate(Progress), System.IntPtr.Zero, MOVEFILE_REPLACE_EXISTING | MOVEFILE_COPY_ALLOWED | MOVEFILE_WRITE_THROUGH);
					}
					else
					{
						resultat = CopyFileEx(source, destination, new CopyProgressDelegate(Progress), System.IntPtr.Zero, ref stopCopy, FCopy.COPY_FILE_RESTARTABLE);
					}

					// A pending stop also leaves the loop, so closing the form does not keep
					// retrying a cancelled copy.
					if (resultat == true || this.stop == true)
					{
						// A move keeps its dates by itself; its source is gone by now.
						if (this.param.copyKeepCreationDate && !move)
						{
							UpdateCreationDate(source, destination);
						}
						if (undo != null && !remplace)
							undo.Add(source, destination, move ? CUndo.TypeOfAction.Rename : CUndo.TypeOfAction.Copy);

						sortie = true;
					}
					else
					{
						// Read right after the call; SetLastError = true on the import preserves
						// the code for Marshal.GetLastWin32Error.
						int lastError = Marshal.GetLastWin32Error();
						// Will contain the formatted error
						int flags = 0x00001000;// FORMAT_MESSAGE_FROM_SYSTEM
						if (lastError > 0)
						{
							nbError++;
							// Example: a locked file fails with a code above 0 three times; only
							// the third failure formats the message and either asks the user or
							// files the error.
							if (nbError >= 3)
							{
								StringBuilder s = new StringBuilder(255);

								// Ask Windows to prepare a standard message for a Win32 error code.
								FCopy.FormatMessage(flags, null, lastError, 0, s, s.Capacity, null);


								if (_copyStopOnError)
								{
									FCopyError form = new FCopyError(Path.GetFileName(source), s.ToString());
									if (form.ShowDialog() == DialogResult.Cancel)
									{
										sortie = true;
										setTimeStamp = true;
									}

								}
								else
								{
									sortie = true;
									setTimeStamp = true;
									AddError(source, s.ToString());
								}
							}
						}
						else
						{
							// A failure without a Win32 code ends the loop without marking an
							// error.
							sortie = true;
						}
					}
				}
				else
				{
					sortie = true;
				}
			}
			return setTimeStamp;
		}
		/// <summary>
		/// Same decision table as TestCopie, but existence and details of the target are read from
		/// the destination device.
		/// </summary>
		private bool TestCopieDisqueToPda(string fileSource, string filedest)
		{
			bool retour = true;


			if (param._copyConfirmEcraserFichierExistant == 0)
			{
				//Demander
				if (copyInfoDestination.mobile.FileExist(filedest))
				{
					switch (this.localAlwaysDoThat)
					{
						case 0:
							FCopySameFile fdialog = new FCopySameFile(this.param, this);
							IxlaTra.Mobile.DravolixPocketPc.TItemData item = copyInfoDestination.mobile.GetItem(filedest);
							if (fdialog.ShowMe(fileSource, item) == DialogResult.No)
							{
								//non on ne remplace pas
								localAlwaysDoThat = fdialog.GetAlwaysDoThatAction() == true ? 2 : 0;
								retour = false;
							}
							else
							{
								localAlwaysDoThat = fdialog.GetAlwaysDoThatAction() == true ? 1 : 0;
							}
							fdialog.Dispose();
							fdialog = null;
							break;
						case 1:
							retour = true;
							break;
						case 2:
							retour = false;
							break;
					}
				}
			}
			else
			{
				if (copyInfoDestination.mobile.FileExist(filedest))
				{
					//non on ne remplace pas
					retour = param._copyConfirmEcraserFichierExistant == 1 ? true : false;
				}
			}
			return retour;
		}

		/// <summary>
		/// Same decision table as TestCopie; the dialog shows the source details read from the
		/// source device.
		/// </summary>
		private bool TestCopiePdaToDisque(string fileSource, string filedest)
		{
			bool retour = true;


			if (param._copyConfirmEcraserFichierExistant == 0)
			{
				//Demander
				if (System.IO.File.Exists(filedest))
				{
					switch (this.localAlwaysDoThat)
					{
						case 0:
							FCopySameFile fdialog = new FCopySameFile(this.param, this);
							IxlaTra.Mobile.DravolixPocketPc.TItemData item = copyInfoSource.mobile.GetItem(fileSource);
							if (fdialog.ShowMe(item, filedest) == DialogResult.No)
							{
								//non on ne remplace pas
								localAlwaysDoThat = fdialog.GetAlwaysDoThatAction() == true ? 2 : 0;
								retour = false;
							}
							else
							{
								localAlwaysDoThat = fdialog.GetAlwaysDoThatAction() == true ? 1 : 0;
							}
							fdialog.Dispose();
							fdialog = null;
							break;
						case 1:
							retour = true;
							break;
						case 2:
							retour = false;
							break;
					}
				}
			}
			else
			{
				if (System.IO.File.Exists(filedest))
				{
					//non on ne remplace pas
					retour = param._copyConfirmEcraserFichierExistant == 1 ? true : false;
				}
			}
			return retour;
		}
		/// <summary>
		/// Decides whether a file may be written over. No existing target: copy. Ask mode: with no
		/// remembered choice the dialog asks; No skips (remembered as 2 when "always" is ticked),
		/// any other answer copies (remembered as 1). Mode 1 copies; any other mode skips.
		/// </summary>
		private bool TestCopie(string fileSource, string filedest)
		{
			bool retour = true;


			if (param._copyConfirmEcraserFichierExistant == 0)
			{
				//Demander
				if (System.IO.File.Exists(filedest))
				{
					switch (this.localAlwaysDoThat)
					{
						case 0:
							FCopySameFile fdialog = new FCopySameFile(this.param, this);
							if (fdialog.ShowMe(fileSource, filedest) == DialogResult.No)
							{
								//non on ne remplace pas
								localAlwaysDoThat = fdialog.GetAlwaysDoThatAction() == true ? 2 : 0;
								retour = false;
							}
							else
							{
								localAlwaysDoThat = fdialog.GetAlwaysDoThatAction() == true ? 1 : 0;
							}
							fdialog.Dispose();
							fdialog = null;
							break;
						case 1:
							retour = true;
							break;
						case 2:
							retour = false;
							break;
					}
				}
			}
			else
			{
				if (System.IO.File.Exists(filedest))
				{
					//non on ne remplace pas
					retour = param._copyConfirmEcraserFichierExistant == 1 ? true : false;
				}
			}
			return retour;
		}

		/// <summary>
		/// Compares the free bytes of the destination drive with the needed size; while it is short
		/// the user can retry after freeing space or cancel, which returns false. If the drive
		/// query fails the copy goes ahead. Example: 5 GB needed and 3 GB free shows 2 GB missing.
		/// </summary>
		private bool TestEspaceDisque(string lecteur, double taille)
		{
			bool retour = true;
			bool sort = false;
			long FreeBytesAvailableToCaller = 0;
			long TotalNumberOfBytes = 0;
			long TotalNumberOfFreeBytes = 0;
			double tailleRestante = 0;

			// Only the drive root is queried, for example D:\ for D:\backup\photos.
			lecteur = System.IO.Path.GetPathRoot(lecteur);
			while (sort == false)
			{
				if (CWinApi.GetDiskFreeSpaceEx(lecteur, ref TotalNumberOfFreeBytes, ref TotalNumberOfBytes, ref FreeBytesAvailableToCaller))
				{
					if (TotalNumberOfFreeBytes < taille)
					{
						tailleRestante = taille - TotalNumberOfFreeBytes;

						if (ShowMessage("Il manque " + CConversion.TailleFormat(tailleRestante, "") + " d'espace libre pour effectuer cette opération.") == DialogResult.Cancel)
						{
							sort = true;
							retour = false;
						}
					}
					else
					{
						sort = true;
						retour = true;
					}
				}
				else
				{
					sort = true;
				}
			}

			return retour;
		}

		private delegate DialogResult ShowMessageDelegate(string message);
		/// <summary>
		/// Called from the worker, so the box is shown on the UI thread through lvQueue.Invoke and
		/// the answer is passed back.
		/// </summary>
		private DialogResult ShowMessage(string message)
		{
			if (lvQueue.InvokeRequired)
			{
				ShowMessageDelegate showMessageDelegate = new ShowMessageDelegate(ShowMessage);
				return (DialogResult)lvQueue.Invoke(showMessageDelegate, new object[] { message });
			}
			else
			{
				return MessageBox.Show(this, message, "MyFinder", MessageBoxButtons.RetryCancel);
			}
		}

		/// <summary>
		/// Finds a free name by adding " (n)" from 1 upward. File: C:\a\doc.txt taken gives
		/// C:\a\doc (1).txt, then (2). Folder: the whole path is the base, so C:\a\Photos becomes
		/// C:\a\Photos (1)\ with a trailing separator. A path that does not exist comes back
		/// unchanged.
		/// </summary>
		public string GetDestinationName(string destination)
		{
			int num = 1;
			string baseName = "";
			string ext = "";
			string testname = "";
			string dir;
			if (Directory.Exists(destination))
			{
				dir = "";
				testname = destination;
				baseName = destination;
				if (!testname.EndsWith(Path.DirectorySeparatorChar.ToString()))
				{
					testname += Path.DirectorySeparatorChar;
				}


				while (System.IO.File.Exists(testname) || Directory.Exists(testname))
				{
					testname = Path.Combine(dir, baseName + " (" + num + ")" + ext);
					if (!testname.EndsWith(Path.DirectorySeparatorChar.ToString()))
					{
						testname += Path.DirectorySeparatorChar;
					}
					num++;
				}
			}
			else
			{
				dir = Path.GetDirectoryName(destination);
				testname = destination;
				ext = Path.GetExtension(destination);
				baseName = Path.GetFileNameWithoutExtension(destination);


				while (System.IO.File.Exists(testname) || Directory.Exists(testname))
				{
					testname = Path.Combine(dir, baseName + " (" + num + ")" + ext);
					num++;
				}
			}
			return testname;
		}

		/// <summary>
		/// Adds the platform separator when missing; an empty string becomes a lone separator.
		/// </summary>
		public string AddSlashes(string path)
		{
			if (!path.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
				path += System.IO.Path.DirectorySeparatorChar;

			return path;
		}

		/// <summary>
		/// Resolves both paths to full form, collapsing ".." segments, and ends both with one
		/// separator, so D:\dl accepts D:\dl\x but not D:\dl2\x. An empty base means the current
		/// directory, and any path that fails to resolve is rejected.
		/// </summary>
		private static bool IsInsideFolder(string baseFolder, string path)
		{
			try
			{
				char[] seps = new char[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar };
				string root = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder).TrimEnd(seps) + Path.DirectorySeparatorChar;
				string full = Path.GetFullPath(path).TrimEnd(seps) + Path.DirectorySeparatorChar;
				return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Copies creation and last-write times to the destination; any error is ignored so a date
		/// problem never fails the copy.
		/// </summary>
		private void UpdateCreationDate(string source, string destination)
		{
			if (string.IsNullOrEmpty(source) || string.IsNullOrEmpty(destination))
				return;

			try
			{
				System.IO.FileInfo infoSource = new System.IO.FileInfo(source);
				if (infoSource != null)
				{
					System.IO.File.SetCreationTime(destination, infoSource.CreationTime);
					System.IO.File.SetLastWriteTime(destination, infoSource.LastWriteTime);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// One message per key; a later error for the same file replaces the earlier one.
		/// </summary>
		private void AddError(string file, string error)
		{
			if (htFileError.ContainsKey(file))
			{
				htFileError[file] = error;
			}
			else
			{
				htFileError.Add(file, error);
			}
		}
		private void RemoveError(string file)
		{
			if (htFileError.ContainsKey(file))
			{
				htFileError.Remove(file);
			}
		}

		private delegate void UpdateTimerDelegate();
		/// <summary>
		/// Runs on the UI thread through a blocking Invoke. It refreshes only after both the file
		/// and the run have bytes and at least two seconds have passed. Remaining time is elapsed
		/// seconds times remaining bytes over bytes since the last refresh: 2.5 s for 10 MB with 40
		/// MB left gives 10 s.
		/// </summary>
		public void UpdateTimer()
		{
			if (this.pbActu.InvokeRequired)
			{
				UpdateTimerDelegate updateTimerDelegate = new UpdateTimerDelegate(UpdateTimer);
				this.pbActu.Invoke(updateTimerDelegate);
			}
			else
			{
				System.TimeSpan s = this.watch.Elapsed;
				if (this.tailleEnCoursEffectue > 0 && this.tailleTotaleEffectue > 0)
				{
					if (s.TotalSeconds < 2)
						return;

					if (this.tailleEnCoursRestante < 0)
						this.tailleEnCoursRestante = 0;
					if (this.tailleTotaleRestante < 0)
						this.tailleTotaleRestante = 0;

					long dureeRestanteTotal = (long)(Math.Round(s.TotalSeconds * this.tailleTotaleRestante / this.tailleEncoursLastCopiee, 0));
					long dureeRestanteEnCours = (long)(Math.Round(s.TotalSeconds * this.tailleEnCoursRestante / this.tailleEncoursLastCopiee, 0));

					if (dureeRestanteTotal == 0)
						dureeRestanteTotal = 1;
					if (dureeRestanteEnCours == 0)
						dureeRestanteEnCours = 1;
					// With one file left, the run estimate is the file estimate.
					if (this.nbFichierRestant == 1)
					{
						dureeRestanteTotal = dureeRestanteEnCours;
					}


					lbDureeRestante.Text = "Durée restante " + CConversion.GetDuree(dureeRestanteEnCours);
					lbDureeTotalRestante.Text = "Durée restante " + CConversion.GetDuree(dureeRestanteTotal);

					lbTailleRestante.Text = "Taille restante " + CConversion.TailleFormat2(this.tailleEnCoursRestante, "taille dynamique");
					lbTailleTotalRestante.Text = "Taille restante " + CConversion.TailleFormat2(this.tailleTotaleRestante, "taille dynamique");

					// Integer percentage done from the remaining bytes: 1,000 total and 250
					// remaining gives 75.
					long pourcent = this.tailleTotale > 0 ? (long)Math.Round((double)(100 - ((this.tailleTotaleRestante * 100) / this.tailleTotale)), 0) : 0;
					this.Text = pourcent + "% - ";
					this.Text += (this.move ? "Déplacement en cours" : "Copie en cours");

					this.lbVitesse.Text = CConversion.TailleFormat2(tailleEncoursLastCopiee, "") + " / s";
					// Counters and watch restart together so the next estimate covers only the
					// next interval.
					tailleTotaleLastCopiee = 0;
					tailleEncoursLastCopiee = 0;
					this.watch.Reset();
					this.watch.Start();
				}
			}
		}

		private delegate void UpdateProgressActuDelegate(int value);
		/// <summary>
		/// Marshals to the UI thread when needed; callers keep the value within the bar's 0..100
		/// range.
		/// </summary>
		public void UpdateProgressActu(int value)
		{
			if (this.pbActu.InvokeRequired)
			{
				UpdateProgressActuDelegate updateProgressActuDelegate = new UpdateProgressActuDelegate(UpdateProgressActu);
				this.pbActu.Invoke(updateProgressActuDelegate, new object[] { value });
			}
			else
			{
				this.pbActu.Value = value;
			}
		}

		private delegate void UpdateProgressAllDelegate(int value);
		/// <summary>
		/// Same marshalling for the run bar; callers keep the value within 0..100.
		/// </summary>
		public void UpdateProgressAll(int value)
		{
			if (this.pbTous.InvokeRequired)
			{
				UpdateProgressAllDelegate updateProgressAllDelegate = new UpdateProgressAllDelegate(UpdateProgressAll);
				this.pbTous.Invoke(updateProgressAllDelegate, new object[] { value });
			}
			else
			{
				this.pbTous.Value = value;
			}
		}

		private delegate void UpdateTitreProgressDelegate(string fichierEncours, int nbFichierRestant);
		/// <summary>
		/// A count of 0 writes the end texts; otherwise it shows the current file and the remaining
		/// count. The count is stored in nbFichierRestant on the UI thread, which is how the worker
		/// signals the end to tmClose.
		/// </summary>
		public void UpdateTitreProgress(string fichierEncours, int nbFichierRestant)
		{
			if (this.pbActu.InvokeRequired)
			{
				UpdateTitreProgressDelegate updateTitreProgressDelegate = new UpdateTitreProgressDelegate(UpdateTitreProgress);
				this.pbActu.Invoke(updateTitreProgressDelegate, new object[] { fichierEncours, nbFichierRestant });
			}
			else
			{
				if (nbFichierRestant == 0)
				{
					this.Text = (this.move ? "Déplacement terminé." : "Copie terminée.");

					if (this.listSource.Count > 1)
						this.lbFicRestant.Text = this.listSource.Count.ToString() + " éléments s ont été " + (move ? "déplacés" : "copiés.");
					else
						this.lbFicRestant.Text = this.listSource.Count.ToString() + " élément a été " + (move ? "déplacé" : "copié.");
				}
				else
				{
					if (fichierEncours.Length > 0)
						this.lbElementEnCours.Text = Path.GetFileName(fichierEncours);

					if (nbFichierRestant > 1)
						this.lbFicRestant.Text = "Il reste " + nbFichierRestant + " fichiers à " + (move ? " déplacer." : "copier.");
					else
						this.lbFicRestant.Text = "Il reste " + nbFichierRestant + " fichier à " + (move ? " déplacer." : "copier.");
				}

				this.nbFichierRestant = nbFichierRestant;
			}
		}


		/// <summary>
		/// Checks every second whether the worker has reported the end (nbFichierRestant of 0). It
		/// then stops, starts the shutdown if asked, hands the undo record to the list, and closes
		/// the form if the settings say so.
		/// </summary>
		private void tmClose_Tick(object sender, EventArgs e)
		{
			if (this.nbFichierRestant == 0)
			{
				this.tmClose.Enabled = false;
				if (shutdownAtEnd)
				{
					try
					{
						System.Diagnostics.Process shutDown = new System.Diagnostics.Process();

						shutDown.EnableRaisingEvents = true;
						shutDown.StartInfo.FileName = "shutdown";
						// shutdown with -s turns the computer off, -f closes running applications,
						// and -t 30 waits 30 seconds first.
						shutDown.StartInfo.Arguments = "-t 30 -s -f";
						shutDown.Start();
					}
					catch
					{
					}
				}
				if (undoList != null)
				{
					if (undo != null)
					{
						undoList.Add(undo);
						// The record now belongs to the list; clearing the field keeps a later end
						// from adding it twice.
						undo = null;
					}
				}
				if (param._copyCloseAtEnd == true)
				{

					this.tmClose.Enabled = false;
					this.Close();
				}
			}
		}
		private void btAnnuler_Click(object sender, EventArgs e)
		{
			// Closing goes through FCopy_FormClosing, which stops the callbacks and cancels the
			// worker.
			this.Close();
		}

		private void btPause_Click(object sender, EventArgs e)
		{
			this.pause = !this.pause;
			if (pause)
			{
				Pause();
			}
			else
			{
				Reprendre();
			}
		}
		/// <summary>
		/// Also called by StartCopy when the settings ask to start paused; Progress then waits at
		/// its first callback.
		/// </summary>
		private void Pause()
		{
			this.btPause.Text = "Reprendre";
			this.btPause.Image =  Resources.reprendre;
			this.pause = true;
		}
		private void Reprendre()
		{
			this.btPause.Text = "Pause";
			this.btPause.Image =  Resources.arreter;
			this.pause = false;
		}
		/// <summary>
		/// The worker clears the flag before each file, so one click skips only the file in
		/// progress.
		/// </summary>
		private void btPasser_Click(object sender, EventArgs e)
		{
			this.passer = true;
		}
		private void FCopy_Load(object sender, EventArgs e)
		{
			this.tmStart.Enabled = true;
		}

		/// <summary>
		/// The worker starts only once the handle exists, because its Invoke calls need one; the
		/// timer is then turned off so the worker is started once.
		/// </summary>
		private void tmStart_Tick(object sender, EventArgs e)
		{
			if (this.IsHandleCreated)
			{
				worker.RunWorkerAsync(new object[] { copyInfoSource, copyInfoDestination });
				this.tmStart.Enabled = false;
			}
		}

		private void btDetails_Click(object sender, EventArgs e)
		{
			// A height above 200 means the details are open.
			if (this.Height > 200)
			{
				Contracte();
				this.param.copyStartExpanded = false;
			}
			else
			{
				Deploie();
				this.param.copyStartExpanded = true;
			}
		}
		/// <summary>
		/// Opens the details: taller form and queue panel, with the current-file panel and queue
		/// visible.
		/// </summary>
		private void Deploie()
		{
			this.Height = 454;

			this.btDetails.Image = Resources.contracter;

            panel2.Height = 223;

            this.Width = 387;
			this.pnCentre.Visible = this.lvQueue.Visible = true;
		}
		/// <summary>
		/// Collapses to the summary height and also brings the width back to 387, which is how
		/// btOptions hides the options too.
		/// </summary>
		private void Contracte()
		{
			this.Height = 137;
			this.Width = 387; 

			panel2.Height = 0;
			this.btDetails.Image = Resources.deployer;
			this.btDetails.Image = Resources.contracter_droite;
			this.pnCentre.Visible = this.lvQueue.Visible = false;
		}
		/// <summary>
		/// stop makes the callbacks cancel and the loops break. The wait of up to two seconds pumps
		/// messages so the worker's pending Invoke calls can finish instead of waiting on a busy UI
		/// thread; after that the form closes anyway. In silent mode the gathered errors are listed
		/// last.
		/// </summary>
		private void FCopy_FormClosing(object sender, FormClosingEventArgs e)
		{
			this.stop = true;

			if (this.worker != null)
				worker.CancelAsync();


            DateTime begin = DateTime.Now;
            while (worker.IsBusy)
            {
                worker.CancelAsync();
                Application.DoEvents();
                if ((DateTime.Now - begin).TotalSeconds > 2)
                    break;
            }

            if (!_copyStopOnError)
			{
				if (htFileError.Count > 0)
				{
					FCopyError errorForm = new FCopyError(htFileError);
					errorForm.ShowDialog();
					errorForm.Dispose();
				}
			}
		}


		private void Debug()
		{
		}


		private delegate ListViewItem FindQueueItem(string file);
		/// <summary>
		/// Case-insensitive match of the row text against the source path, first match wins; null
		/// when the path has no row, for example after it was deleted from the queue.
		/// </summary>
		private ListViewItem FindItem(string file)
		{
			if (this.lvQueue.InvokeRequired)
			{
				FindQueueItem findQueueItem = new FindQueueItem(FindItem);
				return (ListViewItem)lvQueue.Invoke(findQueueItem, new object[] { file });
			}
			else
			{
				foreach (ListViewItem item in lvQueue.Items)
				{
					if (string.Compare(item.Text, file, true) == 0)
						return item;
				}


				return null;
			}
		}

		/// <summary>
		/// Does nothing when the file has no row; the image indices follow the order of imageList1.
		/// </summary>
		private void UpdateQueue(string file, StatutCopie statut)
		{
			ListViewItem item = this.FindItem(file);
			if (item != null)
			{
				switch (statut)
				{
					case StatutCopie.Pause:

						break;
					case StatutCopie.AFaire:
						LvQueueUpdateItemIcon(item, -1);
						break;
					case StatutCopie.Erreur:
						LvQueueUpdateItemIcon(item, 0);
						break;
					case StatutCopie.Encours:
						LvQueueUpdateItemIcon(item, 2);
						break;
					case StatutCopie.Passer:
						LvQueueUpdateItemIcon(item, 1);
						break;
					case StatutCopie.Valide:
						LvQueueUpdateItemIcon(item, 3);

						break;
				}
			}
		}
		/// <summary>
		/// One row per queued file with its size, added one by one through Invoke; Tag keeps the
		/// TFIC so LvQueueDeleteItem can find the entry again.
		/// </summary>
		private void LoadQueue()
		{
			for (int i = 0; i < this.listSource.Count; i++)
			{
				if (worker != null && worker.CancellationPending)
					return;

				TFIC f = (TFIC)this.listSource[i];
				ListViewItem item = new ListViewItem(f.path);
				item.SubItems.Add(CConversion.TailleFormat(f.taille, ""));
				item.Tag = f;
				this.LvQueueAddItem(item);
			}
		}
		public delegate void ListViewAddItemDelegate(ListViewItem item);
		public void LvQueueAddItem(ListViewItem item)
		{
			if (this.lvQueue.InvokeRequired)
			{
				ListViewAddItemDelegate listViewSetItemsDelegate = new ListViewAddItemDelegate(LvQueueAddItem);
				lvQueue.Invoke(listViewSetItemsDelegate, new object[] { item });
			}
			else
			{
				this.lvQueue.Items.Add(item);
			}
		}
		public delegate void ListViewUpdateIconItemDelegate(ListViewItem item, int imageIndex);
		/// <summary>
		/// Also scrolls the queue to the row being updated when the list is shown.
		/// </summary>
		public void LvQueueUpdateItemIcon(ListViewItem item, int imageIndex)
		{
			if (this.lvQueue.InvokeRequired)
			{
				ListViewUpdateIconItemDelegate listViewSetUpdateIconItemsDelegate = new ListViewUpdateIconItemDelegate(LvQueueUpdateItemIcon);
				lvQueue.Invoke(listViewSetUpdateIconItemsDelegate, new object[] { item, imageIndex });
			}
			else
			{
				item.ImageIndex = imageIndex;
				if (this.lvQueue.Visible)
					this.lvQueue.EnsureVisible(item.Index);
			}
		}

		/// <summary>
		/// Only rows not yet started (no icon, index -1) are removed; the entry leaves both
		/// parallel lists at the same index and its size leaves the total.
		/// </summary>
		public void LvQueueDeleteItem(ListViewItem item)
		{
			if (item == null)
				return;

			if (item.Tag == null)
				return;

			TFIC fic = (TFIC)item.Tag;
			int i = listSource.IndexOf(fic);
			if (i >= 0 && i < listSource.Count)
			{
				if (item.ImageIndex == -1)
				{
					listSource.RemoveAt(i);
					listDestination.RemoveAt(i);
					this.tailleTotale -= (long)fic.taille;
					item.Remove();
				}
			}
		}
		private void lvQueue_KeyDown(object sender, KeyEventArgs e)
		{
			// Pauses first so the transfer holds during the removal, and resumes only if this
			// handler was the one that paused; the remaining count is then refreshed.
			if (e.KeyCode == Keys.Delete)
			{
				bool react = false;
				if (!this.pause)
				{
					this.btPause_Click(this, null);
					react = this.pause;
				}
				foreach (ListViewItem it in this.lvQueue.SelectedItems)
				{
					try
					{
						LvQueueDeleteItem(it);
					}
					catch
					{
					}
				}
				if (react)
				{
					this.btPause_Click(this, null);
				}

				UpdateTitreProgress("", listSource.Count);
			}
		}

		private void ckModeSilencieux_Click(object sender, EventArgs e)
		{
			// Checked means silent: errors are gathered and shown at the end. The choice is also
			// saved to the settings.
			this._copyStopOnError = !this.ckModeSilencieux.Checked;
			this.param._copyStopOnError = _copyStopOnError;
		}

		private void btOptions_Click(object sender, EventArgs e)
		{
			// A width above 390 means the options are open, so this click closes them.
			if (this.Width > 390)
			{
				Contracte();
				return;
			}

			// Widening to 768 reveals the option controls placed beyond the normal client width.
			this.Width = 768;
			this.Height = 137;
			btOptions.Image =  Resources.deployer_gauche;

		}

		/// <summary>
		/// Each radio writes both settings; the numbers match Ks_Demander, Ks_NePasEcraser and
		/// Ks_Ecraser and take effect for the next overwrite test.
		/// </summary>
		private void rbCopyDemander_Click(object sender, EventArgs e)
		{
			this.param._copyEcraserFichierExistant = false;
			this.param._copyConfirmEcraserFichierExistant = 0;
		}

		private void rbCopyNePasRemplacer_Click(object sender, EventArgs e)
		{
			this.param._copyEcraserFichierExistant = false;
			this.param._copyConfirmEcraserFichierExistant = 2;
		}

		private void rbCopyRemplacer_Click(object sender, EventArgs e)
		{
			this.param._copyEcraserFichierExistant = true;
			this.param._copyConfirmEcraserFichierExistant = 1;
		}

		private void ckShutdown_Click(object sender, EventArgs e)
		{
			// Read by tmClose when the run ends.
			shutdownAtEnd = ckShutdown.Checked;
		}
	}
}
