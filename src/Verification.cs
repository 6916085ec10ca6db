/*
 * Decides whether this installation counts as official by binding it to the local disk. The model
 * string of the first Win32_DiskDrive instance from WMI is encoded by encryption and compared with
 * the first line of data\num.dat. createVerificationFile writes that line and getVerificationFile
 * reads it back; ReadLine drops the newline that WriteLine added, so a written value compares
 * equal.
 */
using System;
using System.Text;
using System.Management;
using System.Windows.Forms;
using System.IO;


namespace qgthreeNet
{
    internal class Verification      
    {
        // 获取硬盘ID    
        public static String getHardDiskPhysicsID()
        {
            // Stays empty when WMI returns no disk; a disk with a null Model makes Replace throw.
            String HDid = "";
            ManagementClass mc = new ManagementClass("Win32_DiskDrive");
            ManagementObjectCollection moc = mc.GetInstances();

            foreach (ManagementObject mo in moc)
            {
                HDid = (string)mo.Properties["Model"].Value;
                break;
            }
            HDid = HDid.Replace(" ", "");
            return HDid;
        }

        /// <summary>
        /// 对硬盘号进行加密
        /// </summary>
        /// <returns>加密后的字符串</returns>
        public static String encryption(String hardId)
        {
            String A = "COWITMDBYHNUARJE-FVXGSKZLPQ";
            String B = "DFGHJKL-BYMWQRETNUVIXPZOCAS";
            String C = "9867CDEFGHAB021354";
            String result = "";

            // Uppercase letters and digits use their offset plus one (1 to 26, or 1 to 10) as an
            // index into B at even positions and into A at odd ones. For input "C7", 'C' at
            // position 0 reads B index 3 and '7' at position 1 reads A index 8. Any other
            // character, including lowercase, becomes the character of C at i mod 18.
            int len = hardId.Length;
            for (int i = 0; i < len; i++)
            {
                if (Convert.ToChar(hardId.Substring(i, 1)) >= 'A' && Convert.ToChar(hardId.Substring(i, 1)) <= 'Z')
                {
                    if (i % 2 == 0)
                        result += B.Substring(Convert.ToChar(hardId.Substring(i, 1)) - 'A' + 1, 1);
                    else
                        result += A.Substring(Convert.ToChar(hardId.Substring(i, 1)) - 'A' + 1, 1);
                }
                else if (Convert.ToChar(hardId.Substring(i, 1)) >= '0' && Convert.ToChar(hardId.Substring(i, 1)) <= '9')
                {
                    if (i % 2 == 0)
                        result += B.Substring(Convert.ToChar(hardId.Substring(i, 1)) - '0' + 1, 1);
                    else
                        result += A.Substring(Convert.ToChar(hardId.Substring(i, 1)) - '0' + 1, 1);
                }
                else
                {
                    result += C.Substring(i % 18, 1);
                }
            }
            return "QGTHREE" + result + "NETWORK";
        }

        /// <summary>
        /// 将加密字符写入验证文件
        /// </summary>
        /// <param name="num"></param>
        public static void createVerificationFile(String num)
        {

            String dataPath = Application.StartupPath + "\\data\\";
            // Overwrites any existing file; the data folder must already exist, or the writer
            // throws.
            StreamWriter sw = new StreamWriter(dataPath + "\\num.dat", false, System.Text.Encoding.Default);
            sw.WriteLine(num);
            
            sw.Close();
        }

        /// <summary>
        /// 获得验证文件
        /// </summary>
        /// <returns></returns>
        public static String getVerificationFile()
        {
            String dataPath = Application.StartupPath + "\\data\\";
            String str;
            StreamReader sr = new StreamReader(dataPath + "\\num.dat", System.Text.Encoding.Default);
            // An empty file gives null, which never equals the non-null result of encryption.
            str = sr.ReadLine();
            sr.Close();
            return str;
        }


        //判断是否为正式版
        //获取本机硬盘号 -> encrypt ->加密字符 -> 与验证文件比较
        public static Boolean ifOfficialVersion()
        {
            String numPath = Application.StartupPath + "\\data\\num.dat";
            // Checked first because getVerificationFile would throw on a missing file.
            if (File.Exists(numPath) == false)
                return false;

            if (encryption(getHardDiskPhysicsID()) != getVerificationFile())
                return false;

            return true;
        }

    }

}
