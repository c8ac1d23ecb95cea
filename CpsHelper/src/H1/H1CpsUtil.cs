/*
 * Helpers for building and reading the H1 configuration image. They reassemble a page that arrives
 * in pieces, and read or write per-slot flag bits where a cleared bit marks a selected slot. They
 * pack combo-box and checkbox choices into bit fields, compute checksums and sizes, copy values
 * between layouts by field name, and load JSON tables, encrypted data and address-prefixed
 * records. The methods keep no state of their own; only IsGetAllByte carries a partial page
 * between calls, in the model's CurrentStepBuffer.
 */
using Microsoft.VisualBasic;
using Newtonsoft.Json;
using ZentaRo.Model.Spec.H1;
using ZentaRo.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using CpsHelper.Spec.H1.Model;


namespace CpsHelper.Spec.H1;

public static class H1CpsUtil
{
	public static bool IsGetAllByte(ref H1CpsModel h1ConfigModel, ref byte[] buffer)
	{
		// The first short chunk of a page is parked in CurrentStepBuffer, and false tells the
		// caller to wait for more.
		if (buffer.Length < h1ConfigModel.CurrentStepPageLen && h1ConfigModel.CurrentStepBuffer == null)
		{
			h1ConfigModel.CurrentStepBuffer = buffer;
			return false;
		}
		if (buffer.Length < h1ConfigModel.CurrentStepPageLen && buffer.Length + h1ConfigModel.CurrentStepBuffer.Length < h1ConfigModel.CurrentStepPageLen)
		{
			byte[] array = new byte[buffer.Length + h1ConfigModel.CurrentStepBuffer.Length];
			Array.Copy(h1ConfigModel.CurrentStepBuffer, array, h1ConfigModel.CurrentStepBuffer.Length);
			Array.Copy(buffer, 0, array, h1ConfigModel.CurrentStepBuffer.Length, buffer.Length);
			h1ConfigModel.CurrentStepBuffer = array;
			return false;
		}
		// The joined bytes reach the page length, so the whole page goes back to the caller
		// through buffer.
		if (buffer.Length < h1ConfigModel.CurrentStepPageLen)
		{
			byte[] array2 = new byte[buffer.Length + h1ConfigModel.CurrentStepBuffer.Length];
			Array.Copy(h1ConfigModel.CurrentStepBuffer, array2, h1ConfigModel.CurrentStepBuffer.Length);
			Array.Copy(buffer, 0, array2, h1ConfigModel.CurrentStepBuffer.Length, buffer.Length);
			h1ConfigModel.CurrentStepBuffer = array2;
			buffer = array2;
		}
		// Clearing this lets the next page start fresh. A chunk that alone is at least the page
		// length passes through as is and drops any parked bytes. With a page length of 100,
		// chunks of 40 and 30 each return false, and a further 30 yields a 100-byte buffer and
		// true.
		h1ConfigModel.CurrentStepBuffer = null;
		return true;
	}

	public static int GetRealCount(byte[] bufferAry)
	{
		// Each byte covers eight slots, tested by shifting right once per slot and checking the
		// BIT0 mask; a cleared bit counts as a slot in use.
		int num = 0;
		for (int i = 0; i < bufferAry.Length; i++)
		{
			byte b = bufferAry[i];
			for (int j = 0; j < 8; j++)
			{
				if ((b & H1NewDataModel.BIT0) == 0)
				{
					num++;
				}
				b = (byte)(b >> 1);
			}
		}
		return num;
	}

	public static List<int> GetChannelNumList(byte[] bufferAry)
	{
		List<int> list = new List<int>();
		for (int i = 0; i < bufferAry.Length; i++)
		{
			byte b = bufferAry[i];
			for (int j = 0; j < 8; j++)
			{
				if ((b & H1NewDataModel.BIT0) == 0)
				{
					// Slot numbers run i*8+j, in the same order in which GetRealCount counts them.
					list.Add(i * 8 + j);
				}
				b = (byte)(b >> 1);
			}
		}
		return list;
	}

