using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace MyFinder.Tests
{
    /// <summary>
    /// What the tests share: waiting for work the program does on timers, threads and other processes.
    /// </summary>
    internal static class Attente
    {
        /// <summary>
        /// Pumps the window messages until condition holds (30 s at most), then asserts it.
        /// </summary>
        public static void Attendre(Func<bool> condition)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (!condition() && sw.Elapsed.TotalSeconds < 30)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.True(condition());
        }

        /// <summary>
        /// The names a list shows, each followed by ';'.
        /// </summary>
        public static string Noms(CList l)
        {
            string s = "";
            for (int i = 0; i < l.Listview.Items.Count; i++)
                s += l.Listview.Items[i].Text + ";";
            return s;
        }
    }
}
