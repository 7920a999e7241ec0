/*
 * Reversibly scrambles strings. CryptString prefixes four salt characters, runs four chained XOR
 * passes keyed by the key's remainders modulo 233, 239, 241 and 251, and hex-encodes the result.
 * DeCryptString hex-decodes, undoes the passes in reverse order and strips the salt. Empty input
 * yields an empty string.
 */
using System;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace BelteRel.Solution.Classic.Interop
{
	public class CodingStringBelteRel
	{
		private const int MAGICCRPYTPASSWORD = 5689324;

		/// <summary>
		/// Shared across calls. Each encode rewrites it from the previous salt and overwrites it
		/// with four characters taken from its own output.
		/// </summary>
		private static string strPGPKeyBase = Strings.Space(4);

		/// <summary>
		/// Each character becomes two hex digits, padded on the left, so a code of 10 gives "0A".
		/// </summary>
		private static string StringToHex(string str)
		{
			long len = (long)Strings.Len(str);
			string text = string.Empty;
			for (long i = 1L; i <= len; i = checked(i + 1L))
			{
				text += Strings.Right("00" + Conversion.Hex(Strings.Asc(Strings.Mid(str, checked((int)i), 1))), 2);
			}
			return text;
		}

		/// <summary>
		/// Reads the input in pairs, so "0A" becomes Chr(10).
		/// </summary>
		private static string HexToString(string strHex)
		{
			long len = checked((long)Math.Round((double)Strings.Len(strHex) / 2.0));
			string text = string.Empty;
			for (long i = 1L; i <= len; i = checked(i + 1L))
			{
				text += Conversions.ToString(Strings.Chr(checked((int)Math.Round(Conversion.Val("&h" + Strings.Mid(strHex, (int)((i - 1L) * 2L + 1L), 2))))));
			}
			return text;
		}

		private static string EncodeString(string s, long Key, bool salt)
		{
			checked
			{
				if (salt)
				{
					// Each salt character is mixed from its old value, Rnd and Timer, then reduced
					// modulo 255.
					for (int i = 1; i <= 4; i++)
					{
						long num2 = (long)Math.Round(100.0 * (1.0 + (double)Strings.Asc(Strings.Mid(CodingStringBelteRel.strPGPKeyBase, i, 1))) * (double)VBMath.Rnd() * (DateAndTime.Timer + 1.0));
						StringType.MidStmtStr(ref CodingStringBelteRel.strPGPKeyBase, i, 1, Conversions.ToString(Strings.Chr((int)(num2 % 255L))));
					}
					s = CodingStringBelteRel.strPGPKeyBase + s;
				}
				long len = (long)Strings.Len(s);
				string text = Strings.Space((int)len);
				long[] array = new long[(int)len + 1];
				long num4 = Key % 233L;
				long num5 = Key % 239L;
				long num6 = Key % 241L;
				long num7 = Key % 251L;
				for (int i = 1; i <= len; i++)
				{
					array[i] = Strings.Asc(Strings.Mid(s, i, 1));
				}
				// Each forward pass uses the already updated previous element, so changes ripple
				// along the string. With a remainder of 3 and codes 65 and 66, element 2 becomes
				// 66 XOR 195 = 129.
				for (int i = 2; i <= len; i++)
				{
					array[i] ^= num4 * array[i - 1] % 255L;
				}
				for (int i = (int)(len - 1L); i >= 1; i += -1)
				{
					array[i] ^= num5 * array[i + 1] % 255L;
				}
				for (int i = 2; i <= len; i++)
				{
					array[i] ^= num6 * array[i - 1] % 255L;
				}
				for (int i = (int)(len - 1L); i >= 1; i += -1)
				{
					array[i] ^= num7 * array[i + 1] % 255L;
				}
				for (int i = 1; i <= len; i++)
				{
					StringType.MidStmtStr(ref text, i, 1, Conversions.ToString(Strings.Chr((int)array[i])));
				}
				// Four characters starting near the middle of the output become the seed for the
				// next salt.
				CodingStringBelteRel.strPGPKeyBase = Strings.Mid(text, (int)Math.Round((double)Strings.Len(text) / 2.0), 4);
				return text;
			}
		}

		private static string DecodeString(string s, long Key, bool salt)
		{
			checked
			{
				long len = (long)Strings.Len(s);
				string text = Strings.Space((int)len);
				long[] array = new long[(int)len + 1];
				long num2 = Key % 233L;
				long num3 = Key % 239L;
				long num4 = Key % 241L;
				long num5 = Key % 251L;
				for (int i = 1; i <= len; i++)
				{
					array[i] = Strings.Asc(Strings.Mid(s, i, 1));
				}
				// Passes run in reverse order and opposite direction, so each neighbour is still
				// in its scrambled form when it is used. In the example, 129 XOR (3*65 % 255)
				// gives back 66.
				for (int i = 1; i <= len - 1L; i++)
				{
					array[i] ^= num5 * array[i + 1] % 255L;
				}
				for (int i = (int)len; i >= 2; i += -1)
				{
					array[i] ^= num4 * array[i - 1] % 255L;
				}
				for (int i = 1; i <= len - 1L; i++)
				{
					array[i] ^= num3 * array[i + 1] % 255L;
				}
				for (int i = (int)len; i >= 2; i += -1)
				{
					array[i] ^= num2 * array[i - 1] % 255L;
				}
				for (int i = 1; i <= len; i++)
				{
					StringType.MidStmtStr(ref text, i, 1, Conversions.ToString(Strings.Chr((int)array[i])));
				}
				if (salt)
				{
					// Drops the four salt characters that EncodeString put in front.
					return Strings.Mid(text, 5, Strings.Len(text) - 4);
				}
				return text;
			}
		}

		public static string CryptString(string strSecret, long PGPKeyToken = 5689324L)
		{
			// Any non-empty string compares greater than "", so only empty input skips encoding.
			if (Operators.CompareString(strSecret, "", false) > 0)
			{
				strSecret = CodingStringBelteRel.EncodeString(strSecret, PGPKeyToken, true);
				return CodingStringBelteRel.StringToHex(strSecret);
			}
			return string.Empty;
		}

		public static string DeCryptString(string strSecret, long PGPKeyToken = 5689324L)
		{
			if (Operators.CompareString(strSecret, "", false) > 0)
			{
				strSecret = CodingStringBelteRel.HexToString(strSecret);
				return CodingStringBelteRel.DecodeString(strSecret, PGPKeyToken, true);
			}
			return string.Empty;
		}
	}
}