	public static byte[] SetRealCount(byte[] bufferAry, int len)
	{
		// Clears the BitAry[j] bit of byte i for each of the first len slots and sets it for every
		// other slot; e.g. len 10 over two bytes clears all eight bits of byte 0 and the BitAry[0]
		// and BitAry[1] bits of byte 1.
		for (int i = 0; i < bufferAry.Length; i++)
		{
			for (int j = 0; j < 8; j++)
			{
				if (len > i * 8 + j)
				{
					byte b = (byte)(H1NewDataModel.BitAry[j] ^ byte.MaxValue);
					bufferAry[i] = (byte)(bufferAry[i] & b);
				}
				else
				{
					bufferAry[i] = (byte)(bufferAry[i] | H1NewDataModel.BitAry[j]);
				}
			}
		}
		return bufferAry;
	}
	public static byte[] SetChannelNum(byte[] bufferAry, List<int>? list)
	{
		for (int i = 0; i < bufferAry.Length; i++)
		{
			for (int j = 0; j < 8; j++)
			{
				// A null list sets every bit, and list numbers beyond the array's bit count have
				// no effect.
				if (list != null && list.Any((int l) => l.Equals(i * 8 + j)))
				{
					byte b = (byte)(H1NewDataModel.BitAry[j] ^ byte.MaxValue);
					bufferAry[i] = (byte)(bufferAry[i] & b);
				}
				else
				{
					bufferAry[i] = (byte)(bufferAry[i] | H1NewDataModel.BitAry[j]);
				}
			}
		}
		return bufferAry;
	}

	public static byte[] SetScanAddCount(byte[] bufferAry, List<int?>? valueList)
	{
		for (int i = 0; i < bufferAry.Length; i++)
		{
			for (int j = 0; j < 8; j++)
			{
				int num = i * 8 + j;
				if (valueList != null && valueList.Count > num)
				{
					int? num2 = valueList[num];
					// Only an entry of exactly 1 clears the bit; a null entry, any other value, a
					// missing entry or a null list leaves it set.
					if (num2.HasValue && num2 == 1)
					{
						byte b = (byte)(H1NewDataModel.BitAry[j] ^ byte.MaxValue);
						bufferAry[i] = (byte)(bufferAry[i] & b);
						continue;
					}
				}
				bufferAry[i] = (byte)(bufferAry[i] | H1NewDataModel.BitAry[j]);
			}
		}
		return bufferAry;
	}

	public static TModel CopyStructToModel<TStruct, TModel>(TStruct structObj) where TModel : new()
	{
		TModel val = new TModel();
		Type typeFromHandle = typeof(TStruct);
		Type typeFromHandle2 = typeof(TModel);
		System.Reflection.PropertyInfo[] properties = typeFromHandle2.GetProperties();
		System.Reflection.FieldInfo[] fields = typeFromHandle2.GetFields();
		System.Reflection.FieldInfo[] fields2 = typeFromHandle.GetFields();
		// For each public field of the struct, a model property with the same name is preferred,
		// then a model field with the same name. Names found on neither side are skipped, and
		// values go to the setters unconverted.
		for (int i = 0; i < fields2.Length; i++)
		{
			System.Reflection.FieldInfo field = fields2[i];
			if (properties.Any((System.Reflection.PropertyInfo l) => l.Name.Equals(field.Name)))
			{
				CommUtil.SetPropertyValue<TModel, object>(val, properties.First((System.Reflection.PropertyInfo l) => l.Name.Equals(field.Name)), field.GetValue(structObj));
			}
			else if (fields.Any((System.Reflection.FieldInfo l) => l.Name.Equals(field.Name)))
			{
				CommUtil.SetFieldValue<TModel, object>(val, fields.First((System.Reflection.FieldInfo l) => l.Name.Equals(field.Name)), field.GetValue(structObj));
			}
		}
		return val;
	}

