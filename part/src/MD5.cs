/*
 * Hashes a string's UTF-8 bytes with System.Security.Cryptography.MD5, which is named in full to
 * reach it past this class.
 */
using System.Text;

public class MD5
{
	public static byte[] GetMd5Bytes(string input)
	{
		return System.Security.Cryptography.MD5.HashData(Encoding.UTF8.GetBytes(input));
	}
}
