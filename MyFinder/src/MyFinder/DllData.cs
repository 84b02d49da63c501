/*
 * Pairs a loaded assembly and an object instance with name and version strings; each field starts
 * null or empty.
 */
using System.Reflection;

namespace MyFinder
{
    public class DllData
    {
        public System.Reflection.Assembly myAssembly = null;
        public object myInstance = null;
        public string nomDLL = "";
        public string nomPlugin = "";
        public string nomMenuPlugin="";
        public string version = "";
    }

  
}
