/*
 * A user control that pairs a path text box with a browse button, so a form can take a file or
 * folder path either typed (with file-system auto-complete) or picked in a dialog. The button
 * opens a file dialog or a folder dialog depending on Selector, and writes the choice into the
 * text box. Every text change, whether typed, picked or set through Path, raises PathChanged.
 */
using System;
using System.Windows.Forms;

namespace IxlaTra.Fichier
{
    public partial class DravolixPathSelector : UserControl
    {
        public delegate void PathChangedCallback(object sender, string path);
        /// <summary>
        /// Raised from tbPath_TextChanged with the current text; a dialog choice that equals the
        /// current text changes nothing and so raises nothing.
        /// </summary>
        public event PathChangedCallback PathChanged;


        #region Enums

        public enum TypeOfSelector
        {
            Folder,
            File
        }

        #endregion

        #region Property

        /// <summary>
        /// File is the default, so the button opens a file dialog unless a caller sets Selector to
        /// Folder.
        /// </summary>
        private TypeOfSelector selector = TypeOfSelector.File;
        public TypeOfSelector Selector
        {
            get { return selector; }
            set { selector = value; }
        }

        public string Path
        {
            get { return tbPath.Text; }
            set { tbPath.Text = value; }
        }

        #endregion

        public DravolixPathSelector()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Leaves the text untouched when the dialog is cancelled; the dialog is disposed after use
        /// on both paths.
        /// </summary>
        private void btSelectPath_Click(object sender, EventArgs e)
        {
            if (selector == TypeOfSelector.File)
            {
                OpenFileDialog dlg = new OpenFileDialog();
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    tbPath.Text = dlg.FileName;
                }
                dlg.Dispose();
            }
            else
            {
                FolderBrowserDialog dlg = new FolderBrowserDialog();
                dlg.ShowNewFolderButton = true;
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    tbPath.Text = dlg.SelectedPath;
                }
                dlg.Dispose();
            }
        }

        private void tbPath_TextChanged(object sender, EventArgs e)
        {
            if (PathChanged != null)
                PathChanged(this, tbPath.Text);
        }

    }
}
