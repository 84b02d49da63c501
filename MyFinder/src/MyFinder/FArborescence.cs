/*
 * Shows a borderless folder picker as a tree, either of local drives or of an FTP server's
 * directories, and exposes the chosen path through PathSel. Each constructor builds the top level
 * (ShowTree or ShowTreeFtp), then SetPath or SetPathFtp walks the start path's ancestors from the
 * root down, loading each level, and selects the deepest match. Folders are loaded lazily: each
 * folder node gets an empty placeholder child so its expand glyph shows, and BeforeExpand replaces
 * it with real entries the first time, recording this in the node's DirectoryNode tag. Whether ftp
 * is null decides which loader and path matching apply throughout.
 */
using System;
using System.Drawing;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using O = System.Runtime.InteropServices.OptionalAttribute;
using D = System.Runtime.InteropServices.DefaultParameterValueAttribute;
using IxlaTra.Fichier;
using IxlaTra.Ftp;


namespace MyFinder
{
	/// <summary>
	/// Value kept in each folder TreeNode.Tag; being a struct, the Tag holds a boxed copy, so
	/// changing loaded only sticks once the struct is written back to Tag.
	/// </summary>
	public struct DirectoryNode
	{
		/// <summary>
		/// Set once the node's real children have been listed; false means the node still holds a
		/// placeholder or stale children.
		/// </summary>
		public bool loaded;
		public string path;
		public string name;

		public DirectoryNode(string name, string path, bool loaded)
		{
			this.loaded = loaded;
			this.path = path;
			this.name = name;
		}
	}
	// ==========================================================
	// arborescence
	// ==========================================================
	public class FArborescence:Form
	{
		// pen
		private Pen pen;
		// variable locale
		private string path = "";
		/// <summary>
		/// Stays "" on cancel; holds the selected node's path after validation.
		/// </summary>
		private string pathSel = "";
		// fichier et ftp
		private DravolixFileInfoIcon icon;
		/// <summary>
		/// Null in local mode; when set it selects FTP loading and slash normalisation in
		/// SearchNode.
		/// </summary>
		private DravolixFtp ftp;

