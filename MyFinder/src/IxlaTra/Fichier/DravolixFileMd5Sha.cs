/*
 * Computes SHA-1, MD5 and CRC-32 checksums of a file on disk. The two hashes come back as
 * uppercase hex strings and the CRC as an unsigned integer. Each method opens the file itself and
 * reads it to the end. On any exception it stores the message in the public lastError field
 * instead of throwing, and returns the literal "ERROR" for the hashes or 0 for the CRC. lastError
 * is the only state an instance holds.
 */
using System;
using System.Text;
using System.IO;
using System.Security.Cryptography;

namespace IxlaTra.Fichier
{
    public class DravolixFileMd5Sha
    {
        /// <summary>
        /// Message of the last caught exception; both hash methods reset it to empty on entry.
        /// </summary>
        public string lastError = "";
        public DravolixFileMd5Sha() { }

        /// <summary>
        /// UnicodeEncoding encodes as UTF-16 little-endian, two bytes per character for most text.
        /// </summary>
        private static byte[] ConvertStringToByteArray(String data)
        {
            return (new UnicodeEncoding()).GetBytes(data);
        }

        /// <summary>
        /// Read-only access that still lets other processes read and write, so a file being written
        /// elsewhere can be hashed; a missing path throws into the caller's catch.
        /// </summary>
        private static FileStream GetFileStream(string pathName)
        {
            return new FileStream(
                pathName,
                FileMode.Open,
                FileAccess.Read,
                FileShare.ReadWrite);
        }


        public string GetSHA1Hash(string pathName)
        {
            lastError = "";
            string sResult = "";
            string sOutPut = "";
            byte[] iHash;
            FileStream inputFile = null;

            SHA1 SHA1CSP = new SHA1CryptoServiceProvider();

            try
            {
                inputFile = GetFileStream(pathName);

                iHash = SHA1CSP.ComputeHash(inputFile);
                inputFile.Close();

                // BitConverter gives uppercase pairs joined by dashes; removing the dashes leaves
                // 40 hex characters for the 20-byte SHA-1 digest.
                sOutPut = BitConverter.ToString(iHash);
                sOutPut = sOutPut.Replace("-", "");

                sResult = sOutPut;
            }
            catch (Exception err)
            {
                lastError = err.Message;
                // "ERROR" is the failure value; the reason is in lastError.
                sResult = "ERROR";
            }
            return sResult;
        }

        public string GetMD5Hash(string pathName)
        {
            lastError = "";
            string sResult = "";
            string sOutPut = "";
            byte[] iHash;
            FileStream inputFile = null;

            MD5 MD5CSP = new MD5CryptoServiceProvider();

            try
            {
                inputFile = GetFileStream(pathName);

                iHash = MD5CSP.ComputeHash(inputFile);

                // Same formatting as SHA-1, giving 32 hex characters for the 16-byte MD5 digest.
                sOutPut = BitConverter.ToString(iHash);
                sOutPut = sOutPut.Replace("-", "");

                sResult = sOutPut;
            }
            catch (Exception err)
            {
                lastError = err.Message;
                sResult = "ERROR";
            }
            finally
            {
                // The stream is still null only when opening the file failed.
                if (inputFile != null)
                {
                    inputFile.Close();
                }
            }

            return sResult;
        }


        public uint GetCrc32(string file)
        {
            uint sResult = 0;

            try
            {
                FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read);

                // Lookup table for the reflected CRC-32 polynomial, rebuilt on every call; entry 0
                // stays 0 because shifting zero never sets the low bit.
                uint[] table = new uint[256];
                uint poly = 0xEDB88320;
                uint temp = 0;

                uint i;
                for (i = 0; i <= 255; i++)
                {
                    temp = i;
                    for (int j = 8; j > 0; j--)
                    {
                        if ((temp & 1) == 1)
                            temp = (uint)((temp >> 1) ^ poly);
                        else
                            temp >>= 1;
                    }
                    table[i] = temp;
                }

                byte[] buffer = new byte[4096];

                uint initValue = (uint)0xFFFFFFFF;
                uint crc = initValue;

                int count;
                while ((count = fs.Read(buffer, 0, 4096)) != 0)
                {
                    for (int x = 0; x < count; x++)
                    {
                        // The low byte of the running CRC XOR the input byte selects a table
                        // entry, which is XORed into the CRC shifted right by 8.
                        crc = (uint)((crc >> 8) ^ table[(byte)(crc & 0xff) ^ buffer[x]]);
                    }
                }

                fs.Close();
                // Final inversion; for an empty file the loop never runs, so 0xFFFFFFFF ^
                // 0xFFFFFFFF gives 0, the same value returned on failure.
                sResult = crc ^ initValue;
            }
            catch (Exception err)
            {
                lastError = err.Message;
                sResult = 0;
            }
            return sResult;
        }
    }
}
