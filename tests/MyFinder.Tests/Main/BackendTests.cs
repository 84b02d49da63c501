/*
 * Each test builds its panes by hand: a Panel named like the main window's panes, tagged with a
 * CFileList and added to param._lPanel, with one tab opened on a path. The constructor writes a
 * small tree under a temporary folder of its own: src holds a.txt (5 bytes), b.log (3 bytes) and
 * sub/c.txt (6 bytes), and dst is empty. The FTP tests serve parts of that tree through pyftpdlib
 * child processes. Dispose kills those processes and deletes the folder. xUnit makes a new
 * instance for each test, so no two tests share a folder, a CParam or a server.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using IxlaTra.Ftp;
using Xunit;
using static MyFinder.Tests.Attente;

namespace MyFinder.Tests
{
    /// <summary>
    /// Disk and FTP tabs as the main window builds them: two panes "Gauche" and "Droite", each a
    /// CFileList whose tabs create their backend (CFile, CFtp) through CList.SetListType.
    /// </summary>
    public class BackendTests : IDisposable
    {
        /// <summary>
        /// The "N" format gives 32 hex digits with no hyphens, so every instance gets a folder no
        /// other run uses.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "backtest_" + Guid.NewGuid().ToString("N"));
        private readonly CParam param = new CParam();
        /// <summary>
        /// Holds every server ServeurFtp starts, so Dispose can stop the ones still running.
        /// </summary>
        private readonly List<Process> serveurs = new List<Process>();

        public BackendTests()
        {
            Directory.CreateDirectory(Path.Combine(dir, "src", "sub"));
            Directory.CreateDirectory(Path.Combine(dir, "dst"));
            // These sizes are what the tests assert: 5 + 3 = 8 bytes of files in src, and 6 bytes
            // for c.txt.
            File.WriteAllText(Path.Combine(dir, "src", "a.txt"), "hello");
            File.WriteAllText(Path.Combine(dir, "src", "b.log"), "log");
            File.WriteAllText(Path.Combine(dir, "src", "sub", "c.txt"), "in sub");
            // What FMain's Load does before it creates the panes
            param._mainFrm = new FMain();
            // The field is static, so each test sets it again instead of keeping the cache a
            // previous test filled.
            FMain.folderSizeCache = new CFolderSizeCache();
        }

        public void Dispose()
        {
            // Process.Kill throws on a process that has already exited, hence the HasExited
            // filter.
            foreach (Process serveur in serveurs.Where(s => !s.HasExited))
                serveur.Kill();
            // Cleanup errors are swallowed so that a file still held open cannot fail a test that
            // has already passed.
            try { Directory.Delete(dir, true); } catch { }
        }

        /// <summary>
        /// The tests pass the names given here, "Gauche" and "Droite", to CopyToOtherPanel.
        /// </summary>
        private CList Panneau(string nom, string path, CFileList.TOnglet type, CParamFtp ftp)
        {
            Panel panel = new Panel();
            panel.Name = nom;
            CFileList fl = new CFileList(panel, param, new CFileCopy(IntPtr.Zero, param), null, 0, null, null, new FilterControl());
            // The Tag holds the CFileList, the same link Attente.Gauche reads from FMain's own
            // panes.
            panel.Tag = fl;
            param._lPanel.Add(panel);
            // With no connection, the tab is opened on the path. With one, the tab is named after
            // ftp.nom, which the FTP test checks through _page.Text.
            if (ftp == null)
                fl.OngletAdd(path, type, true);
            else
                fl.OngletFtpAdd(ftp.nom, type, ftp, true);
            CList l = fl.GetListOngletActif();
            // For an FTP tab the path is the server address, so the listing starts at the served
            // folder.
            l.SetPath(path, true);
            return l;
        }

        /// <summary>
        /// Calls within this class resolve here, not to Attente.Selectionne. This version does not
        /// clear the selection first, so callers run LvSelectNone themselves when an earlier
        /// selection could remain.
        /// </summary>
        private static void Selectionne(CList l, string nom)
        {
            for (int i = 0; i < l.Listview.Items.Count; i++)
            {
                if (l.Listview.Items[i].Text == nom)
                    l.Listview.Items[i].Selected = true;
            }
        }

        [Fact]
        public void DiskTab_ListsTheFolder_WithSizesAndCounts_ThenFilters()
        {
            CList l = Panneau("Gauche", Path.Combine(dir, "src"), CFileList.TOnglet.Disque, null);

            Assert.IsType<CFile>(l._clist);
            // Order is "..", then folders, then files. Index 2 is a.txt, which shows 5 bytes,
            // while the folder at index 1 shows no size.
            Assert.Equal("..;sub;a.txt;b.log;", Noms(l));
            Assert.Equal(CConversion.TailleFormat(5, ""), l.Listview.Items[2].SubItems[1].Text);
            Assert.Equal("", l.Listview.Items[1].SubItems[1].Text);
            // ".." is not counted: 2 files, 1 folder, and 5 + 3 = 8 bytes.
            Assert.Equal(2, l._clist._stat.nbFichier);
            Assert.Equal(1, l._clist._stat.nbDossier);
            Assert.Equal(8, l._clist._stat.tailleFichier);

            // The filter only takes effect once RefreshList reads the folder again.
            l.SetFiltre("*.txt");
            l.RefreshList();

            // b.log is gone, but the folder stays under the *.txt filter.
            Assert.Equal("..;sub;a.txt;", Noms(l));
            Assert.Equal(1, l._clist._stat.nbFichier);
        }

        [Fact]
        public void PluginTab_IsCreated_WithItsBackend()
        {
            Panel panel = new Panel();
            panel.Name = "Gauche";
            CFileList fl = new CFileList(panel, param, new CFileCopy(IntPtr.Zero, param), null, 0, null, null, new FilterControl());
            panel.Tag = fl;
            param._lPanel.Add(panel);

            // A plugin tab needs no real path; the tab type alone picks the CListPlugin backend.
            fl.OngletAdd("plugin", CFileList.TOnglet.Plugin, true);

            Assert.IsType<CListPlugin>(fl.GetListOngletActif()._clist);
        }

        [Fact]
        public void DiskTab_CopyToTheOtherPane_Lands_AndTheOtherListShowsIt()
        {
            CList gauche = Panneau("Gauche", Path.Combine(dir, "src"), CFileList.TOnglet.Disque, null);
            CList droite = Panneau("Droite", Path.Combine(dir, "dst"), CFileList.TOnglet.Disque, null);
            Selectionne(gauche, "a.txt");

            // The copy runs in the background behind an FCopy window. The wait below holds until
            // the file is complete, the other pane lists it and that window is gone.
            gauche.CopyToOtherPanel("Gauche", "Droite", false);

            Attendre(() => File.Exists(Path.Combine(dir, "dst", "a.txt")) && new FileInfo(Path.Combine(dir, "dst", "a.txt")).Length == 5 && Noms(droite).Contains("a.txt") && !Application.OpenForms.OfType<FCopy>().Any());
            Assert.Equal("hello", File.ReadAllText(Path.Combine(dir, "dst", "a.txt")));
            // A copy, not a move: the source file is still there.
            Assert.True(File.Exists(Path.Combine(dir, "src", "a.txt")));
        }

        [Fact]
        public void FtpTab_ListsTheServer_EntersAFolder_AndDownloadsToTheOtherPane()
        {
            CParamFtp ftp = Connexion("local", ServeurFtp());

            CList gauche = Panneau("Gauche", ftp.serveur, CFileList.TOnglet.Ftp, ftp);
            CList droite = Panneau("Droite", Path.Combine(dir, "dst"), CFileList.TOnglet.Disque, null);
            // The listing arrives asynchronously. Four entries are expected, as on the disk tab.
            Attendre(() => gauche.Listview.Items.Count == 4);

            Assert.IsType<CFtp>(gauche._clist);
            // At the server root the tab shows the connection name. After entering sub it shows
            // "sub".
            Assert.Equal("local", gauche._page.Text);
            Assert.Contains("a.txt;", Noms(gauche));
            Assert.Contains("sub;", Noms(gauche));
            Assert.Equal(2, gauche._clist._stat.nbFichier);
            Assert.Equal(8, gauche._clist._stat.tailleFichier);

            gauche.LvSelectNone();
            Selectionne(gauche, "sub");
            // Opening a folder on the server is asynchronous, hence the wait on the new listing.
            gauche.DoAction(MyFinder.interfaces.ActionMenu.Ouvrir);
            Attendre(() => Noms(gauche) == "..;c.txt;");
            Assert.Equal("sub", gauche._page.Text);

            gauche.LvSelectNone();
            Selectionne(gauche, "c.txt");
            gauche.CopyToOtherPanel("Gauche", "Droite", false);

            // c.txt is 6 bytes ("in sub").
            Attendre(() => File.Exists(Path.Combine(dir, "dst", "c.txt")) && new FileInfo(Path.Combine(dir, "dst", "c.txt")).Length == 6 && Noms(droite).Contains("c.txt") && !Application.OpenForms.OfType<FCopy>().Any());
            Assert.Equal("in sub", File.ReadAllText(Path.Combine(dir, "dst", "c.txt")));
        }

        [Fact]
        public void FtpToFtp_IntoAServerThatRefusesTheFolder_ListsTheFileInError()
        {
            CParamFtp source = Connexion("source", ServeurFtp());
            // This server serves dst without -w, so it refuses to create the folder sub and
            // replies 550.
            CParamFtp lecture = Connexion("lecture", ServeurFtp("dst", false));
            CList gauche = Panneau("Gauche", source.serveur, CFileList.TOnglet.Ftp, source);
            Panneau("Droite", lecture.serveur, CFileList.TOnglet.Ftp, lecture);
            Attendre(() => Noms(gauche).Contains("sub;"));
            string[] erreurs = null;
            int icone = -1;
            // The handler is set up before the copy starts because FCopyError opens while the copy
            // runs. Quand polls on a WinForms timer that Attendre's DoEvents keeps ticking. The
            // error list and the queue icon are read before the dialog closes, while FCopy is
            // still open.
            Quand(x => x is FCopyError, d =>
            {
                // Each error row becomes "name : message".
                erreurs = d.Controls.OfType<ListView>().Single().Items.Cast<ListViewItem>().Select(i => i.Text + " : " + i.SubItems[1].Text).ToArray();
                icone = Controle<ListView>(Application.OpenForms.OfType<FCopy>().Single(), "lvQueue").Items[0].ImageIndex;
                d.Close();
            });

            Selectionne(gauche, "sub");
            gauche.CopyToOtherPanel("Gauche", "Droite", false);

            Attendre(() => erreurs != null && !Application.OpenForms.OfType<FCopy>().Any());
            // Only the file c.txt is reported, even though it was the folder sub that was refused.
            string erreur = Assert.Single(erreurs);
            Assert.Contains("c.txt : ", erreur);
            Assert.Contains("550", erreur);
            Assert.Equal(0, icone);   // the queue's error icon
        }

        [Fact]
        public void MyComputerTab_MenuOfTheBrowseEntry_OffersNoDriveNorFavouriteEntries()
        {
            CList l = Panneau("Gauche", "**", CFileList.TOnglet.MyComputer, null);
            Attendre(() => Noms(l).Contains("Parcourir;"));
            l.LvSelectNone();
            Selectionne(l, "Parcourir");

            // Builds the context menu for the selection without showing it. Each item's Tag holds
            // its ActionMenu.
            ContextMenuStrip menu = l._clist.PopupDisqueBuild();

            object[] actions = menu.Items.Cast<ToolStripItem>().Select(i => i.Tag).ToArray();
            Assert.DoesNotContain(MyFinder.interfaces.ActionMenu.Format, actions);
            Assert.DoesNotContain(MyFinder.interfaces.ActionMenu.FavorisDel, actions);
        }

        [Fact]
        public void FtpTransfer_OfAMissingFile_KeepsTheFileItWouldReplace()
        {
            string url = ServeurFtp();
            DravolixFtp ftp = new DravolixFtp(url, "u", "p", false, true, true);

            // Server to server, onto a.txt
            Assert.False(ftp.Ftp2Ftp("/absent.txt", new DravolixFtp(url, "u", "p", false, true, true), "/a.txt"));
            // The server serves src, so /a.txt on it is dir/src/a.txt. A failed transfer must
            // leave that file unchanged.
            Assert.Equal("hello", File.ReadAllText(Path.Combine(dir, "src", "a.txt")));

            // Server to disk, onto a local file
            File.WriteAllText(Path.Combine(dir, "dst", "a.txt"), "local");
            // The local target already exists with "local". The failed download must not overwrite
            // or empty it.
            Assert.False(ftp.ftpDownload("/absent.txt", Path.Combine(dir, "dst", "a.txt"), false));
            Assert.Equal("local", File.ReadAllText(Path.Combine(dir, "dst", "a.txt")));
        }

        private static CParamFtp Connexion(string nom, string serveur)
        {
            CParamFtp ftp = new CParamFtp();
            ftp.nom = nom;
            ftp.serveur = serveur;
            ftp.login = "u";
            ftp.motdepasse = "p";
            ftp.modePassif = true;
            return ftp;
        }

        /// <summary>
        /// Serves dir/dossier on a free port of 127.0.0.1 (user u, password p), read only unless
        /// ecriture, and gives its address.
        /// </summary>
        private string ServeurFtp(string dossier = "src", bool ecriture = true)
        {
            // Binding to port 0 lets the system pick a free port, which is released at once so the
            // server can take it.
            int port = PortLibre();
            // Uses /usr/bin/python3 when present, otherwise whatever python3 is on PATH. The
            // pyftpdlib module must be installed.
            string python = File.Exists("/usr/bin/python3") ? "/usr/bin/python3" : "python3";
            // -w grants write rights only when ecriture is set. The folder is quoted in case the
            // temporary path has spaces.
            serveurs.Add(Process.Start(new ProcessStartInfo(python, "-m pyftpdlib -i 127.0.0.1 -p " + port + (ecriture ? " -w" : "") + " -u u -P p -d \"" + Path.Combine(dir, dossier) + "\"") { UseShellExecute = false }));
            // Waits until the server accepts connections. Attendre fails the test after 30 s.
            Attendre(() => PortOuvert(port));
            return "ftp://127.0.0.1:" + port;
        }

        private static int PortLibre()
        {
            TcpListener t = new TcpListener(IPAddress.Loopback, 0);
            t.Start();
            int port = ((IPEndPoint)t.LocalEndpoint).Port;
            t.Stop();
            return port;
        }

        /// <summary>
        /// Connect succeeds only when something listens on the port. A refused connection throws
        /// SocketException, which gives false.
        /// </summary>
        private static bool PortOuvert(int port)
        {
            try
            {
                using (TcpClient c = new TcpClient())
                {
                    c.Connect(IPAddress.Loopback, port);
                    return true;
                }
            }
            catch (SocketException)
            {
                return false;
            }
        }
    }
}
