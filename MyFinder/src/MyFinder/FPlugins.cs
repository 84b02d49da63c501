using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Net;
using DravolixPluginInterface;

namespace MyFinder
{
    /// <summary>
    /// Classe implementant une liste des plugins.
    /// </summary>
    public partial class FPlugins : Form
    {
        /// <summary>
        /// Url XML permettant de récupérer la liste des plugins.
        /// </summary>
        private string urlXml = System.Configuration.ConfigurationManager.AppSettings["pluginsServerUrl"] ?? "http://www.plugins-server.example/xml/myfinderplugins.xml";

        /// <summary>
        /// Donnée iml brute téléchargée.
        /// </summary>
        private DataSet dsPlugins = new DataSet("plugin");

        /// <summary>
        /// Liste des plugins disponible sur Internet.
        /// </summary>
        private List<PluginListItem> lplugins = new List<PluginListItem>();

        /// <summary>
        /// Liste des plugins installés.
        /// </summary>
        private List<PluginListItem> lpluginsInstalled = new List<PluginListItem>();

        /// <summary>
        /// Objet utilisé pour télécharger les fichiers.
        /// </summary>
        private List<WebClient> lclient = new List<WebClient>();

        /// <summary>
        /// Table contenant la liste des plugins.
        /// </summary>
        private DataTable dtPlugins;

        /// <summary>
        /// Plugin actuellement sélectionné.
        /// </summary>
        private PluginListItem pluginActu;

        /// <summary>
        /// Paramètres de l'application.
        /// </summary>
        private CParam param;

        /// <summary>
        /// Permet de savoir si un plugin a été téléchargé.
        /// </summary>
        private bool pluginDownloaded;

        /// <summary>
        /// Permet de savoir si un fichier a été installé.
        /// </summary>
        private bool pluginReplaced;

        /// <summary>
        /// Permet de savoir si la liste des plugins a été téléchargée.
        /// </summary>
        private bool pluginServerListDownloaded;

        /// <summary>
        /// Permet de savoir si la fenêtre a été chargée.
        /// </summary>
        private bool formLoaded;

        /// <summary>
        /// Constructeur.
        /// Initialise le formulaire.
        /// </summary>
        /// <param name="param">Paramètres de l'application.</param>
        public FPlugins(CParam param)
        {
            InitializeComponent();

            this.param = param;
            //Traduction du formulaire
            this.param._trad.TraducApply(this);

            //Skin du formulaire
            this.param.skin.SkinApply(this);

            toolStripStatusLabel1.Text = "";

            //Charger la liste des plugins installés.
            LoadInstalled();
        }

        /// <summary>
        /// Charge la liste des plugins déjà installés.
        /// </summary>
        private void LoadInstalled()
        {
            //Effacer la liste
            ClearInstalledList();

            //Répertoire des plugins
            string dir = Application.StartupPath + @"\plugins\";

            //Charger les plugins d'action.
            foreach (FileInfo finfoPlugin in DravolixPluginInterface.Utilities.GetPluginFileList(dir, PluginType.Unknown))
            {
                //Le plugin est-il déjà actif ?
                bool pluginActif = param.lPluginsActive.IndexOf(finfoPlugin.Name) >= 0;
                //Charger la liste des plugins se trouvant dans l'Assembly
                foreach (string pluginName in DravolixPluginInterface.Utilities.GetPlugins(finfoPlugin.FullName, PluginType.Unknown))
                {
                    try
                    {
                        //Instancier le plugin.
                        IDravolixPlugin plugin = Utilities.GetPlugin(finfoPlugin.FullName, pluginName);

                        PluginListItem item = new PluginListItem();
                        item.ID = finfoPlugin.Name;
                        item.Nom = plugin.Name + plugin.Version;
                        item.Auteur = plugin.Author;
                        item.Description = plugin.Description;
                        item.LinkVisible = false;
                        item.ButtonClicked += item_ButtonClicked;
                        item.StateVisible = true;
                        item.State = !pluginActif;
                        item.Parent = pnInstalle;
                        item.Dock = DockStyle.Top;
                        lpluginsInstalled.Add(item);
                    }
                    catch
                    {
                        ;
                    }
                }
            }

            //Charger les plugins de lecteur
            foreach (FileInfo finfoPlugin in DravolixPluginInterface.Utilities.GetPluginFileList(dir, PluginType.DrivesList))
            {
                //Le plugin est-il déjà actif ?
                bool pluginActif = param.lPluginsActive.IndexOf(finfoPlugin.Name) >= 0;
                //Charger la liste des plugins se trouvant dans l'Assembly
                foreach (string pluginName in DravolixPluginInterface.Utilities.GetPlugins(finfoPlugin.FullName, PluginType.DrivesList))
                {
                    try
                    {
                        //Instancier le plugin.
                        IDravolixPluginDriveList plugin = Utilities.GetPluginDriveList(finfoPlugin.FullName, pluginName);

                        PluginListItem item = new PluginListItem();
                        item.ID = finfoPlugin.Name;
                        item.Nom = plugin.Name + plugin.Version;
                        item.Auteur = plugin.Author;
                        item.Description = plugin.Description;
                        item.LinkVisible = false;
                        item.ButtonClicked += item_ButtonClicked;
                        item.StateVisible = true;
                        item.State = !pluginActif;
                        item.Parent = pnInstalle;
                        item.Dock = DockStyle.Top;
                        lpluginsInstalled.Add(item);
                    }
                    catch
                    {
                        ;
                    }
                }
            }

            //Charger les plugins informatifs
            foreach (FileInfo finfoPlugin in DravolixPluginInterface.Utilities.GetPluginFileList(dir, PluginType.Performance))
            {
                //Le plugin est-il déjà actif ?
                bool pluginActif = param.lPluginsActive.IndexOf(finfoPlugin.Name) >= 0;

                //Charger la liste des plugins se trouvant dans l'Assembly
                foreach (string pluginName in DravolixPluginInterface.Utilities.GetPlugins(finfoPlugin.FullName, PluginType.Performance))
                {
                    try
                    {
                        //Instancier le plugin.
                        IDravolixPluginPerf plugin = Utilities.GetPluginPerf(finfoPlugin.FullName, pluginName);

                        PluginListItem item = new PluginListItem();
                        item.ID = finfoPlugin.Name;
                        item.Nom = plugin.Name + plugin.Version;
                        item.Auteur = plugin.Author;
                        item.Description = plugin.Description;
                        item.LinkVisible = false;
                        item.ButtonClicked += item_ButtonClicked;
                        item.StateVisible = true;
                        item.State = !pluginActif;
                        item.Parent = pnInstalle;
                        item.Dock = DockStyle.Top;
                        lpluginsInstalled.Add(item);
                    }
                    catch
                    {
                        ;
                    }
                }
            }
        }

