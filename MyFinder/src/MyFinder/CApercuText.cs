/*
 * Shows a file as plain text in a read-only-by-default RichTextBox, inside a fill-docked panel
 * with a bottom toolbar holding one save button. A local file of up to 1 << 20 bytes (1,048,576)
 * loads whole and becomes editable, and its path is kept in the box's Tag. A larger local file
 * shows only its first 60 lines followed by "..." and stays read-only. Content from a PDA stream
 * or a zip entry loads read-only under the same size limit, or is replaced by a message. Each
 * completed SetFile shows the toolbar only when the text is editable, and Save_Click writes back
 * to the path kept in Tag.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Drawing;

using IxlaTra.Fichier;
using IxlaTra.Mobile;

namespace MyFinder {
	public class CApercuText : IDisposable, IApercu {
		private CParam param;
		private RichTextBox control;
		private ToolStrip toolbar;
		private ToolStripButton buttonSave;

		/// <summary>
		/// Lists the controls for Dispose; buttonSave is a ToolStripItem rather than a Control, so
		/// Dispose releases it separately.
		/// </summary>
		private List<Control> controls = new List<Control>();

		public CApercuText(Panel panelPere, CParam param) {
			this.param = param;

			Panel panel = new Panel();
			panel.Parent = panelPere;
			panel.Dock = DockStyle.Fill;
			panel.Visible = false;
			controls.Add(panel);

			control = new RichTextBox();
			control.BackColor = Color.White;
			control.Dock = DockStyle.Fill;
			control.Name = "rtLog";
			control.ReadOnly = true;
			control.ShortcutsEnabled = false;
			control.TabStop = false;
			control.Text = "";
			// A fixed-width font with wrapping off keeps columns aligned and each file line on a
			// single line of the box.
			control.Font = new Font("Lucida Console", 10F);
			control.WordWrap = false;
			control.Parent = panel;
			control.Visible = true;
			controls.Add(control);

			toolbar = new ToolStrip();
			toolbar.GripStyle = ToolStripGripStyle.Hidden;
			toolbar.TabStop = false;
			toolbar.Dock = DockStyle.Bottom;
			toolbar.ImageScalingSize = new System.Drawing.Size(20, 20);
			toolbar.Height = 24;
			toolbar.Name = "tbAction";
			toolbar.Parent = panel;
			controls.Add(control);

			// 
			// buttonSave
			// 
			buttonSave = new ToolStripButton();
			buttonSave.CheckOnClick = false;
			buttonSave.DisplayStyle = ToolStripItemDisplayStyle.Image;
			buttonSave.Image = global::MyFinder.Properties.Resources.saveHS;
			buttonSave.ImageTransparentColor = Color.Magenta;
			buttonSave.Name = "tbTextSave";
			buttonSave.Size = new Size(16, 16);
			buttonSave.ToolTipText = this.param._trad.Get("labSaveModif");
			buttonSave.Click += new EventHandler(Save_Click);
			toolbar.Items.Add(buttonSave);
		}

		public void Dispose() {
			foreach (Control c in controls) {
				c.Dispose();
			}
			buttonSave.Dispose();
		}

		public ToolStripButton GetButton() {
			// ApercuTexte
			ToolStripButton butApercuTexte = new ToolStripButton();
			butApercuTexte.CheckOnClick = true;
			butApercuTexte.DisplayStyle = ToolStripItemDisplayStyle.Image;
			butApercuTexte.Image = global::MyFinder.Properties.Resources.document_texte.ToBitmap();
			butApercuTexte.ImageTransparentColor = Color.White;
			butApercuTexte.Name = "tbApercuTexte";
			butApercuTexte.Size = new System.Drawing.Size(23, 34);
			butApercuTexte.Text = "";
			butApercuTexte.Tag = (object)CApercuEx.TypeApercu.Texte;
			butApercuTexte.ToolTipText = param._trad.Get("labApercuTexte");
			return butApercuTexte;
		}

		/// <summary>Affiche le composant</summary>
		public void Show() {
			// Acting on the parent panel shows or hides the text box and its toolbar together.
			control.Parent.Visible = true;
			control.Parent.BringToFront();
		}

		/// <summary>Cache le composant</summary>
		public void Hide() {
			control.Parent.Visible = false;
			control.Parent.SendToBack();
		}

		public void SetFile(TFIC file) {
			// charge l'aperçu
			try {
				// A missing file returns before the final toolbar line, so the toolbar keeps
				// whatever visibility it had before.
				if (!File.Exists(file.path)) return;

				FileInfo fi = new FileInfo(file.path);
				// The comparison is inclusive, so a file of exactly 1,048,576 bytes still loads
				// whole and editable.
				if (fi.Length <= (1 << 20)) {
					// fichier de moins d'1 Mo
					control.LoadFile(file.path, RichTextBoxStreamType.PlainText);
					control.ShortcutsEnabled = true;
					control.ReadOnly = false;
					control.Enabled = true;
					// Tag keeps the path that Save_Click writes back to; the large-file branch
					// clears it to "".
					control.Tag = file.path;
				} else {
					// fichier de plus d'1 Mo
					control.Clear();
					control.Text = "";
					control.ReadOnly = true;
					control.Enabled = true;
					control.Tag = "";
					// Reads in Encoding.Default, the same encoding Save_Click writes with.
					using (StreamReader sr = new StreamReader(file.path, Encoding.Default)) {
						string line = "";
						int cpt = 60;
						while ((line = sr.ReadLine()) != null) {
							// ajoute une ligne
							control.Text += line + System.Environment.NewLine;
							cpt--;
							if (cpt <= 0) break; // 60 lignes max
						}
						control.Text += "...";
					}
				}
			} catch (Exception ex) {
				control.Clear();
				control.Text = ex.Message;
				control.ReadOnly = true;
				control.Enabled = true;
			}

			// The save toolbar appears only after a whole local file has loaded, since that is the
			// only path that clears ReadOnly.
			toolbar.Visible = !control.ReadOnly;
		}

		public void SetFile(TFIC file, DravolixPocketPc pda) {
			// charge l'aperçu
			Stream ms = null;
			try {
				// Resetting Tag first leaves no stale local path behind, because this content is
				// never saved.
				control.Tag = "";
				ms = pda.GetStream(file.path);
				if (ms.Length <= (1 << 20)) {
					// fichier de moins d'1 Mo
					control.LoadFile(ms, RichTextBoxStreamType.PlainText);
					control.ShortcutsEnabled = true;
					control.ReadOnly = true;
					control.Enabled = true;
				} else {
					// fichier de plus d'1 Mo
					control.Clear();
					control.Text = "Le fichier est trop volumineux.";
					control.ReadOnly = true;
					control.Enabled = false;
				}
			} catch {
				control.Clear();
				control.ReadOnly = true;
				control.Enabled = false;
			} finally {
				if (ms != null) ms.Close();
				ms = null;
			}
			toolbar.Visible = false;
		}

		public void SetFile(TFIC file, DravolixZip zip) {
			// charge l'aperçu
			Stream ms = null;
			try {
				// Same flow as the PDA overload, except the stream is an extracted zip entry.
				control.Tag = "";
				ms = zip.ExtractItemToStream(file.path);
				if (ms.Length <= (1 << 20)) {
					// fichier de moins d'1 Mo
					control.LoadFile(ms, RichTextBoxStreamType.PlainText);
					control.ShortcutsEnabled = true;
					control.ReadOnly = true;
					control.Enabled = true;
				} else {
					// fichier de plus d'1 Mo
					control.Clear();
					control.Text = "Le fichier est trop volumineux.";
					control.ReadOnly = true;
					control.Enabled = false;
				}
			} catch {
				control.Clear();
				control.ReadOnly = true;
				control.Enabled = false;
			} finally {
				if (ms != null) ms.Close();
				ms = null;
			}
			toolbar.Visible = false;
		}

		/// <summary>Efface le contenu de l'aperçu</summary>
		public void Clear() {
			control.Text = "";
			control.Tag = null;
			// The toolbar is hidden, so cleared content can't be saved.
			toolbar.Visible = false;
		}

		/// <summary>enregistre la modification du fichier</summary>
		private void Save_Click(object sender, EventArgs e) {
			// Sauve le fichier -----------
			try {
				// If Tag were null, ToString throws, and the catch below reports the error instead
				// of writing anything.
				string nomCour = control.Tag.ToString();
				// Written in the default encoding SetFile reads with, without a byte order mark:
				// Mono's plain-text SaveFile writes ASCII and turns accented letters into "?".
				File.WriteAllBytes(nomCour, Encoding.Default.GetBytes(control.Text.Replace("\n", Environment.NewLine)));
			} catch (Exception ex) {
				// Traces du message ---
				FMessageBox.Show(param._trad.Get("ErrorUnknown") + " " + ex.Message, param.delayMessage, MessageBoxIcon.Error);
			}
		}
	}
}
