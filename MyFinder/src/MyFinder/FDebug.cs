/*
 * Shows a two-column table of counters for the running process, such as thread and handle counts,
 * processor time and memory sizes. RefreshData rebuilds the table from scratch once from the
 * constructor and again on every timer tick, whose interval the designer sets to one second.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;


namespace MyFinder
{
	/// <summary>
	/// Description résumée de FDebug.
	/// </summary>
	public partial class FDebug : System.Windows.Forms.Form
	{
	
		public FDebug()
		{
			//
			// Requis pour la prise en charge du Concepteur Windows Forms
			//
			InitializeComponent();
			// The table is filled before the timer starts, so the form is not empty during the
			// first second.
			this.RefreshData();
			this.timer1.Enabled = true;
		}

		/// <summary>
		/// Rafraichi les données de processus
		/// </summary>
		private void RefreshData()
		{
			ListViewItem li = null;
			// Clearing first means each refresh replaces the rows instead of appending new ones.
			listView1.Items.Clear();

			li = new ListViewItem("Threads.Count");
			li.SubItems.Add(Process.GetCurrentProcess().Threads.Count.ToString());
			listView1.Items.Add(li);

			li = new ListViewItem("HandleCount");
			li.SubItems.Add(Process.GetCurrentProcess().HandleCount.ToString());
			listView1.Items.Add(li);

			li = new ListViewItem("Modules.Count");
			li.SubItems.Add(Process.GetCurrentProcess().Modules.Count.ToString());
			listView1.Items.Add(li);

			li = new ListViewItem("UserProcessorTime");
			li.SubItems.Add(Process.GetCurrentProcess().UserProcessorTime.TotalSeconds + "s");
			listView1.Items.Add(li);

			li = new ListViewItem("WorkingSet");
			// Bytes are divided by 1024 to show kilobytes, e.g. 52428800 bytes become 51200, and
			// the spaces in the format string group the digits by threes.
			long l = Process.GetCurrentProcess().WorkingSet64 / 1024;
			li.SubItems.Add(l.ToString("### ### ### Ko"));
			listView1.Items.Add(li);

			li = new ListViewItem("VirtualMemorySize64");
			l = Process.GetCurrentProcess().VirtualMemorySize64 / 1024;
			li.SubItems.Add(l.ToString("### ### ### Ko"));
			listView1.Items.Add(li);

			li = new ListViewItem("PeakWorkingSet64");
			l = Process.GetCurrentProcess().PeakWorkingSet64 / 1024;
			li.SubItems.Add(l.ToString("### ### ### Ko"));
			listView1.Items.Add(li);
		}

		private void timer1_Tick(object sender, EventArgs e)
		{
			this.RefreshData();
		}
	}
}
