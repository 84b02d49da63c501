/*
 * Builds one status-strip item for each performance plugin and runs a background worker that
 * repeatedly asks every plugin to update its item. The constructor creates a label or text box
 * depending on each plugin's control type and records the pair in the counter list. The worker
 * walks that list, calls Execute on each entry and sleeps one minute between passes. Stop and
 * Dispose cancel the worker and wait for it to finish.
 */
namespace MyFinder {
    using DravolixPluginInterface;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Threading;
    using System.Windows.Forms;

    public class CStatutBar {
        private CParam param;

        private StatusStrip sb;

        private BackgroundWorker worker;

        private List<TCompteur> lcompteurs = new List<TCompteur>();

        public CStatutBar(CParam param, StatusStrip sb) {
            this.param = param;
            this.sb = sb;
            ToolStripItem item;
            TCompteur compteur;
            foreach (IDravolixPluginPerf plugin in this.param._lpluginsPerf) {
                item = null;
                if (plugin.TypeOfControl == ETypeOfControl.ToolStripLabel) {
                    item = new ToolStripLabel();
                    item.AutoSize = true;
                    item.AutoToolTip = true;
                    item.BackColor = Color.Transparent;
                    this.sb.Items.Add(item);
                } else if (plugin.TypeOfControl == ETypeOfControl.ToolStripTextBox) {
                    item = new ToolStripTextBox("");
                    item.AutoSize = true;
                    item.AutoToolTip = true;
                    this.sb.Items.Add(item);
                }
                // Plugins whose control type is neither ToolStripLabel nor ToolStripTextBox get no item and are
                // never refreshed.
                if (item != null) {
                    // sblabel stays null, so each plugin receives only the item created above plus
                    // a null second argument.
                    compteur = default(TCompteur);
                    compteur.plugin = plugin;
                    compteur.sbpanel = item;
                    compteur.sblabel = null;
                    lcompteurs.Add(compteur);
                }
            }
            // Cancellation is enabled so Stop can end the loop; no progress events are raised.
            worker = new BackgroundWorker();
            worker.WorkerSupportsCancellation = true;
            worker.WorkerReportsProgress = false;
            worker.DoWork += new DoWorkEventHandler(worker_DoWork);
        }

        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing) {
            // Stop runs before the worker is disposed, so the loop is cancelled and waited on
            // first.
            if (worker != null) {
                Stop();
                worker.Dispose();
            }
            lcompteurs.Clear();
        }

        ~CStatutBar() {
            Dispose(false);
        }

        private void worker_DoWork(object sender, DoWorkEventArgs e) {
            // Cancellation is checked before each plugin call and before sleeping, but not during
            // the 60000 ms sleep. A request made while the worker sleeps is only seen once the
            // sleep ends.
            while (!worker.CancellationPending) {
                foreach (TCompteur compteur in lcompteurs) {
                    if (worker.CancellationPending) {
                        return;
                    }
                    try {
                        // Exceptions from a plugin are discarded, so one failing plugin neither
                        // skips the others nor ends the loop.
                        compteur.plugin.Execute(compteur.sbpanel, compteur.sblabel);
                    } catch {
                    }
                }
                if (worker.CancellationPending) {
                    return;
                }
                Thread.Sleep(60000);
            }
            e.Cancel = false;
        }

        public void Start() {
        }

        public void Stop() {
            int count = 0;
            worker.CancelAsync();
            // Pumps the message loop while waiting, and gives up after 10000 iterations whether or
            // not the worker has stopped.
            for (; worker.IsBusy && count < 10000; count++) {
                worker.CancelAsync();
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Pairs a plugin with the status-strip item it updates; both fields are passed to Execute
        /// on each pass.
        /// </summary>
        public struct TCompteur {
            public ToolStripItem sbpanel;

            public ToolStripStatusLabel sblabel;

            public IDravolixPluginPerf plugin;

            // Methods
            public TCompteur(ToolStripItem sbpanel, ToolStripStatusLabel sblabel, IDravolixPluginPerf plugin) {
                this.sbpanel = sbpanel;
                this.sblabel = sblabel;
                this.plugin = plugin;
            }
        }
    }
}
