using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Cipher of the local save: AES with a fixed key, UTF-8 text in, Base64 out, so the result fits
/// in PlayerPrefs and Decrypt(Encrypt(s)) gives s back on any run.
/// </summary>
public static class MyEncrypt
{
    private static readonly byte[] _Key = Encoding.UTF8.GetBytes("IB_UserData_Key_0123456789abcdef");
    private static readonly byte[] _IV = Encoding.UTF8.GetBytes("IB_UserData_IV_0");

    public static string Encrypt(string Plain)
    {
        using (Aes _Aes = Aes.Create())
        {
            _Aes.Key = _Key;
            byte[] _Data = Encoding.UTF8.GetBytes(Plain);
            return Convert.ToBase64String(_Aes.EncryptCbc(_Data, _IV));
        }
    }

    public static string Decrypt(string Cipher)
    {
        using (Aes _Aes = Aes.Create())
        {
            _Aes.Key = _Key;
            byte[] _Data = _Aes.DecryptCbc(Convert.FromBase64String(Cipher), _IV);
            return Encoding.UTF8.GetString(_Data);
        }
    }
}
