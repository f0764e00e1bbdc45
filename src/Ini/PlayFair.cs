using System;
using System.Security.Cryptography;

namespace Ini
{
    public class PlayFair
    {
        //*************************************************
        //Input: string
        //Output: array of chars in ASCII code 
        //Do: convert string into array of ASCII code chars
        //*************************************************
        private byte[] convert2ByteArray(string input)
        { 
            char[] buff = input.ToCharArray(); 
            byte[] arryByte = new byte[buff.Length]; 
            for(int i = 0; i < buff.Length;i++) 
            { 
                // Convert.ToByte throws OverflowException for characters above 255, so only
                // Latin-1 text can be hashed.
                arryByte[i] = Convert.ToByte(buff[i]); 
            } 
            return arryByte; 
        }


        //*************************************************
        //Input: string
        //Output: string
        //Do: convert string into MD5 hashed hex string
        //*************************************************
        public string encCode(string code)
        {
            MD5 md5Hasher = new MD5CryptoServiceProvider();

		    code += 'S'.ToString();
            code += 'P'.ToString();
            code += 'R'.ToString();
            code += 'O'.ToString();
            code += 'C'.ToString();
            code += 'F'.ToString();
            code += 'U'.ToString();
            code += 'N'.ToString();
            code += 'C'.ToString();

            byte[] byteSource = convert2ByteArray(code.ToUpper() +"_1-0");

            byte[] byteHash = md5Hasher.ComputeHash(byteSource);

            string hash = BitConverter.ToString(byteHash);

            // BitConverter joins the byte pairs with dashes, e.g. "0A-1B", and removing them
            // leaves plain hex.
            return hash.Replace("-", "");

        }
    }
}
