/*
 * Shows a folder path as a row of clickable breadcrumb buttons in a tool strip, or as an editable
 * text box, and reports what the user picks through events rather than changing the path itself.
 * Assigning PathFolder rebuilds the crumbs through SetPath, and each crumb's Tag holds the full
 * path up to that segment. item_MouseDown hands that Tag to OnPopup or OnPathChange, depending on
 * where the click lands. Clicking blank strip space, or turning SmartMode off, swaps the crumbs
 * for the text box; its Enter key, its validation or the control losing focus raises OnPathChange
 * with the typed text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using IxlaTra.Fichier;

namespace IxlaTra.Control
{
  public partial class SmartPathBar : UserControl
  {
      #region Class EventArgs
      public class OnPathChangeArgs : EventArgs
      {
          public string path = "";

          public OnPathChangeArgs(string path)
          {
              this.path = path;
          }
      }

      public class OnPopupArgs : EventArgs
      {
          public ToolStripItemCollection popup;
          public string path = "";

          public OnPopupArgs(string path, ToolStripItemCollection popup)
          {
              this.path = path;
              this.popup = popup;
          }
      }            
      #endregion

      /// <summary>
      /// The events are declared as plain EventHandler, so subscribers must cast the EventArgs to
      /// OnPathChangeArgs or OnPopupArgs to read the path and the drop-down collection.
      /// </summary>
      public event EventHandler OnPathChange;
      public event EventHandler OnBookmarkClick;
      public event EventHandler OnPopup;

      #region Declaration des variables privées
      private string path = "";

      /// <summary>
      /// Holds only the path crumbs; itemComputer and itemTextbox are kept apart, so ClearItems
      /// never disposes them.
      /// </summary>
      private List<ToolStripDropDownButton> items = new List<ToolStripDropDownButton>();
      private ToolStripTextBox itemTextbox;
      private ToolStripDropDownButton itemComputer;

      /// <summary>
      /// Optional; while null, a drive crumb shows the drive path instead of a formatted volume
      /// label.
      /// </summary>
      private MyFinder.CParam param;
      private bool smartMode = true;
      #endregion

      public SmartPathBar()
      {
          InitializeComponent();

          this.DoubleBuffered = true;

          // Textbox
          itemTextbox = new ToolStripTextBox();
          itemTextbox.AutoSize = false;
          itemTextbox.TextBox.Top -= 2;

          // The text box exists from construction but is only placed in the strip by ShowTextbox.
          itemTextbox.KeyDown += new KeyEventHandler(tbPath_KeyDown);
          itemTextbox.Validating += new CancelEventHandler(itemTextbox_Validating);
      }

      /// <summary>
      /// Removes from the front until the list is empty, disposing each crumb as it goes.
      /// </summary>
      private void ClearItems()
      {
          while (items.Count > 0)
          {
              items[0].Dispose();
              items.RemoveAt(0);
          }
      }

      private void SetPath()
      {
          SuspendLayout();

          if (SmartMode)
          {
              // Affichage de l'icone du poste de travail
              if (itemComputer == null && items.Count > 0)
              {
                  // The computer entry is built once, on a call that still finds crumbs from a
                  // previous path, and ClearItems leaves it in place; its Tag "**" is what
                  // item_MouseDown passes on in place of a path.
                  itemComputer = new ToolStripDropDownButton();
                  itemComputer.Text = "";
                  itemComputer.Tag = "**";
                  itemComputer.DisplayStyle = ToolStripItemDisplayStyle.Image;
                  itemComputer.MouseDown += new MouseEventHandler(item_MouseDown);
                  DravolixFileInfoIcon fic = new DravolixFileInfoIcon();
                  itemComputer.Image = fic.GetMyComputerIcon(DravolixFileInfoIcon.IconSize.Small).ToBitmap();
                  fic.Dispose();
                  toolStrip1.Items.Add(itemComputer);
              }

              ClearItems();

              string path = PathFolder;

              #region Decoupage du chemin
              // The trailing separator lets the loop below find one separator after every segment.
              // For "C:\Data\Docs" the string becomes "C:\Data\Docs\", with separators at 2, 7 and
              // 12, giving crumbs "C:\" (tag "C:\"), "Data" (tag "C:\Data") and "Docs" (tag
              // "C:\Data\Docs"). An empty path has no separator and yields no crumbs.
              if (path.Length > 0)
                  path = path + (!path.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()) ? System.IO.Path.DirectorySeparatorChar.ToString() : "");

              int start = path.IndexOf(System.IO.Path.DirectorySeparatorChar);
              while (start >= 0)
              {
                  string s = path.Substring(0, start);
                  ToolStripDropDownButton item = new ToolStripDropDownButton();
                  string t = System.IO.Path.GetFileName(s);
                  // GetFileName of a bare drive such as C: is empty. The root gets the system's
                  // separator back (C:\, or / alone) and shows its volume label when param is set;
                  // any failure keeps C:\.
                  if (t.Length == 0) // Si s est egal a la racine (exemple : C:\)
                  {
                      s += System.IO.Path.DirectorySeparatorChar;

                      t = s;
                      // Recuperation des informations disque
                      try
                      {
                          MyFinder.CWinApi.TVolInfo vol = new MyFinder.CWinApi.TVolInfo();
                          vol.lecteur = s;
                          MyFinder.CWinApi.GetDiskAllInfos(ref vol);
                          if (vol.volumeName.Length > 0 && param != null)
                              t = MyFinder.CDisquesAbstract.FormatLabelVolume(param.formatVolume, vol.volumeName, vol.lecteur);
                      }
                      catch{}
                  }

                  item.Text = (t.Length == 0 ? s : t);
                  item.Tag = s;
                  item.MouseDown += new MouseEventHandler(item_MouseDown);

                  toolStrip1.Items.Add(item);
                  items.Add(item);

                  // Searching from start + 1 moves past the separator just used; -1 after the last
                  // one ends the loop.
                  start = path.IndexOf(System.IO.Path.DirectorySeparatorChar, start + 1); ;
              }
              #endregion
          }
          else
          {
              // Outside smart mode no crumbs are built; only the text box carries the path.
              itemTextbox.Text = PathFolder;
          }
        
          ResumeLayout();
      }

      private void item_MouseDown(object sender, MouseEventArgs e)
      {
          ToolStripDropDownButton item = sender as ToolStripDropDownButton;

          // The rightmost 10 pixels act as the arrow. OnPopup is raised first so its handler can
          // fill DropDownItems before they show; a click elsewhere navigates. The mouse is placed
          // against the item's bounds in the strip, as Mono gives e.X relative to the strip.
          if (toolStrip1.PointToClient(MousePosition).X > item.Bounds.Right - 10)
          {
              if (OnPopup != null)
                  OnPopup(sender, new OnPopupArgs((string)item.Tag, item.DropDownItems));

              if (item.HasDropDownItems)
                  item.ShowDropDown();
          }
          else
          {
              // A navigating click closes any list the arrow part opened. Nothing here changes
              // PathFolder; the new path takes effect only if a handler assigns it.
              item.HideDropDown();

              if (OnPathChange != null)
                  OnPathChange(sender, new OnPathChangeArgs((string)item.Tag));
          }
      }
      
      private void ShowTextbox()
      {
          // Crumbs are disposed but itemComputer stays. The text box is appended after it, sized
          // 50 pixels short of the strip and prefilled with the current path, fully selected so
          // that typing replaces it.
          ClearItems();

          itemTextbox.Width = toolStrip1.Width - 50;
          itemTextbox.BorderStyle = System.Windows.Forms.BorderStyle.None;
          itemTextbox.Text = path;

          itemTextbox.SelectAll();

          toolStrip1.Items.Add(itemTextbox);
      }

      private void HideTextbox()
      {
          // Crumbs removed by ShowTextbox are not rebuilt here; they return only when PathFolder
          // is next assigned, since SetPath runs from that setter alone.
          pbBookmark.Visible = true;
          
          if(itemTextbox != null)
              toolStrip1.Items.Remove(itemTextbox);
      }

      #region Propriétées
      public MyFinder.CParam Param
      {
          set { param = value; }
      }

      public bool SmartMode
      {
          get { return smartMode;  }
          set
          {
              // Setting false shows the text box; setting true only removes it, without rebuilding
              // the crumbs.
              smartMode = value;
              if (!smartMode)
                  ShowTextbox();
              else
                  HideTextbox();
          }
      }

      public string PathFolder
      {
          get
          {
              return path;
          }
          set 
          {
              path = value;

              // The text box is kept in step even while hidden, so switching to it shows the
              // current path.
              itemTextbox.Text = path;
              SetPath();

              // The bookmark icon is hidden for an empty path and shown otherwise.
              if (string.IsNullOrEmpty(path))
              {
                  BookmarkVisible = false;
              }
              else
              {
                  BookmarkVisible = true;
              }
          }
      }

      public bool BookmarkState
      {
          set 
          {
              // Write-only: swaps between the filled and the grey bookmark image.
              if (value)
                  pbBookmark.Image = MyFinder.Properties.Resources.bookmark;
              else
                  pbBookmark.Image = MyFinder.Properties.Resources.bookmark_gris;
          }
      }

      public bool BookmarkVisible
      {
          get
          {
              return pbBookmark.Visible;
          }
          set
          {
              pbBookmark.Visible = value;
          }
      }

      public ImageList SmallImageList
      {
          set
          {
              toolStrip1.ImageList = value;
          }
      }
      #endregion

      #region Evenements
      private void SmartPathBar_MouseClick(object sender, MouseEventArgs e)
      {
      }

      private void itemTextbox_Validating(object sender, CancelEventArgs e)
      {
          // The text box is hidden only in smart mode, so in text mode it stays as the permanent
          // editor. A non-empty entry is raised as OnPathChange with this control as sender.
          // e.Cancel is never set, so focus is never held back.
          if (SmartMode)
              HideTextbox();

          if(itemTextbox.Text.Length > 0 && OnPathChange!=null)
              OnPathChange(this, new OnPathChangeArgs(itemTextbox.Text));
      }

      private void SmartPathBar_Leave(object sender, EventArgs e)
      {
          // Leaving the control commits the typed text the same way validation does.
          itemTextbox_Validating(sender, new CancelEventArgs());
      }

      private void tbPath_KeyDown(object sender, KeyEventArgs e)
      {
          if (e.KeyCode == Keys.Return)
          {
              // Enter commits without waiting for focus to move.
              itemTextbox_Validating(sender, new CancelEventArgs());
          }
      }
      #endregion

      private void toolStrip1_MouseDown(object sender, MouseEventArgs e)
      {
          if (sender is PictureBox)
          {
              pbBookmark_Click(sender, e);
              return;
          }
          
          // A click on a breadcrumb is the item's own; Mono raises this event after it too.
          if (toolStrip1.GetItemAt(e.Location) != null)
              return;

          // A click on empty strip space switches to the text box and gives it focus, in either
          // mode.
          ShowTextbox();
          
          itemTextbox.Focus();
      }

      private void pbBookmark_Click(object sender, EventArgs e)
      {
        
          // Raised with this control as sender, whichever picture box event led here.
          if (OnBookmarkClick != null)
              OnBookmarkClick(this, e);
      }

      private void pbBookmark_MouseEnter(object sender, EventArgs e)
      {
      }

      private void pbBookmark_MouseLeave(object sender, EventArgs e)
      {
          // Undoes the yellow frame that hovering puts on the bookmark.
          pbBookmark.BorderStyle = BorderStyle.None;
          pbBookmark.BackColor = Color.Transparent;
      }

      private void pbBookmark_MouseHover(object sender, EventArgs e)
      {
          pbBookmark.BorderStyle = BorderStyle.FixedSingle;
          pbBookmark.BackColor = Color.Yellow;
      }
  }
}
