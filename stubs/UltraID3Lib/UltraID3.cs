// Stand-in for UltraID3Lib (HundredMilesSoftware.UltraID3Lib), the ID3 tag library of the tag
// editors FTagEdit and FEditTag. Hands on to TagLibSharp, so the ID3v1 and ID3v2.3 tags of the
// file are really read and written. Both shapes the two forms use are here: the file's own
// values (Title ... TrackNum) and the tags one by one (ID3v1Tag, ID3v2Tag = ID3v23Tag).
using System;
using TagLib;

namespace HundredMilesSoftware.UltraID3Lib
{
	public class UltraID3
	{
		private TagLib.File fichier;

		public void Read(string path)
		{
			fichier = TagLib.File.Create(path);
		}

		public void Write()
		{
			fichier.Save();
		}

		/// <summary>
		/// Takes both ID3 tags off the file (on the next Write).
		/// </summary>
		public void Clear()
		{
			fichier.RemoveTags(TagTypes.Id3v1 | TagTypes.Id3v2);
		}

		// The file's values, ID3v2 first, then ID3v1.
		public string Title { get { return fichier.Tag.Title ?? ""; } }
		public string Artist { get { return fichier.Tag.FirstPerformer ?? ""; } }
		public string Album { get { return fichier.Tag.Album ?? ""; } }
		public string Genre { get { return fichier.Tag.FirstGenre ?? ""; } }
		public string Comments { get { return fichier.Tag.Comment ?? ""; } }
		public short? Year { get { return fichier.Tag.Year == 0 ? (short?)null : (short)fichier.Tag.Year; } }
		public short? TrackNum { get { return fichier.Tag.Track == 0 ? (short?)null : (short)fichier.Tag.Track; } }

		public ID3Tag ID3v1Tag { get { return new ID3Tag(fichier.GetTag(TagTypes.Id3v1, true)); } }
		public ID3Tag ID3v2Tag { get { return new ID3Tag(fichier.GetTag(TagTypes.Id3v2, true)); } }
		public ID3Tag ID3v23Tag { get { return ID3v2Tag; } }
	}

	/// <summary>
	/// One ID3 tag of the file (version 1, or version 2, written as 2.3, TagLib's default).
	/// </summary>
	public class ID3Tag
	{
		private Tag tag;

		public ID3Tag(Tag tag)
		{
			this.tag = tag;
		}

		public string Title { get { return tag.Title ?? ""; } set { tag.Title = value; } }
		public string Artist { get { return tag.FirstPerformer ?? ""; } set { tag.Performers = new string[] { value }; } }
		public string Album { get { return tag.Album ?? ""; } set { tag.Album = value; } }
		public string Genre { get { return tag.FirstGenre ?? ""; } set { SetGenre(value); } }
		public string Comments { get { return tag.Comment ?? ""; } set { tag.Comment = value; } }
		public string Year { get { return tag.Year == 0 ? "" : tag.Year.ToString(); } set { SetYear(value); } }
		public string TrackNum { get { return tag.Track == 0 ? "" : tag.Track.ToString(); } set { SetTrackNum(value); } }

		/// <summary>
		/// Every tag is written by Write; the flag is kept for the callers that set it.
		/// </summary>
		public bool WriteFlag { get; set; }

		/// <summary>
		/// An empty text clears the value; one that is not a number throws.
		/// </summary>
		public void SetYear(string year)
		{
			tag.Year = year.Length == 0 ? 0 : uint.Parse(year);
		}

		public void SetTrackNum(string track)
		{
			tag.Track = track.Length == 0 ? 0 : uint.Parse(track);
		}

		/// <summary>
		/// ID3v1 only knows the genres of its list; another name is left out there.
		/// </summary>
		public void SetGenre(string genre)
		{
			tag.Genres = new string[] { genre };
		}

		public void ClearProperties()
		{
			tag.Clear();
		}
	}
}
