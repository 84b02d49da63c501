/*
 * Builds a read-only list of keyboard shortcuts from the application's menu bar. The constructor
 * fills the list first, then hands the form to the skin and translation objects, and finally sets
 * the title from the translation table. LoadCommandList walks the top-level menu items and their
 * direct drop-down items, grouping rows by top-level text. Rows are added through the two
 * ListCommandItemAdd overloads, which put the shortcut in the first column and the label in the
 * second. A few fixed rows are inserted for shortcuts that have no menu entry of their own.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using MyFinder.interfaces;

namespace MyFinder
{
/// <summary>
/// Description résumée de FShortcut.
/// </summary>
public class FShortcut : System.Windows.Forms.Form
{
	private System.Windows.Forms.ListView lv;
	private System.Windows.Forms.ColumnHeader raccourci;
	private System.Windows.Forms.ColumnHeader signifation;
	/// <summary>
	/// Variable nécessaire au concepteur.
	/// </summary>
	private System.ComponentModel.Container components = null;

	/// <summary>
	/// The title is set last, so it replaces the designer text "Raccourcis clavier" after the
	/// translation pass has run.
	/// </summary>
	public FShortcut(CParam param,MenuStrip menu) {
		InitializeComponent();
		LoadShortcut(param,menu);
		param.skin.SkinApply(this);
		param._trad.TraducApply(this);

		this.Text=param._trad.Get("FShortcut");
	}


	/// <summary>
	/// Trims both strings and files the row under the group whose key equals groupe; the first
	/// column gets nom, the second desc.
	/// </summary>
	private void ListVitemAdd(string nom,string desc,string groupe)
	{
		ListViewItem lvitem = new ListViewItem(nom.Trim());
		lvitem.SubItems.Add(desc.Trim());
		lvitem.Group=lv.Groups[groupe];
		lv.Items.Add(lvitem);
	}

	/// <summary>
	/// param is not read here; only the menu is forwarded.
	/// </summary>
	private void LoadShortcut(CParam param,MenuStrip menu) {
		LoadCommandList(menu);
	}

	private void LoadCommandList(MenuStrip menu) {
		if (menu==null) return;
		// group stays null until a top-level item with non-empty text is met, because prec starts
		// as "". Rows added before that get no group, which ListCommandItemAdd allows.
		ListViewGroup group=null;
		string prec="";
		lv.Items.Clear();
		foreach(ToolStripItem item in menu.Items)
		{
			// A new group is made only when the text differs from the previous top-level item.
			// Consecutive items with the same text share one group, while the same text appearing
			// later gets a second group.
			if (prec!=item.Text) {
				group= new ListViewGroup(item.Text);
				lv.Groups.Add(group);
			}
			prec=item.Text;

			if (item is ToolStripMenuItem)
			{
				// A top-level item gets its own row only when its Tag is an ActionMenu and it has
				// a shortcut.
				if (item.Tag!=null && (item.Tag is ActionMenu)) {
					ListCommandItemAdd(item.Text,(ToolStripMenuItem) item,group);
				}

				// Only one level of drop-down is walked; items nested deeper are not listed.
				if (((ToolStripMenuItem)item).DropDown.Items.Count>0)
				{
					foreach(ToolStripItem itemsub in ((ToolStripMenuItem)item).DropDown.Items)
					{
						if ((itemsub is ToolStripMenuItem) && (itemsub.Tag!=null) && (itemsub.Tag is ActionMenu)) {
							// These fixed rows are added before the row for miActualiser itself,
							// so they appear just above it in the same group.
							if (itemsub.Name=="miActualiser") {
								ListCommandItemAdd("Lecteur précédent","ALT+PGUP",group);
								ListCommandItemAdd("Lecteur suivant","ALT+PGDOWN",group);
								ListCommandItemAdd("Ouvrir dossier favoris n°1","CTRL+1",group);
								ListCommandItemAdd("Ouvrir dossier favoris n°2","CTRL+2",group);
								ListCommandItemAdd("Ouvrir dossier favoris n°3","CTRL+3",group);
								ListCommandItemAdd("Ouvrir dossier favoris n°4","CTRL+4",group);
								ListCommandItemAdd("Ouvrir dossier favoris n°5","CTRL+5",group);
								ListCommandItemAdd("Ouvrir dossier favoris n°6","CTRL+6",group);
								ListCommandItemAdd("Ouvrir dossier favoris n°7","CTRL+7",group);
								ListCommandItemAdd("Ouvrir dossier favoris n°8","CTRL+8",group);
								ListCommandItemAdd("Ouvrir dossier favoris n°9","CTRL+9",group);
								ListCommandItemAdd("Se placer dans la zone filtre","*",group);
								ListCommandItemAdd("Enlever le filtre","CTRL+*",group);
								ListCommandItemAdd("Activer le filtre n°1","CTRL+ALT+1",group);
								ListCommandItemAdd("Activer le filtre n°2","CTRL+ALT+2",group);
								ListCommandItemAdd("Activer le filtre n°3","CTRL+ALT+3",group);
								ListCommandItemAdd("Activer le filtre n°4","CTRL+ALT+4",group);
								ListCommandItemAdd("Activer le filtre n°5","CTRL+ALT+5",group);
								ListCommandItemAdd("Activer le filtre n°6","CTRL+ALT+6",group);
								ListCommandItemAdd("Activer le filtre n°7","CTRL+ALT+7",group);
								ListCommandItemAdd("Activer le filtre n°8","CTRL+ALT+8",group);
								ListCommandItemAdd("Activer le filtre n°9","CTRL+ALT+9",group);
							}

							if (itemsub.Name=="miRedimensionColonne") {
								ListCommandItemAdd("Déplacer le séparateur de panneau vers la gauche","SHIFT+ALT+FLECHE GAUCHE",group);
								ListCommandItemAdd("Déplacer le séparateur de panneau vers la droite","SHIFT+ALT+FLECHE DROITE",group);
							}

							ListCommandItemAdd(itemsub.Text,(ToolStripMenuItem)itemsub,group);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Puts raccourci in the first column and label in the second, the reverse of the argument
	/// order, to match the column widths of 140 and 400.
	/// </summary>
	private ListViewItem ListCommandItemAdd(string label,string raccourci,ListViewGroup group) {
		ListViewItem item=new ListViewItem(raccourci);
		item.SubItems.Add(label);
		if (group!=null) item.Group=group;
		lv.Items.Add(item);
		return item;
	}

	private ListViewItem ListCommandItemAdd(string label,ToolStripMenuItem menu,ListViewGroup group) {
		// ShortcutKeyDisplayString takes precedence. Otherwise the key combination is formatted
		// with the invariant culture, so Keys.Control|Keys.F gives "Ctrl+F" whatever the user's
		// language.
		string rac=menu.ShortcutKeyDisplayString;
		if (string.IsNullOrEmpty(rac)) {
			KeysConverter converter = new KeysConverter();
			rac=menu.ShortcutKeys==Keys.None ? "" : converter.ConvertToString(null,System.Globalization.CultureInfo.InvariantCulture,menu.ShortcutKeys);
		}
		// Keys.None gives an empty string, so items without a shortcut are skipped and null is
		// returned.
		if (rac!="None" && rac!="") {
			return ListCommandItemAdd(label,rac,group);
		}
		return null;
	}

	/// <summary>
	/// Nettoyage des ressources utilisées.
	/// </summary>
	protected override void Dispose( bool disposing )
	{
		if( disposing )
		{
			if(components != null)
			{
				components.Dispose();
			}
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
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FShortcut));
		this.lv = new System.Windows.Forms.ListView();
		this.raccourci = new System.Windows.Forms.ColumnHeader();
		this.signifation = new System.Windows.Forms.ColumnHeader();
		this.SuspendLayout();
		// 
		// lv
		// 
		this.lv.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																			 this.raccourci,
																			 this.signifation});
		this.lv.Dock = System.Windows.Forms.DockStyle.Fill;
		this.lv.FullRowSelect = true;
		this.lv.GridLines = true;
		this.lv.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
		this.lv.Location = new System.Drawing.Point(3, 3);
		this.lv.Name = "lv";
		this.lv.Size = new System.Drawing.Size(562, 584);
		this.lv.TabIndex = 0;
		this.lv.UseCompatibleStateImageBehavior = false;
		this.lv.View = System.Windows.Forms.View.Details;
		// 
		// raccourci
		// 
		this.raccourci.Width = 140;
		// 
		// signifation
		// 
		this.signifation.Width = 400;
		// 
		// FShortcut
		// 
		this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
		this.ClientSize = new System.Drawing.Size(568, 590);
		this.Controls.Add(this.lv);
		this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
		this.Name = "FShortcut";
		this.Padding = new System.Windows.Forms.Padding(3);
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = "Raccourcis clavier";
		this.ResumeLayout(false);

	}
	#endregion
}
}
