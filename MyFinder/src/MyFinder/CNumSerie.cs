/*
 * Builds, stores and checks serial numbers. Generate joins nom, dateValide and version with '$'
 * and hands the text, with versionBuild, to a DES SymmCrypto. Decrypte reverses this and refills
 * the fields, while Test only checks that decryption succeeds. A serial can be kept in a hidden
 * file or in a value under HKEY_CURRENT_USER. Reading either one back gives an empty string when
 * nothing usable is found.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.IO;
using MyFinder;
using ICSharpCode.SharpZipLib.Zip;
using System.Data;
using System.Security.Cryptography;
using Microsoft.Win32;

namespace MyFinder
{
    public class CNumserie
    {
        /// <summary>
        /// Decrypte fills nom, dateValide and version from the serial's parts. It also clears
        /// prenom, but never sets it from the serial.
        /// </summary>
        public string nom="";
        public string prenom="";
        public string dateValide="";
        public string version="";

        /// <summary>
        /// This value is passed with the text to every Encrypting and Decrypting call in this
        /// class.
        /// </summary>
        public string versionBuild = "";

        public CNumserie(string versionBuild)
        {
            nom="";
            prenom="";
            version="";
            dateValide="";
            this.versionBuild = versionBuild;
        }

        [Obsolete]
        public CNumserie(string nom, string prenom, string version,string dateValide, string versionBuild)
        {
            this.nom=nom;
            this.prenom=prenom;
            this.version=version;
            this.dateValide=dateValide;
            this.versionBuild = versionBuild;
        }

        protected void Dispose()
        {
        }

        //------------------------------------------------------------------------
        public void SaveToFile(string numero, string chemin)
        {
            FileInfo fi = new FileInfo(chemin);

            // CreateText truncates an existing file, so only numero remains in it. SetAttributes
            // then replaces all of the file's attributes with Hidden alone.
            StreamWriter texte = fi.CreateText();
            texte.Write(numero);
            texte.Close();
            //Caché
            File.SetAttributes(
                chemin,
                FileAttributes.Hidden);
        }
        //------------------------------------------------------------------------
        public bool SaveToRegistre(string numero, string cle, string subCle)
        {
            // Watch the argument order: cle is the value name and subCle is the subkey path under
            // HKEY_CURRENT_USER.
            return SetRegKey(subCle, cle, numero);
        }
        //------------------------------------------------------------------------
        public string LoadFromRegistre(string cle, string subCle)
        {
            return (GetRegKey(subCle, cle));
        }
        //------------------------------------------------------------------------
        public string LoadFromFile(string chemin)
        {
            string tmp="";
            StringBuilder texte=new StringBuilder();
            StreamReader s1 = null;
            //fonction test si fichier existe
            if (File.Exists(chemin) == true)
            {
                try
                {
                    s1 = File.OpenText(chemin);
                    // Lines are appended without separators, so a serial split over several lines
                    // comes back as one string. If a read fails, whatever was read before the
                    // failure is returned.
                    while ((tmp = s1.ReadLine()) != null)
                    {
                        texte.Append(tmp);
                    }
                    s1.Close();
                }
                catch
                {
                }
            }
            // A file that does not exist gives an empty string.
            return (texte.ToString());  
        }
        //-----------------------------------------------------
        //Création du numéro de série
        public string Generate()
        {
            string result="";
            // result is still empty at this point, so PadRight yields 40 'a' characters. With nom
            // "A", dateValide "X" and version "2", the plain text is A$X$2$ followed by 40 a's and
            // a final $. prenom is not part of it.
            result=result+nom+"$"+dateValide+"$"+version+"$"+result.PadRight(40, 'a')+"$";
            SymmCrypto Crypto = new SymmCrypto(SymmCrypto.SymmProvEnum.DES);
            return (Crypto.Encrypting(result, versionBuild));
        }
        //----------------------------------------------
        public bool Decrypte(string numeroSerie)
        {
            string[] t;

            nom="";
            prenom="";
            dateValide="";
            version="";
            //-----------Décompose la chaine------------
            SymmCrypto Crypto = new SymmCrypto(SymmCrypto.SymmProvEnum.DES);
            try
            {
                // Any exception during decryption rejects the serial and leaves every field empty.
                numeroSerie = Crypto.Decrypting(numeroSerie, versionBuild);
            }
            catch
            {
                return (false);
            }
            //---séparation tokenizer--------
            t=numeroSerie.Split(new char[]{'$'});
            //--------Sauve dans le record----
            nom = t[0];
            // Split always returns at least one element, so t[0] is safe. The parts follow
            // Generate's order: nom, dateValide, version. With fewer than three parts, only nom is
            // kept.
            if (t.Length >= 3)
            {
                version=t[2];
                dateValide=t[1];
            }
            else
            {
                version="";
                dateValide="";
            }

            // Returns true when either the date or the version is non-empty. For example,
            // "A$X$2$..." gives true, while "A" alone gives false.
            return ((version.Length+dateValide.Length) > 0);
        }
        //----------------------------------------------
        public bool Test(string numeroSerie, string versionActu)
        {
            // Unlike Decrypte, this clears the fields and leaves them empty. An empty serial fails
            // before any decryption, and true only means that decryption threw no exception.
            nom="";
            prenom="";
            dateValide="";
            version="";
            //--------Décompose la chaine---------------
            if (numeroSerie.Length == 0)
            {
                return (false);
            }
            else
            {
                SymmCrypto Crypto = new SymmCrypto(SymmCrypto.SymmProvEnum.DES);
                try
                {
                    numeroSerie = Crypto.Decrypting(numeroSerie, versionBuild);
                    return (true);
                }
                catch
                {
                    return (false);
                }
            }           
        }
        //----------------------------------------------
        private string GetRegKey(string subKey, string keyName)
        {
            RegistryKey keyHandle = null;
            string returnValue = "";
            try
            {
                // The subkey is opened with write access even though it is only read here. A
                // missing subkey gives an empty string. A value that is not a string fails the
                // cast and also ends as an empty string, just like a missing value.
                keyHandle = Registry.CurrentUser.OpenSubKey(subKey, true);
                returnValue = (keyHandle == null ? "" : (string)keyHandle.GetValue(keyName));
            }
            catch
            {
                returnValue = "";
            }
            
            if (returnValue != null)
            {
                return returnValue;
            }
            else
            {
                return "";
            }
        }
        //----------------------------------------------
        private bool SetRegKey(string subKey, string keyName, string keyValue)
        {
            RegistryKey keyHandle = null;
            try
            {
            // A missing subkey is created, so saving works the first time. Any exception while
            // opening, creating or writing returns false.
            keyHandle = Registry.CurrentUser.OpenSubKey(subKey, true);
            if (keyHandle == null)
                keyHandle = Registry.CurrentUser.CreateSubKey(subKey);
            }
            catch
            {
                return false;
            }
            if (keyHandle != null)
            {
                try
                {
                    keyHandle.SetValue(keyName, (object)keyValue);
                }
                catch
                {
                    return false;
                }
            }
            else
                return false;
            return true;
        } 
    }
}
