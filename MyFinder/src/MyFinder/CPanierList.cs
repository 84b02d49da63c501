/*
 * Fills the shared file list view with the entries of FMain.panier rather than with a directory's
 * contents, and colours, filters and counts each one. SetPath cancels any running listing and
 * starts the background worker. Its DoWork marshals GetItemInDirectory onto the list view's
 * thread, and that method clears the view and passes each entry through FileAdd. FileAdd sets the
 * colour and stats, then calls GetUpdateListViewItem to fill the icon and columns through
 * UpdateListViewItem. Stop cancels both workers and pumps messages until they are idle, and
 * Dispose relies on it.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;
using System.Threading;
using System.Collections;
using System.Globalization;
using IxlaTra.Fichier;
using Shell32;
using MyFinder.interfaces;


namespace MyFinder
{
	/// <summary>
	/// Description résumée de CPanierList.
	/// </summary>
	public class CPanierList : CFilesystem 
	{
		/// <summary>
		/// Bit flags: each value is a distinct power of two, so members can be combined with a
		/// bitwise OR.
		/// </summary>
		public enum SHCONTF
		{
			SHCONTF_FOLDERS				= 32,
			SHCONTF_NONFOLDERS			= 64,
			SHCONTF_INCLUDEHIDDEN       = 128
			,SHCONTF_INIT_ON_FIRST_NEXT = 256
			,SHCONTF_NETPRINTERSRCH     = 512
			,SHCONTF_SHAREABLE          = 1024
			,SHCONTF_STORAGE            = 2048
		}

		//
		// évennements
		private DelegateListviewUpdated		  evntListviewUpdated=null;

		/// <summary>
		/// Handlers are kept in evntListviewUpdated, which SetPath raises after starting the
		/// listing; with no handler attached the call throws, and SetPath's empty catch then skips
		/// SortStart.
		/// </summary>
		public override event DelegateListviewUpdated ListviewUpdated
		{
			add    { this.evntListviewUpdated += value; }
			remove { this.evntListviewUpdated -= value; } 
		}


		private DelegateSetPath           evntSetPath=null;

		public override event DelegateSetPath EventSetPath
		{
			add    { this.evntSetPath      += value; }
			remove { this.evntSetPath      -= value; } 		
		}
		//
		// 
		private DravolixFileInfo		 finfo			 = new DravolixFileInfo();
		/// <summary>
		/// Runs worker_DoWork; cancellation is enabled, but GetItemInDirectory does not check
		/// CancellationPending, so Stop waits for the listing to finish.
		/// </summary>
		private BackgroundWorker worker          = new BackgroundWorker();
		/// <summary>
		/// Stop waits until both this worker and the listing worker are idle.
		/// </summary>
		private BackgroundWorker workerAssistant = new BackgroundWorker();
		/// <summary>
		/// Queue of pending item updates; workerAssistant_DoWork consumes it from index 0, and Stop
		/// and each new listing empty it.
		/// </summary>
		private CFileUpdateInfo  fileUpdateInfo  = new CFileUpdateInfo();
		// 
		// Shell
		private Shell32.ShellClass	_shell;
		//
		//
		public bool				isCompressedFile=false;
		//

		public CPanierList()
		{
		}
		//
		//	
		public CPanierList(CStat stat, DravolixFileInfoIcon iconListSmall, DravolixFileInfoIcon iconListLarge, CListCol lcol, CParam param, CFileCopy copy, CList clist, CApercuEx apercu):base()
		{
			this._clist			= clist;
			this._param			= param;
			this._iconListSmall = iconListSmall;
			this._iconListLarge = iconListLarge;
			this._stat          = stat;
			this._histoPath		= new ArrayList();		
			this._contentType   = new CContentType();	
			this._lcol			= lcol;
			this._apercu        = apercu;
			this._copy          = copy;
			// Created here, and recreated by GetFolder if it has been set to null.
			this._shell         = new Shell32.ShellClass();
			worker.WorkerSupportsCancellation = true; 
			worker.DoWork += new DoWorkEventHandler(worker_DoWork);
		}
		//
		//
		public override void Dispose()
		{
			Dispose( true );
			GC.SuppressFinalize( this );
		}
		//
		//
		protected override void Dispose( bool disposing )
		{
			//
			if( disposing )
			{
				//
				// On vire le thread "Directory"
				if( worker != null )
				{
					// Stop must run before the worker is disposed so no listing is still running
					// on it; setting the field to null makes a second Dispose skip this block.
					Stop();
					worker.Dispose();			
					worker = null;
				}
			}
			//
		}
		//
		//
		~CPanierList()
		{
			// The finalizer passes false, so nothing is released on this path; the worker is only
			// stopped and disposed by an explicit Dispose.
			Dispose( false );
		}
		//
		//
		public override string SetOngletName(string libelle)
		{
			// The tab caption is always the translated "panier" text; libelle is ignored.
			return _param._trad.Get("panier");
		}
		//
		//
		public override bool SetPath(string path)
		{			
			try
			{
				// RunWorkerAsync throws if the worker is still busy, so the previous listing is
				// cancelled and awaited first. The path is passed along, but worker_DoWork lists
				// FMain.panier.Items whatever it is.
				Stop();
				worker.RunWorkerAsync(path);
				evntListviewUpdated(_clist.Listview);
				_clist.SortStart();
			}
			catch
              {}
			//traitement general
			return  true ;
		}
		// 
		// Ajoute les fichiers a la liste
		private long FileAdd(TFIC fic, ListViewItem item, bool filtered)
		{						
			bool	isNew   = false;
			bool    display = true;			
			// Never changed below, so FileAdd always returns 0.
			long    in_sizeFolder=0;			
			long    in_size=0;			

			// 
			// Couleurs
			finfo.PopulateInfo(fic.path);
			// *** Attributs *** //	
			Color colorInfo = Color.Black;
			try
			{
				// System and hidden overwrite each other, so "SH" gives the hidden colour.
				// Read-only, archive, compressed, encrypted and folder apply only while the colour
				// is still black, so "RA" gives the read-only colour. System or hidden entries are
				// not shown when the matching _param switch is set.
				string attribs = finfo.GetInfo(DravolixFileInfo.InfoFic.Attributs);
				if (attribs.IndexOf("S")>=0)
				{
					if (_param.attrSystem) display = false;
					colorInfo=_param.attribColor.aSystem;
				}
				if (attribs.IndexOf("H")>=0)
				{					 
					if (_param.attrHidden) display = false;						
					colorInfo=_param.attribColor.aHidden;													
				}
				if (attribs.IndexOf("R")>=0 && colorInfo== Color.Black )
				{					
					colorInfo=_param.attribColor.aReadOnly;								
				}
				if (attribs.IndexOf("A")>=0 && colorInfo== Color.Black )
				{						
					colorInfo=_param.attribColor.aArchive;						
				}
				if (attribs.IndexOf("C")>=0 && colorInfo== Color.Black)
				{
					colorInfo=_param.attribColor.aCompressed;											
				}
				if (attribs.IndexOf("E")>=0 && colorInfo== Color.Black)
				{
					colorInfo=_param.attribColor.aCrypted;											
				}
				if (fic.dossier && colorInfo== Color.Black)
				{
					colorInfo=_param.attribColor.aFolder;
				}
			}
			catch{}			
			if (display)
			{							
				// *** Item deja present dans la liste ??? *** //
				Monitor.Enter(_clist.Listview);
				// A null item means a new row whose subitems are created here and which is
				// appended below; otherwise the existing row is refreshed in place.
				if (item==null)
				{			
					item = new ListViewItem("");
					_clist.SubitemCreate(item);					
					isNew = true;
				}
				else
				{
					isNew=false;
				}
				
				item.ForeColor = colorInfo;
				// Files that fail the name filter but are still shown take the filter colour
				// instead of the attribute colour.
				if (filtered) item.ForeColor = this._param.filterColor;
			
				in_size         = (long)finfo.GetInfoDouble(DravolixFileInfo.InfoFic.Size);			
				item.SubItems[0].Text = finfo.GetInfo(DravolixFileInfo.InfoFic.Name); 
				// 
				// Recup infos
				if (display) 
				{									
					string  ext = System.IO.Path.GetExtension(fic.path).ToLower(CultureInfo.CurrentCulture);
					bool    isDir = fic.dossier;						
					// A .zip entry counts as a file even when it is marked as a folder, for the
					// stats below.
					isDir = isDir && (String.Compare(ext, ".zip", true, CultureInfo.CurrentCulture)!=0); 
					// 
					// Calcul des stats	
					if (isNew==false) if (isDir) this._stat.StatDirAdd(in_size, fic.taille); else _stat.StatFicAdd(in_size, fic.taille);					
					// 
					// Maj tag
					fic.taille         = in_size;
					fic.ext            = ext;
					// The dates are reset here, and GetUpdateListViewItem reads them again from
					// the file.
					fic.daccess        = DateTime.MinValue;
					fic.dmodif         = DateTime.MinValue;
					fic.dcreat         = DateTime.MinValue;
					fic.compresse      = false;
					fic.ftpobject      = null;
					fic.netressource   = null;
					item.Tag           = fic;
					if (isNew) 
					{
						_clist.Listview.Items.Insert(_clist.Listview.Items.Count, item);
						if (isDir) _stat.StatDirAdd(in_size); else _stat.StatFicAdd(in_size);
					}
					// Mise à jour des infos supplémentaires
					GetUpdateListViewItem(fic.path, item, finfo);
				}
				Monitor.Exit(_clist.Listview);
			}				
			// return : taille des sous dossiers				
			return in_sizeFolder;
		}

		delegate void GetDirectoriesCallback();
		// 
		// Récupère les fichiers dans le dossier en cours		
		public void GetItemInDirectory()
		{	
			
			// When called from the worker thread, the whole method re-runs on the list view's
			// thread through Invoke, so the listing runs on the UI thread while the worker waits
			// for it.
			if (_clist.Listview.InvokeRequired)
			{
				
				GetDirectoriesCallback d = new GetDirectoriesCallback(GetItemInDirectory);
				_clist.Listview.Invoke(d, null);				
				return;
			}						
			// 
			// RaZ
			fileUpdateInfo.Clear();			
			_clist.ClearListView();										
			_clist.Listview.BeginUpdate();
			// Sorting is paused during the bulk insert and restarted once all rows are in, and
			// BeginUpdate/EndUpdate make the view redraw only once.
			_clist.SortStop();													
			string serr;
			bool   thisFilter;
			foreach(TFIC p in FMain.panier.Items)			
			{
				// Exceptions are caught per entry, so one failing entry does not stop the others.
				try
				{
					// Folders skip the name filter.
					if (p.dossier == true)
					{
						FileAdd(p, null, false);
					}
					else
					{
						serr = System.IO.Path.GetFileName(p.path);
						thisFilter = _clist.TestFilter(serr);
						// With hideFilter off every file is added, and those that fail the filter
						// get filtered=true for their colour; with it on, only matching files are
						// added.
						if (_param.hideFilter==false || thisFilter==true)
						 FileAdd(p, null, thisFilter==false);
					}
				}
				catch{}
			}			
			_clist.SortStart();
			_clist.Listview.EndUpdate();
			_stat.TexteGet();
		}	

		/// <summary>
		/// The DoWork argument (the path from SetPath) is not read.
		/// </summary>
		private void worker_DoWork(object sender, DoWorkEventArgs e)
		{			
			try
			{
				GetItemInDirectory();
			}
			catch{}
		}
		// 
		// 
		private void UpdateListViewItem(int colonneIndex, string valeur, ListViewItem item)
		{
			
			// Re-invokes itself on the UI thread with the same arguments when called from another
			// thread.
			if (this._clist.Listview.InvokeRequired)
			{				
				UpdateListViewItemCallback d = new UpdateListViewItemCallback(UpdateListViewItem);
				_clist.Listview.Invoke(d, new object [] { colonneIndex, valeur, item });			
				return;
			}			
			// Icones
			if (colonneIndex == -1 && item!=null)
			{			 
				// A colonneIndex of -1 means valeur is an icon source, either a path or a "*.ext"
				// pattern, rather than cell text; preview mode takes a 120x120 icon from the large
				// list.
				if (_clist.GetApercuMode()==true)
					item.ImageIndex = _iconListLarge.GetIcon(valeur, DravolixFileInfoIcon.IconSize.User, false, false, 120, 120, true);					
				else
					item.ImageIndex = _iconListSmall.GetIcon(valeur, DravolixFileInfoIcon.IconSize.Small, false, false,   0,   0, true);
			}									
			// Sous items
			else if (item!=null && colonneIndex >= 0 && item.SubItems.Count>=colonneIndex)
			{

				try
				{
					item.SubItems[colonneIndex].Text = valeur;									
				}
				catch{}
			}
		}

		delegate void UpdateListViewItemCallback(int colonneIndex, string valeur, ListViewItem item);
		//
		// 
		private void GetUpdateListViewItem(string file, ListViewItem item, DravolixFileInfo finfo)
		{								
			// Refreshes the size, extension and dates in the item's tag, then the background
			// colour, the icon and every column whose Tag names a field.
			finfo.PopulateInfo(file);
			//
			TFIC fic=(TFIC)item.Tag;
			double in_size = 0;
			in_size            = finfo.GetInfoDouble(DravolixFileInfo.InfoFic.Size);			
			fic.taille         = in_size;
			// The extension is stored upper-case here, while FileAdd stored it lower-case; the
			// .EXE and .ICO tests below rely on the upper-case form.
			fic.ext            = Path.GetExtension(file).ToUpper(CultureInfo.CurrentCulture);
			fic.daccess        = CFilesystem.ConvertStringToDateTime(this.finfo.GetInfo(DravolixFileInfo.InfoFic.DateAccessed));
			fic.dmodif         = CFilesystem.ConvertStringToDateTime(this.finfo.GetInfo(DravolixFileInfo.InfoFic.DateModified));
			fic.dcreat         = CFilesystem.ConvertStringToDateTime(this.finfo.GetInfo(DravolixFileInfo.InfoFic.DateCreated));
			item.Tag = fic;
			//
			// Couleur par extension
			string ext=fic.ext.ToLower(CultureInfo.CurrentCulture);
			// Files without an extension keep their current background colour.
			if (ext.Length > 0)
			{
				item.BackColor =_param.ExtColorGetFromExt(ext);		
			}
			// Icones
			try
			{
				if (_param.LvIconeAff) 
				{										
					// Cas particulier
					// - Les fichiers readonly ont des icônes qui surchargent l'icône "DOSSIER"
					// Donc, si readonly alors trouve icone dans la méthode       GetIcon
					if (finfo.GetInfo(DravolixFileInfo.InfoFic.Attributs).IndexOf("R")>=0)
						UpdateListViewItem(-1,file, item);
					else if (fic.dossier)
						UpdateListViewItem(-1,System.Windows.Forms.Application.StartupPath, item);
					else if (fic.ext==".EXE" || fic.ext==".ICO" || _clist.GetApercuMode()==true)
						UpdateListViewItem(-1,file, item);
					else
						UpdateListViewItem(-1, "*" + ext, item);
				}
			}
			catch{}
			// Update toutes les autres colonnes			
			int           indexf       = -1;
			string        sTag;
			string        Filtre       = "";
			string        libelle;			
			for (int n=0; n<_clist.Listview.Columns.Count; n++)
			{
				try
				{
					// A column without a Tag throws here, and the catch skips that column.
					sTag     = _clist.Listview.Columns[n].Tag.ToString();
					// Recupere le filtre de date / taille
					Filtre   = "";
					// A "$" splits the tag into field and format: "TAILLE$x" gives sTag "TAILLE"
					// and Filtre "x", which is passed to the size or date formatter.
					if (sTag.IndexOf("$")>=0)
					{
						Filtre = sTag.Substring(sTag.IndexOf("$")+1);
						sTag   = sTag.Substring(0, sTag.IndexOf("$"));
					}
					switch (sTag)
					{    					
						case "NAME":							
							UpdateListViewItem(n, finfo.GetInfo(DravolixFileInfo.InfoFic.Name), item);
							break;
						case "TAILLE":							
							// A folder whose size is 0 shows an empty cell.
							UpdateListViewItem(n, (in_size==0 && fic.dossier==true)? "" : CConversion.TailleFormat(in_size, Filtre), item);
							break;
						case "TYPE":														
							String i=_contentType.GetMIMEType(ext);
							// When no MIME type is found, a translated label is followed by the
							// extension without its dot, so ".pdf" becomes "PDF".
							if (i.Length==0 && ext.Length > 0)
							{								
								if (fic.dossier)								
									i = _param._trad.Get("mgDossier")  + " " + ext.Substring(1).ToUpper(CultureInfo.CurrentCulture);
								else
									i = _param._trad.Get("mgDocument") + " " + ext.Substring(1).ToUpper(CultureInfo.CurrentCulture);
							}							
							UpdateListViewItem(n, i, item);
							break;
						case "LASTACCESS":							
							UpdateListViewItem(n, CConversion.GetDateRelative(Convert.ToDateTime(finfo.GetInfo(DravolixFileInfo.InfoFic.DateAccessed), CultureInfo.CurrentCulture), Filtre, _param), item);
							break;
						case "CREATEDATE":																												
							UpdateListViewItem(n, CConversion.GetDateRelative(Convert.ToDateTime(finfo.GetInfo(DravolixFileInfo.InfoFic.DateCreated), CultureInfo.CurrentCulture), Filtre, _param), item);
							break;
						case "MODIFDATE":														
							UpdateListViewItem(n, CConversion.GetDateRelative(Convert.ToDateTime(finfo.GetInfo(DravolixFileInfo.InfoFic.DateModified), CultureInfo.CurrentCulture), Filtre, _param), item);
							break;
						case "ATTRIBS":														
							String att=finfo.GetInfo(DravolixFileInfo.InfoFic.Attributs);
							// An attribute string of "$*" is shown as an empty cell.
							if (att=="$*")
							{
								att="" ;
							}
							UpdateListViewItem(n, att, item);
							break;						
						default:
							try
							{
								// Any other tag must be a numeric info index for finfo.GetInfo; if
								// it is not numeric, the cell is left unchanged.
								indexf = Int32.Parse(sTag);
								libelle=finfo.GetInfo(indexf);
								UpdateListViewItem(n, libelle, item);
							}
							catch{}
							break;						
					}				
				}
				catch{}			
			}// for
		}
		//
		//
		private void workerAssistant_DoWork(object sender, DoWorkEventArgs e)
		{		
			// Uses its own DravolixFileInfo instead of the shared finfo field.
			DravolixFileInfo finfo=new DravolixFileInfo();
			// Keeps looping while the listing worker runs, even when the queue is empty; after
			// that, it continues only while items remain and no cancellation is pending.
			while (worker.IsBusy || (fileUpdateInfo.Count() > 0 && !workerAssistant.CancellationPending))
			{
				if (fileUpdateInfo.Count()>0)
				{					
					try
					{
						CFileUpdateInfo.TCFileUpdateInfo fui= fileUpdateInfo.GetItem(0);
						GetUpdateListViewItem(fui.pathItem, fui.item, finfo);
					}
					finally
					{
						// The head item is removed in finally, so an item whose update throws is
						// dropped instead of blocking the queue.
						fileUpdateInfo.RemoveItem(0);
					}
				}
				System.Windows.Forms.Application.DoEvents();
			}
		}
		//
		public Shell32.Folder GetFolder(string path)
		{
			if (this._shell==null)
			{
				_shell=new Shell32.ShellClass();
			}
			// NameSpace resolves the path to a shell Folder.
			return _shell.NameSpace(path);
		}
		//
		//
		public Shell32.FolderItem GetFolderItem(string path)
		{
			// 
			// Recupere les données du dossier de l'item
			Shell32.Folder sFolder = GetFolder(System.IO.Path.GetDirectoryName(path));
			// 
			// Recupere l'item du fichier à modifier			
			Shell32.FolderItem item = sFolder.ParseName(System.IO.Path.GetFileName(path));
			return item;
		}
		//
		// 
		public void Stop()
		{		
			// Clearing the queue between the two cancel calls lets the assistant's loop end as
			// soon as the listing worker is idle.
			worker.CancelAsync();					
			fileUpdateInfo.Clear();
			worker.CancelAsync();	
			// 
			// 			 
			while (worker.IsBusy || workerAssistant.IsBusy)
			{
				// Messages must keep being pumped: the worker's listing runs through Invoke on
				// this UI thread, so waiting here without DoEvents would keep it from finishing.
				Application.DoEvents();
			}
		}

		//
		// Corrige le nom de l'objet Directory parfois renvoyé en caractère DOS
		public static string CorrectDirectoryInfoName(System.IO.DirectoryInfo fi)
		{
			string ret="";
			if (fi==null) return ret;
			// The name is used as a search pattern in the parent folder. Exactly one match returns
			// that entry's full path; otherwise the bare fi.Name is returned, which is not a full
			// path, and null input returns "".
			string[] f	= Directory.GetDirectories(fi.Parent.FullName, fi.Name);
			if (f.Length==1)
				ret=f[0];
			else
				ret = fi.Name;
			return ret;
		}
		
		
		public static string CorrectFileInfoName(FileInfo fi)
		{
			string ret="";
			if (fi==null)
			{
				return "";
			}
			// Same lookup for files: a single match gives its full path, otherwise the bare name
			// is returned, and null gives "".
			string[] f	= Directory.GetFiles(fi.DirectoryName, fi.Name);
			if (f.Length==1)
			{
				ret=f[0];
			}
			else
			{
				ret = fi.Name;
			}
			return ret;
		}
		//
		//
		public override bool Sort(int colonne, SortOrder sens)
		{
			// Always returns false and leaves the order of the list unchanged.
			return false;
		}
	}

}
