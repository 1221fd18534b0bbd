// Stand-in for Z.ExtensionMethods' string extensions (not served).
using System;
using System.Security.Cryptography;
using System.Text;

public static class StringExtensions
{
    private static RSACryptoServiceProvider Rsa(string key)
    {
        return new RSACryptoServiceProvider(new CspParameters { KeyContainerName = "RSA" + key }) { PersistKeyInCsp = true };
    }

    public static string EncryptRSA(this string text, string key)
    {
        using var rsa = Rsa(key);
        return Convert.ToBase64String(rsa.Encrypt(Encoding.UTF8.GetBytes(text), true));
    }

    public static string DecryptRSA(this string text, string key)
    {
        using var rsa = Rsa(key);
        return Encoding.UTF8.GetString(rsa.Decrypt(Convert.FromBase64String(text), true));
    }

    public static string[] Split(this string text, string separator, StringSplitOptions options)
    {
        return text.Split(new[] { separator }, options);
    }
}