        /// <summary>
        /// Télécharge la liste des plugins.
        /// </summary>
        private void DownloadList()
        {
            try
            {
                //Télécharger le fichier XML
                dsPlugins.ReadXml(urlXml);
                if (dsPlugins != null && dsPlugins.Tables.Count > 0)
                {
                    //Contrôler qu'il y a au moins une Table.
                    dtPlugins = dsPlugins.Tables[0];
                }
                toolStripStatusLabel1.Text = "La liste des plugins est disponible : " + dtPlugins.Rows.Count;
                pluginServerListDownloaded = true;
            }
            catch (Exception ex)
            {
                FMessageBox.Show(param._trad.Get("ErrorUnknown") + " " + ex.Message, param.delayMessage, MessageBoxIcon.Error);
                toolStripStatusLabel1.Text = "Erreur lors du téléchargement des plugins : " + ex.Message;
            }
        }

        /// <summary>
        /// Charge la liste des plugins disponibles.
        /// </summary>
        private void LoadList()
        {
            //Effacer la liste
            ClearList();

            //Controler qu'il y a au moins un élément dans la table.
            if (dtPlugins == null)
                return;

            foreach (DataRow dr in dtPlugins.Rows)
            {
                PluginListItem item = new PluginListItem();
                item.ID = dr["id"].ToString();
                item.Nom = dr["name"].ToString() + " " + dr["version"].ToString();
                item.Auteur = dr["author"].ToString();
                item.Description = dr["description"].ToString();
                item.Url = dr["urldownload"].ToString();
                item.DownloadClicked += item_LinkClicked;

                item.Parent = pnPlugins;
                item.Dock = DockStyle.Top;

                item.StateVisible = false;

                WebClient worker = new WebClient();
                worker.DownloadFileCompleted += worker_DownloadFileCompleted;
                worker.DownloadProgressChanged += worker_DownloadProgressChanged;
                item.Tag = worker;

                lplugins.Add(item);
            }
        }

        /// <summary>
        /// Gestion de l'événement click du bouton.
        /// Permet d'activer et de désactiver le plugin.
        /// </summary>
        /// <param name="sender">Objet générateur</param>
        /// <param name="state">Etat dés-activé indiqué par le bouton</param>
        void item_ButtonClicked(object sender, bool state)
        {
            PluginListItem item = sender as PluginListItem;
            string id = item.ID;

            if (state)
            {
                // activer le plugin
                if (!param.lPluginsActive.Contains(id))
                    param.lPluginsActive.Add(id);
            }
            else
            {
                // Désactiver le plugin
                if (param.lPluginsActive.Contains(id))
                    param.lPluginsActive.Remove(id);
            }

            item.State = !state;

            pluginReplaced = true;
        }

