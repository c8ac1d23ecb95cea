/*
 * Converts DTMF dial strings to and from packed bytes that hold one character per nibble, with E
 * standing for * and F for #. Encoders pad to 24 characters with F and pack two characters per
 * byte into 12 bytes; the decoder turns bytes back into text and trims it to a given length.
 */
using CpsHelper.Spec.H1.Model;
using System;

namespace CpsHelper.Spec.H1;

public class DTMFUtil
{
	public static string GetDTMF_Text(byte[] GroupData, int Sum)
	{
		string text = "";
		text = BitConverter.ToString(GroupData, 0);
		text = text.Replace("E", "*");
		text = text.Replace("F", "#");
		text = text.Replace("-", "");
		if (text.Length > Sum)
		{
			// Sum is the number of characters to keep; e.g. bytes 0x12,0x3F give "12-3F", then
			// "123#", and Sum 3 returns "123".
			return Microsoft.VisualBasic.Strings.RTrim(text.Substring(0, Sum));
		}
		return Microsoft.VisualBasic.Strings.RTrim(text);
	}

	public static H1DataModel.StDtmfDialCode GetDTMF_Byte(string codeStr, H1DataModel.StDtmfDialCode code)
	{
		if (!string.IsNullOrEmpty(codeStr))
		{
			codeStr = codeStr.PadRight(24, 'F').Replace("*", "E").Replace("#", "F");
			int num = 0;
			do
			{
				string value = codeStr.Substring(num * 2, 2);
				// Only the first 24 characters are read; a character that is not a hex digit after
				// the mapping makes Convert.ToByte throw.
				code.Code[num] = Convert.ToByte("0x" + value, 16);
				num++;
			}
			while (num <= 11);
		}
		return code;
	}
	public static H1NewDataModel.StDtmfDialCode GetNewDTMF_Byte(string codeStr, H1NewDataModel.StDtmfDialCode code)
	{
		if (!string.IsNullOrEmpty(codeStr))
		{
			codeStr = codeStr.PadRight(24, 'F').Replace("*", "E").Replace("#", "F");
			int num = 0;
			do
			{
				string value = codeStr.Substring(num * 2, 2);
				code.Code[num] = Convert.ToByte("0x" + value, 16);
				num++;
			}
			while (num <= 11);
		}
		return code;
	}

	public static byte[] GetDTMF_Byte(string codeStr)
	{
		if (codeStr == null)
		{
			codeStr = "";
		}
		byte[] array = new byte[12];
		for (int i = 0; i <= 11; i++)
		{
			array[i] = byte.MaxValue;
		}
		codeStr = codeStr.PadRight(24, 'F').Replace("*", "E").Replace("#", "F");
		int num = 0;
		do
		{
			string value = codeStr.Substring(num * 2, 2);
			array[num] = Convert.ToByte("0x" + value, 16);
			num++;
		}
		while (num <= 11);
		return array;
	}
}
