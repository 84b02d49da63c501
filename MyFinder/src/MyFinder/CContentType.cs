/*
 * Maps a file extension such as ".jpg" to a MIME content type by scanning the subkeys of
 * HKEY_CLASSES_ROOT\MIME\Database\Content Type for one whose Extension value matches. GetType
 * tries an in-memory cache first and stores only hits, so an unknown extension rescans the
 * registry on each call. GetMIMEType scans without the cache.
 */
using System;
using System.Collections;
using Microsoft.Win32;

namespace MyFinder
{
	public class CContentType
	{
		/// <summary>
		/// _type[i] is the content type found for _ext[i]; the two lists grow and clear together.
		/// </summary>
		private ArrayList _type;
		private ArrayList _ext;

		public CContentType()
		{
			_type = new ArrayList();
			_ext = new ArrayList();
		}
		
		public string GetType(string extension)
		{
			string type = "";
			
			//On regarde dans le cache en premier lieu
			type = GetTypeFromCache(extension);


			//Si c'est vide, on interroge la base de regsitre
			if(type.Length == 0)
			{
				type = GetTypeFromRegistre(extension);
				if(type.Length > 0)
					AddTypeToCache(type,extension);
				else
					type = "";
			}				
			return type;
		}

		private string GetTypeFromCache(string extension)
		{
			// The cache match is exact and case-sensitive, so ".JPG" and ".jpg" are cached
			// separately even though the registry scan ignores case.
			int index = _ext.IndexOf(extension);
			if(index >= 0)
			{
				return _type[index].ToString();
			}
			return "";
		}

		//Permet de récupérer le vrai type MIME d'un fichier, on passe le point extension en paramêtre
		public string GetMIMEType(string dotExt)
		{
			RegistryKey hklmRoot = Registry.ClassesRoot;
			RegistryKey hklmContent = hklmRoot.OpenSubKey("MIME\\Database\\Content Type");
			string retVal = "";

			foreach (string key in hklmContent.GetSubKeyNames()) 
			{
				RegistryKey key2 = hklmRoot.OpenSubKey("MIME\\Database\\Content Type\\" + key);
				// The comparison is case-sensitive and the loop has no early exit, so the last
				// matching subkey wins.
				if ((string)key2.GetValue("Extension") == dotExt) 
				{
					retVal = key;
				}
			}
			return retVal;
		}
		
		private string GetTypeFromRegistre(string extension)
		{
			if(extension!=null)
			{
				RegistryKey hklmRoot = Registry.ClassesRoot;
				extension = extension.ToLower();
				RegistryKey hklmContent = hklmRoot.OpenSubKey("MIME\\Database\\Content Type", false);
				foreach (string key in hklmContent.GetSubKeyNames()) 
				{
					RegistryKey key2 = hklmRoot.OpenSubKey("MIME\\Database\\Content Type\\" + key);
					if ((key2 != null)&&(key2.GetValue("Extension") != null)&&(key2.GetValue("Extension").ToString().ToLower().Equals(extension))) 
					{
						return key;
					}
				}
			}
			return "";
		}

		private void AddTypeToCache(string type, string ext)
		{
			_type.Add(type);
			_ext.Add(ext);
		}

		public void CacheClear()
		{
			_type.Clear();
			_ext.Clear();
		}
	}
}
