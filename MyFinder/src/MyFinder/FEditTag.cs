/*
 * Edits the ID3 tags of a list of MP3 files one at a time, showing the fields of the current file
 * and writing them back on demand. The constructor expands the given paths into an MP3 list and
 * loads the first file. The navigation buttons move Position through GetPrec or GetSuiv and then
 * call LoadFile; the save buttons call Save before moving. A single UltraID3 instance is shared,
 * so a file must be read by LoadFile before Save or a clear writes it. The Id3Bdd store fills the
 * artist, album and genre combos, gains the saved values and is written when the form closes.
 */
namespace MyFinder
{
  using System;
  using System.Collections;
  using System.ComponentModel;
  using System.Drawing;
  using System.IO;
  using System.Globalization;
  using System.Management;
  using System.Windows.Forms;
  using System.Text.RegularExpressions;
  using HundredMilesSoftware.UltraID3Lib;

  /// <summary>
  /// Description résumée de EditTag.
  /// </summary>
  public class FEditTag : System.Windows.Forms.Form
  {
    /// <summary>
    /// ImageIndex values into imCadenas: 0 is the open padlock image, 1 the closed one. A field's
    /// lock state is read straight from its button's ImageIndex, so these must match the image
    /// order in the list.
    /// </summary>
    private const int CADENAS_FERME = 1;
    private const int CADENAS_OUVERT = 0;

    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Panel panel2;
    private System.Windows.Forms.Panel panel3;
    private System.Windows.Forms.TextBox tbFichier;
    private System.Windows.Forms.Label lbTagTitre;
    private System.Windows.Forms.Label lbTagcommentaire;
    private System.Windows.Forms.Label lbTagNopiste;
    private System.Windows.Forms.Label lbTagAnnee;
    private System.Windows.Forms.TextBox tbNoPiste;
    private System.Windows.Forms.TextBox tbAnnee;
    private System.Windows.Forms.ComboBox cbArtiste;
    private System.Windows.Forms.ComboBox cbTitre;
    private System.Windows.Forms.ComboBox cbAlbum;
    private System.Windows.Forms.ComboBox cbGenre;
    private System.Windows.Forms.TextBox tbCommentaire;
    private System.Windows.Forms.Button btnSaveSuiv;
    private System.Windows.Forms.Button btnTagSuiv;
    private System.Windows.Forms.Button btnTagPrec;
    private System.Windows.Forms.Button btnTagSavePrec;
    private System.Windows.Forms.CheckBox chkTagRename;
    private System.Windows.Forms.Label lbTagRenommerAide;
    private System.Windows.Forms.TextBox tbRename;
    private System.Windows.Forms.Button btnTagSave;
    private System.Windows.Forms.Button btClearTag;
    private System.Windows.Forms.Button btGetTagFromFilename;
    private System.Windows.Forms.Panel panel4;
    private System.Windows.Forms.Label lbEditTagImportTag;
    private System.Windows.Forms.TextBox tbImportTag;
    /// <summary>
    /// Paths of the MP3 files being edited, in navigation order; Save replaces the current entry
    /// when its file is renamed.
    /// </summary>
    private ArrayList _lfic;
    /// <summary>
    /// Index of the file on screen, read by GetPrec, GetSuiv and BtnEnabled; it stays 0 when the
    /// list is empty.
    /// </summary>
    private int _position;
    /// <summary>
    /// One tag reader for every file: LoadFile reads into it, and Save and btClearTag_Click change
    /// and write what it last read.
    /// </summary>
    private UltraID3 _tags;
    /// <summary>
    /// Settings shared with the caller; the rename pattern, the rename choice and the import mask
    /// are written back into it.
    /// </summary>
    private CParam _param;
    /// <summary>
    /// Full path of the file on screen, empty until one is loaded; Save and LoadFile do nothing
    /// with an empty path.
    /// </summary>
    private string _fichierActu = "";
    private System.Windows.Forms.Button btAnneeCadenas;
    private System.Windows.Forms.Button btArtisteCadenas;
    private System.Windows.Forms.Button btAlbumCadenas;
    private System.Windows.Forms.Button btGenreCadenas;
    private System.Windows.Forms.ImageList imCadenas;
    private System.Windows.Forms.Button btCommentaireCadenas;
    private System.Windows.Forms.TextBox tbDossier;
    private System.Windows.Forms.LinkLabel lbTagArtiste;
    private System.Windows.Forms.LinkLabel lbTagGenre;
    private System.Windows.Forms.LinkLabel lbTagAlbum;
    /// <summary>
    /// Variable nécessaire au concepteur.
    /// </summary>
    private System.ComponentModel.IContainer components;
    /// <summary>
    /// Store of known artists, albums and genres behind the three combos; loaded in the
    /// constructor, extended by Save and saved on closing.
    /// </summary>
    private Id3Bdd bdd;

    public FEditTag(ArrayList lfic, CParam param)
    {
      //
      // Requis pour la prise en charge du Concepteur Windows Forms
      //
      InitializeComponent();
      // The list is rebuilt from lfic by LFicBuild, so the caller's list itself is not changed
      // here.
      _lfic = new ArrayList();
      _param = param;
      _param.skin.SkinApply(this);
      _param._trad.TraducApply(this);
      this.Text = _param._trad.Get("EditTag");
      // The store must be loaded before LoadFile, which calls LoadCombos to fill the combos from
      // it.
      bdd = new Id3Bdd(param);
      bdd.LoadData();
      // The rename settings kept in _param from an earlier session replace the designer defaults.
      chkTagRename.Checked = _param._editTagRenommeChk;
      tbRename.Text = _param._editTagRenomme;
      tbImportTag.Text = _param._importTag;

      // The reader must exist before LoadFile, which reads into it.
      _tags = new HundredMilesSoftware.UltraID3Lib.UltraID3();

      // BtnEnabled needs the finished list; with no MP3 found it disables every edit field and
      // button.
      LFicBuild(lfic);
      BtnEnabled();

      if (_lfic.Count > 0)
      {
        // Setting the property also sets the title, here to "1 / n".
        Position = 0;
        LoadFile((string)_lfic[0]);
      }
      else
      {
        // With no file, the file box shows a translated message and _fichierActu stays empty.
        tbFichier.Text = _param._trad.Get("mgEditTagNoFile");
      }
      LoadCombos();
    }


