/*
 * Checks behaviour that lives in CFilesystem itself, using a minimal subclass whose abstract
 * members do nothing except record calls to Copy. DoAction must route a menu action to the
 * matching backend member exactly once and never raise EventDoAction again.
 * ConvertStringToDateTime must read shell-style dates and turn unreadable text into
 * DateTime.MinValue.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using MyFinder.interfaces;
using Xunit;

namespace MyFinder.Tests
{
    /// <summary>
    /// Rules carried by the base of every tab backend: action dispatch without loop, date reading.
    /// </summary>
    public class CFilesystemTests
    {
        /// <summary>
        /// Overrides only what CFilesystem requires. SetPath and Sort answer fixed values, and Copy
        /// counts its calls and keeps the last move flag.
        /// </summary>
        private class Backend : CFilesystem
        {
            public override event DelegateListviewUpdated ListviewUpdated;
            public override event DelegateSetPath EventSetPath;
            public int copies;
            public bool deplacement;
            public override bool SetPath(string path) { return true; }
            public override bool Sort(int colonne, SortOrder sens) { return false; }
            public override void Copy(ArrayList lfic, bool deplacement) { copies++; this.deplacement = deplacement; }
        }

        [Fact]
        public void DoAction_ReachesBackendMemberOnce_AndNeverRaisesAnActionAgain()
        {
            Backend fs = new Backend();
            int remontees = 0;
            // Any raising of EventDoAction during DoAction would count here; zero is the expected
            // result.
            fs.EventDoAction += (s, a) => remontees++;

            fs.DoAction(ActionMenu.Couper);
            // Quitter is not handled by the backend, so it must neither call Copy nor bounce back
            // as an event.
            fs.DoAction(ActionMenu.Quitter);   // not a backend action

            Assert.Equal(1, fs.copies);
            // ActionMenu.Couper must reach Copy with the move flag set, which is how the base
            // tells a move from a copy.
            Assert.True(fs.deplacement);
            Assert.Equal(0, remontees);
        }

        [Fact]
        public void ConvertStringToDateTime_IgnoresShellDirectionMarks_AndGivesMinValueOnBadText()
        {
            // Seconds are zero because the short time pattern "t" drops them; otherwise the parsed
            // value could not equal d.
            DateTime d = new DateTime(2009, 3, 14, 15, 9, 0);

            // The string is built with the current culture's short date and time patterns, each
            // preceded by U+200E as the shell inserts it. The parse must strip those marks and
            // give back d exactly.
            Assert.Equal(d, CFilesystem.ConvertStringToDateTime("\u200E" + d.ToString("d") + " \u200E" + d.ToString("t")));
            Assert.Equal(DateTime.MinValue, CFilesystem.ConvertStringToDateTime(""));
            Assert.Equal(DateTime.MinValue, CFilesystem.ConvertStringToDateTime("pas une date"));
        }
    }
}
