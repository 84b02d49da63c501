/*
 * Compares two text files line by line and writes them side by side into two RichTextBoxes,
 * numbering each line and coloring it black where it matches, red where characters differ and
 * green where text appears on one side only. Compare drives the whole pass: it resets state, reads
 * both files in step, and hands each pair of non-empty lines to CompareLine for a
 * position-by-position check. The small helpers append numbered prefixes, padding, colored text
 * and line breaks, while the two public counters sum the red and green characters on each side.
 */
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Drawing;
using System;

namespace MyFinder
{
    public class DravolixCompare
    {
        /// <summary>
        /// Output boxes; every helper appends at the end, so the displayed order is exactly the
        /// order of calls.
        /// </summary>
        private RichTextBox rtOrigin;
        private RichTextBox rtNew;
        /// <summary>
        /// Next number to print per side; a number advances only when that side's prefix is
        /// written, so padded rows don't use one up.
        /// </summary>
        private int lineNumberOrigin = 1;
        private int lineNumberNew = 1;
        /// <summary>
        /// Running totals of characters shown red or green on each side, reset at the start of
        /// every Compare.
        /// </summary>
        public int nbDifferentCharOrigin = 0;
        public int nbDifferentCharNouveau = 0;
        public DravolixCompare(RichTextBox rtOrigin, RichTextBox rtNew)
        {
            this.rtOrigin = rtOrigin;
            this.rtNew = rtNew;
        }

        public bool Compare(string fileOrigin, string fileNew)
        {
            string lineOrigin = "";
            string lineNew = "";
            // isOriginAvance means the new file is used up so the origin line stands alone;
            // isNewAvance holds the current origin line for the next new line; isNewKept holds the
            // current new line for the next origin line.
            bool isOriginAvance = false;
            bool isNewAvance = false;
            bool isNewKept = false;

            StreamReader srOrigin = null;
            StreamReader srNew = null;
            
            // Clearing both boxes and resetting numbers and counters keeps each call independent
            // of earlier ones.
            rtOrigin.Text = "";
            rtNew.Text = "";

            lineNumberOrigin = 1;
            lineNumberNew = 1;
            nbDifferentCharOrigin = 0;
            nbDifferentCharNouveau = 0;

            try
            {
                srOrigin = new StreamReader(fileOrigin, Encoding.Default);
                srNew = new StreamReader(fileNew, Encoding.Default);
                // Peek returns -1 at end of file, which ends the loop unless an origin line is
                // still held by isNewAvance.
                while (srOrigin.Peek() > 0 || isNewAvance)
                {
                    if (isNewAvance == false)
                    {
                        lineOrigin = srOrigin.ReadLine();
                    }
                    isNewAvance = false;
                    // A held new line counts as available even when the new reader is at its end.
                    isOriginAvance = isNewKept == false && srNew.Peek() <= 0;
                    if (isOriginAvance == false)
                    {
                        if (isNewKept == false)
                        {
                            lineNew = srNew.ReadLine();
                        }
                    }
                    else
                    {
                        lineNew = "";
                    }
                    isNewKept = false;
                    if (isOriginAvance == true)
                    {
                        AddLineNumberOrigin(Color.Green);
                        AddLineNumberSpacing(rtNew);
                        SetText(rtOrigin, Color.Green, lineOrigin);
                        AddEofLine();
                        IncDifferentCaractereOrigin(lineOrigin.Length);
                    }
                    else
                    {
                        if (lineNew.Length == 0 && lineOrigin.Length == 0)
                        {
                            AddLineNumberOrigin(Color.Black);
                            AddLineNumberNew(Color.Black);
                            AddEofLine();
                        }
                        else if (lineNew.Length == 0 && lineOrigin.Length > 0)
                        {
                            AddLineNumberSpacing(rtOrigin);
                            AddLineNumberNew(Color.Green);
                            AddEofLine();
                            isNewAvance = true;
                        }
                        else if (lineNew.Length > 0 && lineOrigin.Length == 0)
                        {
                            AddLineNumberSpacing(rtNew);
                            AddLineNumberOrigin(Color.Green);
                            AddEofLine();
                            isNewKept = true;
                        }
                        else
                        {
                            AddLineNumberNew(Color.Black);
                            AddLineNumberOrigin(Color.Black);
                            CompareLine(lineOrigin, lineNew);
                            AddEofLine();
                        }
                    }
                }
                // Whatever remains of the new file, including a line still held by isNewKept, is
                // shown in green opposite padding and counted.
                while (isNewKept || srNew.Peek() > 0)
                {
                    if (isNewKept == false)
                    {
                        lineNew = srNew.ReadLine();
                    }
                    isNewKept = false;
                    AddLineNumberNew(Color.Green);
                    AddLineNumberSpacing(rtOrigin);
                    SetText(rtNew, Color.Green, lineNew);
                    AddEofLine();
                    IncDifferentCaractereNew(lineNew.Length);
                }

            }
            catch (Exception)
            {

            }
            finally
            {
                if (srNew != null)
                    srNew.Close();
                if (srOrigin != null)
                    srOrigin.Close();
                srOrigin = null;
                srNew = null;
            }



            // Reached whether or not reading finished; on an exception the boxes keep whatever was
            // appended so far.
            return true;
        }

