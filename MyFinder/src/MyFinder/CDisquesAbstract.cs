using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace MyFinder
{
	/// <summary>
	/// Base des deux vues de la liste des lecteurs (CDisquesListview et CDisquesTreeview).
	/// </summary>
	public abstract class CDisquesAbstract
	{
		public delegate void DelegateSelectedItem(object sender, TDisques disque, bool openAsNewTab);
		public delegate void DelegateMouseClick(object sender, MouseEventArgs e, bool doubleClic);

		public abstract event DelegateSelectedItem OnSelectedItem;
		public abstract event DelegateMouseClick OnMouseClick;

		public abstract void RefreshBookmark();
		public abstract TDisques GetNextDrive();
		public abstract TDisques GetPreviousDrive();
		public abstract TDisques GetBookmarkByIndex(int index);
		public abstract void UpdateList(List<string> drive, bool add);
		public abstract void ListAff(bool showAll);
		public abstract void ClearList();
		public abstract List<TDisques> GetItemSelected();
		public abstract int CountItemSelected();
		public abstract void UpdateMobileImageIndex(string icon);
		public abstract void SelectItem(string lecteur);
		public abstract Control GetControl();

		/// <summary>
		/// Libellé du lecteur selon le format choisi ("C:\", "C:\ Sys", "Sys", "Sys C:\").
		/// </summary>
		public static string FormatLabelVolume(CParam.EnumVolumeLabel format, string volume, string letter)
		{
			string label="";
			switch (format)
			{
				case CParam.EnumVolumeLabel.Letter:
					label = letter;
					break;
				case CParam.EnumVolumeLabel.LetterVolume:
					label = letter + " " + volume;
					break;
				case CParam.EnumVolumeLabel.VolumeLetter:
					label = volume + " " + letter;
					break;
				default:
					label = volume;
					break;
			}
			return label;
		}

		/// <summary>
		/// LightCoral si l'espace libre est sous le seuil (en pourcent), sinon Transparent.
		/// </summary>
		protected internal Color EspaceFaible(double seuilPercent, double free, double total)
		{
			if ((free * 100) / total < seuilPercent)
				return Color.LightCoral;
			return Color.Transparent;
		}

		/// <summary>
		/// The image list is the view's: the worker reads and adds icons on the view's thread.
		/// </summary>
		protected static int SurLeFilDe(Control vue, Func<int> icone)
		{
			if (vue.InvokeRequired)
				return (int)vue.Invoke(icone);
			return icone();
		}
	}
}
