/*
 * Shows live values in a Windows Forms status strip and refreshes them about once a second on a
 * BackgroundWorker; the values are performance counters, a formatted date and plugin-driven
 * panels. Start rebuilds the strip from the CParam lists. It adds one panel per entry, puts a
 * bordered label before every panel but the first, and records each entry as a TCompteur in a
 * shared list. The worker reads that list, opens each performance counter on first use, and writes
 * text back through Invoke onto the UI thread. The list is changed only after Stop has waited for
 * the worker to exit, which Clear does first.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Diagnostics;
using IxlaTra.Toolbox;
using System.ComponentModel;

namespace MyFinder
{
	public class CPerformance
	{

		#region dades miembro


		private StatusStrip sb; // barra de estado
		/// <summary>
		/// Holds boxed TCompteur values, shared by the UI thread and the worker loop.
		/// </summary>
		private ArrayList lcompteur; // lista de compteurs del programa
		private CParam param;

		/// <summary>
		/// These delegates let AddStatusPanel and SetStatusPanelValue call themselves again through
		/// Control.Invoke when they are called from a thread other than the UI thread.
		/// </summary>
		private delegate ToolStripItem AddStatusPanelCallback(DravolixPluginInterface.ETypeOfControl type);
		private delegate void SetStatusPanelValueCallBack(ToolStripItem panel, string valeur);

		private BackgroundWorker worker = new BackgroundWorker();
		/// <summary>
		/// Parses the "key=value;" strings that perf entries store in TCompteur.param.
		/// </summary>
		private DravolixToolBox toolbox = new IxlaTra.Toolbox.DravolixToolBox();

		#endregion dades miembro

		#region constructor i destructor


		public CPerformance(StatusStrip sb, CParam param)
		{
			this.sb = sb;
			this.param = param;

			lcompteur = new ArrayList();

			this.worker.WorkerSupportsCancellation = true;
			this.worker.WorkerReportsProgress = false;
			this.worker.DoWork += new DoWorkEventHandler(worker_DoWork);



		}

		#endregion constructor i destructor


		#region metodes

		/// <summary>
		/// Elimina el contingut de la barra i tota la llista de moniotoritzacions
		/// </summary>
		public void Clear()
		{

			// The worker must be stopped before counters are closed and the list cleared, or its
			// loop could read a closed counter or a shrinking list.
			Stop();


			for (int c = 0; c < lcompteur.Count; c++)
			{
				TCompteur compteur = (TCompteur)lcompteur[c];

				if (compteur.type == "perf" && compteur.counter != null)
				{
					PerformanceCounter counter = compteur.counter;
					counter.Close();
					counter.Dispose();
					counter = null;
				}




			}

			// This removes every panel and separator label, so the next Start builds the strip
			// from nothing.
			sb.Items.Clear();
			lcompteur.Clear();

		}

		public void Start()
		{

			// esborro el contingut de la label
			sb.SuspendLayout(); // suspenc el drawing per evitar el flicking


			// esborra el que hi ha
			this.Clear();


			for (int c = 0; c < param._lperfLibelle.Count; c++)
			{

				string libelle = param._lperfLibelle[c].ToString();
				string category = param._lperfCategory[c].ToString();
				string counter = param._lperfCounter[c].ToString();
				string instance = param._lperfInstance[c].ToString();

				// For example, category "Processor", counter "% Processor Time" and instance
				// "_Total" are stored as "category=Processor;counter=% Processor
				// Time;instance=_Total". The PerformanceCounter itself is opened later by the
				// worker.
				this.AddCompteur("perf", libelle, "category=" + category + ";" + "counter=" + counter + ";" + "instance=" + instance, null);

			}



			if (param._perfDateTime == true)
			{
				// For this entry the translated text is the label template, and the format string
				// is kept in param for DateTime.ToString.
				this.AddCompteur("date", param._trad.Get("labPerfDate"), "dddd dd MMM yyyy HH:mm", null);
			}




			foreach (DravolixPluginInterface.IDravolixPluginPerf p in param._lpluginsPerf)
			{

				this.AddCompteur("plugin", "", "", p);

			}


			sb.ResumeLayout(); // torno a activar el sproting
			// iniciem el compteurs thread

			try
			{
				// Stop, called through Clear, has already waited until the worker is idle, so the
				// worker is normally free to start here.
				this.worker.RunWorkerAsync();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}

		}

		public void Stop()
		{

			this.worker.CancelAsync();

			#region comprovacio si el thread ha enviat el missatge de cancelacio
			// SetStatusPanelValue blocks the worker in Invoke until the UI thread runs it.
			// Busy-waiting here without DoEvents would stop that from happening, and the worker
			// would never see the cancellation.
			while (this.worker.IsBusy)
			{
				Application.DoEvents();
			}
			#endregion comprovacio si el thread ha enviat el missatge de cancelacio

		}



		private void AddCompteur(string type, string libelle, string parametre, DravolixPluginInterface.IDravolixPluginPerf plugin)
		{

			try
			{
				ToolStripItem panel = null;

				ToolStripStatusLabel labelAnterior = null;

				// Every panel after the first gets a flat left-bordered label as a divider. It is
				// stored in the entry as sblabel, and plugins receive it in Execute.
				if (sb.Items.Count > 0)
				{
					labelAnterior = new ToolStripStatusLabel();
					labelAnterior.BorderSides = ToolStripStatusLabelBorderSides.Left;
					labelAnterior.BorderStyle = Border3DStyle.Flat;
					labelAnterior.AutoSize = true;
					labelAnterior.BackColor = System.Drawing.Color.Transparent;
					sb.Items.Add(labelAnterior);
				}

				switch (type)
				{
				case "plugin":
					// If the plugin asks for a control type that AddStatusPanel does not build,
					// panel is null, but the plugin is still registered.
					panel = this.AddStatusPanel(plugin.TypeOfControl);
					TCompteur comptPlugin = new TCompteur(type, libelle, panel, parametre, plugin, labelAnterior);
					lcompteur.Add(comptPlugin);
					break;

				case "perf":
					panel = this.AddStatusPanel(DravolixPluginInterface.ETypeOfControl.ToolStripLabel);
					TCompteur comptPerf = new TCompteur(type, libelle, panel, parametre, plugin, labelAnterior);
					lcompteur.Add(comptPerf);
					break;

				case "date":
					panel = this.AddStatusPanel(DravolixPluginInterface.ETypeOfControl.ToolStripLabel);
					TCompteur comptDate = new TCompteur(type, libelle, panel, parametre, plugin, labelAnterior);
					lcompteur.Add(comptDate);
					break;


				}
			}
			catch
			{
			}
		}


		#region control Thread

		private void worker_DoWork(object sender, DoWorkEventArgs e)
		{
			while (!worker.CancellationPending)
			{
				// Each pass visits entries in the order Start added them. A perf entry whose
				// counter is still missing is retried on the next pass, about one second later.
				for (int c = 0; c < lcompteur.Count; c++)
				{
					TCompteur compteur = (TCompteur)lcompteur[c];
					ToolStripItem panel = compteur.sbpanel;
					string libelle = compteur.libelle;
					string type = compteur.type;



					switch (type)
					{

					case "perf":

						#region CATEGORIA PERFOMANCE



						if (compteur.counter == null)
						{
							// An empty instance or counter name passes its check. A non-empty name
							// needs both the category and that name to exist on this machine.
							string category = this.toolbox.GetItemInParamString(compteur.param, "category=", ";");

							string counter = this.toolbox.GetItemInParamString(compteur.param, "counter=", ";");
							string instance = this.toolbox.GetItemInParamString(compteur.param, "instance=", ";");

							bool valid = false;

							try
							{
								valid = instance.Length == 0 ? true : (instance.Length > 0 && PerformanceCounterCategory.Exists(category) == true && PerformanceCounterCategory.InstanceExists(instance, category) == true);
								valid &= counter.Length == 0 ? true : (counter.Length > 0 && PerformanceCounterCategory.Exists(category) == true && PerformanceCounterCategory.CounterExists(counter, category) == true);
							}
							catch (UnauthorizedAccessException)
							{
							}

							if (valid == true)
							{
								PerformanceCounter perf = new PerformanceCounter(category, counter, instance);
								compteur.counter = perf;
								// TCompteur is a struct, so the cast above unboxed a copy. Without
								// this write-back the new counter would be lost and a new one
								// created on every pass.
								lcompteur[c] = compteur;

							}

						}

						if (compteur.counter == null)
							continue;

						#endregion CATEGORIA PERFOMANCE


						try
						{
							// The first "%s" in the label template is replaced by the reading, so
							// "CPU %s %" with a reading of 12.5 becomes "CPU 12.5 %". If reading
							// fails, "?" is shown instead.
							this.SetStatusPanelValue(panel, libelle.Replace("%s", compteur.counter.NextValue().ToString()));
						}
						catch
						{
							this.SetStatusPanelValue(panel, libelle.Replace("%s", "?"));
						}

						break;

					case "date":
						this.SetStatusPanelValue(panel, libelle.Replace("%s", DateTime.Now.ToString(compteur.param)));
						break;

					case "plugin":

						#region CATEGORIA PLUGIN

						// The plugin updates its own panel and separator label. This loop writes
						// no text for it.
						if ((object)compteur.plugin != null)
						{
							compteur.plugin.Execute(panel, compteur.sblabel);
						}

						#endregion CATEGORIA PLUGIN

						break;



					}  // FI SWITCH

				}// fi for


				 // truco, en comptes de fer un escritura fora del context fem un petit control de cancel.lacio del thread per assegurar que el clear ha acabat.
				if (worker.CancellationPending)
				{
					break;
				}

				// Sets the refresh rate to about one pass per second. Cancellation is checked only
				// between passes, so Stop can wait up to a full pass plus this sleep.
				System.Threading.Thread.Sleep(1000);
			}
			e.Cancel = false;
		}

		#endregion control Thread


		#region funcions d'escriptura a la barra


		public ToolStripItem AddStatusPanel(DravolixPluginInterface.ETypeOfControl type)
		{
			if (this.sb.InvokeRequired)
			{
				AddStatusPanelCallback d = new AddStatusPanelCallback(AddStatusPanel);
				// The call runs synchronously on the UI thread, and the new item is returned to
				// the worker-side caller.
				return (ToolStripItem)sb.Invoke(d, new object[] { type });
			}
			else
			{
				ToolStripItem comptador = null;

				// Only ToolStripLabel and ToolStripTextBox create an item; any other type returns null and nothing
				// is added.
				if (type == DravolixPluginInterface.ETypeOfControl.ToolStripLabel)
				{

					comptador = new ToolStripLabel();
					comptador.AutoSize = true;
					comptador.AutoToolTip = true;
					comptador.BackColor = System.Drawing.Color.Transparent;
					sb.Items.Add(comptador); // primer label
				}


				if (type == DravolixPluginInterface.ETypeOfControl.ToolStripTextBox)
				{
					comptador = new ToolStripTextBox("");
					comptador.AutoSize = true;
					comptador.AutoToolTip = true;
					sb.Items.Add(comptador);
				}

				return comptador;
			}

		}

		public void SetStatusPanelValue(ToolStripItem panel, string valeur)
		{
			if (this.sb.InvokeRequired)
			{
				SetStatusPanelValueCallBack d = new SetStatusPanelValueCallBack(SetStatusPanelValue);
				// The worker blocks here until the UI thread has set the text. This is why Stop
				// keeps pumping messages while it waits.
				this.sb.Invoke(d, new object[] { panel, valeur });
			}
			else
			{
				panel.Text = valeur;

			}

		}


		#endregion funcions d'escriptura a la barra



		#endregion metodes

		#region estructures

		/// <summary>
		/// Describes one status strip entry. Its type is "perf", "date" or "plugin". Its param
		/// holds the counter spec, the date format, or an empty string for plugins.
		/// </summary>
		public struct TCompteur
		{
			public string type;
			/// <summary>
			/// A label template in which "%s" marks where the current value goes.
			/// </summary>
			public string libelle;
			public string param; // paramatre pel plugin
			public ToolStripItem sbpanel; // panell de la barra d'estat on s'ha d'escriure
			/// <summary>
			/// The separator label placed before sbpanel. It is null for the first entry on the
			/// strip.
			/// </summary>
			public ToolStripStatusLabel sblabel; // panell de la barra d'estat on s'ha d'escriure
			/// <summary>
			/// Stays null until the worker validates the spec and opens the counter. Clear closes
			/// and disposes it.
			/// </summary>
			public PerformanceCounter counter; // compoa integrat al windows
			public DravolixPluginInterface.IDravolixPluginPerf plugin; // plugin a eceutar

			/// <summary>
			/// Builds an entry with no plugin, no separator label and no opened counter.
			/// </summary>
			public TCompteur(string type, string libelle, ToolStripItem sbpanel, string param)
			{
				this.type = type;
				this.libelle = libelle;
				this.param = param;
				this.sbpanel = sbpanel;
				this.counter = null;
				this.plugin = null;
				this.sblabel = null;

			}

			public TCompteur(string type, string libelle, ToolStripItem sbpanel, string param, DravolixPluginInterface.IDravolixPluginPerf plugin, ToolStripStatusLabel sblabel)
			{
				this.type = type;
				this.libelle = libelle;
				this.param = param;
				this.sbpanel = sbpanel;
				this.counter = null;
				this.plugin = plugin;
				this.sblabel = sblabel;
			}



		}


		#endregion estructures
	}
}
