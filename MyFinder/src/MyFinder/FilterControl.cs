/*
 * A filter box hosted in a tool strip, with a drop-down button on the left, a text box, and an
 * apply button on the right. When the text is empty, equals DefaultEmptyText (ignoring case), or
 * is "*.*", the box shows the placeholder in gray and Filter reports "*.*". Pressing Enter or
 * clicking the right button raises OnFilter with an EventArgsFilter carrying Filter. Clicks on the
 * left drop-down's items are passed on through OnFilterSelected. Escape clears the filter back to
 * the placeholder.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace MyFinder
{
	/// <summary>
	/// Description résumée de FilterControl.
	/// </summary>
	public class FilterControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Handlers of OnFilter receive this through a plain EventArgs parameter and must cast it
		/// to read filter.
		/// </summary>
		public class EventArgsFilter : EventArgs {
		
			public string filter="";
			public EventArgsFilter(string filter) {
				this.filter= filter;
			}
		}
		private System.Windows.Forms.ToolStripItemClickedEventHandler onFilterSelected;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripTextBox tsTexbox;
		private System.Windows.Forms.ToolStripButton tsButtonRight;
		private System.Windows.Forms.ToolStripSplitButton tsButtonLeft;
		private System.Drawing.Color emptyColor=Color.White;

		public Color EmptyColor {
			get {return emptyColor;}
			set {emptyColor=value;}
		}
		private System.Drawing.Color filterColor=Color.White;

		public Color FilterColor {
			get {return filterColor;}
			set {filterColor=value;}
		}
		private string defaultEmptyText="";

		public string DefaultEmptyText {
			get {return defaultEmptyText;}
			set {
				// Checked before the change because IsNoFilter compares against defaultEmptyText.
				// Example: with "Filtre" shown, renaming the placeholder to "Filter" first would
				// make "Filtre" look like a real filter, and it would never be replaced.
				bool noFilter=IsNoFilter();
				defaultEmptyText=value;
				if (noFilter) SetDefaultText();
				SetBackcolor();
			}
		}

		public System.Windows.Forms.ToolStripSplitButton ButtonLeft {
			get {return tsButtonLeft;}
		}

 		public System.Windows.Forms.ToolStripButton ButtonRight {
			get {return tsButtonRight;}
		}

		public System.Windows.Forms.ToolStripTextBox Textbox {
			get {return tsTexbox;}
		}

		/// <summary>
		/// Callers never get the placeholder text; they get "*.*" instead.
		/// </summary>
		public string Filter {
			get {
				if (IsNoFilter())
					return "*.*"; 
				else
					return tsTexbox.Text;
			}
			set {
				// Both "" and "*.*" are stored as the placeholder rather than as literal text.
				if (value.Length==0 || value=="*.*") {
					SetDefaultText();
				}else{
					tsTexbox.Text=value;
				}
				SetBackcolor();
			}
		}

		public event System.Windows.Forms.ToolStripItemClickedEventHandler OnFilterSelected {
			add {
				onFilterSelected+=value;
			}
			remove {
				onFilterSelected-=value;
			}
		}
		private System.EventHandler onFilter;
		public event System.EventHandler OnFilter {
			add {
				onFilter+=value;
			}
			remove {
				onFilter-=value;
			}
		}
		private System.ComponentModel.IContainer components;

		public FilterControl()
		{
			InitializeComponent();
			// Mono lays the hosted TextBox out at its preferred width (1 px), not at the fixed
			// Size: that width is kept as its minimum.
			tsTexbox.TextBox.MinimumSize = new Size(tsTexbox.Width, 0);
		}

		/// <summary>
		/// EmptyColor applies while no filter is set, FilterColor otherwise.
		/// </summary>
		private void SetBackcolor(){
			if (IsNoFilter()) {
				tsTexbox.BackColor=emptyColor;}
			else{
				tsTexbox.BackColor=filterColor;}
		}

		private void SetDefaultText() {
			tsTexbox.Text=DefaultEmptyText;
			tsTexbox.ForeColor=Color.Gray;
		}

		private bool IsNoFilter() {
			// The comparison ignores case, so typing the placeholder text in another case also
			// counts as no filter.
			if (String.Compare(tsTexbox.Text,defaultEmptyText,true)==0) return true;
			if (tsTexbox.Text.Length==0) return true;
			if (tsTexbox.Text=="*.*") return true;
			return false;
		}

		/// <summary>
		/// Entering the box removes the placeholder so typing starts empty, or selects an existing
		/// filter so typing replaces it.
		/// </summary>
		private void tsTexbox_Enter (object sender, System.EventArgs e) {
			if (IsNoFilter()) {
				tsTexbox.Text="";
				tsTexbox.Focus();
			}else{
				tsTexbox.SelectAll();
			}
			tsTexbox.ForeColor=Color.Black;
			tsTexbox.BackColor=Color.White;
		}

		private void tsTexbox_Leave (object sender, System.EventArgs e) {
			if (IsNoFilter()) SetDefaultText();
		}

		private void UserControl1_Leave(object sender, System.EventArgs e) {
			tsTexbox_Leave(sender,e);
		}

		/// <summary>
		/// Handles the same keys at control level. SuppressKeyPress stops the Escape and Enter
		/// characters from reaching the text box.
		/// </summary>
		private void UserControl1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// touche raccourcis
			if (e.KeyData==Keys.Escape) {
				e.SuppressKeyPress=true;
				// Focus moves to the right button after the reset, so the placeholder stays shown
				// and the next entry into the box clears it.
				Filter="";
				ButtonRight.Select();
				return;
			}
			if (e.KeyData==Keys.Enter) {
				tsButtonRight_Click (sender,new System.EventArgs());
				e.SuppressKeyPress=true;
				return;
			}
		}

		/// <summary>
		/// With the placeholder shown, the event carries "*.*".
		/// </summary>
		private void tsButtonRight_Click(object sender, System.EventArgs e) {
			if (onFilter!=null) onFilter(sender,new EventArgsFilter(Filter));
		}

		private void tsButtonLeft_DropDownItemClicked(object sender, System.Windows.Forms.ToolStripItemClickedEventArgs e) {
			if (onFilterSelected!=null) onFilterSelected(sender,e);
		}

		/// <summary>
		/// Focusing the box triggers tsTexbox_Enter, which clears the placeholder.
		/// </summary>
		public void SetFocus() {tsTexbox.Focus();}

		private void tsTexbox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyData==Keys.Escape) {
				Filter="";
				ButtonRight.Select();
				return;
			}

			if (e.KeyData==Keys.Enter) {
				tsButtonRight_Click(sender,new System.EventArgs());
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Composant Designer generated code
		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FilterControl));
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.tsButtonLeft = new System.Windows.Forms.ToolStripSplitButton();
			this.tsTexbox = new System.Windows.Forms.ToolStripTextBox();
			this.tsButtonRight = new System.Windows.Forms.ToolStripButton();
			this.toolStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolStrip1
			// 
			this.toolStrip1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
																						this.tsButtonLeft,
																						this.tsTexbox,
																						this.tsButtonRight});
			this.toolStrip1.Location = new System.Drawing.Point(0, 0);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
			this.toolStrip1.ShowItemToolTips = false;
			this.toolStrip1.Size = new System.Drawing.Size(211, 22);
			this.toolStrip1.TabIndex = 3;
			// 
			// tsButtonLeft
			// 
			this.tsButtonLeft.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsButtonLeft.Image = ((System.Drawing.Image)(resources.GetObject("tsButtonLeft.Image")));
			this.tsButtonLeft.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.tsButtonLeft.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsButtonLeft.Name = "tsButtonLeft";
			this.tsButtonLeft.Size = new System.Drawing.Size(32, 19);
			this.tsButtonLeft.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.tsButtonLeft_DropDownItemClicked);
			// 
			// tsTexbox
			// 
			this.tsTexbox.AutoSize = false;
			this.tsTexbox.Name = "tsTexbox";
			this.tsTexbox.Size = new System.Drawing.Size(150, 25);
			this.tsTexbox.Leave += new System.EventHandler(this.tsTexbox_Leave);
			this.tsTexbox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tsTexbox_KeyDown);
			this.tsTexbox.Enter += new System.EventHandler(this.tsTexbox_Enter);
			// 
			// tsButtonRight
			// 
			this.tsButtonRight.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsButtonRight.Image = ((System.Drawing.Image)(resources.GetObject("tsButtonRight.Image")));
			this.tsButtonRight.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.tsButtonRight.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsButtonRight.Name = "tsButtonRight";
			this.tsButtonRight.Size = new System.Drawing.Size(23, 20);
			this.tsButtonRight.Click += new System.EventHandler(this.tsButtonRight_Click);
			// 
			// FilterControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.toolStrip1);
			this.Name = "FilterControl";
			this.Size = new System.Drawing.Size(211, 22);
			this.Leave += new System.EventHandler(this.UserControl1_Leave);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.UserControl1_KeyDown);
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

	}
}