        /// <summary>
        /// Walks both lines by index: equal characters go out in black, runs of unequal characters
        /// are buffered and written red when the next match or the end arrives, and text past the
        /// shorter line is green. E.g. "abcd" against "axyd" gives black a, red "bc" and "xy" (2
        /// counted per side), then black d.
        /// </summary>
        private void CompareLine(string lineOrigin, string lineNew)
        {
            string diffCharOrigin = "";
            string diffCharNew = "";

            if (lineNew == lineOrigin)
            {
                SetText(rtOrigin, Color.Black, lineOrigin);
                SetText(rtNew, Color.Black, lineNew);
                return;
            }
            for (int i = 0; i < lineOrigin.Length; i++)
            {
                // The new line has ended: any pending red run is written first so the order stays
                // intact, then the origin tail from i is green, e.g. "abcd" against "ab" adds 2
                // green characters.
                if (lineNew.Length <= i)
                {
                    if (diffCharOrigin.Length > 0)
                    {
                        IncDifferentCaractereOrigin(diffCharOrigin.Length);
                        SetText(rtOrigin, Color.Red, diffCharOrigin);
                        diffCharOrigin = "";
                    }
                    IncDifferentCaractereOrigin(lineOrigin.Length - i);
                    SetText(rtOrigin, Color.Green, lineOrigin.Substring(i));
                    break;
                }
                if (lineOrigin[i] == lineNew[i])
                {
                    if (diffCharOrigin.Length > 0)
                    {
                        IncDifferentCaractereOrigin(diffCharOrigin.Length);
                        SetText(rtOrigin, Color.Red, diffCharOrigin);
                        diffCharOrigin = "";
                    }
                    if (diffCharNew.Length > 0)
                    {
                        IncDifferentCaractereNew(diffCharNew.Length);
                        SetText(rtNew, Color.Red, diffCharNew);
                        diffCharNew = "";
                    }
                    SetText(rtOrigin, Color.Black, lineOrigin[i].ToString());
                    SetText(rtNew, Color.Black, lineNew[i].ToString());
                }
                else if (lineOrigin[i] != lineNew[i])
                {
                    diffCharOrigin += lineOrigin[i].ToString();
                    diffCharNew += lineNew[i].ToString();

                }
            }
            // car si la ligne "new" est plus longue que celle "origin"
            if (diffCharOrigin.Length > 0)
            {
                IncDifferentCaractereOrigin(diffCharOrigin.Length);
                SetText(rtOrigin, Color.Red, diffCharOrigin);
                diffCharOrigin = "";
            }
            // car si la ligne "new" est plus longue que celle "origin"
            if (diffCharNew.Length > 0)
            {
                IncDifferentCaractereNew(diffCharNew.Length);
                SetText(rtNew, Color.Red, diffCharNew);
                diffCharNew = "";
            }
            // on ajoute la suite partie collé à new, si la ligne "new" est plus longue que celle "origin"
            if (lineOrigin.Length < lineNew.Length)
            {
                IncDifferentCaractereNew(lineNew.Length - lineOrigin.Length);
                SetText(rtNew, Color.Green, lineNew.Substring(lineOrigin.Length));
            }
        }

        /// <summary>
        /// The color is set just before appending so the added run is drawn in it.
        /// </summary>
        private void SetText(RichTextBox rt, Color color, string text)
        {
            rt.SelectionColor = color;
            rt.AppendText(text);
        }

        private void AddEofLine()
        {
            rtOrigin.AppendText("\r\n");
            rtNew.AppendText("\r\n");
        }

        /// <summary>
        /// Six spaces match the width of a "0000: " prefix, keeping both columns aligned where one
        /// side has no line.
        /// </summary>
        private void AddLineNumberSpacing(RichTextBox rt)
        {
            rt.AppendText("      ");
        }
        private void AddLineNumberOrigin(Color color)
        {
            rtOrigin.SelectionColor = color;
            // Numbers above 9999 print with five digits and make the prefix one character wider
            // than the padding.
            rtOrigin.AppendText(lineNumberOrigin.ToString("0000") + ": ");
            lineNumberOrigin++;
        }
        private void AddLineNumberNew(Color color)
        {
            rtNew.SelectionColor = color;
            rtNew.AppendText(lineNumberNew.ToString("0000") + ": ");
            lineNumberNew++;
        }

        private void AddLineNumber()
        {
            rtOrigin.SelectionColor = Color.Black;
            rtNew.SelectionColor = Color.Black;
            lineNumberOrigin++;
            rtNew.Lines[rtNew.Lines.Length - 1].Insert(0, lineNumberNew.ToString("0000") + ": ");
            lineNumberNew++;
        }

        /// <summary>
        /// Public so callers can also add to the totals that Compare fills.
        /// </summary>
        public void IncDifferentCaractereOrigin(int value)
        {
            nbDifferentCharOrigin += value;
        }
        public void IncDifferentCaractereNew(int value)
        {
            nbDifferentCharNouveau += value;
        }
    }
}
