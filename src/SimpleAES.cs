/*
 * AesEncrypt AES-encrypts a string with a fixed key and IV and returns Base64. AesDecrypt refuses
 * every call, and ChangeEnableFileName swaps characters that are not allowed in file names for
 * underscores.
 */
using System.Security.Cryptography;
using System;
using System.IO;
using System.Text;


public class SimpleAES
{
    private const string fileKey = "REPLACE_WITH_32_CHARACTER_KEY___";
    private const string fileIv = "REPLACE_16CH_IV_";

    public static string AesEncrypt(string plain_text)
    {
        if (string.IsNullOrEmpty(plain_text))
        {
            throw new ArgumentException("null or empty");
        }

        RijndaelManaged rijndaelManaged = new RijndaelManaged();
        rijndaelManaged.BlockSize = 128;
        rijndaelManaged.KeySize = 256;
        // The IV must be 16 bytes to match the 128-bit block, and a 32-byte key gives AES-256.
        rijndaelManaged.Key = Encoding.UTF8.GetBytes(fileKey);
        rijndaelManaged.IV = Encoding.UTF8.GetBytes(fileIv);
        ICryptoTransform transform = rijndaelManaged.CreateEncryptor();
        string result;
        using (MemoryStream memoryStream = new MemoryStream())
        {
            using (CryptoStream cryptoStream = new CryptoStream(memoryStream, transform, CryptoStreamMode.Write))
            {
                using (StreamWriter streamWriter = new StreamWriter(cryptoStream))
                {
                    streamWriter.Write(plain_text);
                }
            }

            // The nested usings have closed by this point, so the writer has flushed and
            // CryptoStream has written its final padded block; ToArray still works on the closed
            // MemoryStream.
            byte[] inArray = memoryStream.ToArray();
            result = Convert.ToBase64String(inArray);
        }

        return result;
    }

    /// <summary>
    /// Decoding the hidden skin files is not part of this build, so it always refuses.
    /// </summary>
    public static string AesDecrypt(string cipher_text, string key)
    {
        // Both arguments are ignored, and in LoadAssetBundle this exception lands in its catch
        // block and is logged.
        throw new NotSupportedException("decrypting the skin files is not part of this build");
    }

    private static string ChangeEnableFileName(string str)
    {
        // Each listed character becomes an underscore; for example, "a/b:c?" returns "a_b_c_".
        str = str.Replace("/", "_");      // [/]は使用不可
        str = str.Replace(":", "_");      // [:]は使用不可
        str = str.Replace("*", "_");      // [*]は使用不可
        str = str.Replace("?", "_");      // [?]は使用不可
        str = str.Replace("\"", "_");     // ["]は使用不可
        str = str.Replace("<", "_");      // [<]は使用不可
        str = str.Replace(">", "_");      // [>]は使用不可
        str = str.Replace("|", "_");      // [|]は使用不可

        return str;
    }
}
