using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace SelviNia{
	/// <summary>
	/// Encrypts in the format of `openssl enc -aes-256-cbc -md md5 -a`: Base64 of "Salted__", an 8-byte
	/// salt and the cipher text, with the key and IV made from the passphrase and the salt by MD5.
	/// </summary>
	public class Converter{
		
		private const string PASSPHRASE = "DrabeRa";
		
		public Converter(){
		}
		
		public static string OpenSSLEncrypt(string plainText){
			byte[] salt = RandomNumberGenerator.GetBytes(8);
			byte[] plain = Encoding.UTF8.GetBytes(plainText);
			byte[] cipher = createAes(salt).CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length);
			return Convert.ToBase64String(Encoding.ASCII.GetBytes("Salted__").Concat(salt).Concat(cipher).ToArray());
		}
		
		public static string OpenSSLDecrypt(string encryptedText){
			byte[] encrypted = Convert.FromBase64String(encryptedText);
			byte[] plain = createAes(encrypted[8..16]).CreateDecryptor().TransformFinalBlock(encrypted, 16, encrypted.Length - 16);
			return Encoding.UTF8.GetString(plain);
		}
		
		// The key and IV as openssl makes them: each MD5 hash over the last one, the passphrase and the salt.
		private static Aes createAes(byte[] salt){
			byte[] passphrase = Encoding.UTF8.GetBytes(PASSPHRASE);
			byte[] derived = new byte[0];
			byte[] hash = new byte[0];
			while (derived.Length < 48){
				hash = MD5.HashData(hash.Concat(passphrase).Concat(salt).ToArray());
				derived = derived.Concat(hash).ToArray();
			}
			Aes aes = Aes.Create();
			aes.Key = derived[0..32];
			aes.IV = derived[32..48];
			return aes;
		}
	}
}
