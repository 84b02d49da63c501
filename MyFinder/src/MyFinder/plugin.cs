using System.Windows.Forms;
using System.Xml.Serialization;
using Microsoft.Win32;
using System.Security.Principal;

using DravolixPluginInterface;


namespace MyFinder
{
}
