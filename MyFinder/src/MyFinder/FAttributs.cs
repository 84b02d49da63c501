/*
 * A dialog that shows and edits the Archive, Hidden, System and ReadOnly flags and the creation,
 * write and access times of a list of paths. The constructor applies skin and translation, titles
 * the group box with the entry count, then LoadFic fills the checkboxes and the date and time
 * pickers from the entries. The apply button runs Apply on every entry, and Apply recurses into
 * directory contents when the subfolder box is checked. Apply writes the attributes without
 * ReadOnly, then the times, then ReadOnly last. Wanted lets a mixed (Indeterminate) box keep each
 * entry's own flag.
 */
using System.Collections;
using System.IO;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MyFinder
{
	/// <summary>
	/// Description résumée de FAttributs.
	/// </summary>
	public class FAttributs : System.Windows.Forms.Form
	{
		private System.Windows.Forms.CheckBox chkAttCreer;
		private System.Windows.Forms.DateTimePicker hModif;
		private System.Windows.Forms.DateTimePicker dModif;
		private System.Windows.Forms.CheckBox chkAttModifier;
		private System.Windows.Forms.CheckBox chkAttAccess;
		private System.Windows.Forms.DateTimePicker dAcces;
		private System.Windows.Forms.DateTimePicker hAcces;
		private System.Windows.Forms.Label lbAttDateHeure;
		private System.Windows.Forms.Button btnAttAppliquer;
		private System.Windows.Forms.CheckBox chkAttArchive;
		private System.Windows.Forms.CheckBox chkAttHidden;
		private System.Windows.Forms.CheckBox chkAttSystem;
		private System.Windows.Forms.CheckBox chkAttReadonly;
		private System.Windows.Forms.Button btnAttActu;
		private System.Windows.Forms.DateTimePicker dCreation;
		private System.Windows.Forms.DateTimePicker hCreation;
		/// <summary>
        /// Required designer variable.
        /// </summary>
		private System.ComponentModel.Container components = null;

		private System.Windows.Forms.GroupBox gbAttributs;
		private System.Windows.Forms.CheckBox ckAttrSousDossier;

		/// <summary>
		/// Paths to act on, as strings; its count fills the caption, and each entry is read by
		/// LoadFic and passed to Apply.
		/// </summary>
		ArrayList _lfic;
        CParam param;

		public FAttributs(ArrayList lfic, CParam param)
		{
            //
            // Requis pour la prise en charge du Concepteur Windows Forms
            //
			InitializeComponent();

			_lfic = lfic;
            this.param = param;
            param.skin.SkinApply(this);
            param._trad.TraducApply(this);

			// The translated caption is a template: %n becomes the count and %s becomes "s" only
			// for more than one entry, so 3 entries give "3" and "s", and 1 entry gives "1" and
			// nothing.
			gbAttributs.Text = param._trad.Get("gbAttributs").Replace("%n", _lfic.Count.ToString());
			if(_lfic.Count > 1)
			{
				gbAttributs.Text = gbAttributs.Text.Replace("%s", "s");
			}
			else
			{
				gbAttributs.Text = gbAttributs.Text.Replace("%s", "");
			}

		    LoadFic();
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FAttributs));
            this.lbAttDateHeure = new System.Windows.Forms.Label();
            this.hAcces = new System.Windows.Forms.DateTimePicker();
            this.dAcces = new System.Windows.Forms.DateTimePicker();
            this.chkAttAccess = new System.Windows.Forms.CheckBox();
            this.hModif = new System.Windows.Forms.DateTimePicker();
            this.dModif = new System.Windows.Forms.DateTimePicker();
            this.chkAttModifier = new System.Windows.Forms.CheckBox();
            this.btnAttActu = new System.Windows.Forms.Button();
            this.hCreation = new System.Windows.Forms.DateTimePicker();
            this.dCreation = new System.Windows.Forms.DateTimePicker();
            this.chkAttCreer = new System.Windows.Forms.CheckBox();
            this.chkAttReadonly = new System.Windows.Forms.CheckBox();
            this.chkAttSystem = new System.Windows.Forms.CheckBox();
            this.chkAttHidden = new System.Windows.Forms.CheckBox();
            this.chkAttArchive = new System.Windows.Forms.CheckBox();
            this.btnAttAppliquer = new System.Windows.Forms.Button();
            this.gbAttributs = new System.Windows.Forms.GroupBox();
            this.ckAttrSousDossier = new System.Windows.Forms.CheckBox();
            this.gbAttributs.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbAttDateHeure
            // 
            this.lbAttDateHeure.Location = new System.Drawing.Point(3, 80);
            this.lbAttDateHeure.Name = "lbAttDateHeure";
            this.lbAttDateHeure.Size = new System.Drawing.Size(80, 16);
            this.lbAttDateHeure.TabIndex = 14;
            this.lbAttDateHeure.Text = "Date / heure";
            // 
            // hAcces
            // 
            this.hAcces.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.hAcces.Location = new System.Drawing.Point(192, 150);
            this.hAcces.Name = "hAcces";
            this.hAcces.Size = new System.Drawing.Size(80, 20);
            this.hAcces.TabIndex = 13;
            // 
            // dAcces
            // 
            this.dAcces.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dAcces.Location = new System.Drawing.Point(89, 150);
            this.dAcces.Name = "dAcces";
            this.dAcces.Size = new System.Drawing.Size(96, 20);
            this.dAcces.TabIndex = 12;
            // 
            // chkAttAccess
            // 
            this.chkAttAccess.Location = new System.Drawing.Point(3, 150);
            this.chkAttAccess.Name = "chkAttAccess";
            this.chkAttAccess.Size = new System.Drawing.Size(80, 16);
            this.chkAttAccess.TabIndex = 11;
            this.chkAttAccess.Text = "Accés le";
            // 
            // hModif
            // 
            this.hModif.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.hModif.Location = new System.Drawing.Point(192, 126);
            this.hModif.Name = "hModif";
            this.hModif.Size = new System.Drawing.Size(80, 20);
            this.hModif.TabIndex = 10;
            // 
            // dModif
            // 
            this.dModif.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dModif.Location = new System.Drawing.Point(89, 126);
            this.dModif.Name = "dModif";
            this.dModif.Size = new System.Drawing.Size(96, 20);
            this.dModif.TabIndex = 9;
            // 
            // chkAttModifier
            // 
            this.chkAttModifier.Location = new System.Drawing.Point(3, 126);
            this.chkAttModifier.Name = "chkAttModifier";
            this.chkAttModifier.Size = new System.Drawing.Size(80, 16);
            this.chkAttModifier.TabIndex = 8;
            this.chkAttModifier.Text = "Modifié le";
            // 
            // btnAttActu
            // 
            this.btnAttActu.Location = new System.Drawing.Point(88, 75);
            this.btnAttActu.Name = "btnAttActu";
            this.btnAttActu.Size = new System.Drawing.Size(55, 23);
            this.btnAttActu.TabIndex = 7;
            this.btnAttActu.Text = "Actuels";
            this.btnAttActu.Click += new System.EventHandler(this.btnActu_Click);
            // 
            // hCreation
            // 
            this.hCreation.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.hCreation.Location = new System.Drawing.Point(192, 102);
            this.hCreation.Name = "hCreation";
            this.hCreation.Size = new System.Drawing.Size(80, 20);
            this.hCreation.TabIndex = 6;
            // 
            // dCreation
            // 
            this.dCreation.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dCreation.Location = new System.Drawing.Point(89, 102);
            this.dCreation.Name = "dCreation";
            this.dCreation.Size = new System.Drawing.Size(96, 20);
            this.dCreation.TabIndex = 5;
            // 
            // chkAttCreer
            // 
            this.chkAttCreer.Location = new System.Drawing.Point(3, 103);
            this.chkAttCreer.Name = "chkAttCreer";
            this.chkAttCreer.Size = new System.Drawing.Size(80, 16);
            this.chkAttCreer.TabIndex = 4;
            this.chkAttCreer.Text = "Crée le";
            // 
            // chkAttReadonly
            // 
            this.chkAttReadonly.Location = new System.Drawing.Point(110, 42);
            this.chkAttReadonly.Name = "chkAttReadonly";
            this.chkAttReadonly.Size = new System.Drawing.Size(98, 16);
            this.chkAttReadonly.TabIndex = 3;
            this.chkAttReadonly.Text = "Lecture seule";
            // 
            // chkAttSystem
            // 
            this.chkAttSystem.Location = new System.Drawing.Point(6, 42);
            this.chkAttSystem.Name = "chkAttSystem";
            this.chkAttSystem.Size = new System.Drawing.Size(88, 16);
            this.chkAttSystem.TabIndex = 2;
            this.chkAttSystem.Text = "Système";
            // 
            // chkAttHidden
            // 
            this.chkAttHidden.Location = new System.Drawing.Point(110, 18);
            this.chkAttHidden.Name = "chkAttHidden";
            this.chkAttHidden.Size = new System.Drawing.Size(96, 16);
            this.chkAttHidden.TabIndex = 1;
            this.chkAttHidden.Text = "Caché";
            // 
            // chkAttArchive
            // 
            this.chkAttArchive.Location = new System.Drawing.Point(6, 18);
            this.chkAttArchive.Name = "chkAttArchive";
            this.chkAttArchive.Size = new System.Drawing.Size(96, 16);
            this.chkAttArchive.TabIndex = 0;
            this.chkAttArchive.Text = "Archive";
            // 
            // btnAttAppliquer
            // 
            this.btnAttAppliquer.Location = new System.Drawing.Point(115, 215);
            this.btnAttAppliquer.Name = "btnAttAppliquer";
            this.btnAttAppliquer.Size = new System.Drawing.Size(80, 24);
            this.btnAttAppliquer.TabIndex = 1;
            this.btnAttAppliquer.Text = "Appliquer";
            this.btnAttAppliquer.Click += new System.EventHandler(this.btnAppliquer_Click);
            // 
            // gbAttributs
            // 
            this.gbAttributs.Controls.Add(this.ckAttrSousDossier);
            this.gbAttributs.Controls.Add(this.lbAttDateHeure);
            this.gbAttributs.Controls.Add(this.chkAttSystem);
            this.gbAttributs.Controls.Add(this.hAcces);
            this.gbAttributs.Controls.Add(this.chkAttArchive);
            this.gbAttributs.Controls.Add(this.dAcces);
            this.gbAttributs.Controls.Add(this.chkAttHidden);
            this.gbAttributs.Controls.Add(this.chkAttAccess);
            this.gbAttributs.Controls.Add(this.chkAttReadonly);
            this.gbAttributs.Controls.Add(this.hModif);
            this.gbAttributs.Controls.Add(this.btnAttActu);
            this.gbAttributs.Controls.Add(this.dModif);
            this.gbAttributs.Controls.Add(this.chkAttCreer);
            this.gbAttributs.Controls.Add(this.chkAttModifier);
            this.gbAttributs.Controls.Add(this.dCreation);
            this.gbAttributs.Controls.Add(this.hCreation);
            this.gbAttributs.Location = new System.Drawing.Point(5, 7);
            this.gbAttributs.Name = "gbAttributs";
            this.gbAttributs.Size = new System.Drawing.Size(279, 202);
            this.gbAttributs.TabIndex = 2;
            this.gbAttributs.TabStop = false;
            this.gbAttributs.Text = "nb eléments sélectionnés";
            // 
            // ckAttrSousDossier
            // 
            this.ckAttrSousDossier.Location = new System.Drawing.Point(3, 179);
            this.ckAttrSousDossier.Name = "ckAttrSousDossier";
            this.ckAttrSousDossier.Size = new System.Drawing.Size(270, 17);
            this.ckAttrSousDossier.TabIndex = 15;
            this.ckAttrSousDossier.Text = "Appliquer au sous-dossiers";
            // 
            // FAttributs
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(291, 243);
            this.Controls.Add(this.gbAttributs);
            this.Controls.Add(this.btnAttAppliquer);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FAttributs";
            this.Padding = new System.Windows.Forms.Padding(4);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Attributs";
            this.TopMost = true;
            this.gbAttributs.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		private void LoadFic()
		{
			chkAttArchive.Checked=false;
			chkAttHidden.Checked=false;
			chkAttReadonly.Checked=false;
			chkAttSystem.Checked=false;

			int nbattarchiveOn=0;
			int nbatthiddenOn=0;
			int nbattreadOn=0;
			int nbattsystemOn=0;

			int nbattarchiveOff=0;
			int nbatthiddenOff=0;
			int nbattreadOff=0;
			int nbattsystemOff=0;

			// The subfolder box stays disabled unless at least one entry is a directory, and then
			// it is enabled and checked.
			ckAttrSousDossier.Enabled=false;

			bool first=false;

			foreach(string sf in _lfic)
			{
				FileAttributes attr;
				// An entry whose attributes can't be read is skipped silently and is counted
				// neither on nor off for any flag.
				try
				{
					attr = File.GetAttributes(sf);

					bool isDirectory = ((attr & FileAttributes.Directory)>0);
					if(isDirectory)
						ckAttrSousDossier.Enabled=ckAttrSousDossier.Checked=true;

					//nb de fic
					if((attr & FileAttributes.Archive)>0)
						nbattarchiveOn++;
					else
						nbattarchiveOff++;
					if((attr & FileAttributes.Hidden)>0)
						nbatthiddenOn++;
					else
						nbatthiddenOff++;

					if((attr & FileAttributes.ReadOnly)>0)
						nbattreadOn++;
					else
						nbattreadOff++;

					if((attr & FileAttributes.System)>0)
						nbattsystemOn++;
					else
						nbattsystemOff++;

					//on coche les attributs de ce dernier fic
					chkAttArchive.Checked=(attr & FileAttributes.Archive)>0?true:false;
					chkAttHidden.Checked=(attr & FileAttributes.Hidden)>0?true:false;
					chkAttReadonly.Checked=(attr & FileAttributes.ReadOnly)>0?true:false;
					chkAttSystem.Checked=(attr & FileAttributes.System)>0?true:false;
				}
				catch
				{
				}

				// Only the first entry's times reach the pickers, because first becomes true after
				// the first pass. Each time goes into both pickers of a pair: the date picker
				// shows its date and the time picker its clock time.
				if(!first)
				{
					try
					{
						dCreation.Value = File.GetCreationTime(sf);
						hCreation.Value = File.GetCreationTime(sf);
					}
					catch
					{
						first=false;
					}
					try
					{
						dModif.Value = File.GetLastWriteTime(sf);
						hModif.Value = File.GetLastWriteTime(sf);
					}
					catch
					{
						first=false;
					}
					try
					{
						dAcces.Value = File.GetLastAccessTime(sf); 
						hAcces.Value = File.GetLastAccessTime(sf);
					}
					catch
					{
						first=false;
					}
				}

				first=true;
			}

			// A box turns Indeterminate only when at least one entry had the flag and one did not.
			// For example, one hidden and one visible file give a mixed Hidden box. Otherwise the
			// box keeps the last readable entry's value.
			if(nbattarchiveOn>0 && nbattarchiveOff>0)
				chkAttArchive.CheckState=CheckState.Indeterminate;
			if(nbatthiddenOn>0 && nbatthiddenOff>0)
				chkAttHidden.CheckState=CheckState.Indeterminate;
			if(nbattreadOn>0 && nbattreadOff>0)
				chkAttReadonly.CheckState=CheckState.Indeterminate;
			if(nbattsystemOn>0 && nbattsystemOff>0)
				chkAttSystem.CheckState=CheckState.Indeterminate;
		}

		/// <summary>
		/// The &amp;= does not short-circuit, so Apply runs on every entry even after a failure.
		/// The form closes only if all of them succeeded.
		/// </summary>
		private void btnAppliquer_Click(object sender, System.EventArgs e)
		{
			bool success=true;
			foreach(string fic in _lfic)
			{
				success&=Apply(fic);
			}
			if(success)
			   this.Close();
		}

		/// <summary>
		/// Apply returns false if any step fails, showing one message per failure. Only a failed
		/// attribute read stops it early; the other steps still run after an error.
		/// </summary>
		private bool Apply(string fic)
		{
			bool isDirectory=false;
			bool success=true;

			//on recupere les attributs du fichier
			FileAttributes attOrig;
			try
			{
				attOrig=File.GetAttributes(fic);
			}
			catch(Exception ex)
			{
				FMessageBox.Show(param._trad.Get("ErrorUnknown") + " "  + ex.Message, param.delayMessage, MessageBoxIcon.Error);
				return false;
			}

			//on met a jour les attributs
			FileAttributes newAtt = new FileAttributes();
			// This flag chooses between the Directory and File time setters below and decides
			// whether to recurse.
			isDirectory=(attOrig & FileAttributes.Directory)>0?true:false;
			// A mixed (Indeterminate) box keeps each entry's current flag.
			if(Wanted(chkAttSystem, attOrig, FileAttributes.System))
				newAtt |= FileAttributes.System;
			if(Wanted(chkAttHidden, attOrig, FileAttributes.Hidden))
				newAtt |= FileAttributes.Hidden;
			if(Wanted(chkAttArchive, attOrig, FileAttributes.Archive))
				newAtt |= FileAttributes.Archive;
			if(Wanted(chkAttReadonly, attOrig, FileAttributes.ReadOnly))
				newAtt |= FileAttributes.ReadOnly;
			// If none of the four flags is wanted, Normal is set before the flags kept from the
			// original are added.
			if(newAtt == 0)
				newAtt |= FileAttributes.Normal;
			// Flags the form does not offer are copied from the original, so writing newAtt does
			// not clear them.
			if((attOrig & FileAttributes.Compressed)>0)
				newAtt |= FileAttributes.Compressed;
			if((attOrig & FileAttributes.Directory)>0)
				newAtt |= FileAttributes.Directory;
			if((attOrig & FileAttributes.Device)>0)
				newAtt |= FileAttributes.Device;
			if((attOrig & FileAttributes.Encrypted)>0)
				newAtt |= FileAttributes.Encrypted;
			if((attOrig & FileAttributes.NotContentIndexed)>0)
				newAtt |= FileAttributes.NotContentIndexed;
			if((attOrig & FileAttributes.Offline)>0)
				newAtt |= FileAttributes.Offline;
			if((attOrig & FileAttributes.ReparsePoint)>0)
				newAtt |= FileAttributes.ReparsePoint;
			if((attOrig & FileAttributes.SparseFile)>0)
				newAtt |= FileAttributes.SparseFile;
			if((attOrig & FileAttributes.Temporary)>0)
				newAtt |= FileAttributes.Temporary;

			//on applique les attributs
			FileAttributes firstAtt = newAtt & ~FileAttributes.ReadOnly;
			// The first write leaves ReadOnly off so the time setters can still change the entry.
			// If dropping ReadOnly leaves no flag, Normal is written instead.
			if(firstAtt == 0)
				firstAtt = FileAttributes.Normal;
			try
			{
				File.SetAttributes(fic, firstAtt);
			}
			catch(Exception ex)
			{
				FMessageBox.Show(param._trad.Get("ErrorUnknown") + " "  + ex.Message, param.delayMessage, MessageBoxIcon.Error);
			    success=false;
			}

			//si besoin, on met à jour les dates
			if(chkAttCreer.Checked)
			{
				// The date comes from dCreation and the hour, minute and second from hCreation,
				// with milliseconds dropped. For example, a chosen day plus 14:05:30 gives that
				// day at 14:05:30.
				DateTime dt = new DateTime(dCreation.Value.Year, dCreation.Value.Month, dCreation.Value.Day, hCreation.Value.Hour, hCreation.Value.Minute, hCreation.Value.Second);
				try
				{
					if(isDirectory)
						Directory.SetCreationTime(fic, dt);
					else
						File.SetCreationTime(fic, dt);
				}
				catch (Exception ex)
				{
                    FMessageBox.Show(param._trad.Get("ErrorUnknown") + " "  + ex.Message, param.delayMessage, MessageBoxIcon.Error);
                    success = false;
				}
			}

			// Built from the dModif date and the hModif clock time, as for creation.
			if(chkAttModifier.Checked)
			{
				DateTime dt = new DateTime(dModif.Value.Year, dModif.Value.Month, dModif.Value.Day, hModif.Value.Hour, hModif.Value.Minute, hModif.Value.Second);
				try
				{
					if(isDirectory)
						Directory.SetLastWriteTime(fic, dt);
					else
						File.SetLastWriteTime(fic, dt);
				}
				catch (Exception ex)
				{
                    FMessageBox.Show(param._trad.Get("ErrorUnknown") + " "  + ex.Message, param.delayMessage, MessageBoxIcon.Error);
                    success = false;
				}
			}

			// Built from the dAcces date and the hAcces clock time, as for creation.
			if(chkAttAccess.Checked)
			{
				DateTime dt = new DateTime(dAcces.Value.Year, dAcces.Value.Month, dAcces.Value.Day, hAcces.Value.Hour, hAcces.Value.Minute, hAcces.Value.Second);
				try
				{
					if(isDirectory)
						Directory.SetLastAccessTime(fic, dt);
					else
						File.SetLastAccessTime(fic, dt);
				}
				catch (Exception ex)
				{
                    FMessageBox.Show(param._trad.Get("ErrorUnknown") + " "  + ex.Message, param.delayMessage, MessageBoxIcon.Error);
                    success = false;
				}
			}

			// Read-only is set last so the times above can still be written.
			if((newAtt & FileAttributes.ReadOnly)>0)
			{
				// This second write happens only when ReadOnly is wanted; otherwise the first
				// write already gave the final attributes.
				try
				{
					File.SetAttributes(fic, newAtt);
				}
				catch(Exception ex)
				{
					FMessageBox.Show(param._trad.Get("ErrorUnknown") + " "  + ex.Message, param.delayMessage, MessageBoxIcon.Error);
					success=false;
				}
			}

			//on applique aux sous-dossiers
			if(isDirectory && ckAttrSousDossier.Checked)
			{
				try 
				{
					// Every child gets the same choices through Apply, and child directories
					// recurse further because the subfolder box stays checked. If listing fails,
					// that is counted as a failure, but changes already made stay in place.
					foreach(string sf in Directory.GetFileSystemEntries(fic))
						success&=Apply(sf);
				}
				catch (Exception ex)
				{
                    FMessageBox.Show(param._trad.Get("ErrorUnknown") + " "  + ex.Message, param.delayMessage, MessageBoxIcon.Error);
                    success = false;
				}
			}

			return success;
		}

		/// <summary>
		/// A Checked or Unchecked box is applied as is; an Indeterminate box returns whether this
		/// entry already had the flag.
		/// </summary>
		private static bool Wanted(CheckBox chk, FileAttributes attOrig, FileAttributes flag)
		{
			if(chk.CheckState==CheckState.Indeterminate)
				return (attOrig & flag)>0;
			return chk.Checked;
		}

		/// <summary>
		/// With no date box checked, all three picker pairs are set to the current time. Otherwise
		/// only the pairs whose box is checked are set, all with one shared DateTime.Now value.
		/// </summary>
		private void btnActu_Click(object sender, System.EventArgs e)
		{
			DateTime dt = DateTime.Now;
			if(!chkAttAccess.Checked && !chkAttCreer.Checked && !chkAttModifier.Checked)
			{
				dCreation.Value = DateTime.Now;
				hCreation.Value = DateTime.Now;
				dModif.Value = dCreation.Value;
				hModif.Value = hCreation.Value;
				dAcces.Value = dCreation.Value;
				hAcces.Value = hCreation.Value;
				return;
			}

			if(chkAttCreer.Checked)
			{
				dCreation.Value = dt;
				hCreation.Value = dt;
			}

			if(chkAttModifier.Checked)
			{
				dModif.Value = dt;
				hModif.Value = dt;
			}
			if(chkAttAccess.Checked)
			{
				dAcces.Value = dt;
				hAcces.Value = dt;
			}
		}
	}
}
