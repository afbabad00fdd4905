/*
 * Hashes any object by turning it into a string, encoding that string to bytes and returning the
 * digest as Base64. The string comes from the caller's serializer when one is given. Otherwise it
 * comes from System.Text.Json, using the object's runtime type and ignoring reference cycles. Each
 * public pair of overloads picks its hash algorithm through a type argument.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Common.Cryptography
{
	public static class ObjectExtensions
	{
		private static string ComputeHash<TInstance, THashAlgorithm>(TInstance instance, Func<TInstance, string> serializeToString = null) where THashAlgorithm : HashAlgorithm, new()
		{
			THashAlgorithm algorithm = new THashAlgorithm();
			byte[] bytes;
			string json = null;
			if (serializeToString != null)
			{
				json = serializeToString(instance);
			}
			else
			{
				var options = new System.Text.Json.JsonSerializerOptions()
				{
					ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.IgnoreCycles,
				};
				// Serializing by instance.GetType() rather than T includes the properties of
				// derived types; because GetType is called on it, instance must be non-null here.
				json = System.Text.Json.JsonSerializer.Serialize(instance, instance.GetType(), options);

			}
			// Encoding.Default is UTF-8 on .NET Core but the system code page on .NET Framework,
			// so the bytes that get hashed depend on the runtime.
			bytes = Encoding.Default.GetBytes(json);
			// ComputeHash also stores the digest in algorithm.Hash, which the next line reads.
			algorithm.ComputeHash(bytes);
			return Convert.ToBase64String(algorithm.Hash);
		}
		/// <summary>
		/// A call such as x.GetMD5Hash() binds to the one-argument overload below, because C#
		/// prefers a candidate that needs no default-filled parameters.
		/// </summary>
		public static string GetMD5Hash<T>(this T instance, Func<T, string> serializeToString = null) => ComputeHash<T, MD5CryptoServiceProvider>(instance, serializeToString);
		public static string GetMD5Hash<T>(this T instance) => ComputeHash<T, MD5CryptoServiceProvider>(instance, null);
		public static string GetSHA1Hash<T>(this T instance, Func<T, string> serializeToString = null) => ComputeHash<T, SHA1CryptoServiceProvider>(instance, serializeToString);
		public static string GetSHA1Hash<T>(this T instance) => ComputeHash<T, SHA1CryptoServiceProvider>(instance, null);
		public static string GetSHA256Hash<T>(this T instance, Func<T, string> serializeToString = null) => ComputeHash<T, SHA256CryptoServiceProvider>(instance, serializeToString);
		public static string GetSHA256Hash<T>(this T instance) => ComputeHash<T, SHA256CryptoServiceProvider>(instance, null);
		public static string GetSHA384Hash<T>(this T instance, Func<T, string> serializeToString = null) => ComputeHash<T, SHA384CryptoServiceProvider>(instance, serializeToString);
		public static string GetSHA384Hash<T>(this T instance) => ComputeHash<T, SHA384CryptoServiceProvider>(instance, null);
		public static string GetSHA512Hash<T>(this T instance, Func<T, string> serializeToString = null) => ComputeHash<T, SHA512CryptoServiceProvider>(instance, serializeToString);
		public static string GetSHA512Hash<T>(this T instance) => ComputeHash<T, SHA512CryptoServiceProvider>(instance, null);

	}
}
