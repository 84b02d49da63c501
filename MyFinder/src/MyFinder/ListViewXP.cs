/*
 * Extends ListView so that renaming an item uses one reusable TextBox placed over the item instead
 * of the native label editor. AvantLabelEdit and ApresLabelEdit let subscribers veto an edit or
 * accept its result. The box commits on Enter or when it loses focus, and reverts on Escape, list
 * resize, column resize or scrolling. In virtual mode, SelectedIndexChanged is raised only after a
 * key or mouse release, and only when the set of selected (or checked) indices differs from the
 * last one reported. Right-clicks reported through WM_PARENTNOTIFY are turned into a column index
 * for OnColumnContextMenu.
 */
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Collections;
using static IxlaTra.Fichier.DravolixFileContextMenu;
using System.IO;

namespace MyFinder
{
    [ToolboxBitmap(typeof(ListView))]

    public class ListViewXP : ListView
    {
        public IContextMenu3 m_IContextMenu3;
        /// <summary>
        /// Reports checked indices when CheckBoxes is on and selected indices otherwise;
        /// SendSelectedEvent compares selections through it.
        /// </summary>
        public ListViewXPEnumerator selectedItems;

        public ListViewXP()
        {
            this.selectedItems = new ListViewXPEnumerator(this);

            // A single box is created here and reused for every edit.
            this.txtbox = new TextBox();
            this.txtbox.WordWrap = false;
            this.txtbox.Font = this.Font;
            this.txtbox.MaxLength = 255;
            this.txtbox.BackColor = Color.White;
            // The box starts as a child of the list; an edit moves it into the list's parent.
            this.txtbox.Parent = this;
            this.txtbox.KeyDown += new KeyEventHandler(this.txtbox_KeyDown);
            this.txtbox.KeyPress += new KeyPressEventHandler(this.txtbox_KeyPress);
            this.txtbox.Leave += new EventHandler(this.txtbox_Leave);
            this.txtbox.LostFocus += new EventHandler(this.txtbox_LostFocus);
            this.txtbox.TabStop = false;
            this.txtbox.Visible = false;
            // Native label editing only triggers the swap to the box; size and column-width
            // changes cancel any edit in progress.
            BeforeLabelEdit += new LabelEditEventHandler(ListViewXP_BeforeLabelEdit);
            AfterLabelEdit += new LabelEditEventHandler(ListViewXP_AfterLabelEdit);
            SizeChanged += new EventHandler(ListViewXP_SizeChanged);
            ColumnWidthChanging += new ColumnWidthChangingEventHandler(ListViewXP_ColumnWidthChanging);
            DoubleBuffered = true;
        }

        private void txtbox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Typed characters listed in invalidFileNameChars are swallowed before they reach the
            // box.
            if (invalidFileNameChars.IndexOf(e.KeyChar) >= 0)
                e.Handled = true;
        }

        /// <summary>
        /// With undo true, the item's current text is passed as the label, so ApresLabelEdit
        /// receives the old name. With undo false, the box's text is passed. If zero or several
        /// items are selected, the box is hidden without raising ApresLabelEdit. When no edit is
        /// active, the call only clears isEditing.
        /// </summary>
        private void ValidTextBox(bool undo)
        {
            if (isEditing)
            {
                if (this.SelectedIndices.Count == 1)
                {
                    LabelEditEventArgs eg = new LabelEditEventArgs(this.SelectedIndices[0], undo ? this.Items[this.SelectedIndices[0]].Text : this.txtbox.Text);
                    ListViewXP_AfterLabelEdit(this, eg);
                }
                // Hiding the box and focusing the list returns keyboard navigation to the rows.
                txtbox.Enabled = txtbox.Visible = false;
                txtbox.SendToBack();
                BringToFront();
                Focus();
            }
            this.isEditing = false;
        }

