using System.Text;
using System.Runtime.InteropServices;

namespace Ini
{
    /// <summary>
    /// Reads and writes Windows INI files through the kernel32 profile functions, so it works only
    /// on Windows.
    /// </summary>
    public class IniFile
    {
        /// <summary>
        /// path contains Ini file path
        /// </summary>
        public string path;
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, System.Text.StringBuilder retVal, int size, string filePath);
        /// <summary>
        /// INIPath save ini file path 
        /// </summary>
        /// <param name="INIPath"></param>
        public IniFile(string INIPath)
        {
            path = INIPath;
        }
        /// <summary>
        /// write INI file
        /// </summary>
        /// <param name="Section">section</param>
        /// <param name="Key">key</param>
        /// <param name="Value">value</param>

        public void IniWriteValue(string Section, string Key, string Value)
        {
            // The return value is discarded, so a failed write is not reported to the caller.
            WritePrivateProfileString(Section, Key, Value, this.path);
        }
        /// <summary>
        /// read ini file 
        /// </summary>
        /// <param name="Section">section</param>
        /// <param name="Key">key</param>
        /// <returns></returns>
        public string IniReadValue(string Section, string Key)
        {
            System.Text.StringBuilder temp = new System.Text.StringBuilder(255);
            // Values longer than 254 characters come back truncated, and a missing section or key
            // yields an empty string.
            GetPrivateProfileString(Section, Key, "", temp, 255, this.path);
            return temp.ToString();
        }
    }
}
