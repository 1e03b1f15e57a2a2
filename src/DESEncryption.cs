/*
 * Encrypts a string with DES using a key derived from the password by PBKDF2 (Rfc2898DeriveBytes),
 * with a fresh random IV that also serves as the salt, and returns Base64 of the IV followed by
 * the ciphertext. TryDecrypt reverses this by reading the first 8 bytes as the IV and salt,
 * re-deriving the key and decrypting to text. The two methods must agree on Iterations, the 8-byte
 * key length and this layout.
 */
using System;
using System.Security.Cryptography;
using System.IO;
using System.Text;

public class DESEncryption : IEncryption
{
    /// <summary>
    /// Shared by both methods; changing it means earlier ciphertexts no longer decrypt.
    /// </summary>
    private const int Iterations = 1000;

    public String Encrypt(String plainText, String password)
    {
        if (plainText == null)
        {
            throw new ArgumentNullException("plainText");
        }
        if (String.IsNullOrEmpty(password))
        {
            throw new ArgumentNullException("password");
        }

        DESCryptoServiceProvider des = new DESCryptoServiceProvider();
        des.GenerateIV();

        // Because the random IV is the salt, the same text and password give a different key and
        // output on every call.
        Rfc2898DeriveBytes key = new Rfc2898DeriveBytes(password, des.IV, Iterations);

        using (MemoryStream memoryStream = new MemoryStream())
        {
            using (CryptoStream cryptoStream = new CryptoStream(memoryStream, des.CreateEncryptor(key.GetBytes(8), des.IV), CryptoStreamMode.Write))
            {
                // Written straight to the memory stream, ahead of any cipher output, so the result
                // starts with the 8 raw IV bytes that TryDecrypt reads back.
                memoryStream.Write(des.IV, 0, des.IV.Length);

                byte[] plainBytes = Encoding.UTF8.GetBytes(plainText);
                cryptoStream.Write(plainBytes, 0, plainBytes.Length);
                // Pads and emits the last block; without it, ToArray would miss the final
                // ciphertext bytes.
                cryptoStream.FlushFinalBlock();

                return Convert.ToBase64String(memoryStream.ToArray());
            }
        }
    }

    public Boolean TryDecrypt(String cipherText, String password, out String plainText)
    {
        // Empty or null input returns false rather than throwing, unlike Encrypt.
        if (String.IsNullOrEmpty(cipherText) || String.IsNullOrEmpty(password))
        {
            plainText = String.Empty;
            return false;
        }

        try
        {
            byte[] cipherBytes = Convert.FromBase64String(cipherText);
            using (MemoryStream memoryStream = new MemoryStream(cipherBytes))
            {
                DESCryptoServiceProvider des = new DESCryptoServiceProvider();

                byte[] iv = new byte[8];
                // Leaves the stream positioned at the ciphertext, which the CryptoStream then
                // reads.
                memoryStream.Read(iv, 0, iv.Length);

                Rfc2898DeriveBytes key = new Rfc2898DeriveBytes(password, iv, Iterations);
                using (CryptoStream cryptoStream = new CryptoStream(memoryStream, des.CreateDecryptor(key.GetBytes(8), iv), CryptoStreamMode.Read))
                {
                    using (StreamReader streamReader = new StreamReader(cryptoStream))
                    {
                        plainText = streamReader.ReadToEnd();
                        return true;
                    }
                }
            }
        }
        catch (Exception exception)
        {
            // Any exception, such as invalid Base64 or a padding error from a wrong password, ends
            // here with false and an empty result.
            Console.WriteLine(exception);
            plainText = String.Empty;
            return false;
        }
    }
}