    /// <summary>
    /// Zero-based index into the file list; the title shows it counted from one, as in "3 / 12".
    /// </summary>
    public int Position
    {
      get
      {
        return _position;
      }
      set
      {
        _position = value;
        // This replaces the translated title set in the constructor with fixed text and the count;
        // for _position 0 and 5 files it ends in "1 / 5".
        this.Text = "Edition des tags id3 "+(_position+1).ToString()+" / "+_lfic.Count;
      }
    }

    /// <summary>
    /// The list store is released only when the components container exists.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
        if (bdd != null)
        {
          bdd.Dispose();
        }
        bdd = null;
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Folders are expanded into their MP3 files; other files are kept only when their extension is
    /// .mp3 in any case. The subfolder question is asked once, for the first folder, and the answer
    /// is used for every later folder.
    /// </summary>
    private void LFicBuild(ArrayList lfic)
    {
      // The list is cleared first, so building it again does not add duplicates.
      _lfic.Clear();
      bool subfolders = false;
      bool isfirst = true;
      // Entries keep the order of lfic; a folder's files take the folder's place. For [a.mp3,
      // DirA, c.wav], the list is a.mp3, then DirA's MP3 files, and c.wav is dropped.
      foreach (string s in lfic)
      {
        if (Directory.Exists(s))
        {
          if (isfirst && MessageBox.Show(this, _param._trad.Get("mgEditTagSousDossier"), "MyFinder", MessageBoxButtons.YesNo) == DialogResult.Yes)
          {
            subfolders = true;
          }
          isfirst = false;
          ExploreDir(s, subfolders);
        }
        else if (Path.GetExtension(s).ToUpper().Equals(".MP3"))
        {
          _lfic.Add(s);
        }

      }
    }

    /// <summary>
    /// Depth first: a folder's own MP3 files are added before those of its subfolders.
    /// </summary>
    private void ExploreDir(string dir, bool subFolder)
    {
      // The second extension check keeps only exact ".mp3" files, since the pattern "*.mp3" can
      // also match longer extensions that begin with it.
      foreach (string s in Directory.GetFiles(dir, "*.mp3"))
      {
        if (Path.GetExtension(s).ToUpper().Equals(".MP3"))
        {
          _lfic.Add(s);
        }
      }
      if (subFolder)
      {
        // Each subfolder gets the same flag, so a true answer covers the whole tree below dir.
        foreach (string s in Directory.GetDirectories(dir))
        {
          ExploreDir(s, subFolder);
        }
      }
    }

    /// <summary>
    /// Returns "" at the start of the list, and LoadFile does nothing with an empty path, so the
    /// screen keeps the current file.
    /// </summary>
    private string GetPrec()
    {
      // The property is used so the title follows the move; BtnEnabled runs in both branches so
      // the buttons match the position even when nothing moves.
      if (Position > 0)
      {
        Position--;
        BtnEnabled();
        return (string)_lfic[Position];
      }
      BtnEnabled();
      return "";
    }

    /// <summary>
    /// Returns "" at the end of the list; the position is not changed.
    /// </summary>
    private string GetSuiv()
    {
      // Moving past the last file is refused here; the next button is also disabled at that point
      // by BtnEnabled.
      if (_position < _lfic.Count - 1)
      {
        Position++;
        BtnEnabled();
        return (string)_lfic[Position];
      }
      BtnEnabled();
      return "";
    }

    private bool LoadFile(string fic)
    {
      bool b = true;

      if (fic.Length > 0)
      {
        // Moving to a file in another folder reopens every padlock, so locked values carry over
        // only between files of the same folder.
        if (tbDossier.Text != Path.GetDirectoryName(fic))
        {
          btAlbumCadenas.ImageIndex = CADENAS_OUVERT;
          btArtisteCadenas.ImageIndex = CADENAS_OUVERT;
          btGenreCadenas.ImageIndex = CADENAS_OUVERT;
          btAnneeCadenas.ImageIndex = CADENAS_OUVERT;
          btCommentaireCadenas.ImageIndex = CADENAS_OUVERT;
        }
        // The folder box is updated only after the comparison above, which needs the previous
        // file's folder.
        tbFichier.Text = Path.GetFileName(fic);
        tbDossier.Text = Path.GetDirectoryName(fic);
        // This is set before the read, so a file whose tags cannot be read is still the target of
        // Save and of the rename.
        _fichierActu = fic;

        try
        {
          // The combos are rebuilt before the read so they list the values added by the last save.
          LoadCombos();
          // This replaces the tags held by the shared reader, so any edits not yet saved to the
          // previous file are no longer in it.
          _tags.Read(fic);
          // A locked field keeps what is on screen instead of the value read from the file, so the
          // next save writes that value into this file too.
          if (btAlbumCadenas.ImageIndex == CADENAS_OUVERT)
          {
            cbAlbum.Text = _tags.ID3v23Tag.Album;
          }
          if (btArtisteCadenas.ImageIndex == CADENAS_OUVERT)
          {
            cbArtiste.Text = _tags.ID3v23Tag.Artist;
          }
          if (btGenreCadenas.ImageIndex == CADENAS_OUVERT)
          {
            cbGenre.Text = _tags.ID3v23Tag.Genre;
          }
          if (btAnneeCadenas.ImageIndex == CADENAS_OUVERT)
          {
            tbAnnee.Text = _tags.ID3v23Tag.Year;
          }
          if (btCommentaireCadenas.ImageIndex == CADENAS_OUVERT)
          {
            tbCommentaire.Text = _tags.ID3v23Tag.Comments;
          }
          // Title and track number have no padlock and are always replaced by the file's values.
          cbTitre.Text = _tags.ID3v23Tag.Title;
          tbNoPiste.Text = _tags.ID3v23Tag.TrackNum;
        }
        catch (Exception e)
        {
          // On failure the message is shown; fields assigned before the failure keep their new
          // values and the others keep the previous file's.
          MessageBox.Show(e.Message);
        }
      }
      return b;
    }

