/*
 * Encrypts strings with DES under a password and reverses the process. Encrypt makes a fresh IV
 * and derives an 8-byte key from the password with PBKDF2, using that IV as the salt. It returns
 * Base64 of the IV followed by the ciphertext. TryDecrypt splits the first 8 bytes back off and
 * derives the same key from them.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

public class DESEncryption : IEncryption
{
    /// <summary>
    /// Both methods derive the key with this count, so changing it makes every value stored earlier
    /// fail to decrypt.
    /// </summary>
    private const int Iterations = 1000; // don't change

    public DESEncryption()
    {
    }

    public string Encrypt(string plainText, string password)
    {
        if (plainText == null)
        {
            throw new ArgumentNullException("plainText");
        }

        if (string.IsNullOrEmpty(password))
        {
            throw new ArgumentNullException("password");
        }

        var provider = new DESCryptoServiceProvider();
        provider.GenerateIV();

        var hash = new Rfc2898DeriveBytes(password, provider.IV, Iterations);
        var key = hash.GetBytes(8);

        using (var memory = new MemoryStream())
        using (var crypto = new CryptoStream(memory, provider.CreateEncryptor(key, provider.IV), CryptoStreamMode.Write))
        {
            // Written to the underlying stream before any encrypted bytes, so the IV sits in the
            // clear in the first 8 bytes, where TryDecrypt reads it.
            memory.Write(provider.IV, 0, provider.IV.Length);

            var input = Encoding.UTF8.GetBytes(plainText);
            crypto.Write(input, 0, input.Length);
            // Pushes out the final padded block; without it ToArray would miss the tail of the
            // ciphertext.
            crypto.FlushFinalBlock();

            return Convert.ToBase64String(memory.ToArray());
        }
    }

    public bool TryDecrypt(string cipherText, string password, out string plainText)
    {
        if (string.IsNullOrEmpty(cipherText) || string.IsNullOrEmpty(password))
        {
            plainText = string.Empty;
            return false;
        }

        try
        {
            // Malformed Base64, or a padding error while decrypting, throws and lands in the
            // catch, which returns false and an empty string.
            var input = Convert.FromBase64String(cipherText);

            using (var memory = new MemoryStream(input))
            {
                var provider = new DESCryptoServiceProvider();

                var initializationVector = new byte[8];
                memory.Read(initializationVector, 0, initializationVector.Length);
                var hash = new Rfc2898DeriveBytes(password, initializationVector, Iterations);
                var key = hash.GetBytes(8);

                using (var crypto = new CryptoStream(memory, provider.CreateDecryptor(key, initializationVector), CryptoStreamMode.Read))
                using (var reader = new StreamReader(crypto))
                {
                    plainText = reader.ReadToEnd();
                    return true;
                }
            }
        }
        catch (Exception e)
        {
            Console.WriteLine(e);
            plainText = string.Empty;
            return false;
        }
    }
}