	public FArborescence (string path, int posX, int posY, int width, int height, DravolixFileInfoIcon icon) {
		// FileIcon must be assigned before ShowTree, which reads icon for image indexes, and
		// SetPath needs the root nodes that ShowTree adds.
		InitializeComponent();
		pen = new Pen(Color.Black);
		this.FileIcon = icon;
		this.path = path;
		this.ShowTree();
		this.SetPath(path);
		this.Left = posX;
		this.Top = posY;
		this.Height = height;
		this.Width = width;
	}
	// ----------------------------------------------------------
	// constructeur pour ftp
	// ----------------------------------------------------------
	public FArborescence(string path, int posX, int posY, int width, int height, DravolixFileInfoIcon icon,  DravolixFtp ftp)
	{
		// ftp is stored before ShowTreeFtp, which lists "/" through it.
		InitializeComponent();
		pen = new Pen(Color.Black);
		this.ftp = ftp;
		this.FileIcon = icon;
		this.path = path;
		this.ShowTreeFtp();
		this.SetPathFtp(path);
		this.Left = posX;
		this.Top = posY;
		this.Height = height;
		this.Width = width;
	}
	// ----------------------------------------------------------
	// arborescence des lecteurs
	// ----------------------------------------------------------
	public void ShowTree()
	{
		TreeNode tn = null;
		string[] logicalDrives = Directory.GetLogicalDrives();
		string lecteur;
		// volume
		CWinApi.TVolInfo v;

		foreach (string drive in logicalDrives)
		{
			lecteur = drive.ToUpper();// root directory of a drive
			// Compared after ToUpper, so "a:\" also matches; A: and B: skip the volume lookup but
			// are still added to the tree.
			if( lecteur != "A:\\" && lecteur != "B:\\" )// floppy
			{
				//volume
				try
				{
					v = new CWinApi.TVolInfo();
					v.lecteur = drive;
					CWinApi.GetDiskAllInfos(ref v);
					// The volume name only changes the label, e.g. "C:\ System"; the Tag keeps the
					// raw drive string so path matching still works. If the lookup throws, the
					// label stays the uppercased drive.
					lecteur = drive + (v.volumeName.Length > 0? " " + v.volumeName : "");
				}
				catch{}
			}

			tn = new TreeNode(lecteur);
			tn.Tag = new DirectoryNode(drive, drive, false);
			tn.SelectedImageIndex = tn.ImageIndex = icon.GetIcon(drive, DravolixFileInfoIcon.IconSize.Small, true);

			tvTree.Nodes.Add(tn);

			// IsSubFolder returns true for any path, so every drive gets a placeholder.
			if (IsSubFolder(drive)) // not empty
			   AddDummyNode(tn);
		}
	}
	// ----------------------------------------------------------
	// arborescence FTP
	// ----------------------------------------------------------
	public void ShowTreeFtp()
	{
		TreeNode tn = null;
		TreeNode rn = null;

		// lecteur root
		rn = new TreeNode("/");
		// Single root node; its children are added here but loaded stays false, so the first
		// expansion of "/" lists it again through ExpandFtp.
		rn.Tag = new DirectoryNode("/", "/", false);
		rn.SelectedImageIndex = rn.ImageIndex = icon.GetIcon(Application.StartupPath, DravolixFileInfoIcon.IconSize.Small, true);
		tvTree.Nodes.Add(rn);

		string nom;
		foreach(FtpFileInfo f in ftp.ftpGetList2("/"))
		{
			if(f.isDir)
			{
				// Stored paths go through AddSlashes so they equal the targets SearchNode
				// normalises the same way in FTP mode.
				nom = DravolixFtp.AddSlashes(f.cheminComplet);
				tn = new TreeNode(f.nom);
				tn.Tag = new DirectoryNode(f.nom, nom, false);
				tn.SelectedImageIndex = tn.ImageIndex = icon.GetIcon(nom, DravolixFileInfoIcon.IconSize.Small, true) ;
				rn.Nodes.Add(tn);
				AddDummyNode(tn);
			}
		}
	}
	// ----------------------------------------------------------
	// expand d'un node
	// ----------------------------------------------------------
	public void Expand(  TreeNode node )
	{
		DirectoryNode dirNode = (DirectoryNode)node.Tag;
		// Removes the placeholder or any earlier children before listing again.
		node.Nodes.Clear();
		node.TreeView.BeginUpdate();

		DravolixFileInfo f = new DravolixFileInfo();

		string nom;
		try
		{
		foreach( string dir in Directory.GetDirectories(dirNode.path ))
		{
			nom = Path.GetFileName(dir);
			TreeNode tn = new TreeNode(nom);
			tn.Tag = new DirectoryNode(nom, dir, false);

			f.PopulateInfo(dir);
			// Entries whose attribute text contains "R" get an icon looked up for their own path;
			// others reuse the icon of the application's startup folder.
			if( f.GetInfo(DravolixFileInfo.InfoFic.Attributs).IndexOf("R") >= 0)
			{
				tn.SelectedImageIndex = tn.ImageIndex = icon.GetIcon(dir, DravolixFileInfoIcon.IconSize.Small, true);
			}
			else
			{
				tn.SelectedImageIndex = tn.ImageIndex = icon.GetIcon(Application.StartupPath,DravolixFileInfoIcon.IconSize.Small, true);
			}
			node.Nodes.Add(tn);

			if (IsSubFolder(dir)) // not empty
				   AddDummyNode(tn);
		}
		// Reached only when the listing succeeds; on an access or IO error the node keeps whatever
		// children were added and stays unloaded, so the next expansion retries.
		dirNode.loaded = true;
		// Writes the modified struct copy back into the Tag.
		node.Tag = dirNode;
		}
		catch (UnauthorizedAccessException) {}
		catch (IOException) {}
		finally
		{
		node.TreeView.EndUpdate();
		}
	}
	// ----------------------------------------------------------
	// developpe FTP
	// ----------------------------------------------------------
	public void ExpandFtp( TreeNode node) {
		DirectoryNode dirNode = (DirectoryNode)node.Tag;
		node.Nodes.Clear();
		node.TreeView.BeginUpdate();

		// The listing is one level deep, so every subdirectory gets a placeholder whether or not
		// it has content.
		foreach( FtpFileInfo f in ftp.ftpGetList2( dirNode.path ))
		{
			if(f.isDir)
			{
				string nom = f.nom;
				TreeNode tn = new TreeNode(nom);
				tn.Tag = new DirectoryNode(nom, DravolixFtp.AddSlashes(f.cheminComplet) , false);
				tn.SelectedImageIndex = tn.ImageIndex = icon.GetIcon(f.cheminComplet, DravolixFileInfoIcon.IconSize.Small, true);
				node.Nodes.Add(tn);
				AddDummyNode(tn);
			}
		}
		dirNode.loaded = true;
		node.Tag = dirNode;
		node.TreeView.EndUpdate();
	}
	// ----------------------------------------------------------
	// ajout d'un node vide
	// ----------------------------------------------------------
	private void AddDummyNode(TreeNode node)
	{
		// Empty text and null Tag mark a placeholder; both searches and the SetPath walk skip
		// nodes with a null Tag.
		TreeNode tn = new TreeNode("");
		tn.Tag = null;
		node.Nodes.Add(tn);
	}
	// ----------------------------------------------------------
	// lecteur root
	// ----------------------------------------------------------
	private void SetPath(string path)
	{
		// Builds the ancestor chain, e.g. "C:\Data\Docs" gives ["C:\Data\Docs", "C:\Data", "C:\"],
		// since GetDirectoryName returns null for a root.
		ArrayList dirs = new ArrayList();

		string parent = path;
		dirs.Add(parent);
		while((parent = Path.GetDirectoryName(parent)) != null)
			dirs.Add(parent);

		TreeNode tn = null;

		if(tvTree.Nodes.Count > 0 )
		{
			// Walks from the root (last entry) down, searching each level among the children of
			// the previous match.
			for(int i = dirs.Count -1; i >=0; i--)
			{
				if(i == dirs.Count -1)
				{
					//on recherche le premier dossier
					tn = this.SearchNode(dirs[i].ToString() );
				}
				else
				{
					// Once a level misses, tn is null and SearchNode(null, ...) keeps returning
					// null, so nothing is selected. Matching is exact string equality, so the
					// start path must use the same case and form as the stored paths.
					tn = this.SearchNode(tn, (string)dirs[i]);
				}
				// si node trouve : on deploie
				if( tn != null && tn.Tag != null)
				{
					// Loads the level so the next iteration can find its children.
					if(!((DirectoryNode)tn.Tag).loaded)
						Expand(tn);
				}
			}
			if(tn != null)
			{
				// The final node is listed again even if the walk just loaded it.
				Expand(tn);
				tn.Expand();
				tn.EnsureVisible();
				tvTree.SelectedNode = tn;
			}
		}
	}
	// ----------------------------------------------------------
	// contenu FTP
	// ----------------------------------------------------------
	private void SetPathFtp(string path) {
		ArrayList dirs = new ArrayList();

		// Parents are collected until DirectoryParent returns "", then "/" is added last so the
		// walk starts at the single root node.
		string parent = ftp.BuildUrl( path );
		dirs.Add(parent);
		while( (parent = ftp.DirectoryParent( parent, false )) != "" )
			dirs.Add(parent);
		dirs.Add( "/" );


		TreeNode tn = null;

		if(tvTree.Nodes.Count > 0 )
		{
			for(int i = dirs.Count -1; i >=0; i--)
			{
				if(i == dirs.Count -1)
				{
					//on recherche le premier dossier
					tn = this.SearchNode(dirs[i].ToString() );
				}
				else
				{
					tn = this.SearchNode(tn, (string)dirs[i]);
				}
				// si node trouve : on deploie
				if( tn != null && tn.Tag != null)
				{
					if(!((DirectoryNode)tn.Tag).loaded)
						ExpandFtp(tn);
				}
			}
			if(tn != null)
			{
				ExpandFtp(tn);
				tn.Expand();
				tn.EnsureVisible();
				tvTree.SelectedNode = tn;
			}
		}
	}
	// ----------------------------------------------------------
	// recherche de node
	// ----------------------------------------------------------
	private TreeNode SearchNode(string path)
	{
		// Searches only top-level nodes and returns the first exact match, or null.
		TreeNode ret = null;
		DirectoryNode dn;

		foreach(TreeNode n in tvTree.Nodes)
		{
			if(n.Tag != null)
			{
				dn = (DirectoryNode)n.Tag;
				if(dn.path == path)
				{
					ret = n;
					break;
				}
			}
		}
		return ret;
	}
	// ----------------------------------------------------------
	// recherche de node
	// ----------------------------------------------------------
	private TreeNode SearchNode(TreeNode nodeParent,  string path)
	{
		TreeNode ret = null;
		// A null parent yields null, which lets the SetPath walks continue harmlessly after a
		// miss.
		if(nodeParent == null)
			return null;

		if(ftp != null)
			path = DravolixFtp.AddSlashes(path );

		DirectoryNode dn;
		foreach(TreeNode n in nodeParent.Nodes)
		{
			if(n.Tag != null)
			{
				dn = (DirectoryNode)n.Tag;
				if(dn.path == path)
				{
					ret = n;
					break;
				}
			}
		}
		return ret;
	}
	// ----------------------------------------------------------
	// is subfolder
	// ----------------------------------------------------------
	private bool IsSubFolder(string path)
	{
		// Returns true for any path, so every local folder shows an expand glyph; an empty folder
		// loses it once expanded.
		return true;
	}
	// ----------------------------------------------------------
	// valid button
	// ----------------------------------------------------------
	private void Valid()
	{
		if(tvTree.SelectedNode != null)
		{
			// pathSel is set before Close so the caller can read PathSel once the form has closed;
			// with no selection nothing happens.
			DirectoryNode dn = (DirectoryNode)tvTree.SelectedNode.Tag;
			pathSel = dn.path;
			Close();
		}
	}
	// ----------------------------------------------------------
	// echappe
	// ----------------------------------------------------------
	private void Undo()
	{
		// An empty PathSel is what tells the caller the picker was cancelled.
		pathSel = "";
		Close();
	}
	// ----------------------------------------------------------
	// events tree
	// ----------------------------------------------------------
	private void tvTree_BeforeExpand(object sender, TreeViewCancelEventArgs e) {
		if(e.Node != null)
		{
			DirectoryNode dn = (DirectoryNode)e.Node.Tag;
			//charge si pas fait
			if( !dn.loaded)
			{
				// The ftp field, not the node, decides which loader fills the children.
				if(ftp != null)
				{
					ExpandFtp(e.Node);
				}
				else
				{
					Expand(e.Node);
				}
			}
			//chemin
			lbChemin.Text = dn.path;
		}
	}
	private void tvTree_KeyDown(object sender, KeyEventArgs e) {

		// Escape or Alt+R cancels, Return validates, Ctrl with the numeric keypad minus collapses
		// the whole tree.
		if(e.KeyCode == Keys.Escape || (e.KeyCode == Keys.R && e.Alt) )
		{
			Undo();
		}
		else if(e.KeyCode == Keys.Return)
		{
			Valid();
		}
		else if(e.KeyCode == Keys.Subtract && e.Control)
		{
			tvTree.CollapseAll();
		}
	}
	private void tvTree_DoubleClick(object sender, System.EventArgs e) {
		Valid();
	}
	private void tvTree_Leave(object sender, EventArgs e) {
	}
	private void tvTree_AfterSelect(object sender, TreeViewEventArgs e) {
		if(tvTree.SelectedNode != null)
		{
			// Shows the parent's path when the selected node has a tagged parent, otherwise the
			// node's own path for top-level nodes.
			if(tvTree.SelectedNode.Parent != null && tvTree.SelectedNode.Parent.Tag != null)
			{
				lbChemin.Text = ((DirectoryNode)tvTree.SelectedNode.Parent.Tag).path;
			}
			else
			{
				lbChemin.Text = ((DirectoryNode)tvTree.SelectedNode.Tag).path;
			}
		}
	}
		// --------------------------------------------------------
		// proprietes 
		// --------------------------------------------------------
		public string PathSel {
			get { return pathSel; }
		}
		public DravolixFileInfoIcon FileIcon {
			set 
			{
				icon = value;
				// Both lists come from the same ImageList, which the indexes returned by
				// icon.GetIcon point into.
				tvTree.StateImageList = icon.imageList;
				tvTree.ImageList = icon.imageList;
			}
		}
	// --------------------------------------------------------
	// echappe
	// --------------------------------------------------------
	private void btFermer_Click(object sender, EventArgs e) {
		Undo();
	}

