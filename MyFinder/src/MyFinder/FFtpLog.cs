using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MyFinder
{
	public class FFtpLog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.RichTextBox rtLog;
		/// <summary>
		/// Variable nign閞ale requise par le Concepteur.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FFtpLog()
		{
			//
			// Requis pour la prise en charge du Concepteur Windows Forms
			//
			InitializeComponent();
		}

		/// <summary>
		/// Nettoyage des ressources utilis閑s.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Code g閚閞?par le Concepteur Windows Form
		/// <summary>
		/// M閠hode requise pour la prise en charge du Concepteur - ne modifiez pas
		/// le contenu de cette m閠hode avec l'脙漏diteur de code.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FFtpLog));
			this.rtLog = new System.Windows.Forms.RichTextBox();
			this.SuspendLayout();
			// 
			// rtLog
			// 
			this.rtLog.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rtLog.Location = new System.Drawing.Point(4, 4);
			this.rtLog.Name = "rtLog";
			this.rtLog.Size = new System.Drawing.Size(472, 258);
			this.rtLog.TabIndex = 0;
			this.rtLog.Text = "";
			// 
			// FFtpLog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(480, 266);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
			this.rtLog});
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FFtpLog";
			this.Padding = new System.Windows.Forms.Padding(4);
			this.Text = "FFtpLog";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The message is appended as is, with no line break added, so callers supply their own
		/// separators. Like any control call, it must run on the thread that created the form.
		/// </summary>
		public void AddLog(string message)
		{
			rtLog.AppendText(message);
		}

		
	}
}