    private bool Save(string fic)
    {
      if (fic.Length > 0)
      {
        // The store gets the raw screen text, before the case rule below is applied.
        bdd.AddAlbum(cbAlbum.Text);
        bdd.AddArtiste(cbArtiste.Text);
        bdd.AddGenre(cbGenre.Text);

        // Local copies are recased, so the screen keeps what was typed.
        string artiste = cbArtiste.Text;
        string album = cbAlbum.Text;
        string genre = cbGenre.Text;
        string titre = cbTitre.Text;

        // The case rule is applied to artist, album, genre and title only; year, track and comment
        // are written as typed. The raw text, not the recased one, goes into the known lists
        // above.
        switch (_param.id3Casse)
        {
          // A case value not listed in this switch leaves the four values as typed.
          case (CParam.EnumCasse.AllMajusc):
            artiste = artiste.ToUpper();
            album = album.ToUpper();
            genre = genre.ToUpper();
            titre = titre.ToUpper();
            break;
          case (CParam.EnumCasse.AllMinusc):
            artiste = artiste.ToLower();
            album = album.ToLower();
            genre = genre.ToLower();
            titre = titre.ToLower();
            break;
          case (CParam.EnumCasse.EachFirstLetter):
            // "hello world" becomes "Hello World"; ToTitleCase leaves a word that is entirely
            // upper case, such as "ABBA", as it is.
            artiste = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(artiste);
            album = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(album);
            genre = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(genre);
            titre = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(titre);
            break;
          case (CParam.EnumCasse.FirstLetter):
            // FirstLetter needs at least two characters; a one-letter value is left as it is.
            if (artiste.Length > 1)
            {
              // "hELLO wORLD" becomes "Hello world": only the first character is raised and the
              // rest is lowered.
              artiste = artiste.Substring(0, 1).ToUpper() + artiste.Substring(1).ToLower();
            }
            if (album.Length > 1)
            {
              album = album.Substring(0, 1).ToUpper() + album.Substring(1).ToLower();
            }
            if (genre.Length > 1)
            {
              genre = genre.Substring(0, 1).ToUpper() + genre.Substring(1).ToLower();
            }
            if (titre.Length > 1)
            {
              titre = titre.Substring(0, 1).ToUpper() + titre.Substring(1).ToLower();
            }
            break;
        }

        // Each field is set on its own so that a value the ID3v1 tag rejects, such as an unknown
        // genre or a value too long for it, does not stop the other fields.
        try { _tags.ID3v1Tag.Artist = artiste; }
        catch { };

        try { _tags.ID3v1Tag.Album = album; }
        catch { };

        try { _tags.ID3v1Tag.Title = titre; }
        catch { };

        try { _tags.ID3v1Tag.TrackNum = tbNoPiste.Text; }
        catch { };

        try { _tags.ID3v1Tag.Comments = tbCommentaire.Text; }
        catch { };

        try { _tags.ID3v1Tag.Year = tbAnnee.Text; }
        catch { };

        try { _tags.ID3v1Tag.SetGenre(genre); }
        catch { };

        // WriteFlag is set so the ID3v2.3 tag is written by Write along with the ID3v1 tag.
        _tags.ID3v23Tag.WriteFlag = true;

        try { _tags.ID3v23Tag.Genre = genre; }
        catch { };

        try { _tags.ID3v23Tag.Artist = artiste; }
        catch { };

        try { _tags.ID3v23Tag.Album = album; }
        catch { };

        try { _tags.ID3v23Tag.Title = titre; }
        catch { };

        try { _tags.ID3v23Tag.TrackNum = tbNoPiste.Text; }
        catch { };

        try { _tags.ID3v23Tag.Comments = tbCommentaire.Text; }
        catch { };

        try { _tags.ID3v23Tag.Year = tbAnnee.Text; }
        catch { };

        try { _tags.ID3v23Tag.WriteFlag = true; }
        catch { };

        try
        {
          // Write takes no path; it writes to the file _tags last read, which is why LoadFile must
          // have read fic first.
          _tags.Write();
        }
        catch (Exception e)
        {
          // A failed write only shows the message; the caller still moves on to the next or
          // previous file.
          MessageBox.Show(e.Message);
        }
        finally
        {
          // The rename runs even when Write failed, and it uses the screen values, not the recased
          // ones.
          if (chkTagRename.Checked)
          {
            // RenameFile returns "" when the move fails, and the file then keeps its name.
            string newfic = RenameFile(fic);
            if (newfic.Length > 0)
            {
              // The list entry and the tag reader are moved to the new path so that later saves
              // and navigation use the renamed file.
              _lfic[Position] = newfic;
              _fichierActu = newfic;
              // The renamed file is read again, so the next Write goes to the new path rather than
              // to the old one, which no longer exists.
              _tags.Read(newfic);
            }
            // The rename settings are stored back only when renaming is on.
            _param._editTagRenommeChk = chkTagRename.Checked;
            _param._editTagRenomme = tbRename.Text;
          }
          // Rebuilding the combos makes the values just added to the store appear in their lists.
          LoadCombos();
        }
      }
      return true;
    }

    private void GetTagFromFilename(string filename, string mask)
    {
      // Dots are escaped first, since a dot in the mask is a literal dot and not the regex
      // wildcard. Other regex characters in the mask are not escaped.
      mask = mask.Replace(".", "\\."); //On double l'antislash afin de le transformer en "\\" pour indiquer que le "." n'est pas une regex mais le caractère "."
      // Each code becomes a named group; a code that is not in the mask leaves its group absent.
      mask = mask.Replace("%a", "(?<artiste>.*)");
      mask = mask.Replace("%n", "(?<piste>.*)");
      mask = mask.Replace("%t", "(?<titre>.*)");
      mask = mask.Replace("%b", "(?<album>.*)");
      mask = mask.Replace("%g", "(?<genre>.*)");
      mask = mask.Replace("%y", "(?<annee>.*)");
      // %e captures a part of the name that is then dropped, since no field reads the "vide"
      // group.
      mask = mask.Replace("%e", "(?<vide>.*)");

      // The extension is removed so it does not end up in the last group; otherwise "Song.mp3"
      // would become the title.
      filename = Path.GetFileNameWithoutExtension(filename);
      // With the default "%n. %a - %b - %t" and the name "01. Artist - Album - Song", piste gets
      // "01", artiste "Artist", album "Album" and titre "Song". Each group is a greedy ".*", so
      // when a separator appears twice the earlier groups take as much as they can.
      Regex reg = new Regex(mask, RegexOptions.IgnoreCase | RegexOptions.Singleline);
      Match ma = reg.Match(filename);

      // Groups looked up by name return an empty Value when the group is absent or did not take
      // part in the match.
      string artiste = ma.Groups["artiste"].Value;
      string album = ma.Groups["album"].Value;
      string titre = ma.Groups["titre"].Value;
      string piste = ma.Groups["piste"].Value;
      string genre = ma.Groups["genre"].Value;
      string annee = ma.Groups["annee"].Value;

      // A group that is absent or matched nothing leaves the field as it is; with no match at all,
      // every field is kept.
      if (album.Length > 0)
      {
        cbAlbum.Text = album;
      }
      if (titre.Length > 0)
      {
        cbTitre.Text = titre;
      }
      if (genre.Length > 0)
      {
        cbGenre.Text = genre;
      }
      if (artiste.Length > 0)
      {
        cbArtiste.Text = artiste;
      }
      if (annee.Length > 0)
      {
        tbAnnee.Text = annee;
      }
      if (piste.Length > 0)
      {
        tbNoPiste.Text = piste;
      }
    }

