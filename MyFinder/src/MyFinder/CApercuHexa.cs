/*
 * Shows a file as a hex dump inside a panel that fills the parent panel given to the constructor
 * and starts hidden, with the hex viewer built inside that panel. The host takes a checkable
 * toolbar button from GetButton, switches the panel on and off with Show and Hide, and passes
 * files to SetFile. Only the overload taking a bare file loads anything. Every control created is
 * kept in one list so that Dispose releases them together.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using IxlaTra.Fichier;

using System.Drawing;
using IxlaTra.Mobile;
using MyFinder.Properties;

namespace MyFinder {
	public class CApercuHexa : IDisposable, IApercu {
		private CParam param;
		private Panel control;
		private DravolixHexaPreview hexa;
		/// <summary>
		/// Holds the panel and the viewer so Dispose can release both, which means
		/// DravolixHexaPreview must itself be a Control.
		/// </summary>
		private List<Control> controls = new List<Control>();

		public CApercuHexa(Panel panelPere, CParam param) {
			this.param = param;

			control = new Panel();
			control.Parent = panelPere;
			control.Dock = DockStyle.Fill;
			control.Visible = false;
			controls.Add(control);

			hexa = new DravolixHexaPreview(control);
			controls.Add(hexa);
		}

		public void Dispose() {
			foreach (Control c in controls) {
				c.Dispose();
			}
		}

		public ToolStripButton GetButton() {
			// ApercuHexa
			ToolStripButton butApercuHexa = new ToolStripButton();
			butApercuHexa.CheckOnClick = true;
			butApercuHexa.DisplayStyle = ToolStripItemDisplayStyle.Image;
			butApercuHexa.Image = global::MyFinder.Properties.Resources.hexa.ToBitmap();
			butApercuHexa.ImageTransparentColor = Color.Magenta;
			butApercuHexa.Name = "tbApercuHexa";
			butApercuHexa.Size = new Size(23, 34);
			butApercuHexa.Text = "";
			// The Tag carries the preview kind, so the button can be matched back to this preview.
			butApercuHexa.Tag = (object)CApercuEx.TypeApercu.Hexa;
			butApercuHexa.ToolTipText = param._trad.Get("labApercuHexa");
			return butApercuHexa;
		}

		/// <summary>Affiche le composant d'aperçu</summary>
		public void Show() {
			control.Visible = true;
			// Bringing the panel to the front puts it above any other fill-docked preview in the
			// same parent.
			control.BringToFront();
		}

		/// <summary>Cache le composant d'aperçu</summary>
		public void Hide() {
			control.Visible = false;
			control.SendToBack();
		}

		public void SetFile(TFIC file) {
			// charge l'aperçu
			hexa.LoadFile(file.path);
		}

		public void SetFile(TFIC file, DravolixZip zip) {
		}

		public void SetFile(TFIC file, DravolixPocketPc pda) {
		}

		public void Clear() {
		}
	}
}
