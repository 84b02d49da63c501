using System.Windows.Forms;

namespace MyFinder
{
	/// <summary>
	/// Ce que partagent les aperçus (fiche, image, texte, hexa).
	/// </summary>
	public interface IApercu
	{
		ToolStripButton GetButton();
		void Show();
		void Hide();
		void SetFile(TFIC file);
		void SetFile(TFIC file, IxlaTra.Mobile.DravolixPocketPc pda);
		void Clear();
	}
}
