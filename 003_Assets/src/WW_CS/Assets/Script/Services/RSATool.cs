using System;
using System.Security.Cryptography;
using System.Text;

// Encrypts the password for the login gateway with its public key (PEM text from game_pub_key.php), PKCS#1 v1.5, Base64.
public static class RSATool
{
	public static string publicKey;

	public static string RSAEncrypt(string text)
	{
		using (RSA rsa = RSA.Create())
		{
			rsa.ImportFromPem(publicKey);
			return Convert.ToBase64String(rsa.Encrypt(Encoding.UTF8.GetBytes(text), RSAEncryptionPadding.Pkcs1));
		}
	}
}