	public static byte[] Get_ValidAliasStr(byte[] NameAlias, int length = 15)
	{
		int num = 0;
		List<byte> list = new List<byte>();
		while (num < NameAlias.Count())
		{
			// Printable ASCII bytes from 32 to 127 are taken one at a time.
			if (NameAlias[num] >= 32 & NameAlias[num] <= 127)
			{
				list.Add(NameAlias[num]);
				num++;
			}
			else
			{
				// This check runs only at a non-ASCII byte, so ASCII text longer than length is
				// still returned in full.
				if (num == length)
				{
					break;
				}
				// Any other byte must start a pair, with a lead byte from 129 to 254 and a trail
				// byte from 64 to 254, or the scan stops. A 0 byte, or a lead byte with nothing
				// after it, therefore ends the name; e.g. 0x41,0x42,0x00,0x43 gives 0x41,0x42.
				if (!(NameAlias[num] > 128 & NameAlias[num] < 255 && NameAlias.Length > num + 1 && NameAlias[num + 1] >= 64 & NameAlias[num + 1] < 255))
				{
					break;
				}
				list.Add(NameAlias[num]);
				if (NameAlias.Length > num + 1)
				{
					list.Add(NameAlias[num + 1]);
					num += 2;
				}
				else
				{
					num++;
				}
			}
		}
		return list.ToArray();
	}

	public static byte CloneCode_Calculate(byte[] buffer, int offset, int Length)
	{
		short num = 0;
		int num2 = Length - 1;
		// Sums the first Length bytes modulo 256 and returns the negation, so adding the result to
		// that sum gives 0 mod 256; e.g. bytes 0x10,0x20 sum to 0x30 and give 0xD0.
		for (int i = 0; i <= num2; i++)
		{
			num += (short)buffer[i];
			num &= 255;
		}
		num = (short)(0 - num);
		return (byte)((uint)num & 0xFFu);
	}

	public static object CPS_TotalBytes_Calculate(ref byte[] GroupNumInfo)
	{
		// A fixed base plus each listed count byte times its own block size. Bytes 72 and 73 form
		// a little-endian 16-bit count and bytes 4 to 7 form a combined count, each weighted by
		// 112. The int result is returned boxed.
		return 7266 + GroupNumInfo[0] * 48 + GroupNumInfo[1] * 544 + GroupNumInfo[2] * 64 + GroupNumInfo[3] * 128 + GroupNumInfo[8] * 288 + GroupNumInfo[9] * 160 + GroupNumInfo[10] * 32 + GroupNumInfo[11] * 32 + GroupNumInfo[12] * 96 + GroupNumInfo[13] * 32 + GroupNumInfo[14] * 64 + GroupNumInfo[15] * 32 + GroupNumInfo[16] * 40 + GroupNumInfo[17] * 32 + GroupNumInfo[54] * 32 + GroupNumInfo[55] * 20 + GroupNumInfo[56] * 64 + GroupNumInfo[57] * 32 + GroupNumInfo[58] * 32 + ((int)GroupNumInfo[72] | (int)GroupNumInfo[73] * 256) * 112 + ((int)GroupNumInfo[4] | ((int)GroupNumInfo[5] << 8) | ((int)GroupNumInfo[6] << 16) | ((int)GroupNumInfo[7] << 8)) * 112;
	}

	public static int GetNewDataLen(H1CpsModel model)
	{
		// The new-layout image size is the sum of every section's page length, whether the model
		// exposes it as a property or a method.
		return model.RadioInfoNewPageLen + model.RadioVersionNewPageLen + model.TotalNumNewPageLen + model.CommSettingInfoNewPageLen + model.ZoneListNewPageLen() + model.ChannelListNewPageLen + model.VFOChannelListNewPageLen + model.ScanListNewPageLen() + model.EmgSysListNewPageLen() + model.FMListNewPageLen() + model.DTMFListNewPageLen() + model.DTMFContactNewPageLen() + model.WorkAloneNewPageLen + model.RadioIdListNewPageLen() + model.FavoriteContactListNewPageLen() + model.RXGroupListNewPageLen() + model.DMRSystemNewPageLen + model.EncryptInfoNewPageLen() + model.QuickTextNewPageLen() + model.OneTouchCallNewPageLen() + model.APRSInfoNewPageLen + model.RoamListNewPageLen();
	}

	public static byte CalculateCheckSum(byte[] buffer, int offset, int Length)
	{
		short num = 0;
		int num2 = Length - 1;
		for (int i = 0; i <= num2; i++)
		{
			num += (short)buffer[i];
			num &= 255;
		}
		// ((25 - sum) ^ 255) + 1 negates 25 - sum within the low byte, so the result is sum - 25
		// mod 256; e.g. a sum of 0x30 gives 0x17.
		num = (short)(((25 - num) ^ 255) + 1);
		return (byte)((uint)num & 0xFFu);
	}

