/*
 * Loads translations from a text file of key=value lines into a table, then rewrites the Text of
 * forms, controls, tool strips and menus by looking up each element's Name. Get resolves values
 * that begin with '#' as pointers to another key and records every key it cannot find. LoadFile
 * (or Add) must fill the table before the apply methods run. SaveKeyUnknow is meant to be called
 * afterwards to dump the missed keys.
 */
using System;
using System.Collections;
using System.Text;
using System.IO;
using System.Windows.Forms;

namespace MyFinder
{
    public class CTraduction
    {
        Hashtable htTraductions;
        /// <summary>
        /// Grows by one "key=" line per failed lookup, repeats included, and is not reset by Clear,
        /// so it spans every lookup made by this instance.
        /// </summary>
        private string cleIntrouvable = "";
        
        public CTraduction()
        {
            htTraductions = new Hashtable();
        }

        public void Clear()
        {
            htTraductions.Clear();
        }

        /// <summary>
        /// A value starting with '#' redirects to the key after it: with "a"="#b" and "b"="Open",
        /// Get("a") returns "Open". A missing key yields "" and is recorded; for a pointer, the
        /// missing target name is what gets recorded.
        /// </summary>
        public string Get(string key)
        {
            string result = "";
            if (htTraductions.ContainsKey(key))
            {
                result = Convert.ToString(htTraductions[key]);
                // Is it a pointer ?
                if (result.StartsWith("#"))
                {
                    result = Get(result.Substring(1));
                }
            }
            else
            {
                cleIntrouvable += key + "=\r\n";
            }
            return result;
        }

        /// <summary>
        /// Overwrites key.txt in the application startup folder with the recorded lines; when
        /// nothing was missed, no file is written.
        /// </summary>
        public void SaveKeyUnknow()
        {
            if (cleIntrouvable.Length > 0)
            {
                using (StreamWriter sw = new StreamWriter(Path.Combine(Application.StartupPath, "key.txt"), false))
                {
                    sw.Write(cleIntrouvable);
                    sw.Flush();
                }
            }
        }
        
        /// <summary>
        /// A repeated key replaces the earlier value, so the last line for a key in a file wins.
        /// </summary>
        public void Add(string key, string traduc)
        {
            if (htTraductions.ContainsKey(key))
            {
                htTraductions[key] = traduc;
            }
            else
            {
                htTraductions.Add(key, traduc);
            }            
        }

        /// <summary>
        /// Reads with the system default encoding. The table is cleared only when the file exists,
        /// so a missing file keeps the previous entries, and the result is true in both cases.
        /// </summary>
        public bool LoadFile(string fic)
        {
            bool bResult=true;
            
            if (File.Exists(fic))
            {
                string data="";
                using (TextReader lecteur = (TextReader)new StreamReader(fic, System.Text.Encoding.Default))
                {
                    data = lecteur.ReadToEnd();
                }

                Clear();

                data=data.Replace("\r\n", "\n");

                foreach (string ligne in data.Split('\n'))
                {
                    // A leading '#' marks a comment line here, unlike a leading '#' in a value,
                    // which Get treats as a pointer.
                    if (!ligne.StartsWith("#") && ligne.IndexOf('=') >= 0)
                    {
                        // Only the first two pieces are used: "a = b = c" stores key "a" with
                        // value "b".
                        string[] lst = ligne.Split('=');
                        string key = lst[0].Trim();
                        string val = lst[1].Trim();

                        Add(key, val);
                    }
                }
            }
            return bResult;
        }


        public void TraducApply(Form form)
        {
            TraducApplyControl(form);            
        }

        public void TraducApplyToolStrip(ToolStrip ts)
        {
            for (int i = 0; i < ts.Items.Count; i++)
            {
                // An empty result leaves the item's design-time text unchanged.
                string val = Get(ts.Items[i].Name);
                if(val.Length>0) 
                {
                    ts.Items[i].Text = val;
                }
            }
        }

        /// <summary>
        /// Translates the strip's own Name, then each top-level menu item, and hands every item to
        /// the overload below so its drop-downs are handled.
        /// </summary>
        public void TraducApplyMenuStrip(MenuStrip menu)
        {
            string val = Get(menu.Name);
            if (val.Length > 0) 
            {
                menu.Text = val;
            }
            // Top-level items that are not a ToolStripMenuItem, such as a separator or combo box,
            // are skipped.
            foreach (ToolStripItem item in menu.Items)
            {
                ToolStripMenuItem it = item as ToolStripMenuItem;
                if (it == null)
                {
                    continue;
                }
                val = Get(it.Name);
                if(val.Length>0) 
                {
                    it.Text = val;
                }
                
                TraducApplyMenuStrip(it);
            }
        }

        public void TraducApplyMenuStrip(ToolStripMenuItem menu)
        {
            // Walks drop-down items depth first; items that are not ToolStripMenuItem, such as
            // separators, are skipped along with anything under them.
            for (int i = 0; i < menu.DropDownItems.Count; i++)
            {
                if (menu.DropDownItems[i] is ToolStripMenuItem)
                {
                    ToolStripMenuItem elt = menu.DropDownItems[i] as ToolStripMenuItem;
                    string val = Get(elt.Name);
                    if (val.Length > 0)
                    {
                        elt.Text = val;
                    }
                    if (elt.HasDropDownItems)
                    {
                        TraducApplyMenuStrip(elt);
                    }
                }
            }
        }
        public void TraducApplyControl(Control control)
        {
            string typeControl;
            
            // Only direct children are iterated here; deeper levels are reached by the recursion
            // at the end of the loop.
            foreach (Control  ctrl in control.Controls)
            {
                // A control whose Text is empty is not translated, but its children are still
                // visited below.
                if (ctrl.Text.Length > 0)
                {
                    // The match is on the exact runtime type name, so a subclass of Label or
                    // Button falls through the switch untranslated.
                    typeControl = ctrl.GetType().Name.ToLower();

                    string val = "";
                    switch (typeControl)
                    {
                        case "menustrip":
                            TraducApplyMenuStrip(ctrl as MenuStrip);
                            break;
                        case "toolstrip":
                            TraducApplyToolStrip(ctrl as ToolStrip);
                            break;
                        case "label":
                            val = Get(ctrl.Name);
                            if(val.Length>0)
                            {
                                ctrl.Text = val;
                            }
                            break;
                        case "radiobutton":
                            val = Get(ctrl.Name);
                            if(val.Length>0)
                            {
                                ctrl.Text = val;
                            }
                            break;
                        case "checkbox":
                            val = Get(ctrl.Name);
                            if (val.Length > 0)
                            {
                                ctrl.Text = val;
                            }                            
                            break;
                        case "groupbox":
                            // Unlike the other cases, the result is assigned even when empty, so a
                            // missing key clears the group box caption.
                            ctrl.Text = Get(ctrl.Name);
                            break;
                        case "button":                            
                            if (ctrl.Text.Length > 0)
                            {
                                val = Get(ctrl.Name);
                                if (val.Length > 0)
                                {
                                    ctrl.Text = val;
                                }
                            }                            
                            break;
                    }
                }

                if (ctrl.Controls.Count > 0)
                {
                    TraducApplyControl(ctrl);
                }
            }
        }
    }
}
