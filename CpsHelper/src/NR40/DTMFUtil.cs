/*
 * Converts between DTMF dial strings and a packed form with two hex digits per byte, where E
 * stands for * and F for #. GetDTMF_Text decodes bytes to text, while GetNewDTMF_Byte and
 * GetDTMF_Byte encode a string into 12 bytes, padding unused digits with F.
 */
using CpsHelper.Spec.NR40.Model;

using Microsoft.VisualBasic;

namespace CpsHelper.Spec.NR40
{
    public class DTMFUtil
    {
        public static string GetDTMF_Text(byte[] GroupData, int Sum)
        {
            String textStr = "";
           
           
            // BitConverter yields uppercase pairs joined by hyphens, so {0x12, 0x3E, 0xFF} becomes
            // "12-3E-FF" and then "123*##"; with Sum 4 the result is "123*".
            textStr = BitConverter.ToString(GroupData, 0);
            textStr = textStr.Replace("E", "*");
            textStr = textStr.Replace("F", "#");
            textStr = textStr.Replace("-", "");
            if (textStr.Length > Sum)
            {
                return Strings.RTrim(textStr.Substring(0, Sum));
            }
            else
            {
                return Strings.RTrim(textStr);
            }

        }

        public static NR40NewDataModel.StDtmfDialCode GetNewDTMF_Byte(string codeStr, NR40NewDataModel.StDtmfDialCode code)
        {
            if (!String.IsNullOrEmpty(codeStr))
            {
                //赋值
                codeStr = codeStr.PadRight(24, 'F');
                //将* #替换为XX格式
                codeStr = codeStr.Replace("*", "E");
                codeStr = codeStr.Replace("#", "F");
                //此处多个信息 转成 字节数组后保存
                int i = 0;
                do
                {
                    string hex = codeStr.Substring(i * 2, 2);
                    // After padding the string has 24 characters, so twelve pairs are read and any
                    // longer input is cut off: "12*" gives 0x12, 0xEF, then 0xFF ten times. Null
                    // or empty input leaves code unchanged.
                    code.Code[i] = Convert.ToByte("0x" + hex, 16);
                    i += 1;
                }
                while (i <= 11);
            }
            return code;
        }

        public static byte[] GetDTMF_Byte(string codeStr)
        {
            // Null is treated as empty, which gives twelve 0xFF bytes. Any character other than a
            // hex digit, * or # makes Convert.ToByte throw.
            if (codeStr == null)
            {
                codeStr = "";
            }
            byte[] bytes = new byte[12];
            for (int i = 0; i <= 11; i++)
            {
                bytes[i] = 0xFF;
            }
            //赋值
            codeStr = codeStr.PadRight(24, 'F');
            //将* #替换为XX格式
            codeStr = codeStr.Replace("*", "E");
            codeStr = codeStr.Replace("#", "F");
            //此处多个信息 转成 字节数组后保存
            int j = 0;
            do
            {
                string hex = codeStr.Substring(j * 2, 2);
                bytes[j] = Convert.ToByte("0x" + hex, 16);
                j += 1;
            }
            while (j <= 11);
            return bytes;
        }
    }
}