    private string RenameFile(string fic)
    {
      // The pattern is taken from the screen at save time, not from _param.
      string rename = tbRename.Text;
      string newName = "";
      bool pourcent = false;
      string sMask = "";
      // A '%' followed by a letter is replaced by the field value; an unknown code such as "%x" is
      // copied as it stands. A '%' at the very end of the pattern is dropped.
      for (int i = 0; i < rename.Length; i++)
      {
        // A second '%' keeps the flag set, so "%%a" gives the artist just as "%a" does.
        if (rename[i] == '%')
        {
          pourcent = true;
        }
        else
        {
          if (pourcent)
          {
            // The code is built from '%' and the next character; "%x" goes to the default branch
            // and is copied as "%x".
            sMask = "%" + rename[i];
            pourcent = false;
            switch (sMask)
            {
              case ("%a"):
                newName += cbArtiste.Text;
                break;
              case ("%g"):
                newName += cbGenre.Text;
                break;
              case ("%t"):
                newName += cbTitre.Text;
                break;
              case ("%b"):
                newName += cbAlbum.Text;
                break;
              case ("%y"):
                newName += tbAnnee.Text;
                break;
              case ("%n"):
                newName += tbNoPiste.Text;
                break;
              default:
                newName += sMask;
                break;
            }
          }
          else
          {
            // Characters outside codes are copied as they are, including characters a file name
            // cannot hold; such a name makes the move below fail and "" is returned.
            newName += rename[i];
          }
        }
      }
      // The original extension is kept and the file stays in its folder. Any failure of the move,
      // such as a target that already exists, returns "" and the list entry is not changed.
      try
      {
        // With the pattern "%n - %t", track "01" and title "Song", the file "x.mp3" becomes "01 -
        // Song.mp3" in the same folder.
        newName += Path.GetExtension(fic);
        newName = Path.Combine(Path.GetDirectoryName(fic), newName);
        File.Move(fic, newName);
      }
      catch
      {
        newName = "";
      }
      return newName;
    }

    private void LoadTagFromNameFile(string nameFile, string mask)
    {
      mask = "%t. %a";
      string tag = "";
      bool pourcent = false;
      string sMask = "";
      for (int i = 0; i < mask.Length; i++)
      {
        if (mask[i] == '%')
        {
          pourcent = true;
        }
        else
        {
          if (pourcent)
          {
            sMask = "%" + mask[i];
            pourcent = false;
            switch (sMask)
            {
              case ("%a"):
                tag += cbArtiste.Text;
                break;
              case ("%g"):
                tag += cbGenre.Text;
                break;
              case ("%t"):
                tag += cbTitre.Text;
                break;
              case ("%b"):
                tag += cbAlbum.Text;
                break;
              case ("%y"):
                tag += tbAnnee.Text;
                break;
              case ("%n"):
                tag += tbNoPiste.Text;
                break;
              default:
                tag += sMask;
                break;
            }
          }
          else
          {
            tag += mask[i];
          }
        }
      }
    }

    /// <summary>
    /// Only the album, genre and artist combos come from the store; the title combo is never
    /// filled.
    /// </summary>
    private void LoadCombos()
    {
      //Album
      bdd.BuildComboAlbum(cbAlbum);
      //Genre et Artiste
      bdd.BuildComboGenre(cbGenre);
      bdd.BuildComboArtiste(cbArtiste);
    }

    private void comboAdd(string valeur, System.Windows.Forms.ComboBox cb)
    {
      LoadCombos();
    }

