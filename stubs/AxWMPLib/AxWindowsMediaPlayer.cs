// Stand-in for AxWMPLib (the Windows Media Player ActiveX control of the media previews). A
// renderer: a plain control that takes the player's settings and the URL of the media to show,
// and plays nothing.
using System.Windows.Forms;

namespace AxWMPLib
{
	public class AxWindowsMediaPlayer : Control
	{
		public class Settings
		{
			public bool autoStart = true;
		}

		private Settings reglages = new Settings();

		public bool enableContextMenu = true;
		public string URL = "";

		public Settings settings
		{
			get { return reglages; }
		}
	}
}
