using System;

/// <summary>
/// Encrypts and decrypts a value with a password; DESEncryption implements it for SecurePlayerPrefs.
/// </summary>
public interface IEncryption
{
    String Encrypt(String plainText, String password);

    Boolean TryDecrypt(String cipherText, String password, out String plainText);
}
