using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace MyFinder.Tests
{
    /// <summary>
    /// What the tests share: waiting for work the program does on timers, threads and other processes,
    /// and answering the forms and dialogs a job opens.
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
        /// The left file pane of a shown FMain, once it is built.
        /// </summary>
        public static CFileList Gauche(FMain f)
        {
            Attendre(() => f.Controls.Find("Gauche", true).Length == 1);
            return (CFileList)f.Controls.Find("Gauche", true)[0].Tag;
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

        /// <summary>
        /// Only the entries named noms are selected in the list.
        /// </summary>
        public static void Selectionne(CList liste, params string[] noms)
        {
            liste.LvSelectNone();
            for (int i = 0; i < liste.Listview.Items.Count; i++)
            {
                if (noms.Contains(liste.Listview.Items[i].Text))
                    liste.Listview.Items[i].Selected = true;
            }
        }

        /// <summary>
        /// The control named nom inside f.
        /// </summary>
        public static T Controle<T>(Control f, string nom) where T : Control
        {
            return (T)f.Controls.Find(nom, true)[0];
        }

        /// <summary>
        /// Once a form that quelle picks is shown (the modal dialog a job opens), runs action on it.
        /// </summary>
        public static void Quand(Func<Form, bool> quelle, Action<Form> action)
        {
            Timer t = new Timer();
            t.Interval = 100;
            t.Tick += delegate
            {
                Form d = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Visible && quelle(x));
                if (d == null)
                    return;
                t.Dispose();
                action(d);
            };
            t.Start();
        }

        /// <summary>
        /// Answers the next file dialog with chemin: Mono's dialog takes the name in its one editable
        /// combo box and closes on its accept button.
        /// </summary>
        public static Timer Repondre(string chemin)
        {
            Timer t = new Timer();
            t.Interval = 200;
            t.Tick += delegate
            {
                foreach (Form d in Application.OpenForms)
                {
                    ComboBox nom = Enfants(d).OfType<ComboBox>().FirstOrDefault(c => c.DropDownStyle == ComboBoxStyle.DropDown);
                    if (d.Modal && d.AcceptButton != null && nom != null)
                    {
                        t.Stop();
                        nom.Text = chemin;
                        d.AcceptButton.PerformClick();
                        return;
                    }
                }
            };
            t.Start();
            return t;
        }

        private static IEnumerable<Control> Enfants(Control c)
        {
            foreach (Control e in c.Controls)
                foreach (Control d in new[] { e }.Concat(Enfants(e)))
                    yield return d;
        }
    }
}
