// Stand-in for the Zipper string helper: GZip-compressed UTF-8 text as Base64, and back ("" stays "").
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

public static class Zipper
{
    public static string ZipString(string text)
    {
        if (string.IsNullOrEmpty(text))
            return string.Empty;
        using (MemoryStream output = new MemoryStream())
        {
            using (GZipStream gzip = new GZipStream(output, CompressionLevel.Optimal))
            {
                byte[] bytes = Encoding.UTF8.GetBytes(text);
                gzip.Write(bytes, 0, bytes.Length);
            }
            return Convert.ToBase64String(output.ToArray());
        }
    }

    public static string UnzipString(string zipped)
    {
        if (string.IsNullOrEmpty(zipped))
            return string.Empty;
        using (GZipStream gzip = new GZipStream(new MemoryStream(Convert.FromBase64String(zipped)), CompressionMode.Decompress))
        using (StreamReader reader = new StreamReader(gzip, Encoding.UTF8))
        {
            return reader.ReadToEnd();
        }
    }
}