	private void btValider_Click(object sender, EventArgs e) {
		Valid();
	}

	// --------------------------------------------------------
	// paint
	// --------------------------------------------------------
	private void FArborescence_Paint(object sender, PaintEventArgs e) {
		// The form has no border, so a one-pixel line is drawn along its right edge on each paint.
		e.Graphics.DrawLine( new Pen(Color.Black), this.Width -1 , 1, this.Width -1, this.Height - 1 );
	}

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
	#region Code généré par le Concepteur Windows Form
	private System.ComponentModel.IContainer components;

	/// <summary>
	/// The tree is anchored on all sides so it follows the width and height set by the
	/// constructors; Manual start position lets their Left and Top apply.
	/// </summary>
	private void InitializeComponent() {
		this.tvTree = new System.Windows.Forms.TreeView();
		this.btFermer = new System.Windows.Forms.Button();
		this.btValider = new System.Windows.Forms.Button();
		this.lbChemin = new System.Windows.Forms.Label();
		this.SuspendLayout();
		// 
		// tvTree
		// 
		this.tvTree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
		this.tvTree.Location = new System.Drawing.Point(2, 26);
		this.tvTree.Name = "tvTree";
		this.tvTree.Size = new System.Drawing.Size(288, 238);
		this.tvTree.TabIndex = 0;
		this.tvTree.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.tvTree_BeforeExpand);
		this.tvTree.DoubleClick += new System.EventHandler(this.tvTree_DoubleClick);
		this.tvTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvTree_AfterSelect);
		this.tvTree.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tvTree_KeyDown);
		this.tvTree.Leave += new System.EventHandler(this.tvTree_Leave);
		// 
		// btFermer
		// 
		this.btFermer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.btFermer.BackgroundImage = global::MyFinder.Properties.Resources.Edit_UndoHS;
		this.btFermer.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
		this.btFermer.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.btFermer.Location = new System.Drawing.Point(244, 2);
		this.btFermer.Name = "btFermer";
		this.btFermer.Size = new System.Drawing.Size(22, 21);
		this.btFermer.TabIndex = 1;
		this.btFermer.UseVisualStyleBackColor = true;
		this.btFermer.Click += new System.EventHandler(this.btFermer_Click);
		// 
		// btValider
		// 
		this.btValider.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.btValider.BackgroundImage = global::MyFinder.Properties.Resources.GoLtrHS;
		this.btValider.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
		this.btValider.DialogResult = System.Windows.Forms.DialogResult.OK;
		this.btValider.Location = new System.Drawing.Point(268, 2);
		this.btValider.Name = "btValider";
		this.btValider.Size = new System.Drawing.Size(22, 21);
		this.btValider.TabIndex = 2;
		this.btValider.UseVisualStyleBackColor = true;
		this.btValider.Click += new System.EventHandler(this.btValider_Click);
		// 
		// lbChemin
		// 
		this.lbChemin.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
|System.Windows.Forms.AnchorStyles.Right)));
		this.lbChemin.Location = new System.Drawing.Point(5, 2);
		this.lbChemin.Name = "lbChemin";
		this.lbChemin.Size = new System.Drawing.Size(229, 21);
		this.lbChemin.TabIndex = 3;
		this.lbChemin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// FArborescence
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.ClientSize = new System.Drawing.Size(292, 266);
		this.ControlBox = false;
		this.Controls.Add(this.lbChemin);
		this.Controls.Add(this.btValider);
		this.Controls.Add(this.btFermer);
		this.Controls.Add(this.tvTree);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
		this.Name = "FArborescence";
		this.Padding = new System.Windows.Forms.Padding(2);
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
		this.Text = "Arborescence";
		this.Paint += new System.Windows.Forms.PaintEventHandler(this.FArborescence_Paint);
		this.ResumeLayout(false);

	}
	#endregion


	private TreeView tvTree;
	private Button btFermer;

	/// <summary>
	/// btValider carries DialogResult OK and btFermer Cancel, so under ShowDialog the button used
	/// also sets the dialog result alongside PathSel.
	/// </summary>
	private Button btValider;
	private Label lbChemin;
	}
}
