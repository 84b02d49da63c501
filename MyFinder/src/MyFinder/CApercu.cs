/*
 * Drives a preview panel that shows a selected file as a property sheet, an image, text, a hex
 * dump or media in a Windows Media Player control, reading from disk, from a DravolixZip archive
 * or from a DravolixPocketPc device. The constructor builds all child controls inside the host
 * panel plus two toolbars: one switches preview mode, the other (tbAction) holds the actions of
 * the current mode. ApercuSet shows one surface per mode and records the mode in _typeApercuActu.
 * The Apercu overloads read that mode and the file extension to pick a loader. ApercuActif
 * combines both steps and collapses or restores the host panel, while fichier keeps the last
 * previewed path that refresh, rotate and save act on.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

using IxlaTra.Fichier;
using IxlaTra.Picture;

namespace MyFinder
{    
	public class CApercu : IDisposable
	{
																																														 
		/// <summary>
		/// Stays null when the ActiveX player cannot be created, so every use of it is guarded by a
		/// null check.
		/// </summary>
		private AxWMPLib.AxWindowsMediaPlayer wmVideoPlayer = null;
		/// <summary>
		/// Current preview mode, read by every Apercu overload to choose a loader; the constructor
		/// replaces this initial value through ApercuSet(TypeApercu.Image).
		/// </summary>
		public TypeApercu _typeApercuActu = TypeApercu.Fiche;
		/// <summary>
		/// Path or archive entry name of the last successful preview; an empty string means nothing
		/// is loaded, and the refresh, rotate and save handlers then do nothing.
		/// </summary>
		public string fichier = "";
		/// <summary>
		/// Source image for the brightness preview, so that each slider move starts from the
		/// unmodified picture rather than compounding changes.
		/// </summary>
		private Image imageOriginale = null;
		private IxlaTra.Picture.DravolixPicture picture = new IxlaTra.Picture.DravolixPicture();
		/// <summary>
		/// Set when a slider has changed the displayed picture, and cleared by each image load; the
		/// MouseLeave handlers only offer to write the change to disk when it is true.
		/// </summary>
		private bool imageModified = false;
		private CParam _param = null;
		private CFiche _fiche = null;
		public IxlaTra.Fichier.DravolixZip dravolixZip = null;
		private DravolixHexaPreview hexa = null;
		/// <summary>
		/// Remembered size of the host panel before collapse, 200 until the first collapse; it
		/// holds a height when the panel is docked at the bottom and a width otherwise.
		/// </summary>
		private int lastHeight = 200;
    /// <summary>
    /// Hex dump text shared between the ApercuHexa overloads, which fill it on the worker thread,
    /// and worker_RunWorkerCompleted, which copies it into the text box.
    /// </summary>
    private string textResult = "";
    private BackgroundWorker worker = new BackgroundWorker();

    //Control
    private ListView _lvFiche = null;
    private Panel panelPere = null;
    private Panel panelApercu = null;
    private PictureBox _pb = null;
    private RichTextBox _rt = null;
    private ToolStrip toolbar = null;
    private ToolStripButton tbApercuFiche;
    private ToolStripButton tbApercuImage;
    private ToolStripButton tbApercuTexte;
    private ToolStripButton tbApercuHexa;
    private ToolStripButton tbApercuDesactive;
    private ToolStripButton tbRotationDroite;
    private ToolStripButton tbRotationGauche;
    private ToolStripButton tbLuminosite;
    private ToolStripButton tbContraste;
    private ToolStripButton tbEnregistrer;
    private ToolStripButton tbActualiser;
    private ToolStripButton tbTextSave;
    private ToolStripButton tbImageEtire;
    private ToolStrip tbAction = null;
    private TrackBar trackLuminosite = null;
    private TrackBar trackContraste = null;
	
		/// <summary>
		/// Types possibles pour l'aperçu
		/// </summary>
		public enum TypeApercu 
		{
			/// <summary>
			/// Collapsed state; ApercuSet has no branch for it, so it only records the mode and no
			/// loader runs while it is current.
			/// </summary>
			Desactive = -1,
			Texte = 0,
			Image = 1,
			Fiche = 2,
			Hexa = 3,
			Multimedia = 4
		}

		/// <summary>
		/// The panel's Dock value must be set before this runs, because InitControls picks the mode
		/// toolbar's orientation from it.
		/// </summary>
		public CApercu(Panel panelPere,CParam param)
		{			
			this.panelPere = panelPere;
			_param = param;			
			// Controls and _fiche must exist before ApercuSet, which shows, hides and docks them.
			InitControls();			
      worker.DoWork += new DoWorkEventHandler(worker_DoWork);
      worker.RunWorkerCompleted+=new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
      // The preview starts in image mode even though the deactivate button is created checked.
      this.ApercuSet(TypeApercu.Image);
		}



		public void Dispose()
		{			
			 Dispose(true);
			 GC.SuppressFinalize(this);
	    }

	    /// <summary>
	    /// Only managed controls and the worker are released, so the finalizer path (disposing
	    /// false) does nothing.
	    /// </summary>
	    protected virtual void Dispose(bool disposing)
	    {
		    if(disposing)
		    {
			    // Libération des ressources gérées
			    if(tbImageEtire != null)		tbImageEtire.Dispose();
			    if(tbRotationDroite != null)	tbRotationDroite.Dispose();
			    if(tbRotationGauche != null)	tbRotationGauche.Dispose();
			    if(tbActualiser != null)		tbActualiser.Dispose();
			    if(tbEnregistrer != null)		tbEnregistrer.Dispose();
			    if(tbApercuFiche != null)		tbApercuFiche.Dispose();
			    if(tbApercuImage != null)		tbApercuImage.Dispose();
			    if(tbApercuTexte != null)		tbApercuTexte.Dispose();
			    if(tbApercuHexa != null)		tbApercuHexa.Dispose();			    
			    if(tbApercuDesactive != null)	tbApercuDesactive.Dispose();
			    if(tbTextSave != null)			tbTextSave.Dispose();
			    if(tbAction != null)			tbAction.Dispose();
			    if(toolbar != null)				toolbar.Dispose();
			    if(trackContraste != null)		trackContraste.Dispose();
			    if(trackLuminosite != null)		trackLuminosite.Dispose();
			    if(tbLuminosite != null)		tbLuminosite.Dispose();
			    if(tbContraste != null)			tbContraste.Dispose();
			    if(_pb != null)					_pb.Dispose();
			    if(_rt != null)					_rt.Dispose();
			    if(_lvFiche != null)				_lvFiche.Dispose();				    
			    if(hexa != null) 				hexa.Dispose();			    
			    if(panelApercu != null)			panelApercu.Dispose();					    							    
			    if(wmVideoPlayer != null)			wmVideoPlayer.Dispose();			    
			    if(worker != null)				worker.Dispose();
		    }
    	}
    
	    ~CApercu()
	    {
		    Dispose(false);
	    }


    // Initialisation des contrôles.
		private void InitControls()
		{						
			//Lecteur video
			try
			{
				wmVideoPlayer = new AxWMPLib.AxWindowsMediaPlayer();
				wmVideoPlayer.Parent = panelPere;
				wmVideoPlayer.enableContextMenu = false;
				wmVideoPlayer.settings.autoStart = false;				
			}
			catch
			{
				wmVideoPlayer = null;
			}

      // ListView pour la fiche
      _lvFiche = new ListView();			
      _lvFiche.FullRowSelect=true;
      _lvFiche.GridLines=true;
		  _lvFiche.HeaderStyle=ColumnHeaderStyle.None;
      _lvFiche.MultiSelect=false;
      _lvFiche.Name="lvFiche";
      _lvFiche.TabStop=false;
      _lvFiche.UseCompatibleStateImageBehavior=false;
      _lvFiche.View=View.Details;
      _lvFiche.Parent = panelPere;
      // CFiche fills this list view, and the Fiche mode shows it.
      _fiche = new CFiche(_lvFiche,_param);
            
			// PictureBox pour l'aperçu.
      _pb = new PictureBox();
      _pb.Name="pbApercu";
      _pb.TabStop=false;
      _pb.Parent = panelPere;
      _pb.BackColor = Color.White;
      _pb.BackgroundImageLayout=ImageLayout.Center;
      _pb.WaitOnLoad=true;
      // Zoom scales the picture to fit the box and CenterImage shows it at its real size;
      // tbEtire_Click switches between the two and stores the choice back in _param.
      _pb.SizeMode=this._param.apercuImgEtire?PictureBoxSizeMode.Zoom:PictureBoxSizeMode.CenterImage;

			// RichTextBox pour l'aperçu
      _rt = new RichTextBox();
      _rt.BackColor = Color.White;
      _rt.Name="rtApercu";
      _rt.ReadOnly=true;
      _rt.ShortcutsEnabled=false;
      _rt.TabStop=false;
      _rt.Text="";
      _rt.Font = new System.Drawing.Font("Lucida Console", 10);
      _rt.WordWrap=false; 
      _rt.Parent = panelPere;

      // Panel pour l'aperçu hexa
      panelApercu = new Panel();
      panelApercu.BackColor = Color.White;
      panelApercu.Name="hexa";
      panelApercu.TabStop=false;
      panelApercu.Parent = panelPere;
      hexa = new DravolixHexaPreview(this.panelApercu);

			// ToolStrip pour actions toolbar	
      // --- OnClick
      this.tbApercuFiche = new System.Windows.Forms.ToolStripButton();
      this.tbApercuFiche.CheckOnClick=true;
      this.tbApercuFiche.DisplayStyle=ToolStripItemDisplayStyle.Image;
      this.tbApercuFiche.Image = MyFinder.Properties.Resources.fiche1.ToBitmap();
      this.tbApercuFiche.ImageTransparentColor=Color.Magenta;
      this.tbApercuFiche.Name="tbApercuFiche";
      this.tbApercuFiche.Size=new Size(23, 34);
      this.tbApercuFiche.Text="";
      this.tbApercuFiche.ToolTipText=_param._trad.Get("labApercuFiche");
      this.tbApercuFiche.Click+=new EventHandler(tbApercuFiche_Click);

      this.tbApercuImage = new ToolStripButton();
      this.tbApercuImage.CheckOnClick=true;
      this.tbApercuImage.DisplayStyle=ToolStripItemDisplayStyle.Image;
      this.tbApercuImage.Image = MyFinder.Properties.Resources.photo.ToBitmap();
      this.tbApercuImage.ImageTransparentColor=Color.White;
      this.tbApercuImage.Name="tbApercuImage";
      this.tbApercuImage.Size=new Size(23, 34);
      this.tbApercuImage.Text="";
      this.tbApercuImage.ToolTipText=_param._trad.Get("labApercuImage");
      this.tbApercuImage.Click+=new EventHandler(tbApercuImage_Click);

      this.tbApercuTexte = new ToolStripButton();
      this.tbApercuTexte.CheckOnClick=true;
      this.tbApercuTexte.DisplayStyle=ToolStripItemDisplayStyle.Image;
      this.tbApercuTexte.Image = MyFinder.Properties.Resources.document_texte.ToBitmap();
      this.tbApercuTexte.ImageTransparentColor=Color.Magenta;
      this.tbApercuTexte.Name="tbApercuTexte";
      this.tbApercuTexte.Size=new Size(23, 34);
      this.tbApercuTexte.Text="";
      this.tbApercuTexte.ToolTipText=_param._trad.Get("labApercuTexte");
      this.tbApercuTexte.Click+=new EventHandler(tbApercuTexte_Click);

      this.tbApercuHexa = new ToolStripButton();          
      this.tbApercuHexa.CheckOnClick=true;
      this.tbApercuHexa.DisplayStyle=ToolStripItemDisplayStyle.Image;
      this.tbApercuHexa.Image = MyFinder.Properties.Resources.hexa.ToBitmap();
      this.tbApercuHexa.ImageTransparentColor=Color.Magenta;
      this.tbApercuHexa.Name="tbApercuHexa";
      this.tbApercuHexa.Size=new Size(23, 34);
      this.tbApercuHexa.Text="";
      this.tbApercuHexa.ToolTipText=_param._trad.Get("labApercuHexa");
      this.tbApercuHexa.Click+=new EventHandler(tbApercuHexa_Click);

      this.tbApercuDesactive = new ToolStripButton();
      // The deactivate button starts checked, so the first click unchecks it, and
      // tbApercuDesactive_Click then reopens the preview.
      this.tbApercuDesactive.Checked=true;
      this.tbApercuDesactive.CheckOnClick=true;
      this.tbApercuDesactive.CheckState=CheckState.Checked;
      this.tbApercuDesactive.DisplayStyle=ToolStripItemDisplayStyle.Image;
      this.tbApercuDesactive.Image = MyFinder.Properties.Resources.supprimer1.ToBitmap();
      this.tbApercuDesactive.ImageTransparentColor=Color.Magenta;
      this.tbApercuDesactive.Name="tbApercuDesactive";
      this.tbApercuDesactive.Size=new Size(23, 22);
      this.tbApercuDesactive.Text="";
      this.tbApercuDesactive.ToolTipText=_param._trad.Get("labApercuInactif");
      this.tbApercuDesactive.Click+=new EventHandler(tbApercuDesactive_Click);
						
			// Action toolbar docked at the bottom; its buttons change with the mode
			// (SetToolbarActionImage, SetToolbarActionText), and ShowActionToolbar hides it for
			// the modes without actions.
			tbAction = new ToolStrip();
			tbAction.GripStyle = ToolStripGripStyle.Hidden;
			tbAction.TabStop=false;
			tbAction.Dock = DockStyle.Bottom;
			tbAction.ImageScalingSize = new System.Drawing.Size(20, 20);
			tbAction.Height = 24;
			tbAction.Name = "tbAction";
      tbAction.Parent = panelPere;
      tbAction.BringToFront();

			toolbar = new ToolStrip();
			toolbar.GripStyle = ToolStripGripStyle.Hidden;
			toolbar.TabStop=false;
			// The toolbar runs along the long edge: top when the panel is at the bottom, left
			// otherwise. ApercuActif collapses the panel to this toolbar's height or width to
			// match.
			toolbar.Dock=this.panelPere.Dock==DockStyle.Bottom?DockStyle.Top:DockStyle.Left;			
			toolbar.ImageScalingSize = new System.Drawing.Size(24, 24);		
			// The same 34 pixels serve as collapsed height and collapsed width, because
			// ApercuActif shrinks the panel to whichever dimension matches the dock side.
			toolbar.Height = 34;
			toolbar.Width = 34;
      toolbar.Items.AddRange(new ToolStripItem[] { this.tbApercuFiche, this.tbApercuImage, this.tbApercuTexte, this.tbApercuHexa, this.tbApercuDesactive });
			toolbar.Name = "tbApercu";      
      toolbar.Parent = panelPere;
      toolbar.BackColor = _param.gradientStartColor;

      // --- OnClick
      this.tbRotationGauche=new ToolStripButton();
      this.tbRotationGauche.CheckOnClick=false;
      this.tbRotationGauche.DisplayStyle=ToolStripItemDisplayStyle.Image;
      this.tbRotationGauche.Image = MyFinder.Properties.Resources.rotate_left_icon;
      this.tbRotationGauche.ImageTransparentColor=Color.Magenta;
      this.tbRotationGauche.Name="tbRotationGauche";
      this.tbRotationGauche.Size=new Size(16, 16);
      this.tbRotationGauche.ToolTipText=this._param._trad.Get("labRotateGauche");
      this.tbRotationGauche.Click+=new EventHandler(tbRotationGauche_Click);

      this.tbRotationDroite=new ToolStripButton();
      this.tbRotationDroite.CheckOnClick=false;
      this.tbRotationDroite.DisplayStyle=ToolStripItemDisplayStyle.Image;
      this.tbRotationDroite.Image = MyFinder.Properties.Resources.rotate_right_icon;
      this.tbRotationDroite.ImageTransparentColor=Color.Magenta;
      this.tbRotationDroite.Name="tbRotationDroite";
      this.tbRotationDroite.Size=new Size(16, 16);
      this.tbRotationDroite.ToolTipText=this._param._trad.Get("labRotateDroite");
      this.tbRotationDroite.Click+=new EventHandler(tbRotationDroite_Click);
      
      this.tbImageEtire=new ToolStripButton();
      this.tbImageEtire.CheckOnClick=true;
      this.tbImageEtire.Checked=this._param.apercuImgEtire;
      this.tbImageEtire.DisplayStyle=ToolStripItemDisplayStyle.Image;
      this.tbImageEtire.Image = MyFinder.Properties.Resources.etire;
      this.tbImageEtire.ImageTransparentColor=Color.Magenta;
      this.tbImageEtire.Name="tbImageEtire";
      this.tbImageEtire.Size=new Size(16, 16);
      this.tbImageEtire.ToolTipText=this._param._trad.Get("labEtirer");
      this.tbImageEtire.Click+=new EventHandler(tbEtire_Click);

      this.tbActualiser=new ToolStripButton();
      this.tbActualiser.CheckOnClick=false;
      this.tbActualiser.DisplayStyle=ToolStripItemDisplayStyle.Image;
      this.tbActualiser.Image = MyFinder.Properties.Resources.Refresh;
      this.tbActualiser.ImageTransparentColor=Color.Magenta;
      this.tbActualiser.Name="tbActualiser";
      this.tbActualiser.Size=new Size(16, 16);
      this.tbActualiser.ToolTipText=this._param._trad.Get("miActualiser");
      this.tbActualiser.Click+=new EventHandler(tbActualiser_Click);

		  // ToolStrip pour actions aperçu texte	
      this.tbTextSave = new ToolStripButton();
      this.tbTextSave.CheckOnClick=false;
      this.tbTextSave.DisplayStyle=ToolStripItemDisplayStyle.Image;
      this.tbTextSave.Image = MyFinder.Properties.Resources.icone_disquette;
      this.tbTextSave.ImageTransparentColor=Color.Magenta;
      this.tbTextSave.Name="tbTextSave";
      this.tbTextSave.Size=new Size(16, 16);
      this.tbTextSave.ToolTipText=this._param._trad.Get("labSaveModif");
      this.tbTextSave.Click+=new EventHandler(tbTextSave_Click);
		}

	
		private void tbApercuFiche_Click(object sender, EventArgs e)
		{				
      this.ApercuActif(true,TypeApercu.Fiche);
		}

    private void tbApercuImage_Click(object sender, EventArgs e)
    {
      ApercuActif(true,TypeApercu.Image);
    }

    private void tbApercuHexa_Click(object sender, EventArgs e)
    {
      ApercuActif(true,TypeApercu.Hexa);
    }

    private void tbApercuTexte_Click(object sender, System.EventArgs e)
    {      
      ApercuActif(true,TypeApercu.Texte);
    }

    private void tbApercuDesactive_Click(object sender, System.EventArgs e)
    {      
      // CheckOnClick has already toggled Checked before Click fires: a click that checks the
      // button passes actif false and collapses the panel, and a click that unchecks it passes
      // actif true.
      ApercuActif(!this.tbApercuDesactive.Checked,TypeApercu.Desactive);
    }
    
    /// <summary>
    /// Active l'aperçu.
    /// </summary>
    public void ApercuActif(bool actif,TypeApercu type)
    {
      this.ApercuSet(type);
      
      this._param.apercuActif = actif;
      this.Apercu(this.fichier);
      if(actif)
      {                  
        // Example: the panel sits at the bottom with a height of 34, equal to the toolbar height,
        // and lastHeight is 250, so the height goes back to 250. A taller panel keeps the height
        // the user gave it.
        if(panelPere.Dock==DockStyle.Bottom && panelPere.Height <= toolbar.Height)                                    
        {
          panelPere.Height = this.lastHeight;
        }
        else
        {
          if(this.panelPere.Dock==DockStyle.Right && this.panelPere.Width <= this.toolbar.Width)
          {
          	this.panelPere.Width = this.lastHeight;
          }
        }
        
        // Sets the mode buttons like a radio group, because CheckOnClick alone would leave several
        // checked. TypeApercu.Multimedia and TypeApercu.Desactive have no case, so for them the
        // buttons keep their current states.
        switch(type)
        {
          case TypeApercu.Fiche:
            this.tbApercuFiche.Checked=true; 
            this.tbApercuImage.Checked=false; 
            this.tbApercuTexte.Checked=false; 
            this.tbApercuHexa.Checked=false; 
            this.tbApercuDesactive.Checked=false;    
          break;
          
          case TypeApercu.Image:
            this.tbApercuFiche.Checked=false; 
            this.tbApercuImage.Checked=true; 
            this.tbApercuTexte.Checked=false; 
            this.tbApercuHexa.Checked=false; 
            this.tbApercuDesactive.Checked=false;    
          break;

          case TypeApercu.Texte:
            this.tbApercuFiche.Checked=false; 
            this.tbApercuImage.Checked=false; 
            this.tbApercuTexte.Checked=true; 
            this.tbApercuHexa.Checked=false; 
            this.tbApercuDesactive.Checked=false;                            
          break;
          
          case TypeApercu.Hexa:
            this.tbApercuFiche.Checked=false; 
            this.tbApercuImage.Checked=false; 
            this.tbApercuTexte.Checked=false; 
            this.tbApercuHexa.Checked=true; 
            this.tbApercuDesactive.Checked=false;                            
          break;
        }         
      }
      else
      {            
        this.tbApercuFiche.Checked=false; 
        this.tbApercuImage.Checked=false; 
        this.tbApercuTexte.Checked=false; 
        this.tbApercuHexa.Checked=false; 
        this.tbApercuDesactive.Checked=true;                            
        
        if(panelPere.Dock==DockStyle.Bottom)
        {  
          // The size is remembered only above 100 pixels, so collapsing an already small or
          // collapsed panel keeps the earlier restore size. Example: 250 is kept, 34 is not.
          if(panelPere.Height > 100)
          {
            this.lastHeight = panelPere.Height;
          }
          // The toolbar is docked on top when the panel is at the bottom (see InitControls), so
          // collapsing to its height leaves only the toolbar row visible.
          panelPere.Height=toolbar.Height;      
        }
        else
        {
          if(panelPere.Width > 100)
          {
            this.lastHeight = panelPere.Width;
          }
        	// In other dock positions the toolbar is docked left, so the panel collapses to the
        	// toolbar's width.
        	panelPere.Width=toolbar.Width;	
        }        
        this.ShowActionToolbar(false);
      }
    }
    
    /// <summary>
    /// When the worker is started from the UI thread, BackgroundWorker raises this event on that
    /// thread, so the text box can be written here.
    /// </summary>
    private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      if(!e.Cancelled)
        this._rt.Text = this.textResult;
      else
        this._rt.Text = "";
    }
    
    /// <summary>
    /// Runs on a thread-pool thread and must not touch controls. The result goes through textResult
    /// and is shown in RunWorkerCompleted. A one-element argument means a disk path; otherwise the
    /// array is [path, DravolixZip].
    /// </summary>
    private void worker_DoWork(object sender, DoWorkEventArgs e)
    {
      object[] arg = (object[])e.Argument;
      if(arg.Length==1)
        ApercuHexa((string)arg[0]);
      else
        ApercuHexa((string) arg[0], (DravolixZip)arg[1]);
    }

    /// <summary>
    /// Builds a hex dump of at most about 5 MiB of a disk file into textResult. Each row holds up
    /// to 16 bytes as two-digit hex separated by spaces, followed by the same bytes as characters.
    /// Errors replace the dump with the exception message. Nothing is written to controls, so the
    /// method can run from worker_DoWork.
    /// </summary>
    public void ApercuHexa(string fic)
    {
      FileStream fs = null;
      BinaryReader br = null;            
      // 5242880 is 5 × 1024 × 1024. The check runs before each chunk, so the last chunk read may
      // pass the limit by up to one chunk.
      const int MAXSIZE = 5242880;
      this.textResult = "";
      int itemPerLine = 16;
      // 32016 is 2001 × 16, so every full chunk ends exactly at a row boundary, and only the final
      // short chunk produces a padded row.
      int itemToRead = 32016;
      int totalSize = 0;
      
      try
      {  
        StringBuilder sb = new StringBuilder();
        fs = new FileStream(fic, FileMode.Open, FileAccess.Read);        
        br = new BinaryReader(fs);
        
        // Example with a 20-byte file: one chunk of 20 bytes. Row one is 16 hex pairs and then 16
        // characters. Row two is 4 hex pairs, then 12 blanks of three spaces, then 4 characters.
        while (fs.Position < fs.Length && totalSize < MAXSIZE) // 5 Mo
        {
          byte[] data = br.ReadBytes(itemToRead);              
          totalSize +=data.Length;
          StringBuilder line = new StringBuilder();
          int i=0;
          
          for(int num=0;num < data.Length;num++)
          {
            // The character column of a finished row goes out when the 17th byte arrives, which
            // places it right after that row's hex pairs.
            if(i >= itemPerLine)
            {                  
              sb.Append(line.ToString() + "\n");
              line = new StringBuilder();
              i=0;
            }
            
            sb.Append(string.Format("{0:X2}", data[num]) + " ");
            // Because of the first test, only bytes 14 and above appear as characters (the byte
            // value cast straight to a char). Bytes 0 to 13, including tab, line feed and carriage
            // return, show as a space so they cannot break the row layout.
            if(data[num] > 13 && data[num] != 0x0d && data[num] != 0x00 && data[num] != 0x09)              
              line.Append((char)data[num]);
            else
              line.Append(" ");
            
            i++;
          }
          
          // Pads the hex column of a short last row with three spaces per missing byte, so its
          // character column lines up with the full rows above.
          if(line.Length > 0)
          {
            for(int num=line.Length;num < itemPerLine;num++)
              sb.Append("   ");
            
            sb.Append(line.ToString() + "\n");
            line = new StringBuilder();
          }
        }
        this.textResult = sb.ToString();
      }
      catch(Exception err)
      {
        this.textResult = err.Message;
      }     
      finally
      {
        if(fs != null)	fs.Close();
        if(br != null)	br.Close();  
      }
    }
    
    /// <summary>
    /// Does the same as the disk overload for an archive entry, but reads the stream 16 bytes per
    /// Read call, so each call makes exactly one row. A call that returns fewer bytes gives a
    /// padded row, and a call that returns 0 ends the loop.
    /// </summary>
    public void ApercuHexa(string fic,DravolixZip dravolixZip)
    {
      System.IO.Stream fs = null;
      System.IO.BinaryReader br = null;            
      const int MAXSIZE = 5242880;
      this.textResult = "";
      int itemPerLine = 16;
      int totalSize = 0;
      
      try
      {  
        StringBuilder sb = new StringBuilder();
        // Exceptions from extraction, including a null archive, are caught below and their message
        // becomes the dump text.
        fs = dravolixZip.ExtractItemToStream(fic);        
        br = new BinaryReader(fs);

        int nb = 1;
        while (nb > 0 && totalSize < MAXSIZE) // 5 Mo
        {
          byte[] data = new byte[itemPerLine];
          int offset = 0;
          nb = fs.Read(data,offset,data.Length);              
          // Trims the buffer to the bytes actually read, so the zero bytes left from an earlier
          // buffer are not dumped.
          if(nb < data.Length)
            Array.Resize(ref data, nb);
          totalSize +=data.Length;
          StringBuilder line = new StringBuilder();
          int i=0;
          
          for(int num=0;num < data.Length;num++)
          {
            // data never holds more than 16 bytes, so this break does not fire here; rows end in
            // the padding block below.
            if(i >= itemPerLine)
            {
              sb.Append(line.ToString() + "\n");
              line = new StringBuilder();
              i=0;
            }
            
            sb.Append(string.Format("{0:X2}", data[num]) + " ");
            if(data[num] > 13 && data[num] != 0x0d && data[num] != 0x00 && data[num] != 0x09)              
              line.Append((char)data[num]);
            else
              line.Append(" ");
            
            i++;
          }
          
          if(line.Length > 0)
          {
            for(int num=line.Length;num < itemPerLine;num++)
              sb.Append("   ");
            
                sb.Append(line.ToString() + "\n");
            line = new StringBuilder();
          }
        }
        this.textResult = sb.ToString();
      }
      catch(Exception err)
      {
        this.textResult = err.Message;
      }     
      finally
      {
        if(fs != null)	fs.Close();
        if(br != null)	br.Close();  
      }
    }
    
    /// <summary>
    /// Text mode actions: refresh and save. Clearing first stops items from piling up when modes
    /// switch.
    /// </summary>
    public void SetToolbarActionText()
    {
      this.tbAction.Items.Clear();
      this.tbAction.Items.AddRange(new ToolStripItem[] { this.tbActualiser,this.tbTextSave });            
    }
      
    /// <summary>
    /// Files up to 1 MiB (1048576 bytes) load entirely and can be edited, which shows the save
    /// button. Larger files show their first 60 lines, read-only, followed by "...". A missing file
    /// returns early and leaves the box and the save button as they were. Errors put the exception
    /// message in a disabled box.
    /// </summary>
    public void ApercuTxt(string fic)
		{
			try
			{									
        if(!File.Exists(fic))
          return;
        FileInfo fileinfo = new FileInfo(fic);
        if(fileinfo.Length <= 1024*1024)
        {
			    this._rt.LoadFile(fic, RichTextBoxStreamType.PlainText);	  
          this._rt.ShortcutsEnabled=true;
          this._rt.ReadOnly=false;
          this._rt.Enabled=true;
        }
        else
        {
          this._rt.Clear();
          this._rt.Text = "";
          this._rt.ReadOnly=true;
          this._rt.Enabled=true;
          int maxLine = 60;
          // Encoding.Default is the system ANSI code page on .NET Framework, so files are read as
          // single-byte text unless a byte-order mark is found.
          using(StreamReader sr = new StreamReader(fic, Encoding.Default))
          {
            string line = "";
            while ((line = sr.ReadLine()) != null)
            {
              this._rt.Text += line + Environment.NewLine;
              maxLine--;
              if(maxLine<=0)
                break;
            }
            this._rt.Text += "...";
          }
        }              
			}
			catch(Exception e)
			{
				this._rt.Clear();
				this._rt.Text = e.Message;
        this._rt.ReadOnly=true;
        this._rt.Enabled=false;
			}

      // The save button is visible only when the text is editable, which only the small-disk-file
      // branch above allows.
      this.tbTextSave.Visible=!this._rt.ReadOnly;
		}

    /// <summary>
    /// Archive entries are always shown read-only and disabled, so tbTextSave_Click cannot write
    /// back to the archive. Entries over 1 MiB show a fixed message instead, and errors leave the
    /// box empty.
    /// </summary>
    public void ApercuTxt(string fic,DravolixZip dravolixZip)
    {
      System.IO.Stream ms = null;
      try
      {
        ms = dravolixZip.ExtractItemToStream(fic);
                
        if(ms.Length <= 1024*1024)
        {
			    this._rt.LoadFile(ms, RichTextBoxStreamType.PlainText);	 
          this._rt.ShortcutsEnabled=true;
          this._rt.ReadOnly=true;
          this._rt.Enabled=false;
        }
        else
        {
          this._rt.Clear();
          this._rt.Text = "Le fichier est trop volumineux.";
          this._rt.ReadOnly=true;
          this._rt.Enabled=false;
        }        
      }
			catch
			{
				this._rt.Clear();
        this._rt.ReadOnly=true;
        this._rt.Enabled=false;
			}
      finally
      {
        if(ms != null) ms.Close();
        ms = null;
      }

      this.tbTextSave.Visible=false;      
    }
    
    /// <summary>
    /// Same rules as the archive overload, with the stream taken from the device.
    /// </summary>
    public void ApercuTxt(string fic,IxlaTra.Mobile.DravolixPocketPc dravolixPocket)
    {
      System.IO.Stream ms = null;
      try
      {
        ms = dravolixPocket.GetStream(fic);
                
        if(ms.Length <= 1024*1024)
        {
			    this._rt.LoadFile(ms, RichTextBoxStreamType.PlainText);	 
          this._rt.ShortcutsEnabled=true;
          this._rt.ReadOnly=true;
          this._rt.Enabled=false;
        }
        else
        {
          this._rt.Clear();
          this._rt.Text = "Le fichier est trop volumineux.";
          this._rt.ReadOnly=true;
          this._rt.Enabled=false;
        }        
      }
			catch
			{
				this._rt.Clear();
        this._rt.ReadOnly=true;
        this._rt.Enabled=false;
			}
      finally
      {
        if(ms != null) ms.Close();
        ms = null;
      }

      this.tbTextSave.Visible=false;      
    }
			
    
		/// <summary>
		/// Setting URL loads the media without playing it, since autoStart was turned off in
		/// InitControls. Errors are swallowed.
		/// </summary>
		public void ApercuWmp(string fic)
		{
			try
			{
				if(wmVideoPlayer!=null)
					wmVideoPlayer.URL = fic;
			}
			catch
			{		}
		}
		
		/// <summary>
		/// Image mode actions: rotate left, rotate right, refresh and stretch toggle.
		/// </summary>
		public void SetToolbarActionImage()
    {
			this.tbAction.Items.Clear();
      this.tbAction.Items.AddRange(new ToolStripItem[] { this.tbRotationGauche,this.tbRotationDroite,this.tbActualiser,this.tbImageEtire });            
    }
    
    /// <summary>
    /// Releases the displayed bitmaps so they do not hold memory or file handles, and hides the
    /// action toolbar. Apercu calls this for extensions it cannot preview as an image.
    /// </summary>
    public void ApercuImg()
    {
      if(this._pb.BackgroundImage != null)
      {
        this._pb.BackgroundImage.Dispose();
        this._pb.BackgroundImage=null;
      }
      if(this._pb.Image != null)
      {
        this._pb.Image.Dispose();
        this._pb.Image=null;
      }
      this.ShowActionToolbar(false);
    }
    
    /// <summary>
    /// The file is copied into a MemoryStream before decoding because GDI+ needs the source stream
    /// for the whole life of the Image. That lets the file stream close at once, and the rotate
    /// handlers can then rewrite the file. Any failure leaves the previous picture on screen.
    /// </summary>
    public void ApercuImg(string fic)
		{
			try
			{																				
        FileStream stream = new FileStream(fic, FileMode.Open, FileAccess.Read);				          
        MemoryStream contenu = new MemoryStream(new BinaryReader(stream).ReadBytes((int)stream.Length));
        this._pb.Image=Image.FromStream(contenu); 
        stream.Close();
        this.imageModified=false;
			}
			catch
			{
			}
		}
    
    /// <summary>
    /// There is no catch here, so extraction or decoding errors go back to the calling Apercu
    /// overload, which swallows them.
    /// </summary>
    public void ApercuImg(string fic,IxlaTra.Fichier.DravolixZip zip)
    {
      System.IO.Stream ms = null;
      try
			{							
        ms = zip.ExtractItemToStream(fic);
        if ( ms != null )
        {  						
          this._pb.Image=Image.FromStream(ms,true);		  
          this.imageModified=false;
        }
			}
			finally
			{
        if(ms!=null)
          ms.Close();
        ms=null;
			}
    }
    
    /// <summary>
    /// Same as the archive overload, with the stream taken from the device; errors likewise reach
    /// ApercuFromMobile's catch.
    /// </summary>
    public void ApercuImg(string fic,IxlaTra.Mobile.DravolixPocketPc dravolixPocket)
    {
      System.IO.Stream ms = null;
      try
			{							
        ms = dravolixPocket.GetStream(fic);
        if ( ms != null )
        {  						
          this._pb.Image=Image.FromStream(ms,true);		  
          this.imageModified=false;
        }
			}
			finally
			{
        if(ms!=null)
          ms.Close();
        ms=null;
			}
    }

    /// <summary>
    /// Each step has its own try, so a failure in one still lets the next run.
    /// </summary>
    public void Clear()
    {
			try
			{
				this._rt.Clear();      
			}
			catch
			{
			}
			try
			{		
        this.ApercuImg();
			}
			catch
			{
			}
      if(this._fiche != null)
      {
        this._fiche.Clear();
      }			
		}
		
    /// <summary>
    /// Hides and undocks every surface except the one for the mode, then docks that one to Fill.
    /// Undocking matters because several Fill-docked controls in one panel would share the space.
    /// TypeApercu.Desactive matches no branch, so only _typeApercuActu changes.
    /// </summary>
    public void ApercuSet(TypeApercu type)
    {      
      if(type==TypeApercu.Texte)
      {        
        this._pb.Visible=false;
        this._pb.Dock=DockStyle.None;
        this._lvFiche.Visible=false;
        this._lvFiche.Dock=DockStyle.None;
        this.panelApercu.Visible=false;
        this.panelApercu.Dock=DockStyle.None;

				if(this.wmVideoPlayer!=null)
				{										
					this.wmVideoPlayer.Visible=false;
					this.wmVideoPlayer.Dock=DockStyle.None;
				}
				
        // Opens the box for editing before ApercuTxt decides the final ReadOnly state;
        // tbTextSave's visibility follows that state.
        this._rt.ReadOnly=false;
        this._rt.Dock=DockStyle.Fill;
        this._rt.Visible=true;
        this.ShowActionToolbar(true);
        this.SetToolbarActionText();
        this._rt.BringToFront();
      }
      else if(type==TypeApercu.Hexa)
      {        
        this._pb.Visible=false;
        this._pb.Dock=DockStyle.None;
        this._lvFiche.Visible=false;
        this._lvFiche.Dock=DockStyle.None;
        this._rt.Visible=false;
        this._rt.Dock=DockStyle.None;
				if(this.wmVideoPlayer!=null)
				{
					this.wmVideoPlayer.Visible=false;
					this.wmVideoPlayer.Dock=DockStyle.None;
				}

        this.panelApercu.Visible=true;
        this.panelApercu.Dock=DockStyle.Fill;        
        this.ShowActionToolbar(false);
      }
      else if(type==TypeApercu.Image)
      {
        this._rt.Dock=DockStyle.None;
        this._rt.Visible=false;
        this._lvFiche.Visible=false;
        this._lvFiche.Dock=DockStyle.None;
        this.panelApercu.Visible=false;
        this.panelApercu.Dock=DockStyle.None;
				
				if(this.wmVideoPlayer!=null)
				{
					this.wmVideoPlayer.Visible=false;
					this.wmVideoPlayer.Dock=DockStyle.None;
				}
				
        this._pb.Visible=true;
        this._pb.Dock=DockStyle.Fill;        
        this.ShowActionToolbar(true);
        this.SetToolbarActionImage();
      }
      else if(type==TypeApercu.Fiche)
      {      
        this._rt.Dock=DockStyle.None;
        this._rt.Visible=false;
        this._pb.Visible=false;
        this._pb.Dock=DockStyle.None;
        this.panelApercu.Visible=false;
        this.panelApercu.Dock=DockStyle.None;
				
      	if(this.wmVideoPlayer!=null)
				{
					this.wmVideoPlayer.Visible=false;
					this.wmVideoPlayer.Dock=DockStyle.None;
				}
					
        this._lvFiche.Visible=true;
        this._lvFiche.Dock=DockStyle.Fill; 
        this.ShowActionToolbar(false);
      }
      else if(type==TypeApercu.Multimedia)
      {
        this._rt.Dock=DockStyle.None;
        this._rt.Visible=false;
        this._pb.Visible=false;
        this._pb.Dock=DockStyle.None;
        this.panelApercu.Visible=false;
        this.panelApercu.Dock=DockStyle.None;

				if(this.wmVideoPlayer!=null)
				{
					this.wmVideoPlayer.Visible=true;
					this.wmVideoPlayer.Dock=DockStyle.Fill;
				}

        this._lvFiche.Visible=false;
        this._lvFiche.Dock=DockStyle.None;
        this.ShowActionToolbar(false);
      }
      
      this._typeApercuActu=type;
    }
    
    
		/// <summary>
		/// Previews an existing disk file or folder in the current mode; an empty or missing path
		/// changes nothing, not even fichier. The extension is upper-cased with its dot before the
		/// lookups, for example "a.jpg" becomes ".JPG". Exceptions, including a null path, are
		/// swallowed so a bad file never breaks navigation.
		/// </summary>
		public void Apercu(string fic)
		{
			try
			{
        if(fic.Length >0 && (System.IO.File.Exists(fic) || System.IO.Directory.Exists(fic)))
				{		
          this.ShowActionToolbar(true);
          this.fichier = fic;
          string ext = Path.GetExtension(fic);
          ext = ext.ToUpper();
        
          if(this._typeApercuActu==TypeApercu.Texte)
					{
            this.ApercuTxt(fic);
					}
					else if(this._typeApercuActu==TypeApercu.Image || this._typeApercuActu==TypeApercu.Multimedia)
					{
						if(this._param.extPicture.Contains(ext))
						{
							this.ApercuSet(TypeApercu.Image);
							this.ApercuImg(fic);
						}
						else if(this._param.extAudio.Contains(ext))
						{
							this.ApercuSet(TypeApercu.Multimedia);
							this.ApercuWmp(fic);
						}
						else if(this._param.extVideo.Contains(ext))
						{
							this.ApercuSet(TypeApercu.Multimedia);
							this.ApercuWmp(fic);
						}
						else
						{
							this.ApercuImg();
						}
					}
					else if(this._typeApercuActu==TypeApercu.Fiche)
					{
            this.ApercuSet(TypeApercu.Fiche);
            this._fiche.LoadFiche(fic);
					}
					else if(this._typeApercuActu==TypeApercu.Hexa)
					{ 
             this.ApercuSet(TypeApercu.Hexa);
             // Needed because a folder also passes the first test, and the hex control is only
             // given files.
             if(System.IO.File.Exists(fic))
          	  this.hexa.LoadFile(fic);
					}					
				}
			}
			catch
			{
			}
		}

    /// <summary>
    /// Previews an entry of an open archive. The action toolbar stays hidden unless the image
    /// branch brings it back through ApercuSet. Fiche mode shows nothing for archive entries, and
    /// the text and image loaders get no existence check, so a missing entry goes through their own
    /// error handling.
    /// </summary>
    public void Apercu(string fic,DravolixZip dravolixZip)
    {
      try
			{   
        this.ShowActionToolbar(false);
        if(fic.Length >0 && dravolixZip != null)
				{		          
          this.fichier = fic;
          string ext = Path.GetExtension(fic);
          ext = ext.ToUpper();
        
          if(this._typeApercuActu==TypeApercu.Texte)
					{
            this.ApercuTxt(fic,dravolixZip);
					}
					else if(this._typeApercuActu==TypeApercu.Image || this._typeApercuActu==TypeApercu.Multimedia)
					{
						if(this._param.extPicture.Contains(ext))
						{
							this.ApercuSet(TypeApercu.Image);
							this.ApercuImg(fic,dravolixZip);
						}
						else
						{
							this.ApercuImg();
						}
					}
					else if(this._typeApercuActu==TypeApercu.Fiche)
					{				                        
						
					}
					else if(this._typeApercuActu==TypeApercu.Hexa)
					{ 
            this.ApercuSet(TypeApercu.Hexa);            
            Stream fs = null;
            try
            {
              fs = dravolixZip.ExtractItemToStream(fic);
              // The stream is closed right after LoadFile, so the hex control has to consume it
              // within that call.
              this.hexa.LoadFile(fs);
            }
            finally
            {
              if(fs != null) fs.Close();
            }
					}
				}
			}
			catch
			{
			}
    }
    
		/// <summary>
		/// Mirrors the archive overload for a mobile device. Unlike the archive version it does
		/// fill the Fiche view, and it checks FileExist before text, image and hex loads; the Fiche
		/// branch gets no such check.
		/// </summary>
		public void ApercuFromMobile(string fic,IxlaTra.Mobile.DravolixPocketPc dravolixPocket)
    {
      try
			{   
        this.ShowActionToolbar(false);
        if(fic.Length >0 && dravolixPocket != null)
				{		          
          this.fichier = fic;
          string ext = Path.GetExtension(fic);
          ext = ext.ToUpper();
        
          if(this._typeApercuActu==TypeApercu.Texte)
					{                        
            if(dravolixPocket.FileExist(fic))
              this.ApercuTxt(fic,dravolixPocket);
					}
					else if(this._typeApercuActu==TypeApercu.Image || this._typeApercuActu==TypeApercu.Multimedia)
					{
						if(this._param.extPicture.Contains(ext))
						{
							this.ApercuSet(TypeApercu.Image);              
              if(dravolixPocket.FileExist(fic))
                this.ApercuImg(fic,dravolixPocket);
						}
						else
						{
							this.ApercuImg();
						}
					}
					else if(this._typeApercuActu==TypeApercu.Fiche)
					{
            this.ApercuSet(TypeApercu.Fiche);
            this._fiche.LoadFiche(fic, dravolixPocket);
					}
					else if(this._typeApercuActu==TypeApercu.Hexa)
					{ 
            this.ApercuSet(TypeApercu.Hexa);            
            if(dravolixPocket.FileExist(fic))
            {
              Stream fs = null;
              try
              {
                fs = dravolixPocket.GetStream(fic);
                this.hexa.LoadFile(fs);
              }
              finally
              {
                if(fs != null) fs.Close();
              }              
            }
					}
				}
			}
			catch
			{
			}					
    }

    /// <summary>
    /// Affiche la barre de tool en bas de l'aperçu (rotation gauche droite, actualiser, etc)
    /// </summary>
    private void ShowActionToolbar(bool show)
    {
      this.tbAction.Visible=show;      
    }

    private void trackLuminosite_ValueChanged(object sender, EventArgs e)
		{
      // Each change starts again from imageOriginale with the slider value, so the preview shows
      // one adjustment, not a stack of them.
      if(this._pb.BackgroundImage != null)
      {
        this._pb.BackgroundImage = this.picture.Brightness(this.imageOriginale,this.trackLuminosite.Value);
        this.imageModified=true;
      }
		}

    private void trackContraste_ValueChanged(object sender, EventArgs e)
		{
      if(this.fichier.Length>0)
      {
        this._pb.BackgroundImage = this.picture.Brightness(this.imageOriginale,this.trackContraste.Value);
        this.imageModified=true;
      }
		}
	
    /// <summary>
    /// When the pointer leaves, the user may apply the previewed brightness to the file itself.
    /// Either way the file is then reloaded, which replaces the preview and resets imageModified.
    /// </summary>
    private void trackLuminosite_MouseLeave(object sender, EventArgs e)
		{
			trackLuminosite.Visible=false;
      if(this.imageModified)
      {
        if(MessageBox.Show(this._param._trad.Get("mgAppliquer"),"MyFinder",MessageBoxButtons.YesNo,MessageBoxIcon.Question)==DialogResult.Yes)
        {
          this.picture.Brightness(this.fichier,this.trackLuminosite.Value);
        }
        this.ApercuImg(this.fichier);
      }
		}

    /// <summary>
    /// Same flow as the brightness slider, but a confirmed change is applied with Contrast.
    /// </summary>
    private void trackContraste_MouseLeave(object sender, EventArgs e)
		{
			trackContraste.Visible=false;
      if(this.imageModified)
      {
        if(MessageBox.Show(this._param._trad.Get("mgAppliquer"),"MyFinder",MessageBoxButtons.YesNo,MessageBoxIcon.Question)==DialogResult.Yes)
        {
          this.picture.Contrast(this.fichier,this.trackContraste.Value);
        }
        this.ApercuImg(this.fichier);
      }
		}

		private void tbTextSave_Click(object sender, System.EventArgs e)
    {
      if(this.fichier.Length >0)
		  {
			  try
			  {		
				  // Writes the box content over fichier as plain text; formatting in the box is
				  // not saved.
				  _rt.SaveFile(this.fichier, RichTextBoxStreamType.PlainText);
			  }
			  catch (Exception error)
			  {
				  MessageBox.Show(error.Message);
			  }
		  }
    }
 
    /// <summary>
    /// Rotate270FlipNone turns the picture 90 degrees counter-clockwise. Rotate works on the file
    /// at fichier, not on the displayed bitmap, so the preview is then reloaded from disk. The
    /// in-memory copy made by ApercuImg(string) keeps the file unlocked for this.
    /// </summary>
    private void tbRotationGauche_Click(object sender, System.EventArgs e)
		{
      if(this.fichier.Length>0)
      {
        if(!this.picture.Rotate(this.fichier,RotateFlipType.Rotate270FlipNone))
        {
          MessageBox.Show(this.picture.lastError);          
          return;
        }
        this.Apercu(this.fichier);      
      }
		}

    /// <summary>
    /// Stores the choice in _param and reloads, so the setting also applies to later previews.
    /// tbActualiser_Click ignores its arguments, which is why nulls are passed.
    /// </summary>
    private void tbEtire_Click(object sender, System.EventArgs e)
    {
      if(this.tbImageEtire.Checked)
      {
        this._pb.SizeMode=PictureBoxSizeMode.Zoom;
        this._param.apercuImgEtire=true;
        this.tbActualiser_Click(null,null);
      }
      else
      {
        this._pb.SizeMode=PictureBoxSizeMode.CenterImage;
        this._param.apercuImgEtire=false;
        this.tbActualiser_Click(null,null);
      }
    }

    /// <summary>
    /// Rotate90FlipNone turns the picture 90 degrees clockwise; failure handling and reload are the
    /// same as for the left rotation.
    /// </summary>
    private void tbRotationDroite_Click(object sender, System.EventArgs e)
		{
      if(this.fichier.Length>0)
      {
        if(!this.picture.Rotate(this.fichier,RotateFlipType.Rotate90FlipNone))
        {
          MessageBox.Show(this.picture.lastError);          
          return;
        }
        this.Apercu(this.fichier);      
      }
		}

    
    /// <summary>
    /// Re-runs the disk-path Apercu for fichier in the current mode. An archive or device entry
    /// name fails that method's existence check, so nothing reloads for it.
    /// </summary>
    private void tbActualiser_Click(object sender, System.EventArgs e)
    {
      if(this.fichier.Length>0)
      {
        this.Apercu(this.fichier);
      }
    }

		/// <summary>
		/// Hides the contrast slider first so only one slider is shown. This one is placed 4 pixels
		/// right of the button and 66 pixels above it, 300 pixels wide, and takes focus, so leaving
		/// it with the mouse fires the apply prompt.
		/// </summary>
		private void tbLuminosite_Click(object sender, System.EventArgs e)
    {
      if(this.fichier.Length>0)
      {
        this.trackContraste.Visible=false;
        Rectangle r = tbAction.RectangleToScreen(tbLuminosite.Bounds);
        this.trackLuminosite.Left = r.Left + 4;
        this.trackLuminosite.Top = r.Top - 66;
        this.trackLuminosite.Width=300;
        this.trackLuminosite.Orientation=Orientation.Horizontal;
        this.trackLuminosite.Visible=true;
        this.trackLuminosite.BringToFront();
        this.trackLuminosite.Focus();
      }
    }

    /// <summary>
    /// Mirror of the brightness button: hides the other slider and places this one at the same
    /// offsets from its own button.
    /// </summary>
    private void tbContraste_Click(object sender, System.EventArgs e)
		{
      if(this.fichier.Length>0)
      {
        this.trackLuminosite.Visible=false;
        Rectangle r = tbAction.RectangleToScreen(tbContraste.Bounds);
        this.trackContraste.Left = r.Left + 4;
        this.trackContraste.Top = r.Top - 66;
        this.trackContraste.Width=300;
        this.trackContraste.Orientation=Orientation.Horizontal;
        this.trackContraste.Visible=true;
        this.trackContraste.BringToFront();
        this.trackContraste.Focus();
      }
    }
	}
}
