/*
 * Hashes a string's UTF-8 bytes with MD5 or SHA-1 from System.Security.Cryptography and returns
 * the digest as lowercase hex or as Base64. Each method creates its own provider per call and
 * shares nothing with the others.
 */
using System;
using System.Text;
using System.Security.Cryptography;

public class Hash  
{
	public static string MD5(string strToEncrypt)
	{
		UTF8Encoding ue = new UTF8Encoding();
	  	byte[] bytes = ue.GetBytes(strToEncrypt);
		
	  	MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
	  	byte[] hashBytes = md5.ComputeHash(bytes);
		
		string hashString = string.Empty;

        for (int i = 0; i < hashBytes.Length; i++)
        {
            // Convert.ToString with base 16 drops leading zeros and writes lowercase, so PadLeft
            // restores two digits per byte. Byte 0x0A becomes "0a", and the 16 MD5 bytes give 32
            // characters.
            hashString += Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
        }

        return hashString.PadLeft(32, '0');
	}
	
	public static string MD5Base64(string strToEncrypt)
	{
		UTF8Encoding ue = new UTF8Encoding();
	  	byte[] bytes = ue.GetBytes(strToEncrypt);
		
	  	MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
	  	byte[] hashBytes = md5.ComputeHash(bytes);
		
		// The 16 digest bytes encode to 24 Base64 characters, ending in two '=' padding
		// characters.
		return Convert.ToBase64String(hashBytes);
	}
	
	public static string SHA1(string strToEncrypt)
	{
		UTF8Encoding ue = new UTF8Encoding();
	  	byte[] bytes = ue.GetBytes(strToEncrypt);
		
	  	SHA1CryptoServiceProvider sha1 = new SHA1CryptoServiceProvider();
	  	byte[] hashBytes = sha1.ComputeHash(bytes);
		
		string hashString = string.Empty;

        for (int i = 0; i < hashBytes.Length; i++)
        {
            hashString += Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
        }

        return hashString.PadLeft(40, '0');
	}
	
	public static string SHA1Base64(string strToEncrypt)
	{
		UTF8Encoding ue = new UTF8Encoding();
	  	byte[] bytes = ue.GetBytes(strToEncrypt);
		
	  	SHA1CryptoServiceProvider sha1 = new SHA1CryptoServiceProvider();
	  	byte[] hashBytes = sha1.ComputeHash(bytes);
		
		// The 20 SHA-1 bytes encode to 28 Base64 characters, ending in one '='.
		return Convert.ToBase64String(hashBytes);
	}
}