        public void txtbox_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyData includes modifiers, so Shift+Return or Ctrl+Escape match neither case.
            switch (e.KeyData)
            {
                case Keys.Return:
                    this.ValidTextBox(false);
                    break;
                case Keys.Escape:
                    this.ValidTextBox(true);
                    break;
                default:
                    break;
            }
        }

        private void txtbox_Leave(object sender, EventArgs e)
        {
            // Leaving the box keeps the typed name rather than discarding it.
            this.ValidTextBox(false);
        }

        private void txtbox_LostFocus(object sender, EventArgs e)
        {

        }

        private void ListViewXP_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
            // The box's position is computed once when editing starts, so any layout change
            // cancels the edit instead of leaving the box misplaced.
            this.ValidTextBox(true);
        }

        private void ListViewXP_SizeChanged(object sender, EventArgs e)
        {
            this.ValidTextBox(true);
        }

        private void ListViewXP_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            // The item's text changes only when ApresLabelEdit has a subscriber that leaves
            // CancelEdit false; with no subscriber, the label is never updated.
            if (this.apresLabelEdit != null)
            {
                this.apresLabelEdit(sender, e);
                if (!e.CancelEdit)
                {
                    this.Items[e.Item].Text = e.Label;
                }
            }
            this.isEditing = false;
        }

        /// <summary>
        /// Subscribers to AvantLabelEdit may cancel first. The native edit is then always cancelled
        /// and replaced by the TextBox placed over the first column (over the label outside detail
        /// view, as the native edit is off).
        /// </summary>
        private void ListViewXP_BeforeLabelEdit(object sender, LabelEditEventArgs e)
        {
            if (this.avantLabelEdit != null)
                this.avantLabelEdit(sender, e);
            if (e.CancelEdit == false)
            {
                this.isEditing = true;
                e.CancelEdit = true;
                ListViewItem item = Items[e.Item];
                Rectangle r = (this.View == View.Details) ? GetSubItemBounds(item, 0) : item.GetBounds(ItemBoundsPortion.Label);
                // Clips the box to the list's left edge, e.g. X -30 and Width 100 become X 0 and
                // Width 70.
                if (r.X < 0)
                {
                    r.Width += r.X;
                    r.X = 0;
                }
                // Clips the right edge, e.g. list Width 400 with X 350 and Width 100 gives Width
                // 50.
                if (r.X + r.Width > Width)
                {
                    r.Width = Width - r.Left;
                }
                this.txtbox.MaximumSize = new Size(Width, 17);
                // Moves the rectangle from list coordinates into the parent's coordinates by
                // adding the list's Left and Top.
                r.Offset(Left, Top);
                // The box goes beside the list, in its parent: Mono keeps a list's own child under
                // the rows.
                this.txtbox.Parent = Parent;
                Point point = new Point(0, 0);
                Point scrollPoint = Parent.PointToScreen(point);
                Point ctrlPoint = txtbox.Parent.PointToScreen(point);
                // The box's parent is now Parent, so both screen points are equal and this step
                // only shifts the box down one pixel.
                r.Offset(scrollPoint.X - ctrlPoint.X, scrollPoint.Y - ctrlPoint.Y + 1);
                txtbox.Bounds = r;
                txtbox.Text = item.SubItems[0].Text;
                // Selects the name without its extension, e.g. "report.txt" selects the first 6
                // characters and "a.b.c" selects "a.b". For ".bashrc" the selection length is 0.
                if (this.selectOnlyNameFile)
                {
                    string nameWithoutExt = System.IO.Path.GetFileNameWithoutExtension(this.txtbox.Text);
                    this.txtbox.SelectionStart = 0;
                    txtbox.SelectionLength = nameWithoutExt.Length;
                }
                txtbox.Visible = txtbox.Enabled = true;
                txtbox.BringToFront();
                txtbox.Focus();
            }
        }


        /// <summary>
        /// Starts the in-place rename of the item at index in the list's own box (F2). The native
        /// label edit is off, and under Mono ListViewItem.BeginEdit raises no item in virtual mode.
        /// </summary>
        public void BeginEdit(int index)
        {
            this.ListViewXP_BeforeLabelEdit(this, new LabelEditEventArgs(index));
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            // In virtual mode, selection changes are reported here and in OnMouseUp, not through
            // OnSelectedIndexChanged.
            if (VirtualMode)
                this.SendSelectedEvent();
            base.OnKeyUp(e);
        }

        protected override void OnVirtualItemsSelectionRangeChanged(ListViewVirtualItemsSelectionRangeChangedEventArgs e)
        {
            base.OnVirtualItemsSelectionRangeChanged(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (VirtualMode) SendSelectedEvent();
            base.OnMouseUp(e);
        }
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            // In virtual mode the base event is suppressed, so SendSelectedEvent is the only
            // source of SelectedIndexChanged.
            if (!VirtualMode) base.OnSelectedIndexChanged(e);
        }
        /// <summary>
        /// Snapshot of the indices last reported by SendSelectedEvent.
        /// </summary>
        List<int> lastSelection = new List<int>();
        const int WM_RBUTTONDOWN = 0x204;
        const int WM_LBUTTONDOWN = 0x201;
        const int WM_PARENTNOTIFY = 0x210;
        const int WM_HSCROLL = 0x114;
        const int WM_VSCROLL = 0x115;
        const int WM_ERASEBKGND = 20;
        const int WM_NULL = 0;
        readonly string invalidFileNameChars = "\\/*:?\"<>|";
        /// <summary>
        /// Treats the selection as unchanged when the counts match and every current index is in
        /// the snapshot. For example, {2,5} followed by {5,2} raises nothing, while {2,6} raises
        /// the event. The foreach loops use the enumerator's public GetEnumerator, which returns
        /// the underlying index collection's own enumerator.
        /// </summary>
        private void SendSelectedEvent()
        {
            bool different = false;
            if (lastSelection.Count != this.selectedItems.Count)
            { different = true; }
            else
            {
                foreach (int index in selectedItems)
                    if (!lastSelection.Contains(index))
                    {
                        different = true;
                        break;
                    }
            }
            if (different)
            {
                lastSelection.Clear();
                foreach (int index in selectedItems)
                    lastSelection.Add(index);
                base.OnSelectedIndexChanged(new EventArgs());
            }
        }

        #region Properties
        /// <summary>
        /// Always counts selected indices, even when CheckBoxes is on; selectedItems.Count counts
        /// checked ones in that case.
        /// </summary>
        public int SelectedCount
        {
            get { return this.SelectedIndices.Count; }
        }

        public bool IsEditing
        {
            get { return this.isEditing; }
        }

        public bool SelectOnlyNameFile
        {
            get { return this.selectOnlyNameFile; }
            set { this.selectOnlyNameFile = value; }
        }

        /// <summary>
        /// Defaults to true, so the extension is left unselected unless a caller turns this off.
        /// </summary>
        private bool selectOnlyNameFile = true;

        public IContextMenu3 IContextMenu
        {
            set { this.m_IContextMenu3 = value; }
        }
        #endregion

        private LVS_EX styles;

        [DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern int SendMessage(IntPtr handle, int messg, int wparam, int lparam);

        /// <summary>
        /// Reads the control's current extended style, ORs in exStyle and writes the result back,
        /// so bits already set are kept. Reading Handle creates the window if it does not exist
        /// yet.
        /// </summary>
        public void SetExStyles(LVS_EX exStyle)
        {
            this.styles = (LVS_EX)ListViewXP.SendMessage(this.Handle, 0x1037, 0, 0);
            this.styles |= exStyle;
            ListViewXP.SendMessage(this.Handle, 0x1036, 0, (int)this.styles);
        }
        /// <summary>
        /// Same read-OR-write sequence, with double buffering and border selection as the added
        /// bits.
        /// </summary>
        public void SetExStyles()
        {
            this.styles = (LVS_EX)ListViewXP.SendMessage(this.Handle, 0x1037, 0, 0);
            this.styles |= LVS_EX.LVS_EX_DOUBLEBUFFER | LVS_EX.LVS_EX_BORDERSELECT;
            ListViewXP.SendMessage(this.Handle, 0x1036, 0, (int)this.styles);
        }

        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case WM_PARENTNOTIFY:
                    // A right button press on a child window such as the header arrives here and
                    // is mapped to a column index.
                    if ((int)m.WParam == WM_RBUTTONDOWN)
                    {
                        Point pt = this.PointToClient(Cursor.Position);
                        int x = 0;
                        // Sums column widths in Columns order until the cursor X falls inside one.
                        // With widths 100 and 150 and X 120, the sum is 100 (not past X), then
                        // 250, so the index is 1. A click beyond the last column reports nothing.
                        for (int i = 0; i < this.Columns.Count; ++i)
                        {
                            x += Columns[i].Width;
                            if (pt.X < x)
                            {
                                if (columnContextMenu != null)
                                    columnContextMenu(i, pt);
                                break;
                            }
                        }
                    }
                    break;
                case WM_HSCROLL:
                    // The box does not follow scrolling, so any scroll cancels the edit and gives
                    // focus back to the list.
                    if (isEditing)
                    {
                        ValidTextBox(true);
                        Focus();
                    }
                    break;
                case WM_VSCROLL:
                    if (isEditing)
                    {
                        ValidTextBox(true);
                        Focus();
                    }
                    break;
                default:
                    break;
            }
            // Exceptions thrown by the base handling are caught and discarded, so message
            // processing carries on.
            try
            {
                base.WndProc(ref m);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Starts at the item's left edge and adds the small image width plus 4, then 20 when
        /// CheckBoxes is on, then the widths of all columns before SubItem. A null Item throws
        /// ArgumentNullException. If no column has index SubItem, i ends equal to Columns.Count and
        /// indexing Columns[i] throws.
        /// </summary>
        public Rectangle GetSubItemBounds(ListViewItem Item, int SubItem)
        {
            Rectangle subItemRect = Rectangle.Empty;
            if (Item == null)
                throw new ArgumentNullException("Item");
            Rectangle lviBounds = Item.GetBounds(ItemBoundsPortion.Entire);
            int subItemX = lviBounds.Left;
            if (this.SmallImageList != null) subItemX += SmallImageList.ImageSize.Width + 4;
            if (this.CheckBoxes) subItemX += WM_ERASEBKGND;
            ColumnHeader col;
            int i;
            for (i = 0; i < Columns.Count; i++)
            {
                col = Columns[i];
                if (col.Index == SubItem)
                {
                    break;
                }
                subItemX += col.Width;
            }
            subItemRect = new Rectangle(subItemX, lviBounds.Top, this.Columns[i].Width - subItemX, lviBounds.Height);
            return subItemRect;
        }

        private bool isEditing = false;

        /// <summary>
        /// Receives the index of the right-clicked column and the cursor position in list client
        /// coordinates.
        /// </summary>
        public delegate void ColumnContextMenu(int indexColonne, Point position);



        TextBox txtbox;
        private ColumnContextMenu columnContextMenu;
        public event ColumnContextMenu OnColumnContextMenu
        { add { this.columnContextMenu += value; } remove { this.columnContextMenu -= value; } }
        private LabelEditEventHandler avantLabelEdit;
        public event LabelEditEventHandler AvantLabelEdit
        { add { this.avantLabelEdit += value; } remove { this.avantLabelEdit -= value; } }
        private LabelEditEventHandler apresLabelEdit;
        public event LabelEditEventHandler ApresLabelEdit
        { add { this.apresLabelEdit += value; } remove { this.apresLabelEdit -= value; } }

        /// <summary>
        /// Every member reads lv.CheckBoxes at the moment it is called, so toggling CheckBoxes
        /// switches between checked and selected indices. The indexer maps a position in that index
        /// collection to the ListViewItem it refers to.
        /// </summary>
        public class ListViewXPEnumerator : IEnumerator
        {
            ListViewXP lv;
            public ListViewXPEnumerator(ListViewXP lv)
            { this.lv = lv; }
            public IEnumerator GetEnumerator()
            { if (lv.CheckBoxes == true) return lv.CheckedIndices.GetEnumerator(); else return lv.SelectedIndices.GetEnumerator(); }
            public bool MoveNext()
            {
                bool ret = false;
                if (lv.CheckBoxes == true)
                    ret = lv.CheckedIndices.GetEnumerator().MoveNext();
                else
                    ret = lv.SelectedIndices.GetEnumerator().MoveNext();
                return ret;
            }
            public Object Current
            { get { if (lv.CheckBoxes == true) return lv.CheckedIndices.GetEnumerator().Current; else return lv.SelectedIndices.GetEnumerator().Current; } }
            public int Count
            { get { if (lv.CheckBoxes == true) return lv.CheckedIndices.Count; else return lv.SelectedIndices.Count; } }
            public void Reset()
            { if (lv.CheckBoxes == true) lv.CheckedIndices.GetEnumerator().Reset(); else lv.SelectedIndices.GetEnumerator().Reset(); }
            public ListViewItem this[int index]
            { get { if (lv.CheckBoxes == true) return lv.Items[lv.CheckedIndices[index]]; else return lv.Items[lv.SelectedIndices[index]]; } }
        }

    }
}
