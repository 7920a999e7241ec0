/*
 * Turns encoded strings and user passwords into plain text and back. DeCryptString reads hex pairs
 * as characters, undoes four chained XOR passes whose multipliers are remainders of the integer
 * key, and drops a four-character prefix. The password methods map each character between two
 * fixed alphabets with a shift that grows with its position. Encoding appends a trailing checksum
 * character and decoding checks it, so a mismatch or an input shorter than two characters decodes
 * to an empty string.
 */
using System;
using System.Linq;

namespace BelteRel.DAL.MSSQL.ObvaLix
{
    public static class FFCryptConverter
    {
        public static string DeCryptString(string strSecret, int PGPKeyToken)
        {
            if (!String.IsNullOrEmpty(strSecret))
            {
                strSecret = HexToString(strSecret);
                return DecodeString(strSecret, PGPKeyToken, true);
            }
            return "";
        }

        /// <summary>
        /// Convert a hexadecimal string to ASCII string
        /// </summary>        
        /// <param name="str">hexadecimal string value</param>
        /// <returns>ASCII string value</returns>
        private static String HexToString(string str) 
        {
            // Each pair of hex digits becomes one character, so "4142" gives the characters with
            // codes 0x41 and 0x42; an odd final digit is ignored.
            String ret = null;
            for (int i = 0; i < str.Length / 2; i++) {
                ret = String.Concat(ret, (char)Convert.ToUInt16(str.Substring(i * 2, 2), 16));      
            }
            return ret;
        }


        /// <summary>
        /// Uses a 1-based array whose slot 0 stays unused. Because ^ binds more weakly than * and
        /// %, each step is c ^ ((k * neighbour) % 255); forward passes read the next slot and
        /// backward passes the previous one, before that pass has changed it. With salt, the result
        /// needs at least four characters or Substring throws.
        /// </summary>
        private static string DecodeString(string s, int Key, bool salt)
        {
            string _result = string.Empty;
            int _len = s.Length;
            long[] _char = new long[_len + 1];
            long _k1 = Key % 233;
            long _k2 = Key % 239;
            long _k3 = Key % 241;
            long _k4 = Key % 251;
            for (int i = 1; i <= _len; i++)
            {
                _char[i] = (int)s.ToCharArray()[i - 1];
            }
            for (int i = 1; i <= _len - 1; i++)
            {
                _char[i] = _char[i] ^ _k4 * _char[i + 1] % 255;
            }
            for (int i = _len; i >= 2; i--)
            {
                _char[i] = _char[i] ^ _k3 * _char[i - 1] % 255;
            }
            for (int i = 1; i <= _len - 1; i++)
            {
                _char[i] = _char[i] ^ _k2 * _char[i + 1] % 255;
            }
            for (int i = _len; i >= 2; i--)
            {
                _char[i] = _char[i] ^ _k1 * _char[i - 1] % 255;
            }
            for (int i = 1; i <= _len; i++)
            {
                _result += (char)_char[i];
            }

            if (salt)
                return _result.Substring(4, _result.Length - 4);
            else
                return _result;
        }

        #region User passwords
        public static string chiffre(string input, int maschnr)
        {
            string result = "";
            int checksum = 0;
            int offset;
            int index;

            input = input.ToUpper();
            offset = Math.Abs(maschnr % "LA3ÖKSJ57DH2ßF9*GQÄP%W84+EURZT6MNBÜYVCX?!".Length);
            if (input.Length < 2) return "";
            for (int i = 1; i < input.Length; i++)
            {
                checksum = checksum + Convert.ToByte(input[i - 1]) + (3 * i);
                // The loop has an empty body: it starts from the alphabet position minus i and
                // offset and adds the alphabet length until the value is positive, so index - 1 is
                // a valid position in the second alphabet. A character missing from the alphabet
                // starts from -1 and still wraps.
                for (index = "LA3ÖKSJ57DH2ßF9*GQÄP%W84+EURZT6MNBÜYVCX?!".IndexOf(input[i-1]) - i - offset; index <= 0; index += "LA3ÖKSJ57DH2ßF9*GQÄP%W84+EURZT6MNBÜYVCX?!".Length) ;
                result += "CYß2S7ÖFK49M-61EBÜ5XWUL3HORIDJ8TZ0NPQVAÄG"[index - 1];
            }
            // The sum of each character's code plus 3 times its position, over all but the last
            // character, picks the character of the second alphabet that the last input character
            // must equal.
            checksum = (checksum % "LA3ÖKSJ57DH2ßF9*GQÄP%W84+EURZT6MNBÜYVCX?!".Length) + 1;
            if (input[input.Length - 1] != "CYß2S7ÖFK49M-61EBÜ5XWUL3HORIDJ8TZ0NPQVAÄG"[checksum - 1])
                 return "";

            return result;
        }