	public static bool JudgeArrayDataIsSame(byte[] source, byte[] input)
	{
		// UBound gives source's last index, so only source.Length bytes are compared. Extra bytes
		// in input are ignored, and input must be at least as long as source or indexing throws.
		int num = Information.UBound(source, 1);
		for (int i = 0; i <= num; i++)
		{
			if (source[i] != input[i])
			{
				return false;
			}
		}
		return true;
	}

	public static object CPS_ChannelBytes_Calculate(ref byte[] GroupNumInfo, int offset)
	{
		int num = 0;
		// Reads 1250 flag bytes starting at offset, covering 10000 slots, and adds 64 for each
		// cleared bit, so GroupNumInfo needs at least offset + 1250 bytes.
		for (int i = 0; i <= 1249; i++)
		{
			byte b = GroupNumInfo[offset + i];
			for (int j = 0; j <= 7; j++)
			{
				if ((b & H1DataModel.BIT0) == 0)
				{
					num += 64;
				}
				b = (byte)(b >> 1);
			}
		}
		return num;
	}
	/// <summary>
	/// 每次只赋一个byte
	/// </summary>
	public static byte GetDataFromSelectWithByte(int selectIndex, byte InputData, byte AndBit, int Dir_FLAG)
	{
		// Clears the AndBit field, then ORs in selectIndex shifted left by Dir_FLAG; e.g. index 2,
		// AndBit 0x0C and Dir_FLAG 2 turn 0xFF into 0xFB. The shifted index is not masked to
		// AndBit, so the caller must keep it within the field.
		InputData = (byte)(InputData & ~AndBit);
		InputData = (byte)(InputData | (byte)(selectIndex << (Dir_FLAG & 0x1F)));
		return InputData;
	}

	public static byte GetDataFromCheckboxWithByte(bool check, byte InputData, byte AndBit, int Dir_FLAG)
	{
		// With Dir_FLAG 0 a checked box sets the AndBit bits; any other value inverts this, so
		// checked clears them and unchecked sets them.
		if (check)
		{
			if (Dir_FLAG == 0)
			{
				InputData |= AndBit;
			}
			else
			{
				InputData = (byte)(InputData & ~AndBit);
			}
		}
		else if (Dir_FLAG == 0)
		{
			InputData = (byte)(InputData & ~AndBit);
		}
		else
		{
			InputData |= AndBit;
		}
		return InputData;
	}

	/// <summary>
	/// The old (H1DataModel) and the new (H1NewDataModel) layouts keep their blocks under the same
	/// field names; some differ in width or count. Copies source's public fields into target's fields
	/// of the same name: structs and arrays field by field, arrays up to the shorter one, a wider number
	/// saturated to the narrower type (so an all-set 0xFFFFFFFF stays all set). Fields only one side
	/// has, or holds as a number on one side and a record on the other, keep target's value.
	/// Returns target (boxed when a struct).
	/// </summary>
	public static object CopyFieldsByName(object target, object source)
	{
		if (target == null || source == null)
		{
			return target;
		}
		Type type = target.GetType();
		if (target is Array to)
		{
			// When target is an array, source must be one too or this cast throws.
			Array from = (Array)source;
			int count = Math.Min(from.Length, to.Length);
			if (from.GetType() == type)
			{
				Array.Copy(from, to, count);
			}
			else
			{
				for (int i = 0; i < count; i++)
				{
					to.SetValue(CopyFieldsByName(to.GetValue(i), from.GetValue(i)), i);
				}
			}
			return to;
		}
		if (source.GetType() == type)
		{
			// Same runtime type needs no mapping; the caller stores source's value as is.
			return source;
		}
		if (type.IsPrimitive)
		{
			// e.g. a UInt32 source of 300 copied into a byte target becomes 255; Convert.ToUInt64
			// throws on a negative signed source.
			return !source.GetType().IsPrimitive ? target : Convert.ChangeType(Math.Min(Convert.ToUInt64(source), Convert.ToUInt64(type.GetField("MaxValue").GetValue(null))), type);
		}
		System.Reflection.BindingFlags instance = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public;
		foreach (System.Reflection.FieldInfo field in type.GetFields(instance))
		{
			System.Reflection.FieldInfo from = source.GetType().GetField(field.Name, instance);
			if (from != null && from.FieldType.IsArray == field.FieldType.IsArray)
			{
				// For a struct target this writes into the boxed copy passed in, so callers must
				// use the returned object rather than their own variable.
				field.SetValue(target, CopyFieldsByName(field.GetValue(target), from.GetValue(source)));
			}
		}
		return target;
	}

