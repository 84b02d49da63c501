/*
 * Builds a two-pane text control whose panes scroll together, with a narrow read-only box docked
 * at the left edge of each pane. The constructor fills both panes with sample lines and then hooks
 * the native window of each pane, so their window messages reach sClass_WindowProcedure. Scroll
 * messages that arrive on the left pane are retargeted to the right pane and both side boxes, and
 * ThumbScrollHandler hands them to sClass2.SendWndProc. The left pane's VScroll event also posts
 * its absolute thumb position to the same three boxes. Only the left pane shows scroll bars, so it
 * is the single scroll source.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using MyFinder;

namespace IxlaTra.Control
{
    /// <summary>
    /// A SplitContainer fills the control: Panel1 holds rtBoxLeft and rtLeftNum, and Panel2 holds
    /// rtBoxRight and rtRightNum.
    /// </summary>
    public class DravolixRichTextBox : System.Windows.Forms.UserControl
    {
        #region Native Constants
        /// <summary>
        /// Win32 message codes, compared against Message.Msg or passed to the native calls below.
        /// </summary>
        const int WM_HSCROLL = 0x0114;
        const int WM_VSCROLL = 0x0115;
        const int WM_MOUSEWHEEL = 0x020A;
        const int WM_COMMAND = 0x0111;
        const int WM_USER = 0x400;
        const int SBS_HORZ = 0x0;
        const int SBS_VERT = 0x1;
        /// <summary>
        /// The scroll request code that VerticalScroll and HorizontalScroll place in the low word
        /// of wParam.
        /// </summary>
        const int SB_THUMBPOSITION = 4;
        #endregion

        /// <summary>
        /// Hook on rtBoxLeft's native window, feeding sClass_WindowProcedure.
        /// </summary>
        Subclass sClass1;
        /// <summary>
        /// Hook on rtBoxRight, which ThumbScrollHandler also uses to deliver copied messages to
        /// every receiver.
        /// </summary>
        Subclass sClass2;
        Subclass sClass3;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.RichTextBox rtBoxLeft;
        private System.Windows.Forms.RichTextBox rtBoxRight;
        /// <summary>
        /// Side boxes with no scroll bars of their own; they move only when scroll messages are
        /// sent or posted to them.
        /// </summary>
        private System.Windows.Forms.RichTextBox rtLeftNum;
        private System.Windows.Forms.RichTextBox rtRightNum;

        public DravolixRichTextBox()
        {
            InitializeComponent();

            // Each line starts with "\r\n", so both panes begin with an empty line.
            for (int i = 0; 30 > i; ++i)
            {
                this.rtBoxLeft.Text += "\r\n" + i;
                this.rtBoxRight.Text += "\r\n" + i;
            }

            // Reading Handle creates the native window if needed, so subclassing must follow
            // InitializeComponent.
            this.sClass1 = new Subclass(rtBoxLeft.Handle);
            this.sClass2 = new Subclass(rtBoxRight.Handle);
            // Both hooks share one handler, which tells the panes apart by Message.HWnd.
            this.sClass1.NativeWindowsEvent += new Subclass.WindowsEventHandler(sClass_WindowProcedure);
            this.sClass2.NativeWindowsEvent += new Subclass.WindowsEventHandler(sClass_WindowProcedure);
        }
        [DllImport("user32.dll")]
        static extern int GetScrollPos(IntPtr hWnd, int nBar);
        [DllImport("user32.dll")]
        static extern bool PostMessageA(IntPtr hwnd, int wMsg, int wParam, int lParam);
        /// <summary>
        /// uMsg is passed by ref and handed on to ThumbScrollHandler, which builds its copies from
        /// it.
        /// </summary>
        public void sClass_WindowProcedure(ref System.Windows.Forms.Message uMsg)
        {
            switch (uMsg.Msg)
            {
                case WM_VSCROLL:
                    IntPtr i = uMsg.HWnd;
                    // Only the left pane drives scrolling. The right pane is subclassed too, but
                    // its own scroll messages are never forwarded.
                    if (i.Equals(this.rtBoxLeft.Handle))
                    {
                        ThumbScrollHandler(rtBoxLeft, new RichTextBox[]{ rtBoxRight, rtLeftNum, rtRightNum}, ref uMsg);

                    }
                    break;
                // Horizontal scrolling follows the same left-only rule, so dragging the left pane
                // sideways also moves the right pane and the side boxes.
                case WM_HSCROLL:
                    #region WM_HSCROLL
                    if (uMsg.HWnd.Equals(this.rtBoxLeft.Handle))
                    {
                        ThumbScrollHandler(rtBoxLeft, new RichTextBox[] { rtBoxRight, rtLeftNum, rtRightNum }, ref uMsg);

                    }
                    #endregion
                    break;
            }
        }

        /// <summary>
        /// Handles receivers in array order, and each one gets exactly one copy of uMsg.
        /// </summary>
        private void ThumbScrollHandler(RichTextBox sender, RichTextBox[] receivers, ref Message uMsg)
        {
            // The handler is detached from sClass2 while the copies go through it, and reattached
            // afterwards.
            sClass2.NativeWindowsEvent -= sClass_WindowProcedure;
            Message mess;
            foreach (RichTextBox r in receivers)
            {
                // Each copy keeps the original message, wParam and lParam, and only the target
                // handle changes, so every receiver gets the same scroll command.
                mess = Message.Create(r.Handle, uMsg.Msg, uMsg.WParam, uMsg.LParam);
                // Delivery goes through sClass2 even for the side boxes, which this class does not
                // hook.
                sClass2.SendWndProc(ref mess);
            }
            sClass2.NativeWindowsEvent += sClass_WindowProcedure;
        }
        /// <summary>
        /// Wired to rtBoxLeft.VScroll in InitializeComponent, so it runs after the left pane has
        /// scrolled and can read its new position.
        /// </summary>
        private void richTextBox1_VScroll(object sender, EventArgs e)
        {
            this.rtBoxRight.VScroll -= richTextBox1_VScroll;
            // The source is always rtBoxLeft, whichever object raised the event.
            VerticalScroll(rtBoxLeft, new RichTextBox[] { rtBoxRight, rtLeftNum, rtRightNum });
            this.rtBoxRight.VScroll += richTextBox1_VScroll;
        }

        /// <summary>
        /// With a left position of 0, wParam is just 4, which sends every receiver back to the top.
        /// </summary>
        private void VerticalScroll(RichTextBox sender, RichTextBox[] receivers)
        {
            // Copies the sender's current position, not its message, so receivers land on the same
            // absolute position.
            int pos = GetScrollPos(sender.Handle, SBS_VERT);
            foreach (RichTextBox r in receivers)
            {
                // wParam packs SB_THUMBPOSITION into the low word and the position into the high
                // word, so a position of 12 gives 4 + 0x10000 * 12 = 0xC0004. The high word
                // carries only 16 bits. Posting queues the message, so receivers scroll after this
                // handler returns.
                PostMessageA(r.Handle, WM_VSCROLL, SB_THUMBPOSITION + 0x10000 * pos, 0);
            }
        }
        /// <summary>
        /// Works like VerticalScroll with the same wParam packing, but reads the horizontal bar and
        /// posts WM_HSCROLL.
        /// </summary>
        private void HorizontalScroll(RichTextBox sender, RichTextBox[] receivers)
        {
            int pos = GetScrollPos(sender.Handle, SBS_HORZ);
            foreach (RichTextBox r in receivers)
            {
                PostMessageA(r.Handle, WM_HSCROLL, SB_THUMBPOSITION + 0x10000 * pos, 0);
            }
        }
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only when it is non-null, while base.Dispose runs in both
            // cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }



        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.rtBoxLeft = new System.Windows.Forms.RichTextBox();
            this.rtBoxRight = new System.Windows.Forms.RichTextBox();
            this.rtLeftNum = new System.Windows.Forms.RichTextBox();
            this.rtRightNum = new System.Windows.Forms.RichTextBox();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.rtBoxLeft);
            this.splitContainer1.Panel1.Controls.Add(this.rtLeftNum);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.rtBoxRight);
            this.splitContainer1.Panel2.Controls.Add(this.rtRightNum);
            this.splitContainer1.Size = new System.Drawing.Size(421, 150);
            this.splitContainer1.SplitterDistance = 205;
            this.splitContainer1.TabIndex = 0;
            // 
            // rtBoxLeft
            // 
            this.rtBoxLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtBoxLeft.Location = new System.Drawing.Point(36, 0);
            this.rtBoxLeft.Name = "rtBoxLeft";
            this.rtBoxLeft.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedBoth;
            this.rtBoxLeft.Size = new System.Drawing.Size(169, 150);
            this.rtBoxLeft.TabIndex = 0;
            this.rtBoxLeft.Text = "";
            this.rtBoxLeft.WordWrap = false;
            this.rtBoxLeft.VScroll += new System.EventHandler(this.richTextBox1_VScroll);
            // 
            // rtBoxRight
            // 
            this.rtBoxRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtBoxRight.Location = new System.Drawing.Point(36, 0);
            this.rtBoxRight.Name = "rtBoxRight";
            this.rtBoxRight.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.rtBoxRight.Size = new System.Drawing.Size(176, 150);
            this.rtBoxRight.TabIndex = 1;
            this.rtBoxRight.Text = "";
            this.rtBoxRight.WordWrap = false;
            // 
            // rtLeftNum
            // 
            this.rtLeftNum.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.rtLeftNum.Dock = System.Windows.Forms.DockStyle.Left;
            this.rtLeftNum.Location = new System.Drawing.Point(0, 0);
            this.rtLeftNum.Name = "rtLeftNum";
            this.rtLeftNum.ReadOnly = true;
            this.rtLeftNum.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.rtLeftNum.Size = new System.Drawing.Size(36, 150);
            this.rtLeftNum.TabIndex = 1;
            this.rtLeftNum.Text = "99999";
            this.rtLeftNum.WordWrap = false;
            // 
            // rtRightNum
            // 
            this.rtRightNum.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.rtRightNum.Dock = System.Windows.Forms.DockStyle.Left;
            this.rtRightNum.Location = new System.Drawing.Point(0, 0);
            this.rtRightNum.Name = "rtRightNum";
            this.rtRightNum.ReadOnly = true;
            this.rtRightNum.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.rtRightNum.Size = new System.Drawing.Size(36, 150);
            this.rtRightNum.TabIndex = 2;
            this.rtRightNum.Text = "99999";
            this.rtRightNum.WordWrap = false;
            // 
            // DravolixRichTextBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "DravolixRichTextBox";
            this.Size = new System.Drawing.Size(421, 150);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
