/*
 * Checks that CParam's settings survive a save and a reload, and checks its list and colour rules.
 * The round-trip test points XDG_CONFIG_HOME at a fresh temporary folder, fills one CParam, saves
 * it, and builds a second CParam that reads the same folder. The finally block then restores the
 * variable and deletes the folder. The other tests each work on a single in-memory instance.
 */
using System;
using System.Drawing;
using System.IO;
using Xunit;

namespace MyFinder.Tests
{
    /// <summary>
    /// CParam: settings saved by one instance are read by the next; favourite, FTP and colour rules.
    /// </summary>
    public class CParamTests
    {
        [Fact]
        public void Save_ThenNewCParam_ReadsSettingsBack()
        {
            // Under Mono the application-data folder follows XDG_CONFIG_HOME
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            // Kept so the finally block can put the variable back; if it was unset, setting it to
            // null removes it again.
            string ancien = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", dir);
            try
            {
                CParam p = new CParam();
                // Proves the redirect took effect before anything is saved, so nothing is written
                // into the user's real settings.
                Assert.StartsWith(dir, p.GetConfigPath());
                p.FavorisAdd("Docs", "/home/docs");
                CParamFtp ftp = new CParamFtp();
                // motdepassetemp is given a value so the reload can show it is not kept: the
                // second instance reads it back as an empty string.
                ftp.nom = "local"; ftp.serveur = "127.0.0.1"; ftp.port = "2121"; ftp.motdepassetemp = "session";
                p.FtpAdd(ftp);
                p.lTabFav.Add(new CParam.TTabFav("g", "/tmp", CParam.EnumPosition.Droite, true, false, CFileList.TOnglet.Disque));
                p.NbPanneau = 12;
                p.gradientStartColor = Color.FromArgb(10, 20, 30);
                // Emptied so the reload can check that an empty toolbar list reads back empty.
                p.lToolbar.Clear();
                p.Save("");

                CParam q = new CParam();
                Assert.Equal("Docs", q._lFav[0]);
                Assert.Equal("/home/docs", q._lFavPath[0]);
                Assert.Equal("2121", q._lftp[0].port);
                Assert.Equal("", q._lftp[0].motdepassetemp);
                Assert.Equal(CParam.EnumPosition.Droite, q.lTabFav[0].position);
                Assert.Equal(12, q.NbPanneau);
                Assert.Equal(Color.FromArgb(10, 20, 30).ToArgb(), q.gradientStartColor.ToArgb());
                Assert.Empty(q.lToolbar);
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", ancien);
                if (Directory.Exists(dir)) Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void FavorisAdd_RefusesKnownPath_AndNamesDriveRootByItsPath()
        {
            CParam p = new CParam();
            // Starts with no favourites so the one added sits at index 0.
            p.FavorisClear();

            // A null name with path "/" is accepted and the entry is named by its path. The next
            // call adds the same path under another name, returns false and adds nothing, so one
            // path remains.
            Assert.True(p.FavorisAdd(null, "/"));
            Assert.False(p.FavorisAdd("autre", "/"));
            Assert.Equal("/", p._lFav[0]);
            Assert.Equal(1, p._lFavPath.Count);
        }

        [Fact]
        public void FtpAdd_OfTheEntryBeingEdited_DoesNotAddItTwice()
        {
            CParam p = new CParam();
            p._lftp.Clear();
            CParamFtp ftp = new CParamFtp();
            p.FtpAdd(ftp);

            ftp.port = "2121";
            // The same object is added again after a change: the list keeps one entry, and that
            // entry shows the new port.
            p.FtpAdd(ftp);

            Assert.Single(p._lftp);
            Assert.Equal("2121", p._lftp[0].port);
        }

        [Fact]
        public void GetColorFromAttributes_HiddenWinsOverReadOnly_AndHidesWhenAsked()
        {
            CParam p = new CParam();
            p.attrHidden = true;
            Color c = Color.Black;
            bool aff = true;

            // "RH" marks the entry as both read-only and hidden; with attrHidden on, the hidden
            // colour is chosen and the visibility flag is cleared.
            p.GetColorFromAttributes("RH", false, ref c, ref aff);

            Assert.Equal(p.attribColor.aHidden, c);
            Assert.False(aff);
        }
    }
}
