/*
 * Encrypts a string to base 64 text and back with DES, through one shared provider instance. Each
 * call first resets that provider's Key and IV from the given key string, so calls with different
 * keys can alternate on the same object. Decryption recovers the text only when given the same key
 * string that was used to encrypt it.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace MyFinder
{
    /// <summary>
    /// Chiffrement symétrique d'une chaîne (DES). Le texte chiffré est rendu en base 64.
    /// La clé est ramenée à la taille de clé de l'algorithme (complétée par des espaces ou coupée);
    /// le vecteur d'initialisation est tiré de la même clé.
    /// </summary>
    public class SymmCrypto
    {
        public enum SymmProvEnum : int { DES }

        private SymmetricAlgorithm mobjCryptoService;

        public SymmCrypto(SymmProvEnum NetSelected)
        {
            mobjCryptoService = new DESCryptoServiceProvider();
        }

        /// <summary>
        /// Cuts or pads Key with spaces to bits/8 characters, then encodes it in ASCII, one byte
        /// per character. With DES's 64-bit key and block sizes, "abc" becomes the 8 bytes of "abc"
        /// followed by five spaces.
        /// </summary>
        private byte[] GetLegalKey(string Key, int bits)
        {
            int len = bits / 8;
            if (Key.Length > len)
                Key = Key.Substring(0, len);
            else
                Key = Key.PadRight(len, ' ');
            return ASCIIEncoding.ASCII.GetBytes(Key);
        }

        public string Encrypting(string Source, string Key)
        {
            byte[] bytIn = UTF8Encoding.UTF8.GetBytes(Source);
            mobjCryptoService.Key = GetLegalKey(Key, mobjCryptoService.KeySize);
            mobjCryptoService.IV = GetLegalKey(Key, mobjCryptoService.BlockSize);
            using (MemoryStream ms = new MemoryStream())
            {
                using (CryptoStream cs = new CryptoStream(ms, mobjCryptoService.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    cs.Write(bytIn, 0, bytIn.Length);
                    // Writes the final padded block into ms before ToArray reads it; without this
                    // call the last block would be missing.
                    cs.FlushFinalBlock();
                    return Convert.ToBase64String(ms.ToArray());
                }
            }
        }

        public string Decrypting(string Source, string Key)
        {
            byte[] bytIn = Convert.FromBase64String(Source);
            mobjCryptoService.Key = GetLegalKey(Key, mobjCryptoService.KeySize);
            mobjCryptoService.IV = GetLegalKey(Key, mobjCryptoService.BlockSize);
            using (MemoryStream ms = new MemoryStream(bytIn))
            {
                using (CryptoStream cs = new CryptoStream(ms, mobjCryptoService.CreateDecryptor(), CryptoStreamMode.Read))
                {
                    using (StreamReader sr = new StreamReader(cs, UTF8Encoding.UTF8))
                    {
                        return sr.ReadToEnd();
                    }
                }
            }
        }
    }
}
