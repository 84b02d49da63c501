/*
 * Lists the picture files from a caller's path list, then resizes and/or rotates the checked ones
 * on a BackgroundWorker. The click handler copies the chosen settings and the checked paths into
 * fields before starting the worker. For each file, the worker reads the file's property items
 * into sourcePropertyItems. It then calls RedimensionneAndRotate, which loads and turns the
 * picture and fits it into the target box through FixedSize. The result is saved either over the
 * original or as a sized copy. Each outcome colours the matching list row through calls marshalled
 * to the UI thread.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.IO;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using MyFinder;

namespace MyFinder
{
	/// <summary>
	/// Redimensionnement et rotation d'une liste d'images.
	/// </summary>
	public class FPictureResize : System.Windows.Forms.Form
	{
		
		/// <summary>
		/// Path list supplied by the caller; LoadPictureList keeps only the entries with a picture
		/// extension.
		/// </summary>
		ArrayList						lPicture;
		/// <summary>
		/// Property items of the file last opened by GetDescriptionInImage; the JPEG and TIFF
		/// branches of the save step copy them onto the new picture.
		/// </summary>
		private System.Drawing.Imaging.PropertyItem[]  sourcePropertyItems;
		BackgroundWorker				worker;
		bool							traitementcopie;
		bool							rotation90;
		bool							rotation180;
		bool							rotation270;
		int								imgWidth;
		int								imgHeight;
		/// <summary>
		/// Paths of the rows checked at click time; the worker reads this list, not the ListView.
		/// </summary>
		ArrayList						litem;
		private System.Windows.Forms.Label lbPicDimension;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.TextBox tbLargeur;
		private System.Windows.Forms.TextBox tbHauteur;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label lbPicRotation;
		private System.Windows.Forms.CheckBox ckDimension;
		private System.Windows.Forms.CheckBox ckRotation;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.ListView lvImages;
		private System.Windows.Forms.ColumnHeader colFichier;
		private System.Windows.Forms.RadioButton rbRotation90;
		private System.Windows.Forms.RadioButton rbRotation180;
		private System.Windows.Forms.RadioButton rbRotation270;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Button btPicDemarrer;
		private System.Windows.Forms.StatusBar sbStatus;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.RadioButton rbPicTraitementOriginal;
		private System.Windows.Forms.RadioButton rbPicTraitementcopie;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Signature of ListViewUpdate, so that the method can re-enter itself through Invoke on
		/// the UI thread.
		/// </summary>
		delegate void ListViewUpdateCallback(string item, bool isError);
		delegate void StatusUpdateCallback(string text);


		/// <summary>
		/// Constructeur
		/// </summary>
		public FPictureResize(ArrayList lPicture, CParam param)
		{
			//
			// Requis pour la prise en charge du Concepteur Windows Forms
			//
			InitializeComponent();
			
			// Must be set before LoadPictureList, which enumerates it.
			this.lPicture=lPicture;

			param.skin.SkinApply(this);
			param._trad.TraducApply(this);

			litem=new ArrayList();
			LoadPictureList();

			// initialise the background worker
			worker = new BackgroundWorker();
			worker.DoWork += new DoWorkEventHandler(worker_DoWork);
			
		}

		
		/// <summary>
		/// Nettoyage des ressources utilisées.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Code généré par le Concepteur Windows Forms
		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FPictureResize));
			this.lbPicDimension = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel4 = new System.Windows.Forms.Panel();
			this.rbPicTraitementcopie = new System.Windows.Forms.RadioButton();
			this.rbPicTraitementOriginal = new System.Windows.Forms.RadioButton();
			this.rbRotation270 = new System.Windows.Forms.RadioButton();
			this.rbRotation180 = new System.Windows.Forms.RadioButton();
			this.rbRotation90 = new System.Windows.Forms.RadioButton();
			this.ckRotation = new System.Windows.Forms.CheckBox();
			this.ckDimension = new System.Windows.Forms.CheckBox();
			this.lbPicRotation = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.tbHauteur = new System.Windows.Forms.TextBox();
			this.tbLargeur = new System.Windows.Forms.TextBox();
			this.panel2 = new System.Windows.Forms.Panel();
			this.lvImages = new System.Windows.Forms.ListView();
			this.colFichier = new System.Windows.Forms.ColumnHeader();
			this.panel3 = new System.Windows.Forms.Panel();
			this.btPicDemarrer = new System.Windows.Forms.Button();
			this.sbStatus = new System.Windows.Forms.StatusBar();
			this.panel1.SuspendLayout();
			this.panel4.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel3.SuspendLayout();
			this.SuspendLayout();
			// 
			// lbPicDimension
			// 
			this.lbPicDimension.Location = new System.Drawing.Point(24, 7);
			this.lbPicDimension.Name = "lbPicDimension";
			this.lbPicDimension.Size = new System.Drawing.Size(72, 16);
			this.lbPicDimension.TabIndex = 0;
			this.lbPicDimension.Text = "Dimensions";
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.WhiteSmoke;
			this.panel1.Controls.Add(this.panel4);
			this.panel1.Controls.Add(this.rbRotation270);
			this.panel1.Controls.Add(this.rbRotation180);
			this.panel1.Controls.Add(this.rbRotation90);
			this.panel1.Controls.Add(this.ckRotation);
			this.panel1.Controls.Add(this.ckDimension);
			this.panel1.Controls.Add(this.lbPicRotation);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.tbHauteur);
			this.panel1.Controls.Add(this.tbLargeur);
			this.panel1.Controls.Add(this.lbPicDimension);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(4, 4);
			this.panel1.Name = "pnPlugins";
			this.panel1.Size = new System.Drawing.Size(238, 100);
			this.panel1.TabIndex = 1;
			// 
			// panel4
			// 
			this.panel4.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left 
				| System.Windows.Forms.AnchorStyles.Right;
			this.panel4.BackColor = System.Drawing.Color.WhiteSmoke;
			this.panel4.Controls.Add(this.rbPicTraitementcopie);
			this.panel4.Controls.Add(this.rbPicTraitementOriginal);
			this.panel4.Location = new System.Drawing.Point(0, 48);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(238, 48);
			this.panel4.TabIndex = 10;
			// 
			// rbPicTraitementcopie
			// 
			this.rbPicTraitementcopie.Checked = true;
			this.rbPicTraitementcopie.Location = new System.Drawing.Point(8, 29);
			this.rbPicTraitementcopie.Name = "rbPicTraitementcopie";
			this.rbPicTraitementcopie.Size = new System.Drawing.Size(184, 16);
			this.rbPicTraitementcopie.TabIndex = 9;
			this.rbPicTraitementcopie.TabStop = true;
			this.rbPicTraitementcopie.Text = "Créer une copie";
			// 
			// rbPicTraitementOriginal
			// 
			this.rbPicTraitementOriginal.Location = new System.Drawing.Point(8, 8);
			this.rbPicTraitementOriginal.Name = "rbPicTraitementOriginal";
			this.rbPicTraitementOriginal.Size = new System.Drawing.Size(184, 16);
			this.rbPicTraitementOriginal.TabIndex = 8;
			this.rbPicTraitementOriginal.Text = "Traiter l\'original";
			// 
			// rbRotation270
			// 
			this.rbRotation270.Location = new System.Drawing.Point(182, 32);
			this.rbRotation270.Name = "rbRotation270";
			this.rbRotation270.Size = new System.Drawing.Size(48, 16);
			this.rbRotation270.TabIndex = 9;
			this.rbRotation270.Text = "270°";
			// 
			// rbRotation180
			// 
			this.rbRotation180.Location = new System.Drawing.Point(136, 32);
			this.rbRotation180.Name = "rbRotation180";
			this.rbRotation180.Size = new System.Drawing.Size(48, 16);
			this.rbRotation180.TabIndex = 8;
			this.rbRotation180.Text = "180°";
			// 
			// rbRotation90
			// 
			this.rbRotation90.Location = new System.Drawing.Point(96, 32);
			this.rbRotation90.Name = "rbRotation90";
			this.rbRotation90.Size = new System.Drawing.Size(40, 16);
			this.rbRotation90.TabIndex = 7;
			this.rbRotation90.Text = "90°";
			// 
			// ckRotation
			// 
			this.ckRotation.Location = new System.Drawing.Point(7, 32);
			this.ckRotation.Name = "ckRotation";
			this.ckRotation.Size = new System.Drawing.Size(16, 16);
			this.ckRotation.TabIndex = 6;
			// 
			// ckDimension
			// 
			this.ckDimension.Checked = true;
			this.ckDimension.CheckState = System.Windows.Forms.CheckState.Checked;
			this.ckDimension.Location = new System.Drawing.Point(7, 6);
			this.ckDimension.Name = "ckDimension";
			this.ckDimension.Size = new System.Drawing.Size(16, 16);
			this.ckDimension.TabIndex = 5;
			// 
			// lbPicRotation
			// 
			this.lbPicRotation.Location = new System.Drawing.Point(24, 34);
			this.lbPicRotation.Name = "lbPicRotation";
			this.lbPicRotation.Size = new System.Drawing.Size(72, 16);
			this.lbPicRotation.TabIndex = 4;
			this.lbPicRotation.Text = "Rotation";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(160, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(16, 16);
			this.label1.TabIndex = 3;
			this.label1.Text = "X";
			// 
			// tbHauteur
			// 
			this.tbHauteur.Location = new System.Drawing.Point(176, 4);
			this.tbHauteur.Name = "tbHauteur";
			this.tbHauteur.Size = new System.Drawing.Size(56, 20);
			this.tbHauteur.TabIndex = 2;
			this.tbHauteur.Text = "600";
			// 
			// tbLargeur
			// 
			this.tbLargeur.Location = new System.Drawing.Point(96, 4);
			this.tbLargeur.Name = "tbLargeur";
			this.tbLargeur.Size = new System.Drawing.Size(56, 20);
			this.tbLargeur.TabIndex = 1;
			this.tbLargeur.Text = "800";
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.lvImages);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(4, 104);
			this.panel2.Name = "panel2";
			this.panel2.Padding = new System.Windows.Forms.Padding(2);
			this.panel2.Size = new System.Drawing.Size(238, 226);
			this.panel2.TabIndex = 2;
			// 
			// lvImages
			// 
			this.lvImages.CheckBoxes = true;
			this.lvImages.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					   this.colFichier});
			this.lvImages.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvImages.GridLines = true;
			this.lvImages.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.lvImages.Location = new System.Drawing.Point(2, 2);
			this.lvImages.Name = "lvImages";
			this.lvImages.Size = new System.Drawing.Size(234, 222);
			this.lvImages.TabIndex = 0;
			this.lvImages.UseCompatibleStateImageBehavior = false;
			this.lvImages.View = System.Windows.Forms.View.Details;
			// 
			// colFichier
			// 
			this.colFichier.Width = 230;
			// 
			// panel3
			// 
			this.panel3.BackColor = System.Drawing.Color.WhiteSmoke;
			this.panel3.Controls.Add(this.btPicDemarrer);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel3.Location = new System.Drawing.Point(4, 330);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(238, 32);
			this.panel3.TabIndex = 4;
			// 
			// btPicDemarrer
			// 
			this.btPicDemarrer.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.btPicDemarrer.ForeColor = System.Drawing.Color.Black;
			this.btPicDemarrer.Location = new System.Drawing.Point(88, 4);
			this.btPicDemarrer.Name = "btPicDemarrer";
			this.btPicDemarrer.Size = new System.Drawing.Size(64, 24);
			this.btPicDemarrer.TabIndex = 4;
			this.btPicDemarrer.Text = "Démarrer";
			this.btPicDemarrer.Click += new System.EventHandler(this.btDemarrer_Click);
			// 
			// sbStatus
			// 
			this.sbStatus.Location = new System.Drawing.Point(4, 362);
			this.sbStatus.Name = "sbStatus";
			this.sbStatus.Size = new System.Drawing.Size(238, 16);
			this.sbStatus.SizingGrip = false;
			this.sbStatus.TabIndex = 5;
			// 
			// FPictureResize
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(246, 382);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel3);
			this.Controls.Add(this.sbStatus);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FPictureResize";
			this.Padding = new System.Windows.Forms.Padding(4);
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Pic-Resize";
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.panel4.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion


		/// <summary>
		/// Charge la liste des pictures du répertoire choisit
		/// </summary>
		private void LoadPictureList()
		{
			// Extensions are matched by substring search in this list after ToUpper, so ".jpg" and
			// ".JPG" are both accepted.
			string			strExt=".JPG;.GIF;.PNG;.BMP;.TIF";
			string			str;
			ListViewItem	lv;
			lvImages.Items.Clear();
			foreach (string p in lPicture)
			{
				str=Path.GetExtension(p).ToUpper();
				if (strExt.IndexOf(str)>=0)
				{
					lv=new ListViewItem();
					lv.Text=Path.GetFileName(p);
					// The full path kept in Tag is the key that ListViewUpdate later matches
					// against.
					lv.Tag=p;
					lv.Checked=true;
					lvImages.Items.Add(lv);
				}
			}	
		}

		/// <summary>
		/// Démarre le traitement des images
		/// </summary>
		private void btDemarrer_Click(object sender, System.EventArgs e)
		{
			int			nerr=0;
			int			l;
			int			h;

			// Ignores clicks while a run is still in progress.
			if (worker.IsBusy) return;
			if (!ckDimension.Checked && !ckRotation.Checked) return;
			l=0;h=0;
			// Sizes are parsed only when resizing is on; otherwise they stay 0 and
			// RedimensionneAndRotate replaces them with the picture's own size.
			if (ckDimension.Checked)
			{
				l=Convert.ToInt32(tbLargeur.Text);
				h=Convert.ToInt32(tbHauteur.Text);
			}
			litem.Clear();
			foreach (ListViewItem lv in lvImages.CheckedItems)
			{litem.Add(lv.Tag);}
			sbStatus.Text="Traitement en cours...";

			// Settings are copied into fields here so that the worker uses the values current at
			// the start of the run.
			imgHeight=h;
			imgWidth=l;
			traitementcopie=rbPicTraitementcopie.Checked;
			rotation180=rbRotation180.Checked;
			rotation270=rbRotation270.Checked;
			rotation90=rbRotation90.Checked;
			nerr=0;
			worker.RunWorkerAsync();
			if (nerr>1) sbStatus.Text=nerr + " erreurs se sont produites";
			else if (nerr==1) sbStatus.Text=nerr + " erreur est survenue";
			else sbStatus.Text="Traitement terminé";
		}
		
		/// <summary>
		/// Traitement des images
		/// </summary>
		 void worker_DoWork(object sender, DoWorkEventArgs e)
		{
			foreach (string f in litem)
			{
				StatusUpdate(Path.GetFileName(f));
				try
				{
					// Loads the file's metadata into sourcePropertyItems; this must precede
					// RedimensionneAndRotate on the same file, whose save step reuses it.
					GetDescriptionInImage(f);
				}
				catch
				{
					// A file that cannot be read as a picture shows in red and the run goes on.
					ListViewUpdate(f,true);
					continue;
				}
				if (RedimensionneAndRotate(f,imgWidth,imgHeight,traitementcopie)) ListViewUpdate(f,false);
				else ListViewUpdate(f,true);
			}
			StatusUpdate("");
		}

		/// <summary>
		/// Fonction chargée de mettre à jour le listview de retour
		/// en fonction de la réussite du traitement
		/// </summary>
		void ListViewUpdate(string fichier,bool isError)
		{
			string			sf;

			if (lvImages.InvokeRequired)
			{
				ListViewUpdateCallback d =new ListViewUpdateCallback(ListViewUpdate);
				// Invoke blocks the worker until the UI thread has coloured the row.
				lvImages.Invoke(d,new object[] { fichier,isError });
			}
			else
			{
				foreach (ListViewItem lv in lvImages.CheckedItems )
				{
					sf=Convert.ToString(lv.Tag);
					// Only the first checked row whose path equals the file is coloured.
					if (sf==fichier)
					{
						if (isError) lv.BackColor=Color.Tomato;
						else lv.BackColor=Color.PaleGreen;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Mise à jour de la barre de statut
		/// </summary>
		/// <param name="text"></param>
		void StatusUpdate(string text)
		{
			if (lvImages.InvokeRequired)
			{
				StatusUpdateCallback d =new StatusUpdateCallback(StatusUpdate);
				lvImages.Invoke(d,new object[] { text });
			}
			else
			{
				// An empty text is the worker's end-of-run signal.
				if (text.Length==0) sbStatus.Text="Traitement terminé.";
				else sbStatus.Text="Traitement en cours : " + text;
			}
		}

		/// <summary>
		/// Redimensionne et conserve les ratios
		/// </summary>
		/// <param name="imgPhoto"></param>
		/// <param name="Width"></param>
		/// <param name="Height"></param>
		/// <returns></returns>
		private Image FixedSize(Image imgPhoto, int Width, int Height)
		{
			int 	    sourceWidth = imgPhoto.Width;
			int			sourceHeight = imgPhoto.Height;
			int			sourceX = 0;
			int			sourceY = 0;
			int			destX = 0;
			int			destY = 0;
			float		nPercent = 0;
			float		nPercentW = 0;
			float		nPercentH = 0;

			// Scales by the smaller ratio and centres the picture on the free axis. For example, a
			// 1000x2000 source in an 800x600 box gives ratios of 0.8 and 0.3. The 0.3 ratio wins,
			// so the picture is drawn at 300x600 with destX = (800-300)/2 = 250.
			nPercentW = ((float)Width / (float)sourceWidth);
			nPercentH = ((float)Height / (float)sourceHeight);
			if (nPercentH < nPercentW)
			{
				nPercent = nPercentH;
				destX = (int) ((Width - (sourceWidth * nPercent)) / 2);
			}
			else
			{
				nPercent = nPercentW;
				destY = (int) ((Height - (sourceHeight * nPercent)) / 2);
			}
			int			destWidth = (int)(sourceWidth * nPercent);
			int			destHeight = (int)(sourceHeight * nPercent);
    
			// The result keeps the source pixel format, but an indexed one (palette PNG, GIF)
			// becomes 32 bpp since Graphics.FromImage cannot draw on it.
			System.Drawing.Bitmap bmPhoto = new System.Drawing.Bitmap(Width, Height,((imgPhoto.PixelFormat & PixelFormat.Indexed) != 0) ? PixelFormat.Format32bppArgb : imgPhoto.PixelFormat );
			// Mono reports 0 dpi for an image without a density, which SetResolution refuses: the
			// new bitmap then keeps its own (0 dpi too under Mono, hence the same check below).
			if (imgPhoto.HorizontalResolution > 0 && imgPhoto.VerticalResolution > 0) bmPhoto.SetResolution(imgPhoto.HorizontalResolution, imgPhoto.VerticalResolution);

			System.Drawing.Graphics grPhoto = System.Drawing.Graphics.FromImage(bmPhoto);
			// The bands outside the scaled picture stay white.
			grPhoto.Clear(Color.White);
			grPhoto.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
    
			grPhoto.DrawImage(imgPhoto, 
				new System.Drawing.Rectangle(destX, destY, destWidth, destHeight),
				new System.Drawing.Rectangle(sourceX, sourceY, sourceWidth, sourceHeight),
				System.Drawing.GraphicsUnit.Pixel);

			grPhoto.Dispose();
			return bmPhoto;
		}
		
		/// <summary>
		/// effectue le redimensionnement d'une image avec tranches blanches pour conserver les ratios
		/// </summary>
		/// <param name="fic"></param>
		/// <param name="Width"></param>
		/// <param name="Height"></param>
		/// <returns></returns>
		private bool RedimensionneAndRotate(string fic,int Width, int Height,bool	copie) 
		{
			bool			ret=false;
			int				sourceWidth;
			int				sourceHeight;
			int				sourceX;
			int				sourceY;
			int				destX;
			int				destY;
			float			nPercent;
			float			nPercentW=0;
			float			nPercentH=0;

			System.Drawing.Image			imgsource=null;
			System.Drawing.Image			imgphoto=null;
			Graphics						gfx=null;
			try
			{
				sourceX=0;
				sourceY=0;
				destX=0;
				destY=0;
				nPercent = 0;

				// Rotation is applied in memory before measuring, so 90 or 270 swaps width and
				// height. For example, a 1600x1200 picture becomes 1200x1600 before the ratios are
				// computed.
				imgsource=System.Drawing.Image.FromFile(fic);
				if (ckRotation.Checked)
				{
					if (rbRotation90.Checked) imgsource.RotateFlip(RotateFlipType.Rotate90FlipNone);
					if (rbRotation180.Checked) imgsource.RotateFlip(RotateFlipType.Rotate180FlipNone);
					if (rbRotation270.Checked) imgsource.RotateFlip(RotateFlipType.Rotate270FlipNone);
				}
				sourceWidth=imgsource.Width;
				sourceHeight=imgsource.Height;
				// Rotation alone keeps the (turned) size of the picture.
				if (!ckDimension.Checked) {Width=sourceWidth;Height=sourceHeight;}
				
				// Same fit as in FixedSize, but Convert.ToInt16 rounds the offset to the nearest
				// value instead of truncating it.
				nPercentW = ((float)Width / (float)sourceWidth);
				nPercentH = ((float)Height / (float)sourceHeight);
				if (nPercentH < nPercentW)
				{
					nPercent = nPercentH;
					destX = Convert.ToInt16((Width - (sourceWidth * nPercent))/2);
				}
				else
				{
					nPercent = nPercentW;
					destY = Convert.ToInt16((Height - (sourceHeight * nPercent))/2);
				}
				int				destWidth = (int)(sourceWidth * nPercent);
				int				destHeight = (int)(sourceHeight * nPercent);

				string			nomfic="";
				// A copy is saved next to the source with the box size appended; for example,
				// photo.jpg with 800x600 gives "photo 800x600.jpg".
				if (copie) nomfic=Path.Combine(Path.GetDirectoryName(fic),Path.GetFileNameWithoutExtension(fic))+ " " + Width + "x" + Height + Path.GetExtension(fic) ;
				else nomfic=fic;
				
				imgphoto=FixedSize(imgsource,Width, Height); //image contenu dans Width X height mais redimensionnée sans perte du ratio
				
				imgphoto=FixedSize(imgsource,Width, Height); //image contenu dans Width X height mais redimensionnée sans perte du ratio
				// Image.FromFile keeps the file locked until disposal, so the source is released
				// before a save that may overwrite the same path.
				imgsource.Dispose();
				imgsource=null;

				//Sauvegarde de l'image avec les propriétés fichiers
				string		extdest=Path.GetExtension(fic).ToUpper();
				// The format is chosen from the source extension. BMP, GIF and PNG are saved
				// without the source metadata. JPEG, TIFF and any other extension first receive
				// every property item read earlier.
				switch (extdest)
				{
					case ".BMP":	imgphoto.Save(nomfic,ImageFormat.Bmp);break;
					case ".GIF":	imgphoto.Save(nomfic,ImageFormat.Gif);break;
					case ".PNG":	imgphoto.Save(nomfic,ImageFormat.Png);break;
					case ".JPG":	foreach (PropertyItem p in sourcePropertyItems) imgphoto.SetPropertyItem(p);imgphoto.Save(nomfic,ImageFormat.Jpeg);break;
					case ".TIF":	foreach (PropertyItem p in sourcePropertyItems) imgphoto.SetPropertyItem(p);imgphoto.Save(nomfic,ImageFormat.Tiff);break;
					default:		foreach (PropertyItem p in sourcePropertyItems) imgphoto.SetPropertyItem(p);imgphoto.Save(nomfic,ImageFormat.Jpeg);break;
				}
										
				//On crée une image de dimension finale
				System.Drawing.Bitmap objImage = new System.Drawing.Bitmap(Width,Height, PixelFormat.Format24bppRgb);
				if (imgphoto.HorizontalResolution > 0 && imgphoto.VerticalResolution > 0) objImage.SetResolution(imgphoto.HorizontalResolution, imgphoto.VerticalResolution);
				gfx = System.Drawing.Graphics.FromImage(objImage);
				gfx.Clear(Color.Red);
				gfx.InterpolationMode = InterpolationMode.HighQualityBicubic;
				
				//Puis on la rmplit de l'image récupéré sans altérer le ratio
				gfx.DrawImage(imgphoto, new Rectangle(destX, destY, destWidth, destHeight),
					new Rectangle(sourceX, sourceY, sourceWidth, sourceHeight),
					GraphicsUnit.Pixel);
				gfx.Dispose();
				ret=true;
			}
			catch
			{
				// Any failure while loading, fitting or saving turns into a false result, which
				// the worker shows as a red row.
				ret=false;
			}
			finally
			{
				// Releases the images and the Graphics object whether or not a step threw.
				if (imgphoto!=null)	imgphoto.Dispose();
				if (imgsource!=null) imgsource.Dispose();
				if (gfx!=null) gfx.Dispose();
			}

			return ret;
		}
		
		/// <summary>
		/// Récupère les propriétés des images
		/// </summary>
		/// <param name="fileName"></param>
		public void GetDescriptionInImage(string fileName)
		{
			// The using block frees the file as soon as the properties are read, before
			// RedimensionneAndRotate opens the same path again.
			using (Image image = Image.FromFile(fileName))
			{
				sourcePropertyItems = image.PropertyItems;
			}
		}


	}
}
