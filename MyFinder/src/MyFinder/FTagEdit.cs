/*
 * Builds an editor for the ID3 tags of MP3 files. LoadList fills the list view from files and
 * folders, and LoadTag copies each file's tags into the row's nine columns. Selecting rows runs
 * LoadId3, which merges the selected rows into the edit fields. The save buttons call SaveTag,
 * which applies the chosen case, writes the ID3v1 and ID3v2 tags, can rename the file, and then
 * re-reads the row. One UltraID3 object is reused for every read and write, Id3Bdd supplies the
 * combo lists and is saved on closing, and CParam carries the preferences in and out.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Text.RegularExpressions;
using System.Globalization;
using System.Drawing;

namespace MyFinder
{
    public partial class FTagEdit : Form
    {
        /// <summary>
        /// Single tag reader/writer shared by LoadTag, SaveTag and RemoveIDTag; each Read replaces
        /// whatever it held for the previous file, so a write must follow its own Read.
        /// </summary>
        HundredMilesSoftware.UltraID3Lib.UltraID3 tags;
        CParam param;
        /// <summary>
        /// Store of known albums, artists and genres that feeds the three combos; new values are
        /// added on each save and persisted in FTagEdit_FormClosing.
        /// </summary>
        Id3Bdd bdd;

        public FTagEdit(CParam param)
        {
            // Controls must exist before the skin and translation are applied to them, so this
            // runs first.
            InitializeComponent();

            this.param = param;
            this.param.skin.SkinApply(this);
            this.param._trad.TraducApply(this);

            this.Text = this.param._trad.Get("EditTag");

            tags = new HundredMilesSoftware.UltraID3Lib.UltraID3();
            bdd = new Id3Bdd(param);
            // Data must be loaded before LoadCombos below fills the combos from it.
            bdd.LoadData();

            chkTagRename.Checked = this.param._editTagRenommeChk;
            tbRename.Text = this.param._editTagRenomme;
            tbImportTag.Text = this.param._importTag;

            // The five entries are added in the order of the CASSE_ constants, so index 0 (a
            // blank) means no case change and 1 to 4 match the switch below and FormatTag.
            cbCasse.Items.Add(" ");
            cbCasse.Items.Add("Tout en majuscule");
            cbCasse.Items.Add("Tout en minuscule");
            cbCasse.Items.Add("Chaque première lettre de chaque mot en majuscule");
            cbCasse.Items.Add("La première lettre du premier mot en majuscule");

            LoadCombos();


            // Nine columns; AddFile sizes every row from this count and LoadTag writes sub-items 0
            // to 8 by position, so columns must exist before any file is added and their order
            // must match LoadTag.
            lvFichier.Columns.Add("Titre", 210);
            lvFichier.Columns.Add("Artiste", 140);
            lvFichier.Columns.Add("Album", 130);
            lvFichier.Columns.Add("Genre", 80);
            lvFichier.Columns.Add("Année", 50);
            lvFichier.Columns.Add("Piste", 50);
            lvFichier.Columns.Add("Commentaire", 130);
            lvFichier.Columns.Add("Fichier", 225);
            lvFichier.Columns.Add("Dossier", 400);

            lbFichierSel.Font = new Font(lbFichierSel.Font, FontStyle.Bold);

            // Nothing is selected yet, so this disables all action buttons.
            SetButton();

            // Maps the saved preference to a combo index; FTagEdit_FormClosing does the reverse,
            // and any other value, such as UserDefine, shows the blank entry.
            switch (this.param.id3Casse)
            {
                case CParam.EnumCasse.AllMajusc:
                    cbCasse.SelectedIndex = CASSE_TOUTMAJUSCULE;
                    break;
                case CParam.EnumCasse.AllMinusc:
                    cbCasse.SelectedIndex = CASSE_TOUTMINUSCULE;
                    break;
                case CParam.EnumCasse.EachFirstLetter:
                    cbCasse.SelectedIndex = CASSE_PREMIERELETTRECHAQUEMOTMAJUSCULE;
                    break;
                case CParam.EnumCasse.FirstLetter:
                    cbCasse.SelectedIndex = CASSE_PREMIERELETTREPREMIERMOTMAJUSCULE;
                    break;
                default:
                    cbCasse.SelectedIndex = 0;
                    break;
            }

        }

        /// <summary>
        /// Entries that are folders are scanned for .mp3 files, entries ending in .mp3 (any case)
        /// are added directly, and anything else is ignored; the list is cleared first, so each
        /// call replaces the previous content.
        /// </summary>
        public void LoadList(List<string> items)
        {
            bool estPremierDossier = true;
            bool exploreFolder = false;

            lvFichier.Items.Clear();
            foreach (string name in items)
            {
                if (Directory.Exists(name))
                {
                    // The subfolder question is asked only for the first folder met, and its
                    // answer is reused for every later folder; because of short-circuit evaluation
                    // no dialog is shown after that.
                    if (estPremierDossier && MessageBox.Show(this, param._trad.Get("mgEditTagSousDossier"),
                                                 "MyFinder", MessageBoxButtons.YesNo) == DialogResult.Yes)
                        exploreFolder = true;
                    estPremierDossier = false;

                    ExploreFolder(name, exploreFolder);
                }
                else if (string.Compare(Path.GetExtension(name), ".mp3", true) == 0)
                {
                    AddFile(name, null);
                }
            }

            this.Text = param._trad.Get("EditTag") + " (" + lvFichier.Items.Count + ")";
        }

        /// <summary>
        /// Adds every .mp3 directly in path and, when subFolder is true, recurses into each
        /// subdirectory with the same flag.
        /// </summary>
        void ExploreFolder(string path, bool subFolder)
        {
            ListViewGroup lg = null;
            foreach (string item in Directory.GetFiles(path, "*.mp3"))
            {
                // The group is created lazily, so folders without any .mp3 file get no empty group
                // header; its key and header are the full path.
                if (lg == null)
                    lg = lvFichier.Groups.Add(path, path);

                AddFile(item, lg);
            }

            if (subFolder)
                foreach (string dir in Directory.GetDirectories(path))
                    ExploreFolder(dir, true);

        }

        /// <summary>
        /// Adds a row for one file before reading its tags, so a file whose tags cannot be read
        /// still appears with its name and folder.
        /// </summary>
        void AddFile(string file, ListViewGroup group)
        {
            ListViewItem lvi = new ListViewItem();
            // A new ListViewItem already has one sub-item (its own Text), so adding Columns.Count
            // - 1 more gives one per column, indices 0 to 8 for the nine columns.
            for (int i = 0; i < lvFichier.Columns.Count - 1; i++)
                lvi.SubItems.Add("");

            lvi.Group = group;
            lvi.Tag = file;
            lvFichier.Items.Add(lvi);
            LoadTag(file, lvi);
        }

        /// <summary>
        /// Fills a row from the file's tags; also used after a save with the possibly renamed path,
        /// which is why it resets Tag.
        /// </summary>
        void LoadTag(string file, ListViewItem item)
        {
            try
            {
                // Any failure while reading or converting leaves columns 0 to 6 as they were
                // (empty for a new row, previous values for a reload), but the name and folder
                // columns below are still filled.
                tags.Read(file);

                item.SubItems[0].Text = tags.Title;
                item.SubItems[1].Text = tags.Artist;
                item.SubItems[2].Text = tags.Album;
                item.SubItems[3].Text = tags.Genre;
                // Year and track number are nullable, so a missing value shows as an empty cell
                // rather than failing.
                item.SubItems[4].Text = (tags.Year == null ? "" : tags.Year.ToString());
                item.SubItems[5].Text = (tags.TrackNum == null ? "" : tags.TrackNum.ToString());
                item.SubItems[6].Text = tags.Comments;
            }
            catch
            {
            }
            item.SubItems[7].Text = Path.GetFileName(file);
            item.SubItems[8].Text = Path.GetDirectoryName(file);

            item.Tag = file;
        }

        void ClearFiche()
        {
            tbAnnee.Text = "";
            tbCommentaire.Text = "";
            tbNoPiste.Text = "";
            cbAlbum.Text = "";
            cbArtiste.Text = "";
            cbGenre.Text = "";
            cbTitre.Text = "";
        }

        /// <summary>
        /// Fills the edit fields from the selected rows' cells rather than from the files, so it
        /// shows what LoadTag last read.
        /// </summary>
        void LoadId3()
        {
            this.Text = param._trad.Get("EditTag") + " (" + lvFichier.Items.Count + ")";

            ClearFiche();

            lbFichierSel.Text = "";
            if (lvFichier.SelectedItems.Count == 1)
            {
                lbFichierSel.Text = lvFichier.SelectedItems[0].Tag.ToString();

                // The index shown is zero-based, so the first of 12 rows shows "(0 / 12)".
                this.Text = param._trad.Get("EditTag") + " (" + lvFichier.SelectedItems[0].Index + " / " + lvFichier.Items.Count + ")";
            }
            else if (lvFichier.SelectedItems.Count > 0)
            {
                lbFichierSel.Text = lvFichier.SelectedItems.Count + " fichiers sélectionnés.";
            }
            bool premier = true;
            foreach (ListViewItem lvi in lvFichier.SelectedItems)
            {
                try
                {

                    string title = lvi.SubItems[0].Text;
                    string artiste = lvi.SubItems[1].Text;
                    string album = lvi.SubItems[2].Text;
                    string genre = lvi.SubItems[3].Text;
                    string annee = lvi.SubItems[4].Text;
                    string piste = lvi.SubItems[5].Text;
                    string commentaire = lvi.SubItems[6].Text;

                    // Each field keeps a value only when all selected rows agree: the first row
                    // sets it, an equal value keeps it, and a different one clears it; once
                    // cleared it stays empty unless a later row is also empty. Titles "X", "Y",
                    // "X" end as ""; "X", "X" stay "X".
                    if (premier || cbTitre.Text == title)
                        cbTitre.Text = title;
                    else if (cbTitre.Text != title)
                        cbTitre.Text = "";

                    if (premier || tbNoPiste.Text == piste)
                        tbNoPiste.Text = piste;
                    else if (tbNoPiste.Text != piste)
                        tbNoPiste.Text = "";

                    if (premier || cbArtiste.Text == artiste)
                        cbArtiste.Text = artiste;
                    else if (cbArtiste.Text != artiste)
                        cbArtiste.Text = "";

                    if (premier || cbAlbum.Text == album)
                        cbAlbum.Text = album;
                    else if (cbAlbum.Text != album)
                        cbAlbum.Text = "";

                    if (premier || cbGenre.Text == genre)
                        cbGenre.Text = genre;
                    else if (cbGenre.Text != genre)
                        cbGenre.Text = "";

                    if (premier || tbAnnee.Text == annee)
                        tbAnnee.Text = annee;
                    else if (tbAnnee.Text != annee)
                        tbAnnee.Text = "";

                    if (premier || tbCommentaire.Text == commentaire)
                        tbCommentaire.Text = commentaire;
                    else if (tbCommentaire.Text != commentaire)
                        tbCommentaire.Text = "";
                }
                catch
                {
                }
                premier = false;
            }
        }

        /// <summary>
        /// Applies the case chosen in cbCasse; index 0 or any index outside 1 to 4 returns the text
        /// unchanged.
        /// </summary>
        string FormatTag(string tag)
        {
            int casse = cbCasse.SelectedIndex;
            switch (casse)
            {
                case CASSE_TOUTMAJUSCULE:
                    tag = tag.ToUpper();
                    break;
                case CASSE_TOUTMINUSCULE:
                    tag = tag.ToLower();
                    break;
                case CASSE_PREMIERELETTRECHAQUEMOTMAJUSCULE:
                    // TextInfo.ToTitleCase leaves words that are entirely upper case as they are,
                    // so "ABBA gold" becomes "ABBA Gold", not "Abba Gold".
                    tag = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(tag);
                    break;
                case CASSE_PREMIERELETTREPREMIERMOTMAJUSCULE:
                    // Only strings longer than one character are changed: "hELLO wORLD" becomes
                    // "Hello world", while a single "a" stays lower case.
                    if (tag.Length > 1)
                        tag = tag.Substring(0, 1).ToUpper() + tag.Substring(1).ToLower();
                    break;
                default:
                    break;
            }

            return tag;
        }


        /// <summary>
        /// Writes the form's values into one file and returns its path, the new path after a
        /// successful rename, or "" when the write failed and no rename happened or succeeded.
        /// </summary>
        string SaveTag(string file)
        {
            string ret = "";

            // The formatted text is put back into the controls so the user sees it, and
            // RenameFile, which reads the controls, builds the new name from the same formatted
            // values.
            cbArtiste.Text = FormatTag(cbArtiste.Text);
            cbAlbum.Text = FormatTag(cbAlbum.Text);
            cbGenre.Text = FormatTag(cbGenre.Text);
            cbTitre.Text = FormatTag(cbTitre.Text);

            tbAnnee.Text = tbAnnee.Text.Trim();
            tbCommentaire.Text = tbCommentaire.Text.Trim();
            tbNoPiste.Text = tbNoPiste.Text.Trim();
            // With several rows selected, fields that LoadId3 cleared because the rows differed
            // stay empty here and are skipped below, so each file keeps its own value for them.
            string artiste = cbArtiste.Text;
            string album = cbAlbum.Text;
            string genre = cbGenre.Text;
            string title = cbTitre.Text;

            bdd.AddAlbum(album);
            bdd.AddArtiste(artiste);
            bdd.AddGenre(genre);

            #region id3 v1
            try
            {
                // A read failure is ignored and the field writes below still run on the shared
                // tags object.
                tags.Read(file);
            }
            catch
            { }

            // Each field has its own try so that one rejected value does not stop the others from
            // being set.
            try
            {
                if (artiste.Length > 0)
                    tags.ID3v1Tag.Artist = artiste;
            }
            catch
            { }
            try
            {
                if (album.Length > 0)
                    tags.ID3v1Tag.Album = album;
            }
            catch
            { }
            try
            {
                if (title.Length > 0)
                    tags.ID3v1Tag.Title = title;
            }
            catch
            { }
            try
            {
                // Track and year are passed as text to the library's setters; a value it rejects
                // throws and is silently skipped.
                if (tbNoPiste.Text.Length > 0)
                    tags.ID3v1Tag.SetTrackNum(tbNoPiste.Text);
            }
            catch
            { }
            try
            {
                if (tbCommentaire.Text.Length > 0)
                    tags.ID3v1Tag.Comments = tbCommentaire.Text;
            }
            catch
            { }
            try
            {
                if (tbAnnee.Text.Length > 0)
                    tags.ID3v1Tag.SetYear(tbAnnee.Text);
            }
            catch
            { }

            try
            {
                // The v1 genre goes through SetGenre while v2 takes the text directly.
                if (genre.Length > 0)
                    tags.ID3v1Tag.SetGenre(genre);
            }
            catch
            { }
            #endregion id3 v1

            #region id3 v2
            try
            {
                if (genre.Length > 0)
                    tags.ID3v2Tag.Genre = genre;
            }
            catch
            { }

            try
            {
                if (artiste.Length > 0)
                    tags.ID3v2Tag.Artist = artiste;
            }
            catch
            { }
            try
            {
                if (album.Length > 0)
                    tags.ID3v2Tag.Album = album;
            }
            catch
            { }
            try
            {
                if (title.Length > 0)
                    tags.ID3v2Tag.Title = title;
            }
            catch
            { }
            try
            {
                if (tbNoPiste.Text.Length > 0)
                    tags.ID3v2Tag.SetTrackNum(tbNoPiste.Text);
            }
            catch
            { }
            try
            {
                // The v2 comment is written only when not empty, like the other fields.
                if (tbCommentaire.Text.Length > 0)
                    tags.ID3v2Tag.Comments = tbCommentaire.Text;
            }
            catch
            { }
            try
            {
                if (tbAnnee.Text.Length > 0)
                    tags.ID3v2Tag.SetYear(tbAnnee.Text);
            }
            catch
            { }
            #endregion id3 v2
            try
            {
                try
                {
                    // ret is set only after Write returns, so a failed write leaves it "" and the
                    // error is shown to the user.
                    tags.Write();
                    ret = file;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, ex.Message, "MyFinder", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            finally
            {
                // Renaming runs whether or not the write succeeded; the rename preferences are
                // stored in param only when renaming is checked.
                if (chkTagRename.Checked)
                {
                    string fict = RenameFile(file, tbRename.Text);
                    if (fict.Length > 0)
                        ret = fict;
                    param._editTagRenommeChk = chkTagRename.Checked;
                    param._editTagRenomme = tbRename.Text;
                }
            }
            return ret;
        }

        /// <summary>
        /// Every selection change reloads the fields and then adjusts the buttons to the new
        /// selection count.
        /// </summary>
        private void lvFichier_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadId3();
            SetButton();
        }

        /// <summary>
        /// Rebuilds the three combos from bdd; called after the list editors close and after saves
        /// so newly added names appear.
        /// </summary>
        private void LoadCombos()
        {
            bdd.BuildComboAlbum(cbAlbum);
            bdd.BuildComboGenre(cbGenre);
            bdd.BuildComboArtiste(cbArtiste);
        }

        /// <summary>
        /// Opens the artist list editor modally, disposes it, then refreshes the combos with any
        /// edits made in it.
        /// </summary>
        private void lkArtiste_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            FEditTagBase f = new FEditTagBase(bdd.tableArtiste, param, bdd);
            f.ShowDialog();
            f.Dispose();
            f = null;
            LoadCombos();
        }

        private void lbTagAlbum_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            FEditTagBase f = new FEditTagBase(bdd.tableAlbum, param, bdd);
            f.ShowDialog();
            f.Dispose();
            f = null;
            LoadCombos();
        }

        private void lbTagGenre_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            FEditTagBase f = new FEditTagBase(bdd.tableGenre, param, bdd);
            f.ShowDialog();
            f.Dispose();
            f = null;
            LoadCombos();
        }

        /// <summary>
        /// Turns the mask into a regular expression. "." is escaped before the tokens are replaced,
        /// so the ".*" they insert stays a wildcard. Example: "%n. %a - %b - %t" on "01. Artist -
        /// Album - Song.mp3" gives piste "01", artiste "Artist", album "Album", titre "Song".
        /// </summary>
        void GetTagFromFilename(string filename, string mask)
        {
            mask = mask.Replace(@".", @"\.");
            mask = mask.Replace(@"/", @"\/");
            mask = mask.Replace(@"%a", @"(?<artiste>.*)");
            mask = mask.Replace(@"%n", @"(?<piste>.*)");
            mask = mask.Replace(@"%t", @"(?<titre>.*)");
            mask = mask.Replace(@"%b", @"(?<album>.*)");
            mask = mask.Replace(@"%g", @"(?<genre>.*)");
            mask = mask.Replace(@"%y", @"(?<annee>.*)");
            // %e captures into a group that is never read, so it matches a part of the name that
            // is thrown away.
            mask = mask.Replace(@"%e", @"(?<vide>.*)");

            filename = Path.GetFileNameWithoutExtension(filename);

            // Other regex characters in the mask, such as parentheses or "+", keep their regex
            // meaning. Each ".*" is greedy, so when a separator occurs more often than the mask
            // needs, the earlier groups absorb the extra parts.
            Regex r = new Regex(mask, RegexOptions.Singleline | RegexOptions.IgnoreCase);
            Match mh = r.Match(filename);

            // A failed match or an absent group yields "", and only non-empty captures below
            // overwrite the fields, so a mismatch leaves the form unchanged.
            string artiste = mh.Groups["artiste"].Value;
            string album = mh.Groups["album"].Value;
            string titre = mh.Groups["titre"].Value;
            string piste = mh.Groups["piste"].Value;
            string genre = mh.Groups["genre"].Value;
            string annee = mh.Groups["annee"].Value;

            if (album.Length > 0)
                cbAlbum.Text = album;
            if (titre.Length > 0)
                cbTitre.Text = titre;
            if (genre.Length > 0)
                cbGenre.Text = genre;
            if (artiste.Length > 0)
                cbArtiste.Text = artiste;
            if (annee.Length > 0)
                tbAnnee.Text = annee;
            if (piste.Length > 0)
                tbNoPiste.Text = piste;
        }

        /// <summary>
        /// Builds a new name from the mask and the current field values, keeps the original
        /// extension and directory, moves the file, and returns the new path, or "" on any
        /// exception.
        /// </summary>
        string RenameFile(string fic, string mask)
        {
            string nouveauFichier = "";

            bool GetAttribut = false;
            string attribut = "";

            for (int i = 0; i < mask.Length; i++)
            {
                // A '%' only sets a flag and the next character completes the token; "%%a"
                // therefore reads as "%a", and a trailing '%' is dropped.
                if (mask[i] == '%')
                    GetAttribut = true;
                else
                {
                    if (GetAttribut)
                    {
                        attribut = "%" + mask[i];
                        GetAttribut = false;

                        switch (attribut)
                        {
                            case "%a":
                                nouveauFichier += cbArtiste.Text;
                                break;
                            case "%g":
                                nouveauFichier += cbGenre.Text;
                                break;
                            case "%t":
                                nouveauFichier += cbTitre.Text;
                                break;
                            case "%b":
                                nouveauFichier += cbAlbum.Text;
                                break;
                            case "%y":
                                nouveauFichier += tbAnnee.Text;
                                break;
                            case "%n":
                                nouveauFichier += tbNoPiste.Text;
                                break;
                            // Unknown tokens are copied literally, so "%x" stays "%x" in the new
                            // name.
                            default:
                                nouveauFichier += attribut;
                                break;
                        }
                    }
                    else
                        nouveauFichier += mask[i];
                }
            }

            try
            {
                // Example: mask "%n. %a - %t" with track "01", artist "A", title "T" on C:\m\x.mp3
                // gives C:\m\01. A - T.mp3. Field values are inserted unchanged, so characters
                // invalid in file names, or an existing target (File.Move throws when the
                // destination exists), end in "".
                nouveauFichier += Path.GetExtension(fic);
                nouveauFichier = Path.Combine(Path.GetDirectoryName(fic), nouveauFichier);
                File.Move(fic, nouveauFichier);
            }
            catch
            {
                nouveauFichier = "";
            }
            return nouveauFichier;
        }

        private void btGetTagFromFilename_Click(object sender, EventArgs e)
        {
            // Works on one selected file only, and only fills the form; nothing is written until a
            // save button is used.
            if (!string.IsNullOrEmpty(tbImportTag.Text) && lvFichier.SelectedItems.Count == 1)
            {
                string file = Convert.ToString(lvFichier.SelectedItems[0].Tag);

                GetTagFromFilename(file, tbImportTag.Text);
            }
        }

        /// <summary>
        /// Writes the same form values to every selected file, coloring each row green on success
        /// and salmon when SaveTag returned "".
        /// </summary>
        private void btnTagSave_Click(object sender, EventArgs e)
        {
            string ret;
            foreach (ListViewItem lvi in lvFichier.SelectedItems)
            {
                ret = Convert.ToString(lvi.Tag);
                ret = SaveTag(ret);
                if (!string.IsNullOrEmpty(ret))
                {
                    // Re-reading with the returned path refreshes the row and its Tag, which
                    // matters when the file was renamed.
                    LoadTag(ret, lvi);
                    lvi.BackColor = Color.LightGreen;
                }
                else
                    lvi.BackColor = Color.Salmon;

                // Lets the list repaint the row colors while a long batch is still running.
                Application.DoEvents();
            }

            LoadCombos();
        }

        /// <summary>
        /// Moves a single selection one row down; at the last row nothing changes.
        /// </summary>
        private void btnTagSuiv_Click(object sender, EventArgs e)
        {
            if (lvFichier.SelectedItems.Count == 1)
            {
                int index = lvFichier.SelectedItems[0].Index;
                if (index < lvFichier.Items.Count - 1)
                {
                    // The current row is deselected first so the selection stays single; each
                    // change raises SelectedIndexChanged, which reloads the form for the new row.
                    lvFichier.SelectedItems[0].Selected = false;
                    lvFichier.Items[++index].Selected = true;
                    lvFichier.EnsureVisible(lvFichier.SelectedItems[0].Index);
                }
            }
        }

        private void btnTagPrec_Click(object sender, EventArgs e)
        {
            // Reads SelectedItems[0] without checking the count; SetButton enables this button
            // only for exactly one selected row, and btnTagSavePrec_Click calls it only under the
            // same condition.
            int index = lvFichier.SelectedItems[0].Index;
            if (index > 0)
            {
                lvFichier.SelectedItems[0].Selected = false;
                lvFichier.Items[--index].Selected = true;
                lvFichier.EnsureVisible(lvFichier.SelectedItems[0].Index);
            }
        }

        /// <summary>
        /// Single selection enables every button; several rows allow only save and tag removal,
        /// since navigation and filename import work on one row; none disables everything.
        /// </summary>
        private void SetButton()
        {
            if (lvFichier.SelectedItems.Count == 0)
            {
                btnTagSavePrec.Enabled = false;
                btnTagPrec.Enabled = false;
                btnSaveSuiv.Enabled = false;
                btnTagSuiv.Enabled = false;
                btnTagSave.Enabled = false;
                btRemoveTag.Enabled = false;
                btGetTagFromFilename.Enabled = false;
            }
            else if (lvFichier.SelectedItems.Count == 1)
            {
                btnTagSavePrec.Enabled = true;
                btnTagPrec.Enabled = true;
                btnSaveSuiv.Enabled = true;
                btnTagSuiv.Enabled = true;
                btnTagSave.Enabled = true;
                btRemoveTag.Enabled = true;
                btGetTagFromFilename.Enabled = true;
            }
            else if (lvFichier.SelectedItems.Count > 1)
            {
                btnTagSavePrec.Enabled = false;
                btnTagPrec.Enabled = false;
                btnSaveSuiv.Enabled = false;
                btnTagSuiv.Enabled = false;
                btnTagSave.Enabled = true;
                btRemoveTag.Enabled = true;
                btGetTagFromFilename.Enabled = false;
            }
        }

        /// <summary>
        /// Saves the single selected file, colors its row, refreshes the combos, then moves to the
        /// next row, whose tags are loaded into the form by the selection change.
        /// </summary>
        private void btnSaveSuiv_Click(object sender, EventArgs e)
        {
            if (lvFichier.SelectedItems.Count == 1)
            {
                string ret = Convert.ToString(lvFichier.SelectedItems[0].Tag);
                ret = SaveTag(ret);
                if (!string.IsNullOrEmpty(ret))
                {
                    LoadTag(ret, lvFichier.SelectedItems[0]);
                    lvFichier.SelectedItems[0].BackColor = Color.LightGreen;
                }
                else
                    lvFichier.SelectedItems[0].BackColor = Color.Salmon;
                LoadCombos();

                btnTagSuiv_Click(this, null);
            }
        }

        private void btnTagSavePrec_Click(object sender, EventArgs e)
        {
            if (lvFichier.SelectedItems.Count == 1)
            {
                string ret = Convert.ToString(lvFichier.SelectedItems[0].Tag);
                ret = SaveTag(ret);
                if (!string.IsNullOrEmpty(ret))
                {
                    LoadTag(ret, lvFichier.SelectedItems[0]);
                    lvFichier.SelectedItems[0].BackColor = Color.LightGreen;
                }
                else
                    lvFichier.SelectedItems[0].BackColor = Color.Salmon;
                LoadCombos();

                btnTagPrec_Click(this, null);
            }
        }

        /// <summary>
        /// Toggles a button's image between the two imButton entries, whose indices are the
        /// CADENAS_ constants; any other index becomes CADENAS_FERME.
        /// </summary>
        private void btCadenas_Click(object sender, EventArgs e)
        {
            Button bt = (Button)sender;
            bt.ImageIndex = bt.ImageIndex == CADENAS_FERME ? CADENAS_OUVERT : CADENAS_FERME;
        }

        private void FTagEdit_FormClosing(object sender, FormClosingEventArgs e)
        {

            // Persists the album, artist and genre lists, including names added by saves.
            bdd.SaveData();

            // Inverse of the constructor mapping; the numbers equal the CASSE_ constants, and the
            // blank entry 0 is stored as UserDefine.
            switch (cbCasse.SelectedIndex)
            {
                case 1:
                    param.id3Casse = CParam.EnumCasse.AllMajusc;
                    break;
                case 2:
                    param.id3Casse = CParam.EnumCasse.AllMinusc;
                    break;
                case 3:
                    param.id3Casse = CParam.EnumCasse.EachFirstLetter;
                    break;
                case 4:
                    param.id3Casse = CParam.EnumCasse.FirstLetter;
                    break;
                default:
                    param.id3Casse = CParam.EnumCasse.UserDefine;
                    break;
            }
        }

        private void btRemoveTag_Click(object sender, EventArgs e)
        {
            RemoveIDTag();
        }

        private void lvFichier_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.A && e.Control)
            {
                foreach (ListViewItem item in lvFichier.Items)
                    item.Selected = true;

            }
            else if (e.KeyCode == Keys.I && e.Control)
            {
                foreach (ListViewItem item in lvFichier.Items)
                    item.Selected = !item.Selected;
            }
        }

        /// <summary>
        /// Clears all tags of each selected file, writes it and re-reads its row; a file that fails
        /// is skipped silently with its row left as it was, and the edit fields are not reloaded
        /// here.
        /// </summary>
        void RemoveIDTag()
        {
            string file;
            foreach (ListViewItem lvi in lvFichier.SelectedItems)
            {
                file = Convert.ToString(lvi.Tag);
                try
                {
                    tags.Read(file);

                    tags.Clear();
                    tags.Write();

                    LoadTag(file, lvi);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Prints the captures for three sample masks and file names to the console.
        /// </summary>
        private void Test()
        {
            Test("%a", "artiste.mp3");
            Test("%a - %e", "artiste - 256@.mp3");
            Test("%n. %a - %b de %g - %t - %e", "1. artiste - album de genre - une chanson comme une autre - @256.mp3");

        }

        /// <summary>
        /// Repeats the mask-to-regex steps of GetTagFromFilename without the "/" escape, and also
        /// prints whether the match succeeded.
        /// </summary>
        private void Test(string mask, string filename)
        {
            Console.WriteLine("--------------------------------------");
            Console.WriteLine(filename);
            Console.WriteLine(mask);
            mask = mask.Replace(@".", @"\.");
            mask = mask.Replace(@"%a", @"(?<artiste>.*)");
            mask = mask.Replace(@"%n", @"(?<piste>.*)");
            mask = mask.Replace(@"%t", @"(?<titre>.*)");
            mask = mask.Replace(@"%b", @"(?<album>.*)");
            mask = mask.Replace(@"%g", @"(?<genre>.*)");
            mask = mask.Replace(@"%y", @"(?<annee>.*)");
            mask = mask.Replace(@"%e", @"(?<vide>.*)");

            filename = Path.GetFileNameWithoutExtension(filename);

            Regex r = new Regex(mask, RegexOptions.Singleline | RegexOptions.IgnoreCase);
            Match mh = r.Match(filename);

            Console.WriteLine(mh.Success.ToString());
            string artiste = mh.Groups["artiste"].Value;
            string album = mh.Groups["album"].Value;
            string titre = mh.Groups["titre"].Value;
            string piste = mh.Groups["piste"].Value;
            string genre = mh.Groups["genre"].Value;
            string annee = mh.Groups["annee"].Value;

            Console.WriteLine(mask);
            Console.WriteLine("artiste " + artiste);
            Console.WriteLine("album " + album);
            Console.WriteLine("titre " + titre);
            Console.WriteLine("piste " + piste);
            Console.WriteLine("genre " + genre);
            Console.WriteLine("annee " + annee);
            Console.WriteLine("--------------------------------------");

        }


    }
}
