using System;
using System.Globalization;

namespace MyFinder
{
    /// <summary>
    /// Comparaison "logique" des chaînes (comme l'explorateur) : les suites de chiffres sont
    /// comparées par leur valeur, le reste sans tenir compte de la casse.
    /// "fichier2" est avant "fichier10".
    /// </summary>
    public class StringLogicalComparer
    {
        public static int Compare(string x, string y)
        {
            if (x == null) x = "";
            if (y == null) y = "";

            int i = 0, j = 0;
            while (i < x.Length && j < y.Length)
            {
                if (char.IsDigit(x[i]) && char.IsDigit(y[j]))
                {
                    //bloc de chiffres : on saute les zéros de tête puis on compare la longueur et les chiffres
                    int debX = i, debY = j;
                    while (i < x.Length && char.IsDigit(x[i])) i++;
                    while (j < y.Length && char.IsDigit(y[j])) j++;
                    string nx = x.Substring(debX, i - debX).TrimStart('0');
                    string ny = y.Substring(debY, j - debY).TrimStart('0');
                    if (nx.Length != ny.Length)
                        return nx.Length < ny.Length ? -1 : 1;
                    int c = string.CompareOrdinal(nx, ny);
                    if (c != 0)
                        return c < 0 ? -1 : 1;
                }
                else
                {
                    int c = CultureInfo.CurrentCulture.CompareInfo.Compare(x, i, 1, y, j, 1, CompareOptions.IgnoreCase);
                    if (c != 0)
                        return c < 0 ? -1 : 1;
                    i++;
                    j++;
                }
            }
            if (i < x.Length) return 1;
            if (j < y.Length) return -1;
            return 0;
        }
    }
}