        internal static string EnCryptUserPassword(string plainPassword)   
        {
            string s = "";
            int iCash = 0;

            plainPassword = plainPassword.ToUpper();

            int maschnr = Math.Abs(123456 % "LA3ÖKSJ57DH2ßF9*GQÄP%W84+EURZT6MNBÜYVCX?!".Length);

            for (int i = 1; i <= plainPassword.Length; i++)
            { 
                // Position p in the second alphabet, plus i, maschnr and 1, taken modulo the
                // alphabet length, picks the output character from the first alphabet; a character
                // missing from the second alphabet counts as p = -1.
                int idx = ("CYß2S7ÖFK49M-61EBÜ5XWUL3HORIDJ8TZ0NPQVAÄG".IndexOf(plainPassword.Substring(i - 1,1)) + i + maschnr + 1) % "LA3ÖKSJ57DH2ßF9*GQÄP%W84+EURZT6MNBÜYVCX?!".Length;	
                s += "LA3ÖKSJ57DH2ßF9*GQÄP%W84+EURZT6MNBÜYVCX?!".Substring(idx,1); 
                iCash += Convert.ToByte(s[i - 1]) + (3 * i);
            }
            // The checksum is computed from the output characters, so an empty password encodes to
            // just the first character of the second alphabet.
            iCash = iCash % "LA3ÖKSJ57DH2ßF9*GQÄP%W84+EURZT6MNBÜYVCX?!".Length + 1;
            s += "CYß2S7ÖFK49M-61EBÜ5XWUL3HORIDJ8TZ0NPQVAÄG".Substring(iCash - 1,1);

            return s;
        }

        internal static string DeCryptUserPassword(string encryptesPassword)
        {
            string s = "";
            int iCash = 0;

            encryptesPassword = encryptesPassword.ToUpper();

            int maschnr = Math.Abs(123456 % "LA3ÖKSJ57DH2ßF9*GQÄP%W84+EURZT6MNBÜYVCX?!".Length);
	
            if (encryptesPassword.Length<2) return "";
            for (int i = 1; i < encryptesPassword.Length; i++)
            {
                iCash = iCash + Convert.ToByte(encryptesPassword[i - 1]) + (3 * i);
                int ix;
                
                // Reverses EnCryptUserPassword: a character it placed at (p + i + maschnr + 1) mod
                // length comes back as p + 1 after subtracting i and maschnr and wrapping into 1
                // to length, so ix - 1 is p again.
                for (ix = "LA3ÖKSJ57DH2ßF9*GQÄP%W84+EURZT6MNBÜYVCX?!".IndexOf(encryptesPassword[i - 1]) - i - maschnr; ix <= 0; ix += "LA3ÖKSJ57DH2ßF9*GQÄP%W84+EURZT6MNBÜYVCX?!".Length);
                s += "CYß2S7ÖFK49M-61EBÜ5XWUL3HORIDJ8TZ0NPQVAÄG"[ix - 1];
            }
            iCash = iCash % "LA3ÖKSJ57DH2ßF9*GQÄP%W84+EURZT6MNBÜYVCX?!".Length + 1;
            if (encryptesPassword[encryptesPassword.Length-1] != "CYß2S7ÖFK49M-61EBÜ5XWUL3HORIDJ8TZ0NPQVAÄG"[iCash - 1])
                 return "";

            return s;
        }
        #endregion
    }
}
