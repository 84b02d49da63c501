/*
 * Collects a user name and a five-block licence key, then writes them to the registry when Ok is
 * clicked. The writes go through the serie object of a newly built CParam. The CParam passed to
 * the constructor only supplies the skin, the translations and the message texts. Ctrl+V anywhere
 * in the dialog fills the five blocks from the clipboard. Annuler closes without saving, and
 * Acheter calls a static CParam method.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MyFinder
{
	/// <summary>
	/// Description résumée de FEnregistrement.
	/// </summary>
	public class FEnregistrement : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lbNumeroLicence;
		private System.Windows.Forms.Button ObjBtn_Ok;
		private System.Windows.Forms.Button ObjBtn_Annuler;
		private System.Windows.Forms.Button btnAcheter;
		/// <summary>
		/// Variable nécessaire au concepteur.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.TextBox tbBloc1;
		private System.Windows.Forms.TextBox tbBloc2;
		private System.Windows.Forms.TextBox tbBloc3;
		private System.Windows.Forms.TextBox tbBloc4;
		private System.Windows.Forms.TextBox tbBloc5;
		private System.Windows.Forms.Label lbNom;
		private System.Windows.Forms.TextBox tbNom;
		/// <summary>
		/// This is the caller's CParam, read for skin, translation and message lookups only;
		/// nothing in this form writes to it.
		/// </summary>
		private CParam param;

		public FEnregistrement(CParam param)
		{
			InitializeComponent();
			this.param=param;
			// This must follow InitializeComponent, because the skin and translation work on
			// controls that only exist after that call.
			this.param.skin.SkinApply(this);
			this.param._trad.TraducApply(this);
			// The name box is pre-filled with the Windows user name.
			tbNom.Text=System.Windows.Forms.SystemInformation.UserName;
			tbNom.Focus();
		}

		/// <summary>
		/// Nettoyage des ressources utilisées.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Code généré par le Concepteur Windows Form
		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FEnregistrement));
			this.lbNumeroLicence = new System.Windows.Forms.Label();
			this.ObjBtn_Ok = new System.Windows.Forms.Button();
			this.ObjBtn_Annuler = new System.Windows.Forms.Button();
			this.btnAcheter = new System.Windows.Forms.Button();
			this.tbBloc1 = new System.Windows.Forms.TextBox();
			this.tbBloc2 = new System.Windows.Forms.TextBox();
			this.tbBloc3 = new System.Windows.Forms.TextBox();
			this.tbBloc4 = new System.Windows.Forms.TextBox();
			this.tbBloc5 = new System.Windows.Forms.TextBox();
			this.lbNom = new System.Windows.Forms.Label();
			this.tbNom = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// lbNumeroLicence
			// 
			this.lbNumeroLicence.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right);
			this.lbNumeroLicence.Location = new System.Drawing.Point(8, 56);
			this.lbNumeroLicence.Name = "lbNumeroLicence";
			this.lbNumeroLicence.Size = new System.Drawing.Size(253, 16);
			this.lbNumeroLicence.TabIndex = 1;
			this.lbNumeroLicence.Text = "Coller votre numéro de licence :";
			// 
			// ObjBtn_Ok
			// 
			this.ObjBtn_Ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.ObjBtn_Ok.Location = new System.Drawing.Point(211, 105);
			this.ObjBtn_Ok.Name = "ObjBtn_Ok";
			this.ObjBtn_Ok.Size = new System.Drawing.Size(66, 27);
			this.ObjBtn_Ok.TabIndex = 5;
			this.ObjBtn_Ok.Text = "Ok";
			this.ObjBtn_Ok.Click += new System.EventHandler(this.ObjBtn_Ok_Click);
			// 
			// ObjBtn_Annuler
			// 
			this.ObjBtn_Annuler.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.ObjBtn_Annuler.Location = new System.Drawing.Point(139, 105);
			this.ObjBtn_Annuler.Name = "ObjBtn_Annuler";
			this.ObjBtn_Annuler.Size = new System.Drawing.Size(66, 27);
			this.ObjBtn_Annuler.TabIndex = 6;
			this.ObjBtn_Annuler.Text = "Annuler";
			this.ObjBtn_Annuler.Click += new System.EventHandler(this.ObjBtn_Annuler_Click);
			// 
			// btnAcheter
			// 
			this.btnAcheter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnAcheter.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btnAcheter.Location = new System.Drawing.Point(8, 105);
			this.btnAcheter.Name = "btnAcheter";
			this.btnAcheter.Size = new System.Drawing.Size(72, 27);
			this.btnAcheter.TabIndex = 8;
			this.btnAcheter.Text = "Acheter";
			this.btnAcheter.Click += new System.EventHandler(this.btnAcheter_Click);
			// 
			// tbBloc1
			// 
			this.tbBloc1.Location = new System.Drawing.Point(8, 75);
			this.tbBloc1.MaxLength = 5;
			this.tbBloc1.Name = "tbBloc1";
			this.tbBloc1.Size = new System.Drawing.Size(49, 20);
			this.tbBloc1.TabIndex = 0;
			// 
			// tbBloc2
			// 
			this.tbBloc2.Location = new System.Drawing.Point(63, 75);
			this.tbBloc2.MaxLength = 5;
			this.tbBloc2.Name = "tbBloc2";
			this.tbBloc2.Size = new System.Drawing.Size(49, 20);
			this.tbBloc2.TabIndex = 1;
			// 
			// tbBloc3
			// 
			this.tbBloc3.Location = new System.Drawing.Point(118, 75);
			this.tbBloc3.MaxLength = 5;
			this.tbBloc3.Name = "tbBloc3";
			this.tbBloc3.Size = new System.Drawing.Size(49, 20);
			this.tbBloc3.TabIndex = 2;
			// 
			// tbBloc4
			// 
			this.tbBloc4.Location = new System.Drawing.Point(173, 75);
			this.tbBloc4.MaxLength = 5;
			this.tbBloc4.Name = "tbBloc4";
			this.tbBloc4.Size = new System.Drawing.Size(49, 20);
			this.tbBloc4.TabIndex = 3;
			// 
			// tbBloc5
			// 
			this.tbBloc5.Location = new System.Drawing.Point(228, 75);
			this.tbBloc5.MaxLength = 5;
			this.tbBloc5.Name = "tbBloc5";
			this.tbBloc5.Size = new System.Drawing.Size(49, 20);
			this.tbBloc5.TabIndex = 4;
			// 
			// lbNom
			// 
			this.lbNom.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right);
			this.lbNom.Location = new System.Drawing.Point(5, 9);
			this.lbNom.Name = "lbNom";
			this.lbNom.Size = new System.Drawing.Size(253, 16);
			this.lbNom.TabIndex = 16;
			this.lbNom.Text = "Nom :";
			// 
			// tbNom
			// 
			this.tbNom.Location = new System.Drawing.Point(8, 28);
			this.tbNom.MaxLength = 64;
			this.tbNom.Name = "tbNom";
			this.tbNom.Size = new System.Drawing.Size(269, 20);
			this.tbNom.TabIndex = 7;
			// 
			// FEnregistrement
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(285, 137);
			this.Controls.Add(this.tbNom);
			this.Controls.Add(this.lbNom);
			this.Controls.Add(this.tbBloc5);
			this.Controls.Add(this.tbBloc4);
			this.Controls.Add(this.tbBloc3);
			this.Controls.Add(this.tbBloc2);
			this.Controls.Add(this.tbBloc1);
			this.Controls.Add(this.btnAcheter);
			this.Controls.Add(this.ObjBtn_Annuler);
			this.Controls.Add(this.ObjBtn_Ok);
			this.Controls.Add(this.lbNumeroLicence);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FEnregistrement";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Enregistrement de MyFinder";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FEnregistrement_KeyDown);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void ObjBtn_Annuler_Click(object sender, System.EventArgs e) {
			this.Close();
		}

		private void ObjBtn_Ok_Click(object sender, System.EventArgs e) {
			CParam parametres=null;
			// The key is the five blocks joined without separators. If all blocks are empty,
			// nothing is stored and the dialog just closes.
			string txt=tbBloc1.Text+tbBloc2.Text+tbBloc3.Text+tbBloc4.Text+tbBloc5.Text;
			if (txt.Length>0) {
				// A fresh CParam is used for storage, while param only supplies the message text.
				parametres=new CParam();
				// The name is saved first. If that save fails, the error is shown and none of the
				// other values are written.
				if (!parametres.serie.SaveToRegistre(tbNom.Text,"data2","SOFTWARE\\solneria\\myfinder")) {
					MessageBox.Show(this,param._trad.Get("ErrorUnknown"));
				} else {
					// Only the result of the name write chooses the branch, and the results of the
					// writes below are not checked, so the licence message shows either way.
					parametres.serie.SaveToRegistre(txt,"data","SOFTWARE\\solneria\\myfinder");
					// Fixed values go to data3 through data10, in the same key as the name and the
					// licence text.
					parametres.serie.SaveToRegistre("BZDED4FEDFDDVNFA2FVM2FY7V","data3","SOFTWARE\\solneria\\myfinder");
					parametres.serie.SaveToRegistre("FD483FC4DHV5DZ44FQOD48D1V","data4","SOFTWARE\\solneria\\myfinder");
					parametres.serie.SaveToRegistre("FDIABNV39N723BLS93NFKJ3KC","data5","SOFTWARE\\solneria\\myfinder");
					parametres.serie.SaveToRegistre("V3923FDK723BLVNFECNFKJ3KC","data6","SOFTWARE\\solneria\\myfinder");
					parametres.serie.SaveToRegistre("2FY7VDKVNFECDDFBZDED4PF7F","data7","SOFTWARE\\solneria\\myfinder");
					parametres.serie.SaveToRegistre("AZECD3FEDDDFVDFSDFVF37TYF","data8","SOFTWARE\\solneria\\myfinder");
					parametres.serie.SaveToRegistre("2007-10-25","data9","SOFTWARE\\solneria\\myfinder");
					parametres.serie.SaveToRegistre("EYE73FND343DFD4FEOA1DFEZE","data10","SOFTWARE\\solneria\\myfinder");
					MessageBox.Show(this,param._trad.Get("msgLicence"));
				}
			}
			// This runs on every path, so the dialog also closes after the error message.
			this.Close();
		}

		

		private void btnAcheter_Click(object sender, System.EventArgs e)
		{
			// This is a static call that neither reads nor changes this form's state.
			CParam.GoBuyingPage();
		}

		private void FEnregistrement_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// KeyPreview lets Ctrl+V reach this handler from any control in the dialog.
			if (e.Control && e.KeyCode==Keys.V) {
				string num="";
				// Non-text clipboard content is ignored, and any clipboard exception is swallowed
				// by the empty catch, so the paste then does nothing.
				if (Clipboard.ContainsText()) {
					try {
						num=Clipboard.GetText();
						// 29 characters fits five 5-character blocks plus four dashes. The dash
						// must not be the first character.
						if (num.Length==29 && num.IndexOf("-")>0) {
							string[] ss;
							// For example, "ABCDE-FGHIJ-KLMNO-PQRST-UVWXY" splits into five
							// 5-character pieces. Uneven dash positions give pieces of other
							// lengths, and MaxLength does not limit text set from code.
							ss=num.Split('-');
							// Pieces beyond the fifth are ignored.
							for (int i=0;i<ss.Length;i++) {
								switch(i) {
									case 0:tbBloc1.Text=ss[i];break;
									case 1:tbBloc2.Text=ss[i];break;
									case 2:tbBloc3.Text=ss[i];break;
									case 3:tbBloc4.Text=ss[i];break;
									case 4:tbBloc5.Text=ss[i];break;
								}
							}
						} 
					}
					catch {
					}
				}
			}
		}
	}
}
