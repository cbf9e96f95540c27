// Stand-in for the ASCrypt library, which no registry serves: real AES-CBC with PKCS7 over UTF-8 text,
// the cipher text as hex, with this stand-in's own keys. Decrypt16 takes the older 128-bit key.
using System.Runtime.Remoting.Metadata.W3cXsd2001;
using System.Security.Cryptography;
using System.Text;

namespace ASCrypt
{
    public static class AES
    {
        private static readonly byte[] bytKey = Encoding.ASCII.GetBytes("ASCrypt-stand-in-key-256-bits!!!");
        private static readonly byte[] bytKey16 = Encoding.ASCII.GetBytes("ASCrypt-key-128!");
        private static readonly byte[] bytIV = Encoding.ASCII.GetBytes("ASCrypt-init-vec");

        public static string Encrypt(string strText)
        {
            byte[] bytText = Encoding.UTF8.GetBytes(strText);
            return new SoapHexBinary(Create(bytKey).CreateEncryptor().TransformFinalBlock(bytText, 0, bytText.Length)).ToString();
        }

        public static string Decrypt(string strHex)
        {
            return Decrypt(strHex, bytKey);
        }

        public static string Decrypt16(string strHex)
        {
            return Decrypt(strHex, bytKey16);
        }

        // Throws on text that is not hex, and on text that the key does not open (strict UTF-8 included).
        private static string Decrypt(string strHex, byte[] bytKeyToUse)
        {
            byte[] bytCipher = SoapHexBinary.Parse(strHex).Value;
            return new UTF8Encoding(false, true).GetString(Create(bytKeyToUse).CreateDecryptor().TransformFinalBlock(bytCipher, 0, bytCipher.Length));
        }

        // CBC with PKCS7 padding are the defaults.
        private static Aes Create(byte[] bytKeyToUse)
        {
            Aes objAes = Aes.Create();
            objAes.Key = bytKeyToUse;
            objAes.IV = bytIV;
            return objAes;
        }
    }
}