    #region Code généré par le Concepteur Windows Form
    /// <summary>
    /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
    /// le contenu de cette méthode avec l'éditeur de code.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FEditTag));
      this.panel1 = new System.Windows.Forms.Panel();
      this.tbDossier = new System.Windows.Forms.TextBox();
      this.tbFichier = new System.Windows.Forms.TextBox();
      this.panel2 = new System.Windows.Forms.Panel();
      this.lbTagGenre = new System.Windows.Forms.LinkLabel();
      this.lbTagAlbum = new System.Windows.Forms.LinkLabel();
      this.lbTagArtiste = new System.Windows.Forms.LinkLabel();
      this.btCommentaireCadenas = new System.Windows.Forms.Button();
      this.imCadenas = new System.Windows.Forms.ImageList(this.components);
      this.btAnneeCadenas = new System.Windows.Forms.Button();
      this.btArtisteCadenas = new System.Windows.Forms.Button();
      this.btAlbumCadenas = new System.Windows.Forms.Button();
      this.btGenreCadenas = new System.Windows.Forms.Button();
      this.btClearTag = new System.Windows.Forms.Button();
      this.lbTagRenommerAide = new System.Windows.Forms.Label();
      this.tbRename = new System.Windows.Forms.TextBox();
      this.chkTagRename = new System.Windows.Forms.CheckBox();
      this.tbCommentaire = new System.Windows.Forms.TextBox();
      this.cbGenre = new System.Windows.Forms.ComboBox();
      this.cbAlbum = new System.Windows.Forms.ComboBox();
      this.cbTitre = new System.Windows.Forms.ComboBox();
      this.tbAnnee = new System.Windows.Forms.TextBox();
      this.tbNoPiste = new System.Windows.Forms.TextBox();
      this.lbTagAnnee = new System.Windows.Forms.Label();
      this.lbTagNopiste = new System.Windows.Forms.Label();
      this.lbTagcommentaire = new System.Windows.Forms.Label();
      this.lbTagTitre = new System.Windows.Forms.Label();
      this.btGetTagFromFilename = new System.Windows.Forms.Button();
      this.panel3 = new System.Windows.Forms.Panel();
      this.btnTagSave = new System.Windows.Forms.Button();
      this.btnTagSavePrec = new System.Windows.Forms.Button();
      this.btnTagPrec = new System.Windows.Forms.Button();
      this.btnTagSuiv = new System.Windows.Forms.Button();
      this.btnSaveSuiv = new System.Windows.Forms.Button();
      this.panel4 = new System.Windows.Forms.Panel();
      this.lbEditTagImportTag = new System.Windows.Forms.Label();
      this.tbImportTag = new System.Windows.Forms.TextBox();
      this.cbArtiste = new System.Windows.Forms.ComboBox();
      this.panel1.SuspendLayout();
      this.panel2.SuspendLayout();
      this.panel3.SuspendLayout();
      this.panel4.SuspendLayout();
      this.SuspendLayout();
      // 
      // panel1
      // 
      this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.panel1.Controls.Add(this.tbDossier);
      this.panel1.Controls.Add(this.tbFichier);
      this.panel1.Location = new System.Drawing.Point(8, 8);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(512, 60);
      this.panel1.TabIndex = 0;
      // 
      // tbDossier
      // 
      this.tbDossier.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.tbDossier.Location = new System.Drawing.Point(7, 3);
      this.tbDossier.Name = "tbDossier";
      this.tbDossier.ReadOnly = true;
      this.tbDossier.Size = new System.Drawing.Size(496, 20);
      this.tbDossier.TabIndex = 1;
      // 
      // tbFichier
      // 
      this.tbFichier.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.tbFichier.Location = new System.Drawing.Point(7, 29);
      this.tbFichier.Name = "tbFichier";
      this.tbFichier.ReadOnly = true;
      this.tbFichier.Size = new System.Drawing.Size(496, 20);
      this.tbFichier.TabIndex = 0;
      // 
      // panel2
      // 
      this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.panel2.Controls.Add(this.lbTagGenre);
      this.panel2.Controls.Add(this.lbTagAlbum);
      this.panel2.Controls.Add(this.lbTagArtiste);
      this.panel2.Controls.Add(this.btCommentaireCadenas);
      this.panel2.Controls.Add(this.btAnneeCadenas);
      this.panel2.Controls.Add(this.btArtisteCadenas);
      this.panel2.Controls.Add(this.btAlbumCadenas);
      this.panel2.Controls.Add(this.btGenreCadenas);
      this.panel2.Controls.Add(this.btClearTag);
      this.panel2.Controls.Add(this.lbTagRenommerAide);
      this.panel2.Controls.Add(this.tbRename);
      this.panel2.Controls.Add(this.chkTagRename);
      this.panel2.Controls.Add(this.tbCommentaire);
      this.panel2.Controls.Add(this.cbGenre);
      this.panel2.Controls.Add(this.cbAlbum);
      this.panel2.Controls.Add(this.cbTitre);
      this.panel2.Controls.Add(this.tbAnnee);
      this.panel2.Controls.Add(this.tbNoPiste);
      this.panel2.Controls.Add(this.lbTagAnnee);
      this.panel2.Controls.Add(this.lbTagNopiste);
      this.panel2.Controls.Add(this.lbTagcommentaire);
      this.panel2.Controls.Add(this.lbTagTitre);
      this.panel2.Controls.Add(this.cbArtiste);
      this.panel2.Location = new System.Drawing.Point(8, 74);
      this.panel2.Name = "panel2";
      this.panel2.Size = new System.Drawing.Size(512, 255);
      this.panel2.TabIndex = 1;
      // 
      // lbTagGenre
      // 
      this.lbTagGenre.AutoSize = true;
      this.lbTagGenre.Location = new System.Drawing.Point(8, 90);
      this.lbTagGenre.Name = "lbTagGenre";
      this.lbTagGenre.Size = new System.Drawing.Size(36, 13);
      this.lbTagGenre.TabIndex = 25;
      this.lbTagGenre.TabStop = true;
      this.lbTagGenre.Text = "Genre";
      this.lbTagGenre.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lbTagGenre_LinkClicked);
      // 
      // lbTagAlbum
      // 
      this.lbTagAlbum.AutoSize = true;
      this.lbTagAlbum.Location = new System.Drawing.Point(8, 62);
      this.lbTagAlbum.Name = "lbTagAlbum";
      this.lbTagAlbum.Size = new System.Drawing.Size(36, 13);
      this.lbTagAlbum.TabIndex = 24;
      this.lbTagAlbum.TabStop = true;
      this.lbTagAlbum.Text = "Album";
      this.lbTagAlbum.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lbTagAlbum_LinkClicked);
      // 
      // lbTagArtiste
      // 
      this.lbTagArtiste.AutoSize = true;
      this.lbTagArtiste.Location = new System.Drawing.Point(8, 34);
      this.lbTagArtiste.Name = "lbTagArtiste";
      this.lbTagArtiste.Size = new System.Drawing.Size(36, 13);
      this.lbTagArtiste.TabIndex = 23;
      this.lbTagArtiste.TabStop = true;
      this.lbTagArtiste.Text = "Artiste";
      this.lbTagArtiste.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lkArtiste_LinkClicked);
      // 
      // btCommentaireCadenas
      // 
      this.btCommentaireCadenas.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.btCommentaireCadenas.ImageIndex = 0;
      this.btCommentaireCadenas.ImageList = this.imCadenas;
      this.btCommentaireCadenas.Location = new System.Drawing.Point(79, 115);
      this.btCommentaireCadenas.Name = "btCommentaireCadenas";
      this.btCommentaireCadenas.Size = new System.Drawing.Size(21, 23);
      this.btCommentaireCadenas.TabIndex = 22;
      this.btCommentaireCadenas.UseVisualStyleBackColor = true;
      this.btCommentaireCadenas.Click += new System.EventHandler(this.btCadenas_Click);
      // 
      // imCadenas
      // 
      this.imCadenas.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imCadenas.ImageStream")));
      this.imCadenas.TransparentColor = System.Drawing.Color.Transparent;
      this.imCadenas.Images.SetKeyName(0, "icon-cadenas-ouvert.png");
      this.imCadenas.Images.SetKeyName(1, "icon_cadenas.gif");
      // 
      // btAnneeCadenas
      // 
      this.btAnneeCadenas.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.btAnneeCadenas.ImageIndex = 0;
      this.btAnneeCadenas.ImageList = this.imCadenas;
      this.btAnneeCadenas.Location = new System.Drawing.Point(405, 30);
      this.btAnneeCadenas.Name = "btAnneeCadenas";
      this.btAnneeCadenas.Size = new System.Drawing.Size(21, 23);
      this.btAnneeCadenas.TabIndex = 21;
      this.btAnneeCadenas.UseVisualStyleBackColor = true;
      this.btAnneeCadenas.Click += new System.EventHandler(this.btCadenas_Click);
      // 
      // btArtisteCadenas
      // 
      this.btArtisteCadenas.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.btArtisteCadenas.ImageIndex = 0;
      this.btArtisteCadenas.ImageList = this.imCadenas;
      this.btArtisteCadenas.Location = new System.Drawing.Point(46, 29);
      this.btArtisteCadenas.Name = "btArtisteCadenas";
      this.btArtisteCadenas.Size = new System.Drawing.Size(21, 23);
      this.btArtisteCadenas.TabIndex = 20;
      this.btArtisteCadenas.UseVisualStyleBackColor = true;
      this.btArtisteCadenas.Click += new System.EventHandler(this.btCadenas_Click);
      // 
      // btAlbumCadenas
      // 
      this.btAlbumCadenas.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.btAlbumCadenas.ImageIndex = 0;
      this.btAlbumCadenas.ImageList = this.imCadenas;
      this.btAlbumCadenas.Location = new System.Drawing.Point(46, 57);
      this.btAlbumCadenas.Name = "btAlbumCadenas";
      this.btAlbumCadenas.Size = new System.Drawing.Size(21, 23);
      this.btAlbumCadenas.TabIndex = 19;
      this.btAlbumCadenas.UseVisualStyleBackColor = true;
      this.btAlbumCadenas.Click += new System.EventHandler(this.btCadenas_Click);
      // 
      // btGenreCadenas
      // 
      this.btGenreCadenas.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.btGenreCadenas.ImageIndex = 0;
      this.btGenreCadenas.ImageList = this.imCadenas;
      this.btGenreCadenas.Location = new System.Drawing.Point(46, 85);
      this.btGenreCadenas.Name = "btGenreCadenas";
      this.btGenreCadenas.Size = new System.Drawing.Size(21, 23);
      this.btGenreCadenas.TabIndex = 18;
      this.btGenreCadenas.UseVisualStyleBackColor = true;
      this.btGenreCadenas.Click += new System.EventHandler(this.btCadenas_Click);
      // 
      // btClearTag
      // 
      this.btClearTag.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.btClearTag.Location = new System.Drawing.Point(347, 59);
      this.btClearTag.Name = "btClearTag";
      this.btClearTag.Size = new System.Drawing.Size(156, 24);
      this.btClearTag.TabIndex = 17;
      this.btClearTag.Text = "Vider les tags";
      this.btClearTag.Click += new System.EventHandler(this.btClearTag_Click);
      // 
      // lbTagRenommerAide
      // 
      this.lbTagRenommerAide.Location = new System.Drawing.Point(8, 227);
      this.lbTagRenommerAide.Name = "lbTagRenommerAide";
      this.lbTagRenommerAide.Size = new System.Drawing.Size(495, 16);
      this.lbTagRenommerAide.TabIndex = 16;
      this.lbTagRenommerAide.Text = "Artiste = %a Titre = %t  Album = %b  Genre = %g  Annee = %y  N° piste = %n  ";
      this.lbTagRenommerAide.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // tbRename
      // 
      this.tbRename.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.tbRename.Location = new System.Drawing.Point(135, 201);
      this.tbRename.Name = "tbRename";
      this.tbRename.Size = new System.Drawing.Size(368, 20);
      this.tbRename.TabIndex = 15;
      this.tbRename.Text = "%n. %a - %b - %t";
      // 
      // chkTagRename
      // 
      this.chkTagRename.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.chkTagRename.Location = new System.Drawing.Point(7, 203);
      this.chkTagRename.Name = "chkTagRename";
      this.chkTagRename.Size = new System.Drawing.Size(128, 16);
      this.chkTagRename.TabIndex = 14;
      this.chkTagRename.Text = "Renommer le fichier";
      // 
      // tbCommentaire
      // 
      this.tbCommentaire.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.tbCommentaire.Location = new System.Drawing.Point(8, 138);
      this.tbCommentaire.Multiline = true;
      this.tbCommentaire.Name = "tbCommentaire";
      this.tbCommentaire.Size = new System.Drawing.Size(496, 48);
      this.tbCommentaire.TabIndex = 13;
      // 
      // cbGenre
      // 
      this.cbGenre.Location = new System.Drawing.Point(74, 86);
      this.cbGenre.Name = "cbGenre";
      this.cbGenre.Size = new System.Drawing.Size(262, 21);
      this.cbGenre.TabIndex = 12;
      // 
      // cbAlbum
      // 
      this.cbAlbum.Location = new System.Drawing.Point(74, 59);
      this.cbAlbum.Name = "cbAlbum";
      this.cbAlbum.Size = new System.Drawing.Size(262, 21);
      this.cbAlbum.TabIndex = 11;
      // 
      // cbTitre
      // 
      this.cbTitre.Location = new System.Drawing.Point(74, 2);
      this.cbTitre.Name = "cbTitre";
      this.cbTitre.Size = new System.Drawing.Size(262, 21);
      this.cbTitre.TabIndex = 10;
      // 
      // tbAnnee
      // 
      this.tbAnnee.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.tbAnnee.Location = new System.Drawing.Point(432, 32);
      this.tbAnnee.Name = "tbAnnee";
      this.tbAnnee.Size = new System.Drawing.Size(71, 20);
      this.tbAnnee.TabIndex = 8;
      // 
      // tbNoPiste
      // 
      this.tbNoPiste.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.tbNoPiste.Location = new System.Drawing.Point(432, 3);
      this.tbNoPiste.Name = "tbNoPiste";
      this.tbNoPiste.Size = new System.Drawing.Size(71, 20);
      this.tbNoPiste.TabIndex = 7;
      // 
      // lbTagAnnee
      // 
      this.lbTagAnnee.Location = new System.Drawing.Point(344, 34);
      this.lbTagAnnee.Name = "lbTagAnnee";
      this.lbTagAnnee.Size = new System.Drawing.Size(88, 16);
      this.lbTagAnnee.TabIndex = 6;
      this.lbTagAnnee.Text = "Année";
      // 
      // lbTagNopiste
      // 
      this.lbTagNopiste.Location = new System.Drawing.Point(344, 8);
      this.lbTagNopiste.Name = "lbTagNopiste";
      this.lbTagNopiste.Size = new System.Drawing.Size(88, 16);
      this.lbTagNopiste.TabIndex = 5;
      this.lbTagNopiste.Text = "N° piste";
      // 
      // lbTagcommentaire
      // 
      this.lbTagcommentaire.Location = new System.Drawing.Point(8, 120);
      this.lbTagcommentaire.Name = "lbTagcommentaire";
      this.lbTagcommentaire.Size = new System.Drawing.Size(88, 16);
      this.lbTagcommentaire.TabIndex = 4;
      this.lbTagcommentaire.Text = "Commentaire";
      // 
      // lbTagTitre
      // 
      this.lbTagTitre.Location = new System.Drawing.Point(8, 5);
      this.lbTagTitre.Name = "lbTagTitre";
      this.lbTagTitre.Size = new System.Drawing.Size(88, 16);
      this.lbTagTitre.TabIndex = 1;
      this.lbTagTitre.Text = "Titre";
      // 
      // btGetTagFromFilename
      // 
      this.btGetTagFromFilename.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.btGetTagFromFilename.Location = new System.Drawing.Point(8, 40);
      this.btGetTagFromFilename.Name = "btGetTagFromFilename";
      this.btGetTagFromFilename.Size = new System.Drawing.Size(496, 24);
      this.btGetTagFromFilename.TabIndex = 18;
      this.btGetTagFromFilename.Text = "Importer les tags depuis le nom de fichier";
      this.btGetTagFromFilename.Click += new System.EventHandler(this.btGetTagFromFilename_Click);
      // 
      // panel3
      // 
      this.panel3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.panel3.Controls.Add(this.btnTagSave);
      this.panel3.Controls.Add(this.btnTagSavePrec);
      this.panel3.Controls.Add(this.btnTagPrec);
      this.panel3.Controls.Add(this.btnTagSuiv);
      this.panel3.Controls.Add(this.btnSaveSuiv);
      this.panel3.Location = new System.Drawing.Point(8, 408);
      this.panel3.Name = "panel3";
      this.panel3.Size = new System.Drawing.Size(512, 40);
      this.panel3.TabIndex = 2;
      // 
      // btnTagSave
      // 
      this.btnTagSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.btnTagSave.Image = ((System.Drawing.Image)(resources.GetObject("btnTagSave.Image")));
      this.btnTagSave.Location = new System.Drawing.Point(220, 8);
      this.btnTagSave.Name = "btnTagSave";
      this.btnTagSave.Size = new System.Drawing.Size(72, 24);
      this.btnTagSave.TabIndex = 4;
      this.btnTagSave.Click += new System.EventHandler(this.btnSave_Click);
      // 
      // btnTagSavePrec
      // 
      this.btnTagSavePrec.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.btnTagSavePrec.Image = ((System.Drawing.Image)(resources.GetObject("btnTagSavePrec.Image")));
      this.btnTagSavePrec.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.btnTagSavePrec.Location = new System.Drawing.Point(8, 8);
      this.btnTagSavePrec.Name = "btnTagSavePrec";
      this.btnTagSavePrec.Size = new System.Drawing.Size(88, 24);
      this.btnTagSavePrec.TabIndex = 3;
      this.btnTagSavePrec.Text = " && &Précédent";
      this.btnTagSavePrec.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.btnTagSavePrec.Click += new System.EventHandler(this.btnSavePrec_Click);
      // 
      // btnTagPrec
      // 
      this.btnTagPrec.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.btnTagPrec.Location = new System.Drawing.Point(104, 8);
      this.btnTagPrec.Name = "btnTagPrec";
      this.btnTagPrec.Size = new System.Drawing.Size(72, 24);
      this.btnTagPrec.TabIndex = 2;
      this.btnTagPrec.Text = "Précédent";
      this.btnTagPrec.Click += new System.EventHandler(this.btnPrec_Click);
      // 
      // btnTagSuiv
      // 
      this.btnTagSuiv.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.btnTagSuiv.Location = new System.Drawing.Point(344, 8);
      this.btnTagSuiv.Name = "btnTagSuiv";
      this.btnTagSuiv.Size = new System.Drawing.Size(72, 24);
      this.btnTagSuiv.TabIndex = 1;
      this.btnTagSuiv.Text = "Suivant";
      this.btnTagSuiv.Click += new System.EventHandler(this.btnSuiv_Click);
      // 
      // btnSaveSuiv
      // 
      this.btnSaveSuiv.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.btnSaveSuiv.Image = ((System.Drawing.Image)(resources.GetObject("btnSaveSuiv.Image")));
      this.btnSaveSuiv.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.btnSaveSuiv.Location = new System.Drawing.Point(424, 8);
      this.btnSaveSuiv.Name = "btnSaveSuiv";
      this.btnSaveSuiv.Size = new System.Drawing.Size(80, 24);
      this.btnSaveSuiv.TabIndex = 0;
      this.btnSaveSuiv.Text = "&& &Suivant";
      this.btnSaveSuiv.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.btnSaveSuiv.Click += new System.EventHandler(this.btnSaveSuiv_Click);
      // 
      // panel4
      // 
      this.panel4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.panel4.Controls.Add(this.lbEditTagImportTag);
      this.panel4.Controls.Add(this.tbImportTag);
      this.panel4.Controls.Add(this.btGetTagFromFilename);
      this.panel4.Location = new System.Drawing.Point(8, 335);
      this.panel4.Name = "panel4";
      this.panel4.Size = new System.Drawing.Size(512, 67);
      this.panel4.TabIndex = 3;
      // 
      // lbEditTagImportTag
      // 
      this.lbEditTagImportTag.Location = new System.Drawing.Point(9, 8);
      this.lbEditTagImportTag.Name = "lbEditTagImportTag";
      this.lbEditTagImportTag.Size = new System.Drawing.Size(195, 16);
      this.lbEditTagImportTag.TabIndex = 20;
      this.lbEditTagImportTag.Text = "Masque d\'import des tags :";
      // 
      // tbImportTag
      // 
      this.tbImportTag.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.tbImportTag.Location = new System.Drawing.Point(211, 7);
      this.tbImportTag.Name = "tbImportTag";
      this.tbImportTag.Size = new System.Drawing.Size(294, 20);
      this.tbImportTag.TabIndex = 19;
      this.tbImportTag.Text = "%n. %a - %b - %t";
      // 
      // cbArtiste
      // 
      this.cbArtiste.Location = new System.Drawing.Point(74, 30);
      this.cbArtiste.Name = "cbArtiste";
      this.cbArtiste.Size = new System.Drawing.Size(262, 21);
      this.cbArtiste.TabIndex = 9;
      // 
      // FEditTag
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.BackColor = System.Drawing.Color.WhiteSmoke;
      this.ClientSize = new System.Drawing.Size(528, 454);
      this.Controls.Add(this.panel4);
      this.Controls.Add(this.panel3);
      this.Controls.Add(this.panel2);
      this.Controls.Add(this.panel1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "FEditTag";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Edition des tags id3";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FEditTag_FormClosing);
      this.Load += new System.EventHandler(this.FEditTag_Load);
      this.panel1.ResumeLayout(false);
      this.panel1.PerformLayout();
      this.panel2.ResumeLayout(false);
      this.panel2.PerformLayout();
      this.panel3.ResumeLayout(false);
      this.panel4.ResumeLayout(false);
      this.panel4.PerformLayout();
      this.ResumeLayout(false);
    }
    #endregion

    /// <summary>
    /// With an empty list every edit field and the save and clear buttons are disabled, so Save and
    /// LoadFile are not reached without a file.
    /// </summary>
    private void BtnEnabled()
    {
      // The position is compared with the list bounds: with one file, both the previous and the
      // next buttons are disabled while save stays enabled; with an empty list, Count - 1 is -1,
      // so every button is disabled.
      if (_position <= 0)
      {
        btnTagSavePrec.Enabled = false;
        btnTagPrec.Enabled = false;
      }
      else
      {
        btnTagSavePrec.Enabled = true;
        btnTagPrec.Enabled = true;
      }
      if (_position >= _lfic.Count - 1)
      {
        btnSaveSuiv.Enabled = false;
        btnTagSuiv.Enabled = false;
      }
      else
      {
        btnSaveSuiv.Enabled = true;
        btnTagSuiv.Enabled = true;
      }
      if (_lfic.Count > 0)
      {
        btnTagSave.Enabled = true;
      }
      else
      {
        btnTagSave.Enabled = false;
      }
      // Clearing follows the save button, so it is only possible when a file is loaded.
      btClearTag.Enabled = btnTagSave.Enabled;
      // The edit fields are enabled only when the list has a file.
      cbAlbum.Enabled =
        cbArtiste.Enabled =
        cbGenre.Enabled =
        cbTitre.Enabled =
        btnTagSave.Enabled;
      tbAnnee.Enabled =
        tbCommentaire.Enabled =
        tbNoPiste.Enabled =
        btnTagSave.Enabled;

    }

    private void btnSavePrec_Click(object sender, System.EventArgs e)
    {
      // The current file is saved before moving, since LoadFile replaces the screen values (except
      // locked ones) with the next file's.
      Save(_fichierActu);
      LoadFile(GetPrec());
    }

    /// <summary>
    /// No save is made, so unsaved edits to the current file are lost; locked fields keep their
    /// screen values.
    /// </summary>
    private void btnPrec_Click(object sender, System.EventArgs e)
    {
      LoadFile(GetPrec());
    }

    private void btnSuiv_Click(object sender, System.EventArgs e)
    {
      LoadFile(GetSuiv());
    }

    private void btnSaveSuiv_Click(object sender, System.EventArgs e)
    {
      // At the last file GetSuiv returns "", so the file is saved and stays on screen.
      Save(_fichierActu);
      LoadFile(GetSuiv());
    }

    private void btnSave_Click(object sender, System.EventArgs e)
    {
      Save(_fichierActu);
    }

    /// <summary>
    /// The tags are cleared and written right away, with no save step, and then read again so the
    /// screen shows the empty tags. Locked fields keep their screen values.
    /// </summary>
    private void btClearTag_Click(object sender, System.EventArgs e)
    {
      // Both tag versions are emptied in the reader before the write, so the file loses both.
      _tags.ID3v1Tag.ClearProperties();
      _tags.ID3v23Tag.ClearProperties();
      // Writes to the file the reader last read, as Save does.
      _tags.Write();
      LoadFile(_fichierActu);
    }

    private void FEditTag_Load(object sender, System.EventArgs e)
    {
      // The combos are filled again when the form is shown, after the constructor has already
      // filled them.
      LoadCombos();
    }

    /// <summary>
    /// The known artists, albums and genres are saved when the dialog closes, not after each save.
    /// </summary>
    private void FEditTag_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
    {
      bdd.SaveData();
    }

    private void btGetTagFromFilename_Click(object sender, System.EventArgs e)
    {
      // The mask is stored in the settings before use, so the constructor offers it the next time
      // the dialog opens.
      _param._importTag = tbImportTag.Text;
      // Only the screen fields change here; nothing is written until a save.
      GetTagFromFilename(_fichierActu, tbImportTag.Text);
    }

    /// <summary>
    /// Shared by all five padlock buttons; toggles the clicked one between open and closed.
    /// </summary>
    private void btCadenas_Click(object sender, System.EventArgs e)
    {
      Button b = (Button)sender;
      // Only the image changes; LoadFile reads the lock state from this index when the next file
      // is loaded.
      b.ImageIndex = b.ImageIndex == CADENAS_OUVERT ? CADENAS_FERME : CADENAS_OUVERT;
    }

    /// <summary>
    /// After the list editor closes the combos are rebuilt so they show the edited list.
    /// </summary>
    private void lkArtiste_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
    {
      // The list editor gets the artist table and the store; ShowDialog blocks until it closes.
      FEditTagBase f = new FEditTagBase(bdd.tableArtiste, _param, bdd);
      f.ShowDialog();
      f.Dispose();
      f = null;
      // The combos are rebuilt from the store, which the editor may have changed.
      LoadCombos();
    }

    private void lbTagAlbum_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
    {
      // Same flow as the artist link, for the album table.
      FEditTagBase f = new FEditTagBase(bdd.tableAlbum, _param, bdd);
      f.ShowDialog();
      f.Dispose();
      f = null;
      LoadCombos();
    }

    private void lbTagGenre_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
    {
      // Same flow as the artist link, for the genre table.
      FEditTagBase f = new FEditTagBase(bdd.tableGenre, _param, bdd);
      f.ShowDialog();
      f.Dispose();
      f = null;
      LoadCombos();
    }
  }
}
