/*
 * A user control that wraps a path combo box, an icon button and a bookmark picture. It re-raises
 * their clicks, Enter key and text changes as its own events, and routes its Text, Focused and
 * MaxItems members to the inner controls. Callers fill the list with LoadHistory and update the
 * shown path with SetComboText; both pick the button image through SetIcon.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Management; //it's a reference to access Win32 Operating System information.

namespace MyFinder
{
	public partial class HistoryBar : UserControl
	{
		/// <summary>
		/// Created in the constructor and used by SetIcon to fetch the small icon for ordinary
		/// paths.
		/// </summary>
		IxlaTra.Fichier.DravolixFileInfoIcon iconList;

		/// <summary>
		/// Listeners get the combo text when Enter is pressed in the combo.
		/// </summary>
		public delegate void DelegateValidateText(string text);
		public event DelegateValidateText OnValidateText;
		public event EventHandler OnButtonClick;
		public event EventHandler OnComboTextChanged;
		public event EventHandler OnBookmarkClick;

		public int MaxItems
		{
			set
			{
				cbHistorique.MaxDropDownItems = value;
			}
			get
			{
				return cbHistorique.MaxDropDownItems;
			}

		}

		/// <summary>
		/// Reading or writing Text on the control reads or writes the combo text.
		/// </summary>
		public override string Text
		{
			set
			{
				cbHistorique.Text = value;
			}
			get
			{
				return cbHistorique.Text;
			}

		}

		/// <summary>
		/// Write-only: true shows the coloured bookmark image, false the grey one.
		/// </summary>
		public bool BookmarkState
		{
			set
			{
				if (value)
					this.pbBookmark.Image = MyFinder.Properties.Resources.bookmark;
				else
					this.pbBookmark.Image = MyFinder.Properties.Resources.bookmark_gris;

			}
		}

		public bool BookmarkVisible
		{
			set
			{
				pbBookmark.Visible = value;
			}
			get
			{
				return pbBookmark.Visible;
			}
		}

		/// <summary>
		/// Reports focus of the combo, not of the user control itself.
		/// </summary>
		public override bool Focused
		{
			get
			{
				return cbHistorique.Focused;
			}
		}

		public HistoryBar()
		{
			InitializeComponent();
	   
			iconList = new IxlaTra.Fichier.DravolixFileInfoIcon();
		}

		/// <summary>
		/// Each element is cast to string, so a non-string element throws. An empty list clears the
		/// items but leaves the current text and icon as they were.
		/// </summary>
		public void LoadHistory(ArrayList historyPath, CFileList.TOnglet typeOnglet )
		{
			cbHistorique.Items.Clear();
            foreach (string s in historyPath)
            {
				cbHistorique.Items.Add(s);
            }
            if (cbHistorique.Items.Count > 0)
            {
				cbHistorique.Text = cbHistorique.Items[0].ToString();
				SetIcon(typeOnglet, cbHistorique.Items[0].ToString());
				
            }
		}

		/// <summary>
		/// Tab types other than the four named ones fall through to the icon of the file or folder
		/// at path.
		/// </summary>
		public void SetIcon(CFileList.TOnglet typeOnglet, string path)
		{ 

			if(typeOnglet == CFileList.TOnglet.MobileDevice)
				btHistoryFolder.Image = MyFinder.Properties.Resources.pda2;
			else if (typeOnglet == CFileList.TOnglet.Ftp)
				btHistoryFolder.Image = menuIcon.ConnectDrive;
			else if (typeOnglet == CFileList.TOnglet.Reseau)
				btHistoryFolder.Image = MyFinder.Properties.Resources.network;
			else if (typeOnglet == CFileList.TOnglet.Plugin)
				btHistoryFolder.Image = menuIcon.plugin;
			else
				btHistoryFolder.Image = iconList.GetFileIcon(path, IxlaTra.Fichier.DravolixFileInfoIcon.IconSize.Small, false, false,13,13,true);
		}

		#region "HistoryBar"
		private void btHistoryFolder_Click(object sender, EventArgs e)
		{			
			if (OnButtonClick != null) OnButtonClick(sender, e);
		}

		private void cbHistorique_KeyDown(object sender, KeyEventArgs e)
		{
			// Key value 13 is Enter.
			if (e.KeyValue == 13 && OnValidateText != null) OnValidateText(cbHistorique.Text);
		}

		private void cbHistorique_TextChanged(object sender, EventArgs e)
		{
			if (OnComboTextChanged != null) OnComboTextChanged(sender, e);
		}

		
		public void SetComboText(string text,CFileList.TOnglet typeOnglet)
		{
			cbHistorique.Text = text;
			SetIcon(typeOnglet , text);
		}
		#endregion

		private void pbBookmark_Click(object sender, EventArgs e)
		{
			// Passes the HistoryBar as sender, whereas the other handlers pass the inner control.
			if (OnBookmarkClick != null) OnBookmarkClick(this, e);
			
		}

		private void pbBookmark_MouseEnter(object sender, EventArgs e)
		{
		}

		private void pbBookmark_MouseLeave(object sender, EventArgs e)
		{			
			pbBookmark.BorderStyle = BorderStyle.None;
			pbBookmark.BackColor = Color.Transparent;
		}

		private void pbBookmark_MouseHover(object sender, EventArgs e)
		{
			// The highlight set here is removed in MouseLeave, which sets a transparent background
			// rather than the designer's white.
			pbBookmark.BorderStyle = BorderStyle.FixedSingle;
			pbBookmark.BackColor = Color.Yellow;
		}
	}
}
