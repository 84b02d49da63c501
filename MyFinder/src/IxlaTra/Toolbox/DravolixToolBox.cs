/*
 * Groups small helpers: text conversion with a fallback, value lookup in a delimited string,
 * elapsed-time measurement, truncation, image list clearing and theming a window. The timer pair
 * shares tickCount, so StartTickCounter must run before StopTickCounter.
 */
using System;
using System.Windows.Forms;


using System.Runtime.InteropServices;

namespace IxlaTra.Toolbox
{
    public class DravolixToolBox
    {
        private int tickCount;

        public DravolixToolBox()
        {
        }

        #region Manipulation chaine

        /// <summary>
        /// Returns defaut both for null and when ToString throws.
        /// </summary>
        public string GetAsString(object valeur, string defaut)
        {
            if (valeur == null)
                return defaut;
            
            try
            {
                return valeur.ToString();
            }
            catch
            {
                return defaut;
            }
        }

        public string GetAsString(object valeur)
        {
            return GetAsString(valeur, "");
        }

        /// <summary>
        /// Takes the text between the first occurrence of key and the next sep, or the end of the
        /// string. For example, "a=1;b=2" with key "b=" and sep ";" gives "2". Returns "" when key
        /// is absent.
        /// </summary>
        public string GetItemInParamString(string paramString, string key, string sep)
        {
            int pos = paramString.IndexOf(key);
            if (pos > -1)
            {
                pos = pos + key.Length;
                int posEnd = paramString.IndexOf(sep, pos);
                if (posEnd < 0)
                    posEnd = paramString.Length;
                return paramString.Substring(pos, posEnd - pos);
            }
            return "";
        }

        public void StartTickCounter()
        {
            tickCount = Environment.TickCount;
        }

        /// <summary>
        /// Milliseconds elapsed since the last StartTickCounter.
        /// </summary>
        public int StopTickCounter()
        {
            return (Environment.TickCount - tickCount);
        }

        public string CutString(string chaine, int lenghtMax)
        {
            string result = chaine;
            // Keeps lenghtMax - 3 characters plus "...", so the result is exactly lenghtMax long;
            // "abcdefghij" with 8 gives "abcde...".
            if (chaine.Length > lenghtMax)
                result = chaine.Substring(0, lenghtMax - 3) + "...";

            return result;
        }

        #endregion Manipulation chaine

        public static void DisposeImageList(ImageList list)
        {
            if (list == null)
                return;
            list.Images.Clear();
        }

        #region XP

        [DllImport("uxtheme.dll", ExactSpelling = true, CharSet = CharSet.Unicode)]
        private static extern int SetWindowTheme(IntPtr hWnd, string appName, string partList);

        /// <summary>
        /// Activer les thèmes.
        /// Toutes les fenêtres. A mettre systématiquement en Load.
        /// </summary>
        /// <param name="hWnd"></param>
        public static void SetWindowTheme(IntPtr hWnd)
        {
            // Passes "explorer" as the application name to give the window the Explorer theme
            // style.
            SetWindowTheme(hWnd, "explorer", null);
        }

        #endregion XP

    }

}