	public static byte[] ConvertBytesArray(byte[] inputArray, int formatLen = 16)
	{
		byte[] array = new byte[formatLen];
		int num = formatLen - 1;
		for (int i = 0; i <= num; i++)
		{
			array[i] = byte.MaxValue;
		}
		// The output is always formatLen bytes, with longer input cut and shorter input padded
		// with 0xFF; e.g. 3 input bytes with formatLen 16 leave 13 trailing 0xFF.
		if (inputArray.Length > array.Length)
		{
			Array.Copy(inputArray, 0, array, 0, formatLen);
		}
		else
		{
			Array.Copy(inputArray, 0, array, 0, inputArray.Length);
		}
		return array;
	}

	public static Hashtable? ReadJsonFile_H1Cps(string path)
	{
		try
		{
			Hashtable hashtable = new Hashtable();
			using (StreamReader reader = new StreamReader(path))
			{
				using JsonReader reader2 = new JsonTextReader(reader);
				H1_HashTable h1_HashTable = new JsonSerializer().Deserialize<H1_HashTable>(reader2);
				if (h1_HashTable == null)
				{
					return null;
				}
				// Each public property of the deserialized table becomes one entry keyed by its
				// name. Removing first keeps Add from throwing on a repeated key.
				System.Reflection.PropertyInfo[] properties = typeof(H1_HashTable).GetProperties();
				foreach (System.Reflection.PropertyInfo propertyInfo in properties)
				{
					if (hashtable.ContainsKey(propertyInfo.Name))
					{
						hashtable.Remove(propertyInfo.Name);
					}
					hashtable.Add(propertyInfo.Name, propertyInfo.GetValue(h1_HashTable));
				}
				return hashtable;
			}
		}
		catch (Exception ex)
		{
			// A read or parse error is logged and returns null, the same result as a file that
			// deserializes to null.
			LogsUtil.Error(ex.ToString());
		}
		return null;
	}

	public static byte[] Decrypt(byte[] array, string key)
	{
		// The UTF-8 bytes of the trimmed key must come to 16, 24 or 32, or setting Key throws. ECB
		// with PKCS7 decrypts the whole array in one call, so its length must be a multiple of the
		// 16-byte block.
		if (key.Length > 32)
		{
			key = key.Substring(0, 32);
		}
		byte[] bytes = System.Text.Encoding.UTF8.GetBytes(key);
		RijndaelManaged rijndaelManaged = new RijndaelManaged();
		rijndaelManaged.Key = bytes;
		rijndaelManaged.Mode = CipherMode.ECB;
		rijndaelManaged.Padding = PaddingMode.PKCS7;
		ICryptoTransform cryptoTransform = rijndaelManaged.CreateDecryptor();
		return cryptoTransform.TransformFinalBlock(array, 0, array.Length);
	}

	public static List<Model.DataStructure>? ConvertBytesToDataStructureArray(byte[] matrix, int Length)
	{
		if (matrix != null)
		{
			List<Model.DataStructure> list = new List<Model.DataStructure>();
			using (BinaryReader binaryReader = new BinaryReader(new MemoryStream(matrix)))
			{
				// Each record is a 4-byte address, a 4-byte length and Length data bytes, read in
				// the machine's byte order. Bytes left over that do not fill a whole record are
				// ignored; e.g. 50 bytes with Length 16 give two records.
				int num = matrix.Length / (Length + 8);
				for (int i = 0; i < num; i++)
				{
					Model.DataStructure model = new Model.DataStructure
					{
						Addr = BitConverter.ToUInt32(binaryReader.ReadBytes(4), 0),
						DataLenght = BitConverter.ToUInt32(binaryReader.ReadBytes(4), 0),
						Data = binaryReader.ReadBytes(Length)
					};
					list.Add(model);
				}
				return list;
			}
		}
		// A null matrix returns null rather than an empty list.
		return null;
	}
}
