/*
 * Lets the user build the toolbar's command list in a dialog: the left list is filled from the
 * application's menu, and the right list is filled from _param.lToolbar. Each right-hand row
 * carries its CToolbar.ToolBarCommand in Tag. The add, remove, move and edit handlers change only
 * those rows and tags, and Valider copies them back in display order. The detail fields under the
 * right list show the single selected command, and leaving any of them writes the edited values
 * back into that row's Tag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MyFinder.interfaces;
namespace MyFinder
{
	public partial class FEditToolbar : Form
	{
		#region Variables
		private CParam _param;
		#endregion

		#region Init
		//=========================================================================
		/// <summary>
		/// Constructeur
		/// </summary>
		//=========================================================================
		public FEditToolbar(CParam param, MenuStrip menu)
		{
			// Must run first, because DisableFiche and the loaders below use the designer-created
			// controls.
			InitializeComponent();
			_param = param;
			_param._trad.TraducApply(this);

			// Set after TraducApply, so the translated key "FEditToolbar" is the title that shows.
			this.Text = _param._trad.Get("FEditToolbar");
			_param.skin.SkinApply(this);

			DisableFiche();
			LoadCommandList(menu);
			LoadToolbarCommand();

			// Fits the only column to the list width minus a margin; at the designer widths this
			// gives 189 - 8 = 181 and 295 - 8 = 287.
			lvCommande.Columns[0].Width = lvCommande.Width - 8;
			lvToolbarCommand.Columns[0].Width = lvToolbarCommand.Width - 8;
		}
		//=========================================================================
		/// <summary>
		/// Chargement ddes commandes disponibles
		/// </summary>
		//=========================================================================
		private void LoadCommandList(MenuStrip menu)
		{
			// Without a menu the left list stays empty, but the toolbar list is still loaded.
			if(menu == null)
				return;

			ListViewGroup group = null;
			string groupe = "";
			lvCommande.Items.Clear();

			foreach(ToolStripItem m in menu.Items)
			{
				// A new group starts whenever a top-level menu text differs from the previous one,
				// so two adjacent menus with the same text share one group.
				if(groupe != m.Text)
				{
					group = new ListViewGroup(m.Text);
					lvCommande.Groups.Add(group);
				}
				groupe = m.Text;
				ToolStripMenuItem m1 = m as ToolStripMenuItem;
				if(m1 != null)
				{
					// A top-level item with an action tag is listed, but its row gets no group;
					// only the dropdown entries below are grouped.
					if(m1.Tag != null && m1.Tag is ActionMenu)
					{
						ListCommandItemAdd(m1.Text, (ActionMenu)m1.Tag);
					}
					if(m1.DropDown.Items.Count > 0)
					{
						// Only one dropdown level is scanned; deeper submenus are not listed.
						foreach(ToolStripItem m2 in m1.DropDown.Items)
						{
							if(m2 is ToolStripMenuItem && m2.Tag != null && m2.Tag is ActionMenu)
							{
								ListViewItem li = ListCommandItemAdd(m2.Text, (ActionMenu)m2.Tag);
								li.Group = group;
								// A Decompresser entry is followed by an extra translated
								// ExtraireDans entry, which has no menu item of its own.
								if((ActionMenu)m2.Tag == ActionMenu.Decompresser)
								{
									li = ListCommandItemAdd(_param._trad.Get("miDecompresserDans"), ActionMenu.ExtraireDans);
									li.Group = group;
								}
							}
						}
					}
				}
			}
		}
		//=========================================================================
		/// <summary>
		/// ajoute une commande à la listview
		/// </summary>
		//=========================================================================
		private ListViewItem ListCommandItemAdd(string label, ActionMenu actionMenu)
		{
			// The ActionMenu in Tag is what btEditTbAjouter_Click later casts back to build a
			// toolbar command.
			ListViewItem li = new ListViewItem(label);
			li.Tag = actionMenu;
			lvCommande.Items.Add(li);
			return li;
		}
		//=========================================================================
		/// <summary>
		/// Charge la liste des commandes de la barre d'outils et les affiche
		/// </summary>
		//=========================================================================
		private void LoadToolbarCommand()
		{
			lvToolbarCommand.Items.Clear();
			foreach(CToolbar.ToolBarCommand item in _param.lToolbar)
			{
				ListViewItem li = new ListViewItem();
				if(item.actionMenu == ActionMenu.Separator)
				{
					// Separators show a fixed dash line whatever their stored title is.
					li.Text = "------------";
				}
				else
				{
					li.Text = item.titre;
				}
				if(item.actionMenu == ActionMenu.CommandeExterne)
				{
					// An external command whose executable path does not exist on disk is shaded
					// salmon, but it is still loaded and kept.
					if(!System.IO.File.Exists(item.commande))
					{
						li.BackColor = System.Drawing.Color.Salmon;
					}
				}
				li.Tag = item;
				lvToolbarCommand.Items.Add(li);
			}

		}

		#endregion

		#region Evenement
		//=========================================================================
		/// <summary>
		/// Ajoute un séparateur
		/// </summary>
		//=========================================================================
		private void btEditTbSeparateur_Click(object sender, EventArgs e)
		{
			// The new separator goes just after the selected row when exactly one is selected;
			// otherwise it goes at the end.
			CToolbar.ToolBarCommand bcc = new CToolbar.ToolBarCommand("", "", "------------", "", ActionMenu.Separator);
			ListViewItem li = new ListViewItem(bcc.titre);
			li.Tag = bcc;
			if(lvToolbarCommand.SelectedItems.Count == 1)
			{
				lvToolbarCommand.Items.Insert(lvToolbarCommand.SelectedItems[0].Index + 1, li);
			}
			else
			{
				lvToolbarCommand.Items.Insert(lvToolbarCommand.Items.Count, li);
			}
		}
		//=========================================================================
		/// <summary>
		/// Enlever une commande
		/// </summary>
		//=========================================================================
		private void btEditTbEnlever_Click(object sender, EventArgs e)
		{
			// Removing changes SelectedItems, so the loop keeps taking index 0 until the selection
			// is empty.
			while(lvToolbarCommand.SelectedItems.Count > 0)
			{
				lvToolbarCommand.Items.Remove(lvToolbarCommand.SelectedItems[0]);
			}

		}
		//=========================================================================
		/// <summary>
		/// Ajoute une commande à la liste
		/// </summary>
		//=========================================================================
		private void btEditTbAjouter_Click(object sender, EventArgs e)
		{
			int index = 0;
			if(lvToolbarCommand.SelectedItems.Count == 1)
			{
				// Inserts after a single selected row, or at the end for zero or several selected
				// rows. For example, with the row at index 2 selected and two commands picked,
				// they land at 3 and 4 in their left-list order.
				index = lvToolbarCommand.SelectedItems[0].Index + 1;
			}
			else
			{
				index = lvToolbarCommand.Items.Count;
			}
			foreach(ListViewItem item in lvCommande.SelectedItems)
			{
				ActionMenu actionMenu = (ActionMenu)item.Tag;

				// default(...) followed by field writes only works if ToolBarCommand is a value
				// type; the tooltip starts equal to the title, and command and parameters start
				// empty.
				CToolbar.ToolBarCommand bcc = default(CToolbar.ToolBarCommand);
				bcc.titre = item.Text;
				bcc.actionMenu = actionMenu;
				bcc.tooltips = item.Text;
				bcc.param = "";
				bcc.commande = "";

				ListViewItem li = new ListViewItem(bcc.titre);
				li.Tag = bcc;
				lvToolbarCommand.Items.Insert(index, li);
				index++;
			}

		}
		//=========================================================================
		/// <summary>
		/// Monter d'un cran la commande
		/// </summary>
		//=========================================================================
		private void btEditTbMonter_Click(object sender, EventArgs e)
		{
			if(lvToolbarCommand.SelectedItems.Count > 0)
			{
				// Only the first selected row moves. From the top it wraps to the bottom: with 5
				// rows, index 0 becomes 4, and after the removal that is the end of the 4
				// remaining rows.
				int index = lvToolbarCommand.SelectedItems[0].Index;
				if(index > 0)
				{
					index--;
				}
				else
				{
					index = lvToolbarCommand.Items.Count - 1;
				}
				ListViewItem item = lvToolbarCommand.SelectedItems[0];
				lvToolbarCommand.Items.Remove(item);
				lvToolbarCommand.Items.Insert(index, item);
				// Removing the row drops its selection, so it is reselected to keep the detail
				// fields on it and allow repeated clicks.
				item.Selected = true;
			}
		}
		//=========================================================================
		/// <summary>
		/// Descend d'un cran la commande
		/// </summary>
		//=========================================================================
		private void btEditTbDescendre_Click(object sender, EventArgs e)
		{
			if(lvToolbarCommand.SelectedItems.Count > 0)
			{
				int index = lvToolbarCommand.SelectedItems[0].Index;
				// After the row is removed, inserting at index + 1 puts it one step lower. For
				// example, with 5 rows, index 1 ends at 2, and the last row wraps to index 0.
				if(index < lvToolbarCommand.Items.Count - 1)
				{
					index++;
				}
				else
				{
					index = 0;
				}
				ListViewItem item = lvToolbarCommand.SelectedItems[0];
				lvToolbarCommand.Items.Remove(item);
				lvToolbarCommand.Items.Insert(index, item);
				item.Selected = true;
			}

		}
		//=========================================================================
		/// <summary>
		/// Annuler
		/// </summary>
		//=========================================================================
		private void btEditTbAnnuler_Click(object sender, EventArgs e)
		{
			// _param.lToolbar is not touched here.
			this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Close();
		}
		//=========================================================================
		/// <summary>
		/// Valider
		/// </summary>
		//=========================================================================
		private void btEditTbValider_Click(object sender, EventArgs e)
		{
			// In the editor only this handler writes to _param.lToolbar, replacing its contents in
			// display order. Cancel keeps the previous list because all edits live in the ListView tags.
			_param.lToolbar.Clear();
			foreach(ListViewItem item in lvToolbarCommand.Items)
			{
				// Each Tag holds the latest edits because tbCommande_Leave writes the changed copy
				// back into the Tag.
				CToolbar.ToolBarCommand bcc = (CToolbar.ToolBarCommand)item.Tag;
				_param.lToolbar.Add(bcc);
			}
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.Close();
		}
		//=========================================================================
		/// <summary>
		/// Affiche la fiche d"une commandee
		/// </summary>
		//=========================================================================
		private void lvToolbarCommand_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(lvToolbarCommand.SelectedItems.Count == 1)
			{
				CToolbar.ToolBarCommand bcc = (CToolbar.ToolBarCommand)lvToolbarCommand.SelectedItems[0].Tag;
				// Separators have nothing to edit, so the fields are cleared and disabled.
				if(bcc.actionMenu == ActionMenu.Separator)
				{
					DisableFiche();
					return;
				}
				tbCommandes.Text = bcc.commande;
				tbInfoBull.Text = bcc.tooltips;
				tbParametre.Text = bcc.param;
				tbTitre.Text = bcc.titre;
				if(bcc.actionMenu == ActionMenu.CommandeExterne)
				{
					tbCommandes.Enabled = true;
					tbInfoBull.Enabled = true;
					tbParametre.Enabled = true;
					tbTitre.Enabled = true;
					btCommandeSearch.Enabled = true;
				}
				else
				{
					// Built-in actions only let the title and tooltip be edited; the command path,
					// parameters and browse button stay disabled.
					tbCommandes.Enabled = false;
					tbInfoBull.Enabled = true;
					tbParametre.Enabled = false;
					btCommandeSearch.Enabled = false;
					tbTitre.Enabled = true;
				}

			}
			else
			{
				DisableFiche();
			}
		}
		//=========================================================================
		/// <summary>
		/// Désactive la fiche des commandes
		/// </summary>
		//=========================================================================
		private void DisableFiche()
		{
			tbCommandes.Text = "";
			tbInfoBull.Text = "";
			tbParametre.Text = "";
			tbTitre.Text = "";
			// With tbTitre disabled, tbCommande_Leave ignores any later focus loss, so no Tag is
			// overwritten while no single command is shown.
			tbCommandes.Enabled = false;
			tbInfoBull.Enabled = false;
			tbParametre.Enabled = false;
			tbTitre.Enabled = false;
			btCommandeSearch.Enabled = false;
		}
		//=========================================================================
		/// <summary>
		/// Ajoute une commande personalisée
		/// </summary>
		//=========================================================================
		private void btEditTbCmd_Click(object sender, EventArgs e)
		{
			// Starts with an empty path and parameters, so until a path is filled in, a reopened
			// editor shows this row in salmon.
			CToolbar.ToolBarCommand bcc = new CToolbar.ToolBarCommand("", "", "Commande personalisée", "", ActionMenu.CommandeExterne);
			ListViewItem li = new ListViewItem(bcc.titre);
			li.Tag = bcc;
			if(lvToolbarCommand.SelectedItems.Count == 1)
			{
				lvToolbarCommand.Items.Insert(lvToolbarCommand.SelectedItems[0].Index + 1, li);
			}
			else
			{
				lvToolbarCommand.Items.Insert(lvToolbarCommand.Items.Count, li);
			}
			// Selecting the new row raises SelectedIndexChanged, which fills and enables the
			// fields when it is the only selection.
			li.Selected = true;
		}
		//=========================================================================
		/// <summary>
		/// Chercher une commande extern"
		/// </summary>
		//=========================================================================
		private void btCommandeSearch_Click(object sender, EventArgs e)
		{
			OpenFileDialog of = new OpenFileDialog();
			if(of.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				tbCommandes.Text = of.FileName;
				// The title and tooltip come from the file name without its extension; for
				// example, "C:\Tools\app.exe" gives "app".
				tbTitre.Text = System.IO.Path.GetFileNameWithoutExtension(of.FileName);
				tbInfoBull.Text = tbTitre.Text;
				// Setting Text in code does not raise Leave, so the handler is called directly to
				// store the chosen file; it does not use sender or e.
				tbCommande_Leave(null, null);
			}
			of.Dispose();
			of = null;
		}

		//=========================================================================
		/// <summary>
		/// edition de la zone éditée
		/// </summary>
		//=========================================================================
		private void tbCommande_Leave(object sender, EventArgs e)
		{
			// tbTitre is enabled only while a single non-separator command is shown, so this acts
			// as the guard that an editable row is loaded.
			if(tbTitre.Enabled)
			{
				if(lvToolbarCommand.SelectedItems.Count == 1)
				{
					// Casting Tag yields a copy of the value-type command, so the edits are stored
					// only when they are assigned back into Tag below. All four fields are
					// written, and the disabled ones still hold the values loaded from this Tag.
					CToolbar.ToolBarCommand bcc = (CToolbar.ToolBarCommand)lvToolbarCommand.SelectedItems[0].Tag;
					bcc.commande = tbCommandes.Text;
					bcc.param = tbParametre.Text;
					bcc.titre = tbTitre.Text;
					bcc.tooltips = tbInfoBull.Text;
					lvToolbarCommand.SelectedItems[0].Tag = bcc;

				}
			}
		}
		#endregion
	}
}
