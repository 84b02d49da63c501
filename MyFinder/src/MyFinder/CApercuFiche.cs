/*
 * Builds a hidden, fill-docked panel inside the given parent panel that holds a header-less,
 * details-view ListView, and hands that ListView to a CFiche, which fills it through the SetFile
 * overloads. Show and Hide switch the panel's visibility and z-order, and Clear empties the rows.
 * Every control it creates is kept in a list so that Dispose can release them. GetButton makes a
 * toolbar toggle whose Tag marks the Fiche preview type.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using IxlaTra.Mobile;
using IxlaTra.Preview;
using Microsoft.Win32;
using Shell32;
using IxlaTra.Picture;
using IxlaTra.Fichier;
using AxWMPLib;

namespace MyFinder
{
	public class CApercuFiche : IDisposable, IApercu
	{
        private CParam param;

        private ListView listview;
        private CFiche fiche;

        /// <summary>
        /// Holds the panel and the ListView built in the constructor so Dispose can release both;
        /// the CFiche is not in this list.
        /// </summary>
        private List<Control> controls = new List<Control>();

		public CApercuFiche(Panel panelPere, CParam param)
		{
			this.param = param;

            Panel panel = new Panel();
            panel.Parent = panelPere;
            panel.Dock = DockStyle.Fill;
            // The panel starts hidden and only appears once Show is called.
            panel.Visible = false;
            controls.Add(panel);

            listview = new ListView();
            listview.Parent = panel;
            listview.Dock = DockStyle.Fill;
            listview.FullRowSelect = true;
            listview.GridLines = true;
            listview.HeaderStyle = ColumnHeaderStyle.None;
            listview.MultiSelect = false;
            listview.Name = "lvFiche";
            listview.TabStop = false;
            listview.UseCompatibleStateImageBehavior = false;
            listview.View = View.Details;
            listview.Visible = true;
            controls.Add(listview);

            // CFiche is given the ListView it will fill, together with the shared settings.
            fiche = new CFiche(listview, this.param);
		}

        public void Dispose()
        {
            foreach (Control control in controls)
                control.Dispose();
        }

		public ToolStripButton GetButton()
		{
			ToolStripButton toolStripButton1 = new ToolStripButton();
			toolStripButton1.CheckOnClick = true;
			toolStripButton1.DisplayStyle = ToolStripItemDisplayStyle.Image;
			toolStripButton1.Image = Properties.Resources.fiche1.ToBitmap();
			toolStripButton1.ImageTransparentColor = Color.White;
			toolStripButton1.Name = "tbApercuFiche";
			toolStripButton1.Size = new Size(23, 34);
			toolStripButton1.Text = "";
			// The Tag carries the preview type, so a handler receiving this button can tell which
			// preview it selects.
			toolStripButton1.Tag = CApercuEx.TypeApercu.Fiche;
			toolStripButton1.ToolTipText = param._trad.Get("labApercuFiche");
			return toolStripButton1;
		}

        public void Show()
        {
        	// Show and Hide act on the ListView's parent panel, so the whole preview area appears
        	// or disappears at once.
        	listview.Parent.Visible = true;
        	listview.Parent.BringToFront();
        }
        public void Hide()
        {
        	listview.Parent.Visible = false;
        	listview.Parent.SendToBack();
        }

        public void SetFile(TFIC file)
        {
            // The path-based load is tried first, and only if it returns false is the TFIC
            // overload used as a fallback.
            if (!fiche.LoadFiche(file.path))
                fiche.LoadFiche(file);
        }
        public void SetFile(TFIC file, DravolixPocketPc pda)
        {
            fiche.LoadFiche(file.path, pda);
        }
        public void Clear()
        {
            // Only the rows are removed; the ListView and its settings stay in place for the next
            // file.
            listview.Items.Clear();
        }
	}
}
