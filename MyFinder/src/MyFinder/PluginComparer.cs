/*
 * Orders plugins by Name, ignoring case, for sorting routines that take a non-generic IComparer.
 */
using System;
using System.Collections.Generic;
using DravolixPluginInterface;

namespace MyFinder
{
    /// <summary>
    /// classe utilisée pour le tri
    /// </summary>
    public class PluginComparer : System.Collections.IComparer
    {
        int System.Collections.IComparer.Compare(Object x, Object y)
        {
            IDravolixPlugin px = x as IDravolixPlugin;
            IDravolixPlugin py = y as IDravolixPlugin;
            // Arguments that are not IDravolixPlugin become null after the cast, so reading Name
            // then throws; names compare under the current culture.
            return (new System.Collections.CaseInsensitiveComparer()).Compare(px.Name, py.Name);
        }
    }
}
