/*
 * Checks files against MD5, CRC32 or SHA control files and lists each result in three columns:
 * file, status and expected value, green for a match and salmon otherwise. The constructor stores
 * the paths, applies the skin and runs Control at once, so all hashing happens before the form is
 * shown. Control dispatches each path on its extension to ControlMD5, ControlCRC32 or ControlSHA.
 * Those read the control file, hash the data file through DravolixFileMd5Sha and report each entry
 * through AddItemInList. GetFileForCrc finds the data file that a .crc or .sha file belongs to.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using IxlaTra.Fichier;





namespace MyFinder
{
	/// <summary>
	/// Description résumée de FVerifCrc.
	/// </summary>
	public class FVerifCrc : System.Windows.Forms.Form
	{	
		/// <summary>
		/// Paths to check: either control files themselves or data files whose control files sit
		/// beside them.
		/// </summary>
		private System.Collections.ArrayList     lfic;			
		private CParam                     param;

		private System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		/// <summary>
		/// Variable nécessaire au concepteur.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public FVerifCrc(CParam param, System.Collections.ArrayList lfic)
		{
			//
			// Requis pour la prise en charge du Concepteur Windows Forms
			//
			InitializeComponent();			
			this.lfic                       = lfic;		
			this.param                      = param;
			// The skin is applied before Control fills the list.
			param.skin.SkinApply(this);
			//
			//
			Control();
		}

		/// <summary>
		/// Nettoyage des ressources utilisées.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		// 
		// Ajoute l'item dans la liste
		private void AddItemInList(string file, bool ok, string crc, string statut)
		{
			ListViewItem item=new ListViewItem(file);
			item.SubItems.Add(statut);
			item.SubItems.Add(crc);
			// ok selects the row colour, while statut and crc fill the second and third columns.
			if (ok==true) item.BackColor=Color.LightGreen;
			else          item.BackColor=Color.LightSalmon;
			listView1.Items.Add(item);
		}
		#region methodes de controle 
		// 
		// Détermine le type de fichier de controle
		private void Control()
		{
			listView1.Items.Clear();
			string file;
			string ext;
			foreach (string f in lfic)
			{
				// The extension is compared in lower case, so ".MD5" also matches.
				ext=System.IO.Path.GetExtension(f).ToLower();
				switch (ext)
				{
					case ".md5":					
						ControlMD5(f);
						break;
					case ".crc":					
						// Rebuilds the control file's own path from its directory and base name,
						// with a lower-case ".crc".
						ControlCRC32(f, System.IO.Path.Combine(System.IO.Path.GetDirectoryName(f),System.IO.Path.GetFileNameWithoutExtension(f) + ".crc"));																
						break;
					case ".sha":					
						ControlSHA(f, System.IO.Path.Combine(System.IO.Path.GetDirectoryName(f),System.IO.Path.GetFileNameWithoutExtension(f) + ".sha"));																
						break;
					default:
						// For a data file, control files with the same base name are looked for
						// beside it: C:\d\a.iso gives C:\d\a.md5, a.crc and a.sha, and each one
						// found is checked.
						file=System.IO.Path.Combine(System.IO.Path.GetDirectoryName(f),System.IO.Path.GetFileNameWithoutExtension(f));
						if (System.IO.File.Exists(file + ".md5"))
						{							
							ControlMD5(file + ".md5");
						}
						if (System.IO.File.Exists(file + ".crc"))
						{							
							// Path.Combine returns the second path when it is rooted, so for an
							// absolute f this is file + ".crc".
							ControlCRC32(f, System.IO.Path.Combine(System.IO.Path.GetDirectoryName(f),file + ".crc"));
						}
						if (System.IO.File.Exists(file + ".sha"))
						{							
							ControlSHA(f, System.IO.Path.Combine(System.IO.Path.GetDirectoryName(f),file + ".sha"));
						}						
						break;
				}
			}
		}
		//
		//
		private void ControlSHA(string file, string fileCrc)
		{
			DravolixFileMd5Sha md=new DravolixFileMd5Sha();
			System.IO.TextReader textReader = null;
			System.Collections.ArrayList listeSha=new System.Collections.ArrayList();
			System.Collections.ArrayList listeFic=new System.Collections.ArrayList();
            try
			{
				textReader = new System.IO.StreamReader(fileCrc);
				string ligne=null;
				while ((ligne=textReader.ReadLine()) != null)
				{
					// On the first line fileCrc still ends in .sha and is replaced by the matching
					// data file, which also becomes file. After that the extension no longer
					// matches, so every line is paired with that same file. If none is found,
					// fileCrc becomes empty and all lines are skipped.
					if (System.IO.Path.GetExtension(fileCrc).ToLower()==".sha")
					{						
						fileCrc=GetFileForCrc(fileCrc);
						file=fileCrc;
					}
					if (fileCrc.Length>0)
					{
						// Each whole line is kept as the expected SHA-1 string.
						listeSha.Add(ligne);
						listeFic.Add(fileCrc);					
					}
				}			
			}
		    catch (Exception e)
            {
				// A read error shows a message, and the entries read before it are still checked
				// below.
				FMessageBox.Show(param._trad.Get("ErrorUnknown") + " " + e.Message, param.delayMessage, MessageBoxIcon.Error);					
			}
			finally
			{
				if (textReader != null)
				{
					textReader.Close();
					textReader = null;
				}
			}
			string crc32, fileLocal;
            for (int i=0; i<listeFic.Count; i++)
			{
				// Every entry is checked against the single data file found above.
				fileLocal=file;
				if (System.IO.File.Exists(fileLocal)==false)
				{
					AddItemInList(listeFic[i].ToString(), false, listeSha[i].ToString(), "Introuvable");
				}
				else
				{
					// GetSHA1Hash returns "ERROR" on failure, with the reason in lastError;
					// otherwise the result must equal the stored line exactly, including letter
					// case.
					crc32=md.GetSHA1Hash(fileLocal);
					if (crc32=="ERROR")
					{
						AddItemInList(listeFic[i].ToString(), false, listeSha[i].ToString(), md.lastError);
					}
					else if (crc32==listeSha[i].ToString())
					{
						AddItemInList(listeFic[i].ToString(), true, listeSha[i].ToString(), "OK");
					}
					else
					{
						AddItemInList(listeFic[i].ToString(), false, listeSha[i].ToString(), "CORROMPU");
					}
				}
			}   
		}
		//
		//
		private void ControlMD5(string file)
		{
			DravolixFileMd5Sha md               = new DravolixFileMd5Sha();
			System.IO.TextReader textReader=null;
			System.Collections.ArrayList listeMd5=new System.Collections.ArrayList();
			System.Collections.ArrayList listeFic=new System.Collections.ArrayList();
			try
			{
				textReader = new System.IO.StreamReader(file);
				string ligne=null;
				while ((ligne=textReader.ReadLine()) != null)
				{					
					// A line is read as 32 hash characters, a two-character separator, then the
					// file name: "<32 chars> *a.txt" gives that hash and "a.txt". Lines shorter
					// than 35 characters, including blank ones, are skipped.
					if (ligne.Length>=35)
					{
						string md5=ligne.Substring(0,32);
						string fic=ligne.Substring(34);						
						listeMd5.Add(md5);
						listeFic.Add(fic);
					}
				}										
			}
			catch (Exception e)
			{
				FMessageBox.Show(param._trad.Get("ErrorUnknown") + " " + e.Message, param.delayMessage, MessageBoxIcon.Error);					
			}
			finally
			{
				if (textReader != null)
				{
					textReader.Close();
					textReader = null;
				}
			}
			for (int i=0; i<listeFic.Count; i++)
			{
				// Listed names are taken relative to the .md5 file's folder.
				string fileLocal=System.IO.Path.Combine(System.IO.Path.GetDirectoryName(file),listeFic[i].ToString());
				if (System.IO.File.Exists(fileLocal)==false)
				{
					AddItemInList(listeFic[i].ToString(), false, listeMd5[i].ToString(), "Introuvable");
				}
				else
				{
					string crc32=md.GetMD5Hash(fileLocal);
					if (crc32=="ERROR")
					{
						AddItemInList(listeFic[i].ToString(), false, listeMd5[i].ToString(), md.lastError);
					}
					else if (crc32==listeMd5[i].ToString())
					{
						AddItemInList(listeFic[i].ToString(), true, listeMd5[i].ToString(), "OK");
					}
					else
					{
						AddItemInList(listeFic[i].ToString(), false, listeMd5[i].ToString(), "CORROMPU");
					}
				}
			}
		}
		//
		//
		private void ControlCRC32(string file, string fileCrc)
		{
			DravolixFileMd5Sha md=new DravolixFileMd5Sha();
			System.IO.TextReader textReader = null;
			System.Collections.ArrayList listeCrc=new System.Collections.ArrayList();
			System.Collections.ArrayList listeFic=new System.Collections.ArrayList();
			try
			{
				textReader = new System.IO.StreamReader(fileCrc);
				string ligne=null;
				while ((ligne=textReader.ReadLine()) != null)
				{
					if (System.IO.Path.GetExtension(fileCrc).ToLower()==".crc")
					{						
						fileCrc=GetFileForCrc(fileCrc);
						file=fileCrc;
					}
					if (fileCrc.Length > 0)
					{
						// Each line must parse as an unsigned 32-bit decimal number; a line that
						// does not ends the reading and shows the error message.
						listeCrc.Add(Convert.ToUInt32(ligne));
						listeFic.Add(fileCrc);					
					}
				}										
			}
			catch (Exception e)
			{
				FMessageBox.Show(param._trad.Get("ErrorUnknown") + " " + e.Message, param.delayMessage, MessageBoxIcon.Error);					
			}
			finally
			{
				if (textReader != null)
				{
					textReader.Close();
					textReader = null;
				}
			}			
			for (int i=0; i<listeFic.Count; i++)
			{
				string fileLocal=file;
				if (System.IO.File.Exists(fileLocal)==false)
				{
					AddItemInList(listeFic[i].ToString(), false, listeCrc[i].ToString(), "Introuvable");
				}
				else
				{
					uint crc32=md.GetCrc32(fileLocal);
					// A computed CRC of 0 is treated as a failure and reported with lastError.
					if (crc32==0)
					{
						AddItemInList(listeFic[i].ToString(), false, listeCrc[i].ToString(), md.lastError);
					}
					else if (crc32==Convert.ToUInt32(listeCrc[i]))
					{
						AddItemInList(listeFic[i].ToString(), true, listeCrc[i].ToString(), "OK");
					}
					else
					{
						AddItemInList(listeFic[i].ToString(), false, listeCrc[i].ToString(), "CORROMPU");
					}
				}
			}
		}
		#endregion
		// 
		// Recherche le fichier associé au controle
		private string GetFileForCrc(string fileCrc)
		{
			string path=System.IO.Path.GetDirectoryName(fileCrc);
			string file=System.IO.Path.GetFileNameWithoutExtension(fileCrc);			
			string e;
			// Returns the first file in the same folder with the same base name, compared
			// case-sensitively, that is not a .sha, .crc or .md5 file; returns "" when there is
			// none.
			foreach(string f in System.IO.Directory.GetFiles(path))
			{
				e=System.IO.Path.GetExtension(f).ToLower();
				if (e!=".sha" && e!=".crc" && e!=".md5")
				{
					if (System.IO.Path.GetFileNameWithoutExtension(f)==file)
					{
						return f;
					}
				}					
			}						
			return "";
		}

		#region Code généré par le Concepteur Windows Form
		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FVerifCrc));
			this.listView1 = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// listView1
			// 
			this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						this.columnHeader1,
																						this.columnHeader2,
																						this.columnHeader3});
			this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listView1.FullRowSelect = true;
			this.listView1.GridLines = true;
			this.listView1.Location = new System.Drawing.Point(4, 4);
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(626, 157);
			this.listView1.TabIndex = 0;
			this.listView1.UseCompatibleStateImageBehavior = false;
			this.listView1.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Fichier";
			this.columnHeader1.Width = 199;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Statut";
			this.columnHeader2.Width = 159;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Crc";
			this.columnHeader3.Width = 251;
			// 
			// FVerifCrc
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6, 13);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(634, 165);
			this.Controls.Add(this.listView1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FVerifCrc";
			this.Padding = new System.Windows.Forms.Padding(4);
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Vérification CRC";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
