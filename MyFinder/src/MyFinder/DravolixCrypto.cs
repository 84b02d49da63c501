using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace MyFinder
{
    /// <summary>
    /// Chiffrement de fichiers en DES. La clé fait au moins 8 caractères (FCrypt complète une clé
    /// courte par des 'x'); elle sert aussi de vecteur d'initialisation. Seuls ses 8 premiers
    /// octets (UTF-8) comptent.
    /// </summary>
    public class DravolixCrypto
    {
        private static DESCryptoServiceProvider GetDes(string key)
        {
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            byte[] k = Encoding.UTF8.GetBytes(key);
            Array.Resize(ref k, 8);
            des.Key = k;
            des.IV = k;
            return des;
        }

        /// <summary>Chiffre fileSource dans fileDest</summary>
        public static void EncryptFile(string fileSource, string fileDest, string key)
        {
            using (DESCryptoServiceProvider des = GetDes(key))
            using (FileStream fsIn = new FileStream(fileSource, FileMode.Open, FileAccess.Read))
            using (FileStream fsOut = new FileStream(fileDest, FileMode.Create, FileAccess.Write))
            using (CryptoStream cs = new CryptoStream(fsOut, des.CreateEncryptor(), CryptoStreamMode.Write))
            {
                fsIn.CopyTo(cs);
                cs.FlushFinalBlock();
            }
        }

        /// <summary>Déchiffre fileSource dans fileDest</summary>
        public static void DecryptFile(string fileSource, string fileDest, string key)
        {
            using (DESCryptoServiceProvider des = GetDes(key))
            using (FileStream fsIn = new FileStream(fileSource, FileMode.Open, FileAccess.Read))
            using (CryptoStream cs = new CryptoStream(fsIn, des.CreateDecryptor(), CryptoStreamMode.Read))
            using (FileStream fsOut = new FileStream(fileDest, FileMode.Create, FileAccess.Write))
            {
                cs.CopyTo(fsOut);
            }
        }
    }
}
