using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace ZendaRen.DataAccess
{
    /// <summary>
    /// AES for the broker's command line. The key is derived from the shared secret the caller
    /// passes (PBKDF2, 1000 rounds); the text is the base64 of a random IV followed by the
    /// AES-256-CBC cipher text of the UTF-8 plain text.
    /// </summary>
    public static class Crypto
    {
        private static readonly byte[] salt = Encoding.ASCII.GetBytes("ZendaRen.Broker");

        public static string EncryptStringAES(string plainText, string sharedSecret)
        {
            if (string.IsNullOrEmpty(plainText))
                throw new ArgumentNullException("plainText");
            if (string.IsNullOrEmpty(sharedSecret))
                throw new ArgumentNullException("sharedSecret");

            using (Aes aes = CreateAes(sharedSecret))
            using (MemoryStream output = new MemoryStream())
            {
                aes.GenerateIV();
                output.Write(aes.IV, 0, aes.IV.Length);
                using (CryptoStream cryptoStream = new CryptoStream(output, aes.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    byte[] plainBytes = Encoding.UTF8.GetBytes(plainText);
                    cryptoStream.Write(plainBytes, 0, plainBytes.Length);
                }
                return Convert.ToBase64String(output.ToArray());
            }
        }

        /// <summary>
        /// Text that is not base64, too short, or made with another secret throws
        /// (FormatException or CryptographicException).
        /// </summary>
        public static string DecryptStringAES(string cipherText, string sharedSecret)
        {
            if (string.IsNullOrEmpty(cipherText))
                throw new ArgumentNullException("cipherText");
            if (string.IsNullOrEmpty(sharedSecret))
                throw new ArgumentNullException("sharedSecret");

            byte[] cipherBytes = Convert.FromBase64String(cipherText);
            using (Aes aes = CreateAes(sharedSecret))
            {
                int ivLength = aes.BlockSize / 8;
                if (cipherBytes.Length <= ivLength)
                    throw new CryptographicException("The encrypted text is too short.");
                byte[] iv = new byte[ivLength];
                Array.Copy(cipherBytes, iv, ivLength);
                aes.IV = iv;
                using (MemoryStream input = new MemoryStream(cipherBytes, ivLength, cipherBytes.Length - ivLength))
                using (CryptoStream cryptoStream = new CryptoStream(input, aes.CreateDecryptor(), CryptoStreamMode.Read))
                using (StreamReader reader = new StreamReader(cryptoStream, Encoding.UTF8))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        private static Aes CreateAes(string sharedSecret)
        {
            Aes aes = Aes.Create();
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            using (Rfc2898DeriveBytes key = new Rfc2898DeriveBytes(sharedSecret, salt, 1000))
            {
                aes.Key = key.GetBytes(32);
            }
            return aes;
        }
    }
}
