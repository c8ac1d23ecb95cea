/*
 * Builds a password field from the read password prefixed "00" or the write password prefixed
 * "01", each converted by DataConvertUtil.ASCIItoHEX and right-padded with '0' to 16 characters.
 */
namespace ZentaRo.Utils
{
    public class PasswordUtil
    {
        /// <summary>
        /// 生成密码数据（ASCII转HEX），读密码前缀00，写密码前缀01，补0至16位
        /// </summary>
        /// <param name="pwd_read"></param>
        /// <param name="pwd_write"></param>
        /// <param name="IsRead"></param>
        /// <returns></returns>
        public static string GetPwd(string pwd_read,string pwd_write,bool IsRead)
        {
            // A null password is treated as empty.
            pwd_read ??= string.Empty;
            pwd_write ??= string.Empty;
            var datastr = "";
            if (IsRead)
            {
                // PadRight only lengthens, so converted text over 16 characters is kept whole and
                // the result runs past 18 characters.
                datastr = "00" + DataConvertUtil.ASCIItoHEX(pwd_read).PadRight(16, '0');
            }
            else
            {
                datastr = "01" + DataConvertUtil.ASCIItoHEX(pwd_write).PadRight(16, '0');
            }


            return datastr;
        }
    }
}