        /// <summary>
        /// Gestion du lien d'installation.
        /// </summary>
        /// <param name="sender">Objet générateur</param>
        /// <param name="url">Url de l'élément à télécharger.</param>
        void item_LinkClicked(object sender, string url)
        {
            PluginListItem item = sender as PluginListItem;
            DataRow[] drs = dtPlugins.Select("id='" + (item.ID ?? "").Replace("'", "''") + "'", "");
            if (drs.Length == 1)
            {
                DataRow dr = drs[0];
                string filename = dr["filename"].ToString();
                string pluginDir = Path.GetFullPath(Path.Combine(Application.StartupPath, "plugins")) + Path.DirectorySeparatorChar;
                string destination = Path.GetFullPath(Path.Combine(pluginDir, filename));
                if (!destination.StartsWith(pluginDir, StringComparison.OrdinalIgnoreCase))
                    return;

                item.ActivateLink = false;
                Start(url, destination, (WebClient)item.Tag);
            }
        }

        /// <summary>
        /// Efface la liste.
        /// </summary>
        private void ClearList()
        {
            while (lplugins.Count > 0)
            {
                // effacer les clients.
                var client = lplugins[0].Tag as WebClient;
                if (client != null)
                {
                    client.Dispose();
                }
                lplugins[0].Dispose();
                lplugins.RemoveAt(0);
            }
        }

        /// <summary>
        /// Efface la liste des plugins installés.
        /// </summary>
        private void ClearInstalledList()
        {
            while (lpluginsInstalled.Count > 0)
            {
                lpluginsInstalled[0].Dispose();
                lpluginsInstalled.RemoveAt(0);
            }
        }

        /// <summary>
        /// Démarrer le téléchargement.
        /// </summary>
        /// <param name="url">Url du fichier à charger</param>
        /// <param name="destination">Destination du fichier à écrire.</param>
        /// <param name="client">WebClient téléchargant le fichier.</param>
        public void Start(string url, string destination, WebClient client)
        {
            // Verifier que l'URL soit bien formé
            if (Uri.IsWellFormedUriString(url, UriKind.Absolute))
            {
                // le fichier existe-t-il déjà ?
                if (File.Exists(destination))
                {
                    // La liste doit être rechargée
                    pluginReplaced = true;
                }

                // Démarrer le téléchargement.
                client.DownloadFileAsync(new Uri(url), destination);
            }
        }

        /// <summary>
        /// Evenement appelé durant le téléchargement pour indiquer la progression.
        /// </summary>
        /// <param name="sender">Objet générateur</param>
        /// <param name="e">Paramètres d'événement.</param>
        private void worker_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            PluginListItem item = null;

            foreach (PluginListItem li in lplugins)
            {
                var client = sender as WebClient;
                if (li.Tag == client)
                {
                    item = li;
                }
            }

            // Afficher la progression dans le message.
            if (item != null)
                item.Message = e.ProgressPercentage + "%";
        }

        /// <summary>
        /// Erenement appelé lorsque le téléchargement est terminé.
        /// </summary>
        /// <param name="sender">Objet générateur</param>
        /// <param name="e">Paramètres d'événement.</param>
        private void worker_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            PluginListItem item = null;
            var client = sender as WebClient;
            foreach (PluginListItem li in lplugins)
            {
                if (li.Tag == client)
                {
                    item = li;
                }
            }

            if (e.Cancelled)
            {
                // Le téléchargement a été annulé.
                if (item != null)
                    item.Message = "Annulé";
            }
            else if (e.Error != null)
            {
                // Le téléchargement a échoué.
                if (item != null)
                    item.Message = "Erreur : " + e.Error.Message;
            }
            else
            {
                // Le téléchargement est terminé
                if (item != null)
                    item.Message = "Terminé";

                pluginDownloaded = true;
            }

            // Redonner la possibilité de cliquer sur le lien.
            if (item != null)
                item.ActivateLink = true;

            try
            {
                if (client != null)
                {
                    client.Dispose();
                    lclient.Remove(client);
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Evenement sur fermeture de fenêtre.
        /// </summary>
        /// <param name="sender">Objet générateur</param>
        /// <param name="e">Paramètres d'événement.</param>
        private void FPlugins_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (pluginReplaced || pluginDownloaded)
            {
                MessageBox.Show("Veuillez redémarrer MyFinder pour activer les nouveaux plugins.");
            }
        }

        /// <summary>
        /// Evenement sur changement d'onglet actif.
        /// </summary>
        /// <param name="sender">Objet générateur</param>
        /// <param name="e">Paramètres d'événement.</param>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (formLoaded && tabControl1.SelectedIndex == 1 && !pluginServerListDownloaded)
            {
                toolStripStatusLabel1.Text = "Téléchargement de la liste des plugins en cours...";
                DownloadList();
                LoadList();
                toolStripStatusLabel1.Text = "";
            }
        }

        /// <summary>
        /// Evenement sur chargement de fenêtre.
        /// </summary>
        /// <param name="sender">Objet générateur</param>
        /// <param name="e">Paramètres d'événement.</param>
        private void FPlugins_Load(object sender, EventArgs e)
        {
            formLoaded = true;
        }
    }
}
