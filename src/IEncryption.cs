/// <summary>
/// Turns a string into text that only the same password reads back.
/// </summary>
public interface IEncryption
{
    string Encrypt(string plainText, string password);

    bool TryDecrypt(string cipherText, string password, out string plainText);
}
