/*
 * Drives a file preview area inside a host panel: a toolbar holds one button per preview view
 * (record, image, text, hex), plus buttons to turn the preview off, to lock it, and to grow or
 * shrink the panel. Clicking a view button, or calling Apercu with a new file, goes through Show.
 * Show ticks the matching button and shows that view. It then loads the selected file from a zip
 * archive, a mobile device or plain storage. The host panel's Tag holds a bool that is true while
 * the panel is open; ShowToolbar and ReduceToolbar are the only code that flips it. While locked,
 * new files are ignored and the current preview stays.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using IxlaTra.Fichier;
using IxlaTra.Mobile;

namespace MyFinder
{
    #region Declaration
    /// <summary>
    /// Owns the toolbar and its buttons through the controls and buttons lists, and frees them in
    /// Dispose; the four view objects receive the same panel and settings.
    /// </summary>
    public class CApercuEx: IDisposable
    {
	    #region Private variables

	    private CParam				param;
	    /// <summary>
	    /// Host panel whose Dock decides whether sizes below act on Height (Bottom) or Width (any
	    /// other dock), and whose Tag stores the open/closed flag.
	    /// </summary>
	    private Panel				panelPere;
	    private CApercuFiche		apercuFiche;
	    private CApercuImage		apercuImage;
	    private CApercuText			apercuText;
	    private CApercuHexa			apercuHexa;
	    /// <summary>
	    /// File last given to Apercu or ApercuFromMobile, reloaded by each Show call.
	    /// </summary>
	    private TFIC				ficSelected;
	    /// <summary>
	    /// Only the toolbar is added here, so Dispose frees it together with the buttons.
	    /// </summary>
	    private List<Control>		controls = new List<Control>();
	    private TypeApercu			typeApercuSelected = TypeApercu.Desactive;
	    /// <summary>
	    /// When true, the Apercu methods return without touching ficSelected, so the preview keeps
	    /// showing the earlier file.
	    /// </summary>
	    private bool				locked;
	    private ToolStrip			toolbar;
	    private CFileList.TOnglet	typeOnglet;
	    /// <summary>
	    /// Every item added here is a ToolStripButton, which lets Check and GetButton loop over it
	    /// typed as ToolStripButton.
	    /// </summary>
	    List<ToolStripItem>			buttons = new List<ToolStripItem>();
	    /// <summary>
	    /// Size to restore when the panel reopens; holds a height or a width depending on the dock,
	    /// and starts at 200 until ReduceToolbar saves a real size.
	    /// </summary>
	    int							lastHeight = 200;
	    private ToolStripButton buttonUp;
	    private ToolStripButton buttonDown;

	    #endregion
	    #region Public variables

	    public bool Visible
	    {
		    get { return toolbar.Visible; }
	    }

	    public CFileList.TOnglet TypeOnglet
	    {
		    get { return typeOnglet; }
		    set { typeOnglet = value; }
	    }
	    public TFIC FicSelected
	    {
		    get { return ficSelected; }
		    set { ficSelected = value; }
	    }

	    public bool Locked
	    {
		    get
		    {
			    return locked;
		    }
		    set
		    {
			    locked = value;
		    }
	    }

	    public TypeApercu ApercuSelected
	    {
		    get { return typeApercuSelected; }
		    set { typeApercuSelected = value; }
	    }
	    /// <summary>
	    /// Desactive is -1, so the other values count from 0 (Texte 0, Image 1, Fiche 2, Hexa 3).
	    /// Multimedia, PreviewHandler and Log have no branch in Show, so selecting them only
	    /// updates the check marks and the active flag.
	    /// </summary>
	    public enum TypeApercu
	    {
		    Desactive = -1,
		    Texte,
		    Image,
		    Fiche,
		    Hexa,
		    Multimedia,
		    PreviewHandler,
        Log
	    }

	    #endregion
	    #endregion
	    #region Constructeur Destructeur

	    public CApercuEx(Panel panelPere, CParam param)
	    {
		    this.panelPere      = panelPere;
		    // Tag must hold a bool before any ShowToolbar call, since ShowToolbar casts it with
		    // (bool); false marks the panel as closed.
		    panelPere.Tag       = false;
		    this.param          = param;

		    // Init must run first, because ReduceToolbar reads toolbar and the up/down buttons
		    // that Init creates.
		    Init();
		    if (!this.param.apercuVisible)
		    {
			    ReduceToolbar();
			    Check(TypeApercu.Desactive);
		    }
	    }

	    public void Dispose()
	    {
		    Dispose(true);
		    GC.SuppressFinalize(this);
	    }

	    // Dispose(bool disposing) exécute la logique de nettoyage réelle.
	    protected virtual void Dispose(bool disposing)
	    {
		    // The finalizer passes false, so controls are disposed only on an explicit Dispose
		    // call, never during garbage collection.
		    if (disposing)
		    {
			    // Libérer les ressources managées
			    foreach (Control c in controls)
				    c.Dispose();
			    controls.Clear();
			    foreach (ToolStripItem tsb in buttons)
				    tsb.Dispose();
			    buttons.Clear();
		    }
	    }

	    // Utiliser C# destructor syntax pour l'implémentation du Garbage Collection.
	    // Cela revient à remplacer la méthode Finalize.
	    ~CApercuEx()
	    {
		    // Ne pas changer ceci. Changez Dispose(bool disposing) pour nettoyer votre code.
		    Dispose(false);
	    }

	    #endregion
	    #region Methodes

	    /// <summary>
	    /// Creates the toolbar, asks each view for its button, and adds them in order: record,
	    /// image, text, hex, off, then lock, up and down on the right.
	    /// </summary>
	    public void Init()
	    {
		    ToolStripButton	tsb = null;

		    toolbar                 = new ToolStrip();
		    toolbar.GripStyle       = ToolStripGripStyle.Hidden;
		    toolbar.TabStop         = false;
		    // The toolbar docks across the top when the panel sits at the bottom, and down the
		    // left side otherwise.
		    toolbar.Dock            = (panelPere.Dock == DockStyle.Bottom ? DockStyle.Top : DockStyle.Left);
		    toolbar.ImageScalingSize= new Size(24, 24);
		    toolbar.Height          = 34;
		    toolbar.Width          = 34;
		    toolbar.Name            = "tbApercu";
		    toolbar.Parent          = panelPere;
		    toolbar.BackColor       = param.gradientStartColor;
		    toolbar.RenderMode      = ToolStripRenderMode.System;

		    apercuFiche             = new CApercuFiche(panelPere, param);
		    tsb						= apercuFiche.GetButton();
		    tsb.Click				+= new EventHandler(button_Click);
		    toolbar.Items.Add(tsb);
		    buttons.Add(tsb);

		    apercuImage             = new CApercuImage(panelPere, param);
		    tsb						= apercuImage.GetButton();
		    tsb.Click				+= new EventHandler(button_Click);
		    toolbar.Items.Add(tsb);
		    buttons.Add(tsb);

		    apercuText              = new CApercuText(panelPere, param);
		    tsb						= apercuText.GetButton();
		    tsb.Click				+= new EventHandler(button_Click);
		    toolbar.Items.Add(tsb);
		    buttons.Add(tsb);

		    apercuHexa              = new CApercuHexa(panelPere, param);
		    tsb						= apercuHexa.GetButton();
		    tsb.Click				+= new EventHandler(button_Click);
            toolbar.Items.Add(tsb);
            buttons.Add(tsb);

		    // The off button starts checked, matching the initial Desactive selection. Its Tag
		    // sends it through button_Click like the view buttons.
		    tsb						= new ToolStripButton();
            tsb.Checked = true;
            tsb.CheckOnClick = true;
            tsb.CheckState = CheckState.Checked;
            tsb.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsb.Image = MyFinder.Properties.Resources.supprimer1.ToBitmap();
            tsb.ImageTransparentColor = Color.Magenta;
            tsb.Name = "tbApercuDesactive";
            tsb.Size = new Size(23, 22);
            tsb.Text = "";
            tsb.ToolTipText = param._trad.Get("labApercuInactif");
		    tsb.Tag					= TypeApercu.Desactive;
		    tsb.Click				+= new EventHandler(button_Click);
		    toolbar.Items.Add(tsb);
		    buttons.Add(tsb);

		    // The lock button has no Tag, so Check and GetButton skip it; its own handler keeps
		    // its checked state.
		    tsb						= new ToolStripButton();
		    tsb.DisplayStyle		= ToolStripItemDisplayStyle.Image;
		    tsb.Image = MyFinder.Properties.Resources.decrypted;
		    tsb.ImageTransparentColor = Color.Magenta;
		    tsb.Name				= "tbApercuLocked";
		    tsb.Size				= new Size(23, 22);
		    tsb.Text				= "";
		    tsb.ToolTipText			= param._trad.Get("labApercuVerrouille");
		    tsb.Checked				= false;
            tsb.Click += new EventHandler(buttonLocked_Click);
            tsb.Alignment = ToolStripItemAlignment.Right;
            toolbar.Items.Add(tsb);
            buttons.Add(tsb);

            // The up and down buttons also have no Tag; they are shown only while the panel is
            // open.
            buttonUp = new ToolStripButton();
            buttonUp.DisplayStyle   = ToolStripItemDisplayStyle.Image;
            buttonUp.Image = menuIcon.FillUpHS;
            buttonUp.ImageTransparentColor = Color.Magenta;
            buttonUp.Name = "tbApercuUp";
            buttonUp.Size = new Size(23, 22);
            buttonUp.Text = "";
            buttonUp.Checked = false;
            buttonUp.Alignment = ToolStripItemAlignment.Right;
            buttonUp.Click += new EventHandler(buttonUp_Click);
            toolbar.Items.Add(buttonUp);
            buttons.Add(buttonUp);

            buttonDown = new ToolStripButton();
            buttonDown.DisplayStyle = ToolStripItemDisplayStyle.Image;
            buttonDown.Image = menuIcon.FillDownHS;
            buttonDown.ImageTransparentColor = Color.Magenta;
            buttonDown.Name = "tbApercuDown";
            buttonDown.Size = new Size(23, 22);
            buttonDown.Text = "";
            buttonDown.Checked = false;
            buttonDown.Alignment = ToolStripItemAlignment.Right;
            buttonDown.Click += new EventHandler(buttonDown_Click);
            toolbar.Items.Add(buttonDown);
            buttons.Add(buttonDown);

            controls.Add(toolbar);
        }

	    /// <summary>
	    /// The Tag cast assumes view buttons carry a TypeApercu. Choosing a view first reopens the
	    /// panel, while the off button collapses it through Show.
	    /// </summary>
	    private void button_Click(object sender, EventArgs e)
	    {
		    ToolStripButton tsb			= sender as ToolStripButton;

		    if (tsb.Tag != null)
		    {
			    TypeApercu typeApercu   = (TypeApercu)tsb.Tag;

			    if (typeApercu == TypeApercu.Desactive)
			    {
				    Show(TypeApercu.Desactive);
			    }
			    else
			    {
				    ShowToolbar();
				    Show(typeApercu);
			    }
		    }
	    }

        /// <summary>
        /// Grows the panel by half of the parent's space it does not yet use. Example: parent
        /// height 600, panel 200, so 400 is free and the panel becomes 400; a second click makes it
        /// 500.
        /// </summary>
        private void buttonUp_Click(object sender, EventArgs e)
        {
            if (panelPere.Dock == DockStyle.Bottom)
            {
                int largeurParent = panelPere.Parent.Height;
                int largeurRestante = panelPere.Height;
                int largeurVolee = largeurParent - largeurRestante;
                panelPere.Height += largeurVolee / 2;
            }
            else
            {
                int LargeurParent = panelPere.Parent.Width;
                int LargeurRestante = panelPere.Width;
                int LargeurVolee = LargeurParent - LargeurRestante;
                panelPere.Width += LargeurVolee / 2;
            }
        }

        /// <summary>
        /// Halves the panel but never below 100. Example: 300 becomes 150, 180 becomes 100 because
        /// 90 is not above 100, and 100 or less is left unchanged.
        /// </summary>
        private void buttonDown_Click(object sender, EventArgs e)
        {
            if (panelPere.Dock == DockStyle.Bottom)
            {
                if (panelPere.Height > 100)
                {
                    if (panelPere.Height / 2 > 100)
                    {
                        panelPere.Height /= 2;
                    }
                    else
                        panelPere.Height = 100;
                }
            }
            else
            {
                if (panelPere.Width > 100)
                {
                    if (panelPere.Width / 2 > 100)
                    {
                        panelPere.Width /= 2;
                    }
                    else
                        panelPere.Width = 100;
                }
            }
        }

        /// <summary>
        /// Toggles the check state by hand, then mirrors it into locked and swaps the icon to show
        /// the lock state.
        /// </summary>
        private void buttonLocked_Click(object sender, EventArgs e)
	    {
		    ToolStripButton tsb		= sender as ToolStripButton;
		    tsb.Checked             = !tsb.Checked;
		    locked                  = tsb.Checked;
		    if (locked)
                tsb.Image = MyFinder.Properties.Resources.encrypted;
		    else
                tsb.Image = MyFinder.Properties.Resources.decrypted;
	    }

	    /// <summary>
	    /// Works like a radio group: the one tagged button matching type is checked and every other
	    /// tagged button is cleared.
	    /// </summary>
	    public void Check(TypeApercu type)
	    {
		    typeApercuSelected = type;
		    foreach (ToolStripButton tsb in buttons)
		    {
			    if (tsb.Tag != null)
			    {
				    if ((TypeApercu)tsb.Tag == type)
					    tsb.Checked = true;
				    else
					    tsb.Checked = false;
			    }
		    }
	    }

	    /// <summary>
	    /// Returns the first button tagged with type, or null if none matches.
	    /// </summary>
	    private ToolStripButton GetButton(TypeApercu type)
	    {
		    foreach (ToolStripButton tsb in buttons)
		    {
			    if (tsb.Tag != null)
				    if ((TypeApercu)tsb.Tag == type)
					    return tsb;
		    }
		    return null;
	    }

	    #region Show

	    /// <summary>
	    /// zip takes priority over pda; with neither, the file is read directly. Any exception from
	    /// the views is swallowed, so a failed load leaves the selection and check marks already
	    /// updated.
	    /// </summary>
	    public void Show(TypeApercu type, DravolixZip zip, DravolixPocketPc pda)
	    {
		    try
		    {
			    typeApercuSelected				= type;
			    Check(type);
			    // Stores whether a preview is on in the shared settings, so any other code reading
			    // param.apercuActif sees the latest choice.
			    param.apercuActif               = (type != TypeApercu.Desactive);
			    switch (type)
			    {
				    #region TypeApercu.Fiche
				    case TypeApercu.Fiche:
					    apercuFiche.Show();
					    if (zip != null)
						    apercuFiche.SetFile(ficSelected);
					    else if (pda != null)
						    apercuFiche.SetFile(ficSelected, pda);
					    else
						    apercuFiche.SetFile(ficSelected);
					    break;
				    #endregion
				    #region TypeApercu.Image
				    case TypeApercu.Image:
					    apercuImage.Show();
					    if (zip != null)
						    apercuImage.SetFile(ficSelected, zip);
					    else if (pda != null)
						    apercuImage.SetFile(ficSelected, pda);
					    else
						    apercuImage.SetFile(ficSelected);
					    break;
				    #endregion
				    #region TypeApercu.Texte
				    case TypeApercu.Texte:
					    apercuText.Show();
					    if (zip != null)
						    apercuText.SetFile(ficSelected, zip);
					    else if (pda != null)
						    apercuText.SetFile(ficSelected, pda);
					    else
						    apercuText.SetFile(ficSelected);
					    break;
				    #endregion
				    #region TypeApercu.Hexa
				    case TypeApercu.Hexa:
					    apercuHexa.Show();
					    if (zip != null)
						    apercuHexa.SetFile(ficSelected, zip);
					    else if (pda != null)
						    apercuHexa.SetFile(ficSelected, pda);
					    else
						    apercuHexa.SetFile(ficSelected);
					    break;
				    #endregion
				    #region Desactive
				    // Collapses the panel only when a Desactive-tagged button exists, which Init
				    // always adds.
				    case TypeApercu.Desactive:
					    ToolStripButton tsb = GetButton(type);
					    if (tsb != null)
						    ReduceToolbar();
					    break;
				    #endregion
			    }
		    }
		    catch
		    {
		    }
	    }

	    public void Show(TypeApercu type)
	    {
		    Show(type, null, null);
	    }

	    #endregion

	    #region ToolBar

	    /// <summary>
	    /// Does nothing if Tag says the panel is already open. Otherwise it restores lastHeight
	    /// only when the panel is no bigger than the toolbar, so a larger size set by hand is kept.
	    /// </summary>
	    public void ShowToolbar()
	    {
		    if (!(bool)panelPere.Tag)
		    {
			    toolbar.Visible = true;
			    toolbar.Height = 34;
			    if (panelPere.Dock == DockStyle.Bottom && panelPere.Height <= toolbar.Height)
				    panelPere.Height = lastHeight;
			    else if (panelPere.Dock == DockStyle.Right && panelPere.Width <= toolbar.Width)
				    panelPere.Width = lastHeight;
			    panelPere.Tag   = true;
                  buttonDown.Visible = buttonUp.Visible = true;
            }
	    }

	    /// <summary>
	    /// Saves the current size as lastHeight only when it is above 100, so collapsing twice does
	    /// not overwrite the saved size with the toolbar's size. It then shrinks the panel to the
	    /// toolbar's size.
	    /// </summary>
	    public void ReduceToolbar()
	    {

		    if (panelPere.Dock == DockStyle.Bottom)
		    {
			    if (panelPere.Height > 100)
				    lastHeight = panelPere.Height;
			    panelPere.Height = toolbar.Height;
		    }
		    else
		    {
			    if (panelPere.Width > 100)
				    lastHeight = panelPere.Width;
			    panelPere.Width = toolbar.Width;
		    }
            buttonDown.Visible = buttonUp.Visible = false;
			panelPere.Tag   = false;
	    }

	    /// <summary>
	    /// Only hides the toolbar and zeroes its height; the panel size and the Tag flag are left
	    /// unchanged.
	    /// </summary>
	    public void HideToolbar()
	    {
		    if (toolbar.Visible)
		    {
			    toolbar.Visible = false;
			    toolbar.Height = 0;
		    }
	    }

	    #endregion

	    #region Apercu

	    /// <summary>
	    /// Clears only the view now selected; Desactive and types with no view do nothing.
	    /// </summary>
	    public void Clear()
	    {
		    switch (typeApercuSelected)
		    {
			    case TypeApercu.Fiche:
				    apercuFiche.Clear();
				    break;
			    case TypeApercu.Hexa:
				    apercuHexa.Clear();
				    break;
			    case TypeApercu.Image:
				    apercuImage.Clear();
				    break;
			    case TypeApercu.Texte:
				    apercuText.Clear();
				    break;
		    }
	    }

	    /// <summary>
	    /// Reloads the current view type from the mobile device, unless locked.
	    /// </summary>
	    public void ApercuFromMobile (TFIC fic, DravolixPocketPc pda)
	    {
		    if (!locked)
		    {
			    try
			    {
				    ficSelected = fic;
				    Show(typeApercuSelected, null, pda);
			    }
			    catch
			    {
			    }
		    }
	    }

	    public void Apercu(TFIC fic)
	    {
		    if (!locked)
		    {
			    try
			    {
				    ficSelected = fic;
				    Show(typeApercuSelected);
			    }
			    catch
			    {
			    }
		    }
	    }

	    /// <summary>
	    /// Reopens the panel and shows the requested type when actif is true; otherwise it switches
	    /// the preview off.
	    /// </summary>
	    public void ApercuActif(bool actif, TypeApercu typeApercuActu)
	    {
		    if (actif)
		    {
			    try
			    {
				    ShowToolbar();
				    Show(typeApercuActu);
			    }
			    catch
			    {
			    }
		    }
		    else
		    {
			    Show(TypeApercu.Desactive);
		    }
	    }

	    /// <summary>
	    /// Same as Apercu(fic), but reads the file through the given zip archive.
	    /// </summary>
	    public void Apercu(TFIC fic, DravolixZip zip)
	    {
		    if (!locked)
		    {
			    try
			    {
				    ficSelected = fic;
				    Show(typeApercuSelected, zip, null);
			    }
			    catch
			    {
			    }
		    }
	    }

	    #endregion

	    #endregion
    }
}
