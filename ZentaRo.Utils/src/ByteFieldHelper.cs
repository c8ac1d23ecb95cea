/*
 * Maps between raw byte buffers and objects whose properties carry ByteFieldAttribute, while a
 * class-level ByteModelAttribute, chosen by radioType and dataType, gives the item layout: first
 * item offset, item length, item count field, maximum count and overall length. Decoding goes from
 * ToListFromByteArray or FromByteArray through SetPropertyValue and TryGetPropertyValue to a
 * reader picked by property type; GetValueByBit handles sub-byte fields. Encoding copies each
 * item's slot, passes it through the matching GetBytesFromXxx writer, which writes into the array
 * it is given and returns that same array, then copies the slot back. SetValueByBytes does the bit
 * packing and byte-order handling on the write side. No state is shared between calls, and every
 * call reads the attributes again through reflection. The four list methods rethrow any failure as
 * a plain Exception that carries only the inner message.
 */
using System.Reflection;
using ZentaRo.Model.Attribute;
using ZentaRo.Model.Enum;

namespace ZentaRo.Utils;

/// <summary>
/// byte操作
/// </summary>
public static class ByteFieldHelper
{
   #region byte 转 对象

   /// <param name="byteArray"></param>
   /// <param name="radioType">有些机型公用一套数据解析（保留属性） 需要使用radioType 指定</param>
   /// <param name="dataType">有些机型公用一套数据解析（保留属性） 需要使用dataType 指定</param>
   /// <typeparam name="T"></typeparam>
   /// <returns></returns>
   public static List<T> ToListFromByteArray<T>(this byte[] byteArray, RadioTypeEnum? radioType = null,
      int? dataType = null) where T : new()
   {
      // The null check sits outside the try, so a null array raises ArgumentNullException itself
      // rather than the wrapped Exception.
      ArgumentNullException.ThrowIfNull(byteArray);
      // Stays empty when no model attribute matches, when the count field is not declared or does
      // not fit, or when no property matches; callers get an empty list in all these cases, never
      // null.
      List<T> dataList = new List<T>();
      try
      {
         ByteModelAttribute? byteModelAttribute = null;
         // Model attribute choice with both filters: the attribute must name this RadioType, and
         // its DataType must be unset or equal. Example: attributes [RadioType=A] and
         // [RadioType=B, DataType=2]; a request (B,2) picks the second, (A,5) picks the first, and
         // (B,3) picks none.
         if (dataType.HasValue && radioType.HasValue)
         {
            byteModelAttribute = typeof(T)
               .GetCustomAttributes<ByteModelAttribute>()
               .FirstOrDefault(l => l.RadioType.HasValue &&
                                    l.RadioType == radioType &&
                                    (l.DataType.HasValue == false || l.DataType == dataType));
         }
         else if (dataType.HasValue && radioType.HasValue == false)
         {
            // Only dataType given: the attribute's RadioType is ignored, and an attribute without
            // a DataType matches any dataType, so the first such attribute can win over one with
            // the exact DataType.
            byteModelAttribute = typeof(T)
               .GetCustomAttributes<ByteModelAttribute>()
               .FirstOrDefault(l => l.DataType.HasValue == false || l.DataType == dataType);
         }
         else if (dataType.HasValue == false && radioType.HasValue)
         {
            // Only radioType given: the attribute's DataType is ignored and the first attribute
            // naming this RadioType wins.
            byteModelAttribute = typeof(T)
               .GetCustomAttributes<ByteModelAttribute>()
               .FirstOrDefault(l => l.RadioType.HasValue && l.RadioType == radioType);
         }
         else
         {
            // No filter: the first ByteModelAttribute reflection returns is used, whatever it
            // targets.
            byteModelAttribute = typeof(T)
               .GetCustomAttributes<ByteModelAttribute>()
               .FirstOrDefault();
         }
         
         // A null here means T carries no matching ByteModelAttribute, and the method returns the
         // empty list.
         if (byteModelAttribute != null)
         {
            // Items are decoded only when both the count offset and the count length are declared;
            // a model without a count field yields no items, even when the buffer holds data.
            if (byteModelAttribute.ItemsValidCountStartIndex.HasValue)
            {
               if (byteModelAttribute.ItemsValidCountByteLen.HasValue)
               {
                  // The count field must end strictly before the last byte of the array. Example:
                  // count at 0 with length 2 needs an array of at least 3 bytes; with exactly 2
                  // bytes the list comes back empty.
                  if (byteModelAttribute.ItemsValidCountStartIndex.Value +
                      byteModelAttribute.ItemsValidCountByteLen.Value <
                      byteArray.Length)
                  {
                     //获取有效数值
                     int itemVlidCount = BitConverter.ToInt32(byteArray.Skip(
                           byteModelAttribute.ItemsValidCountStartIndex.Value)
                        .Take(byteModelAttribute.ItemsValidCountByteLen.Value).ToArray().ToNumByByteLen(4));
                     // The count bytes are zero-padded or cut to 4 and read in machine byte order,
                     // so on a little-endian machine 03 00 gives 3. The count is then capped at
                     // ItemsMaxCount: a stored 10 with a maximum of 8 decodes 8 items. A count
                     // whose top bit is set reads as negative, and the loop then runs zero times.
                     itemVlidCount = itemVlidCount > byteModelAttribute.ItemsMaxCount
                        ? byteModelAttribute.ItemsMaxCount
                        : itemVlidCount;
                     //根据radioType或dataType筛选对应机型属性
                     var properties = typeof(T).GetPropertiesWithAttribute<ByteFieldAttribute>().Where(l =>
                           PropertyHasMatchingRadioType(l, radioType, dataType))
                        .ToList();
                     // Properties are kept when any of their ByteFieldAttributes fits radioType
                     // and dataType; the attribute actually used is picked separately in the
                     // dictionary below.
                     if (properties != null && properties.Any())
                     {
                        //属性对应特性
                        var propertyInfoAndAttributeData =
                           properties.ToDictionary(p => p, p =>
                              p.GetCustomAttributes<ByteFieldAttribute>()
                                 .FirstOrDefault(l =>
                                 {
                                    // An attribute with a DataType is taken only when it equals
                                    // the requested dataType; without a requested dataType the
                                    // first attribute for the requested radioType is taken.
                                    return (radioType.HasValue == false ||
                                            (l.RadioType.HasValue && l.RadioType == radioType)) &&
                                           (l.DataType.HasValue && dataType.HasValue
                                              ? (dataType.HasValue && l.DataType == dataType)
                                              : true);
                                 }));
                        // 遍历属性和对应的属性值，并设置属性值
                        for (int i = 0; i < itemVlidCount; i++) //循环创建对象
                        {
                           // Every item starts as a fresh T, so properties without a usable
                           // attribute, or whose bytes fall outside the slot, keep their
                           // constructor defaults.
                           T data = new T();
                           // The slot an item is read from starts as the loop position i. An
                           // IsIndex property replaces it with the index stored in the buffer, and
                           // the properties visited after it read from that slot instead.
                           int indexvalue = i;
                           foreach (var propertyInfoAndAttribute in propertyInfoAndAttributeData)
                           {
                              //属性对应特性值
                              var propertyAttribute = propertyInfoAndAttribute.Value;
                              // The guard compares i * ByteLen with the array length, but the read
                              // below starts at i * ByteLen + ByteStartIndex. If that range runs
                              // past the end, AsSpan throws and the whole call fails with the
                              // wrapped Exception.
                              if (propertyAttribute != null && propertyAttribute.IsIndex &&
                                  (i * propertyAttribute.ByteLen) < byteArray.Length) //位置数
                              {
                                 // Index values form a table of ByteLen-byte entries, one per
                                 // item, that starts at ByteStartIndex of the whole buffer rather
                                 // than inside an item slot. Example: ByteStartIndex 4, ByteLen 1,
                                 // i = 2 reads byte 6, zero-padded to an int.
                                 indexvalue = BitConverter
                                    .ToInt32(byteArray.AsSpan(i * propertyAttribute.ByteLen +
                                                              propertyAttribute.ByteStartIndex,
                                       propertyAttribute.ByteLen).ToArray().ToNumByByteLen(4));
                                 // The index is stored as a boxed int, so the IsIndex property
                                 // must be typed int; any other type makes SetValue throw, and the
                                 // wrapped Exception ends the call.
                                 propertyInfoAndAttribute.Key.SetValue(data, indexvalue);
                              }
                              else if (propertyAttribute != null && indexvalue <= byteModelAttribute.ItemsMaxCount)
                              {
                                 // The slot offset is ItemStartIndex + indexvalue * ByteItemLen.
                                 // Example: ItemStartIndex 8, ByteItemLen 16, indexvalue 3 gives
                                 // bytes 56 to 71. An index value above ItemsMaxCount leaves this
                                 // property at its default.
                                 Span<byte> byteDataSegment;
                                 byteDataSegment = byteArray.AsSpan(
                                    byteModelAttribute.ItemStartIndex + indexvalue * byteModelAttribute.ByteItemLen,
                                    byteModelAttribute.ByteItemLen);
                                 // The slot is copied into its own array, so each field's
                                 // ByteStartIndex counts from the start of the item, not from the
                                 // start of the buffer.
                                 SetPropertyValue(propertyInfoAndAttribute.Key, data,
                                    byteDataSegment.ToArray(), propertyAttribute);
                              }
                           }

                           // The item is added even when some of its properties were skipped, so
                           // the list length always equals the capped count.
                           dataList.Add(data);
                        }
                     }
                  }
               }
            }
         }
      }
      catch (Exception ex)
      {
         // Callers see only a plain Exception with the inner message; the original exception type
         // is not attached.
         throw new Exception("ToListFromByteArray error: " + ex.Message);
      }

      // Returns the filled list, or an empty one when any of the conditions above failed.
      return dataList;
   }
   
   /// <summary>
   /// 根据对象属性标记关联二进制字段
   /// </summary>
   /// <param name="byteArray"></param>
   /// <param name="radioType">因为有些机型公用一套数据解析（保留属性） 需要使用radioType 指定</param>
   /// <param name="dataType">因为有些机型公用一套数据解析（保留属性） 需要使用radioType 指定</param>
   /// <typeparam name="T"></typeparam>
   /// <returns></returns>
   public static T? FromByteArray<T>(this byte[] byteArray, RadioTypeEnum? radioType = null,
      int? dataType = null) where T : new()
   {
      ArgumentNullException.ThrowIfNull(byteArray);
      // FromByteArray never returns null: unmapped properties and properties whose bytes do not
      // fit keep what the constructor gave them.
      var data = new T(); // 注意需要定义一个T类型的对象，用于赋值。
      // Unlike the list decoder, no ByteModelAttribute is used here; every field offset counts
      // from the start of the whole array.
      var properties = typeof(T).GetPropertiesWithAttribute<ByteFieldAttribute>().Where(l =>
         PropertyHasMatchingRadioType(l, radioType, dataType));
      if (properties != null && properties.Any())
      {
         foreach (PropertyInfo property in properties)
         {
            // Takes the property's first ByteFieldAttribute without looking at radioType or
            // dataType, so when a property has several attributes, the first one sets the offsets
            // even if the filter above passed it because of a later one.
            var attribute = property.GetCustomAttributes<ByteFieldAttribute>().FirstOrDefault();
            if (attribute != null)
            {
               // Errors from SetPropertyValue are not caught here; they reach the caller wrapped
               // with the SetPropertyValue prefix.
               property.SetPropertyValue(data, byteArray, attribute);
            }
         }
      }
      return data;
   }

   /// <summary>
   /// 赋值
   /// </summary>
   /// <param name="property"></param>
   /// <param name="model"></param>
   /// <param name="byteArray"></param>
   /// <param name="bitFieldAttribute"></param>
   /// <typeparam name="T"></typeparam>
   static void SetPropertyValue<T>(this PropertyInfo property, T model, byte[] byteArray, ByteFieldAttribute bitFieldAttribute)
   {
      // Read-only properties are skipped without notice.
      if (property.CanWrite)
      {
         try
         {
            // Index properties are handled by ToListFromByteArray itself, so here they are always
            // skipped; through FromByteArray an index property keeps its default.
            if (bitFieldAttribute.IsIndex)
            {
               return;
            }

            // Bounds are checked against the array passed in, which is an item slot or the whole
            // buffer. Example: ByteStartIndex 14 and ByteLen 4 in a 16-byte slot gives 18 > 16, so
            // the property is left alone.
            if (IsOutOfBounds(bitFieldAttribute, byteArray.Length))
            {
               return;
            }

            // A null value, which comes from an out-of-range field or from a type the readers do
            // not handle (such as an enum property in GetValueByByte), leaves the property
            // unchanged.
            if (TryGetPropertyValue(property, byteArray, bitFieldAttribute, out object value))
            {
               // The boxed value's type must suit the property; for example, an int property
               // receives an int from GetValueByByte.
               property.SetValue(model, value);
            }
         }
         catch (Exception ex)
         {
            // Any failure is rethrown as a plain Exception with the SetPropertyValue prefix, and
            // the outer list decoder wraps it again.
            throw new Exception("SetPropertyValue error: " + ex.Message);
         }
      }
   }

   #endregion

   #region 对象转byte

   /// <summary>
   /// 根据对象属性标记关联二进制字段
   /// </summary>
   /// <param name="list"></param>
   /// <param name="radioType">因为有些机型公用一套数据解析（保留属性） 需要使用radioType 指定</param>
   /// <param name="dataType">因为有些机型公用一套数据解析（保留属性） 需要使用radioType 指定</param>
   /// <param name="defineValue">Fill byte of unused bytes and empty slots.</param>
   /// <typeparam name="T"></typeparam>
   /// <returns></returns>
   public static byte[] ToByteArrayFromList<T>(this List<T> list, RadioTypeEnum? radioType = null,
      int? dataType = null, byte defineValue = 0xFF) where T : new()
   {
      //根据radioType DataType 查找对应的 ModelAttribute
      ByteModelAttribute? byteModelAttribute = null;
      // Encoding matches more strictly than decoding when both filters are given: the attribute's
      // DataType must be set and equal. Example: an attribute [RadioType=A] alone decodes for
      // (A,2) but is not found here, and the method returns null.
      if (dataType.HasValue && radioType.HasValue)
      {
         byteModelAttribute = typeof(T)
            .GetCustomAttributes<ByteModelAttribute>()
            .FirstOrDefault(l => l.RadioType.HasValue &&
                                 l.RadioType == radioType &&
                                 (l.DataType.HasValue && l.DataType == dataType));
      }
      else if (dataType.HasValue && radioType.HasValue == false)
      {
         byteModelAttribute = typeof(T)
            .GetCustomAttributes<ByteModelAttribute>()
            .FirstOrDefault(l => l.DataType.HasValue == false || l.DataType == dataType);
      }
      else if (dataType.HasValue == false && radioType.HasValue)
      {
         byteModelAttribute = typeof(T)
            .GetCustomAttributes<ByteModelAttribute>()
            .FirstOrDefault(l => l.RadioType.HasValue && l.RadioType == radioType);
      }
      else
      {
         byteModelAttribute = typeof(T)
            .GetCustomAttributes<ByteModelAttribute>()
            .FirstOrDefault();
      }
      // With no matching model attribute the method returns null, not an empty array.
      if (byteModelAttribute != null)
      {
         // Unused bytes and empty slots are left as defineValue (0xFF unless given).
         var byteArray = new byte[byteModelAttribute.ByteOverallLen];
         // The buffer is ByteOverallLen long. Slots for positions beyond the list, and slot bytes
         // that no field covers, keep the fill byte.
         new Span<byte>(byteArray).Fill(defineValue); // 初始化全部值都为FF 
         try
         {
            //设置有效item数量
            if (byteModelAttribute.ItemsValidCountStartIndex.HasValue)
            {
               // The count is written only when its field ends strictly before ByteOverallLen, the
               // same strict test the decoder uses.
               if (byteModelAttribute.ItemsValidCountByteLen.HasValue)
               {
                  if (byteModelAttribute.ItemsValidCountStartIndex.Value +
                      byteModelAttribute.ItemsValidCountByteLen.Value <
                      byteModelAttribute.ByteOverallLen)
                  {
                     //设置有效项数量
                     byte[] vlidCountBytes = BitConverter.GetBytes(list.Count);
                     // The count's 4 machine-order bytes are cut to the field length; bytes of a
                     // longer field keep the fill. Example on a little-endian machine: Count 300
                     // (0x012C) in a 1-byte field stores only 0x2C.
                     Array.Copy(vlidCountBytes, 0,
                        byteArray, byteModelAttribute.ItemsValidCountStartIndex.Value,
                        vlidCountBytes.Length > byteModelAttribute.ItemsValidCountByteLen.Value
                           ? byteModelAttribute.ItemsValidCountByteLen.Value
                           : vlidCountBytes.Length);
                  }
               }
            }

            //根据radioType或dataType筛选对应机型属性
            var properties = typeof(T).GetPropertiesWithAttribute<ByteFieldAttribute>().Where(l =>
               PropertyHasMatchingRadioType(l, radioType));
            // Here the property filter uses radioType only; dataType plays a part only when the
            // attribute is picked below.
            if (properties != null && properties.Any())
            {
               //遍历data数据
               for (int i = 0; i < list.Count; i++) //循环创建对象
               {
                  // The list is read in order, and position i chooses which slot is copied out as
                  // the starting bytes.
                  T data = list[i];
                  // A slot that starts past the end of the buffer is skipped. A slot that starts
                  // inside but runs past the end gives a shorter itemBytes, because Take stops at
                  // the end of the array.
                  if (byteArray.Length > byteModelAttribute.ItemStartIndex + i * (byteModelAttribute.ByteItemLen))
                  {
                     // Each item is encoded into a copy of its current slot, so bits not covered
                     // by a field keep the fill byte.
                     var itemBytes = byteArray.Skip(byteModelAttribute.ItemStartIndex +
                                                   i * (byteModelAttribute.ByteItemLen))
                        .Take(byteModelAttribute.ByteItemLen).ToArray();
                     // indexValue chooses where this item's bytes are copied back. It stays i
                     // unless an IsIndex property holds an int.
                     int indexValue = i;
                     //遍历所有属性与值
                     foreach (var property in properties)
                     {
                        //属性对应特性
                        var propertyAttribute = property.GetCustomAttributes<ByteFieldAttribute>()
                           .FirstOrDefault(l =>
                           {
                              // The attribute choice here does not check RadioType: the first
                              // attribute whose DataType matches, or that has no DataType (or when
                              // no dataType was requested), is used. With two attributes for
                              // different radio types, the first one's offsets apply.
                              return l.DataType.HasValue && dataType.HasValue
                                 ? (dataType.HasValue && l.DataType == dataType)
                                 : true;
                           });
                        if (propertyAttribute != null)
                        {
                           // The index is written straight into the buffer at ByteStartIndex + i *
                           // ByteLen, an entry chosen by list position i, not by the index value.
                           if (propertyAttribute.IsIndex)
                           {
                              var value = property.GetValue(data);
                              // A non-int or null index value writes nothing and leaves indexValue
                              // at i.
                              if (value != null && value is int intvalue)
                              {
                                 indexValue = intvalue;
                                 var bytedataTmp = BitConverter.GetBytes(intvalue);
                                 // At most 4 bytes of the int are copied; for a wider ByteLen the
                                 // remaining bytes keep the fill byte. Example: ByteLen 1 with
                                 // index 5 writes 05 on a little-endian machine.
                                 Array.Copy(bytedataTmp, 0, byteArray,
                                    propertyAttribute.ByteStartIndex + i * propertyAttribute.ByteLen,
                                    bytedataTmp.Length > propertyAttribute
                                       .ByteLen
                                       ? propertyAttribute
                                          .ByteLen
                                       : bytedataTmp.Length); // 不足补0
                              }
                           }
                           else
                           {
                              byte[] resultBytes;
                              // Dispatch is on the declared property type and uses exact type
                              // matches. A bool? property therefore falls to GetBytesFromValue,
                              // where a bool value matches no case and ByteLen zero bytes are
                              // written.
                              switch (property.PropertyType)
                              {
                                 case var type when type == typeof(string):
                                    // A null string reaches GetBytesFromString as null, and the
                                    // field is then zeroed rather than left at the fill byte.
                                    resultBytes = GetBytesFromString(itemBytes,
                                       property.GetValue(data)?.ToString(), propertyAttribute);
                                    break;
                                 case var type when type == typeof(bool):
                                    resultBytes = GetBytesFromBool(itemBytes, property.GetValue(data),
                                       propertyAttribute);
                                    break;
                                 case var type when type == typeof(byte[]):
                                    resultBytes = GetBytesFromByteArray(itemBytes, property.GetValue(data),
                                       propertyAttribute);
                                    break;
                                 case var type when type == typeof(List<int>):
                                    resultBytes = GetBytesFromList(itemBytes, property.GetValue(data),
                                       propertyAttribute);
                                    break;
                                 // Any other List<T> is encoded through the nested list encoder
                                 // for its element type, which must carry its own
                                 // ByteModelAttribute.
                                 case var type when type.IsGenericType &&
                                                    type.GetGenericTypeDefinition() == typeof(List<>):
                                    //务必注意一点：调用ByteFieldHelper.ToByteArrayFromList的T类型 要与对象的list类型T一致
                                    resultBytes = GetBytesFromNestedList(itemBytes, property.GetValue(data),
                                       type.GetGenericArguments()[0], propertyAttribute);
                                    break;
                                 default:
                                    // All other types go through GetBytesFromValue, which handles
                                    // numeric values and bit fields.
                                    resultBytes = GetBytesFromValue(itemBytes, property.GetValue(data),
                                       propertyAttribute);
                                    break;
                              }

                              // Every writer returns the same array it was given, so this
                              // assignment keeps itemBytes at the slot length, and later
                              // properties see the bytes earlier ones wrote.
                              itemBytes = resultBytes;
                              // 使用itemBytes 代替byteArray
                           }
                        }
                     }

                     // The slot goes back to position indexValue. If an index property moved it,
                     // slot i keeps the fill unless another item writes there. A target past the
                     // end of the buffer makes Array.Copy throw, and the call fails with the
                     // wrapped Exception.
                     Array.Copy(itemBytes, 0, byteArray,
                        byteModelAttribute.ItemStartIndex + indexValue * byteModelAttribute.ByteItemLen,
                        byteModelAttribute.ByteItemLen > itemBytes.Length
                           ? itemBytes.Length
                           : byteModelAttribute
                              .ByteItemLen); // 将数值拷贝给bytearray
                  }
               }
            }
         }
         catch (Exception ex)
         {
            // Failures surface as a plain Exception with the ToByteArrayFromList prefix and the
            // inner message only.
            throw new Exception("ToByteArrayFromList error: " + ex.Message);
         }

         // The full ByteOverallLen buffer is returned, including the fill in unused slots.
         return byteArray;
      }

      return null;
   }
   
   /// <summary>
   /// 根据对象属性标记关联二进制字段
   /// </summary>
   /// <param name="list">对象数据</param>
   /// <param name="MaxVaildIndex">索引最大值[用于多组对象之间区分]</param>
   /// <param name="radioType">因为有些机型公用一套数据解析（保留属性） 需要使用radioType 指定</param>
   /// <param name="dataType">因为有些机型公用一套数据解析（保留属性） 需要使用radioType 指定</param>
   /// <typeparam name="T"></typeparam>
   /// <returns></returns>
   public static byte[] ToValidByteArrayFromList<T>(this List<T> list, int MaxVaildIndex,RadioTypeEnum? radioType = null,
      int? dataType = null) where T : new()
   {
      //根据radioType DataType 查找对应的 ModelAttribute
      ByteModelAttribute? byteModelAttribute = null;
      // The model attribute is chosen with the same rules as in the list encoder above.
      if (dataType.HasValue && radioType.HasValue)
      {
         byteModelAttribute = typeof(T)
            .GetCustomAttributes<ByteModelAttribute>()
            .FirstOrDefault(l => l.RadioType.HasValue &&
                                 l.RadioType == radioType &&
                                 (l.DataType.HasValue && l.DataType == dataType));
      }
      else if (dataType.HasValue && radioType.HasValue == false)
      {
         byteModelAttribute = typeof(T)
            .GetCustomAttributes<ByteModelAttribute>()
            .FirstOrDefault(l => l.DataType.HasValue == false || l.DataType == dataType);
      }
      else if (dataType.HasValue == false && radioType.HasValue)
      {
         byteModelAttribute = typeof(T)
            .GetCustomAttributes<ByteModelAttribute>()
            .FirstOrDefault(l => l.RadioType.HasValue && l.RadioType == radioType);
      }
      else
      {
         byteModelAttribute = typeof(T)
            .GetCustomAttributes<ByteModelAttribute>()
            .FirstOrDefault();
      }
      // With no matching model attribute the result is null.
      if (byteModelAttribute != null)
      {
         //创建存储数组
         var byteArray = new byte[
            byteModelAttribute.ItemStartIndex+byteModelAttribute.ByteItemLen*MaxVaildIndex];
         // The buffer covers only the header and MaxVaildIndex slots. Example: ItemStartIndex 4,
         // ByteItemLen 10, MaxVaildIndex 3 gives 34 bytes. The fill is always 0xFF here.
         new Span<byte>(byteArray).Fill(0xFF); // 初始化全部值都为FF 
         try
         {
            //设置有效item数量
            if (byteModelAttribute.ItemsValidCountStartIndex.HasValue)
            {
               if (byteModelAttribute.ItemsValidCountByteLen.HasValue)
               {
                  // The count field is still tested against ByteOverallLen, not against the
                  // shorter buffer; if it lies past the end of that buffer, Array.Copy throws and
                  // the call fails with the wrapped Exception.
                  if (byteModelAttribute.ItemsValidCountStartIndex.Value +
                      byteModelAttribute.ItemsValidCountByteLen.Value <
                      byteModelAttribute.ByteOverallLen)
                  {
                     //设置有效项数量
                     byte[] vlidCountBytes = BitConverter.GetBytes(list.Count);
                     Array.Copy(vlidCountBytes, 0,
                        byteArray, byteModelAttribute.ItemsValidCountStartIndex.Value,
                        vlidCountBytes.Length > byteModelAttribute.ItemsValidCountByteLen.Value
                           ? byteModelAttribute.ItemsValidCountByteLen.Value
                           : vlidCountBytes.Length);
                  }
               }
            }

            //根据radioType或dataType筛选对应机型属性
            var properties = typeof(T).GetPropertiesWithAttribute<ByteFieldAttribute>().Where(l =>
               PropertyHasMatchingRadioType(l, radioType));
            if (properties != null && properties.Any())
            {
               //遍历data数据
               for (int i = 0; i < list.Count; i++) //循环创建对象
               {
                  T data = list[i];
                  // Items whose slot would start at or past the end of the buffer are skipped.
                  if (byteArray.Length > byteModelAttribute.ItemStartIndex + i * (byteModelAttribute.ByteItemLen))
                  {
                     var itemBytes = byteArray.Skip(byteModelAttribute.ItemStartIndex +
                                                   i * (byteModelAttribute.ByteItemLen))
                        .Take(byteModelAttribute.ByteItemLen).ToArray();
                     // As in the list encoder, an IsIndex property decides which slot the item
                     // lands in; an index at or above MaxVaildIndex points past the buffer, and
                     // the copy at the end then throws.
                     int indexValue = i;
                     //遍历所有属性与值
                     foreach (var property in properties)
                     {
                        //属性对应特性
                        var propertyAttribute = property.GetCustomAttributes<ByteFieldAttribute>()
                           .FirstOrDefault(l =>
                           {
                              // The field attribute is chosen as in the list encoder: by DataType
                              // only, with no RadioType check.
                              return l.DataType.HasValue && dataType.HasValue
                                 ? (dataType.HasValue && l.DataType == dataType)
                                 : true;
                           });
                        if (propertyAttribute != null)
                        {
                           if (propertyAttribute.IsIndex)
                           {
                              var value = property.GetValue(data);
                              if (value != null && value is int intvalue)
                              {
                                 indexValue = intvalue;
                                 var bytedataTmp = BitConverter.GetBytes(intvalue);
                                 // Index values are written to the entry for list position i and
                                 // cut to ByteLen.
                                 Array.Copy(bytedataTmp, 0, byteArray,
                                    propertyAttribute.ByteStartIndex + i * propertyAttribute.ByteLen,
                                    bytedataTmp.Length > propertyAttribute
                                       .ByteLen
                                       ? propertyAttribute
                                          .ByteLen
                                       : bytedataTmp.Length); // 不足补0
                              }
                           }
                           else
                           {
                              byte[] resultBytes;
                              // Type dispatch matches the list encoder, including nested List<T>
                              // properties.
                              switch (property.PropertyType)
                              {
                                 case var type when type == typeof(string):
                                    resultBytes = GetBytesFromString(itemBytes,
                                       property.GetValue(data)?.ToString(), propertyAttribute);
                                    break;
                                 case var type when type == typeof(bool):
                                    resultBytes = GetBytesFromBool(itemBytes, property.GetValue(data),
                                       propertyAttribute);
                                    break;
                                 case var type when type == typeof(byte[]):
                                    resultBytes = GetBytesFromByteArray(itemBytes, property.GetValue(data),
                                       propertyAttribute);
                                    break;
                                 case var type when type == typeof(List<int>):
                                    resultBytes = GetBytesFromList(itemBytes, property.GetValue(data),
                                       propertyAttribute);
                                    break;
                                 case var type when type.IsGenericType &&
                                                    type.GetGenericTypeDefinition() == typeof(List<>):
                                    //务必注意一点：调用ByteFieldHelper.ToByteArrayFromList的T类型 要与对象的list类型T一致
                                    resultBytes = GetBytesFromNestedList(itemBytes, property.GetValue(data),
                                       type.GetGenericArguments()[0], propertyAttribute);
                                    break;
                                 default:
                                    resultBytes = GetBytesFromValue(itemBytes, property.GetValue(data),
                                       propertyAttribute);
                                    break;
                              }

                              // The writers return itemBytes itself, so the slot keeps its length.
                              itemBytes = resultBytes;
                              // 使用itemBytes 代替byteArray
                           }
                        }
                     }

                     // The slot is copied back at indexValue, and the copy is cut to the slot
                     // length.
                     Array.Copy(itemBytes, 0, byteArray,
                        byteModelAttribute.ItemStartIndex + indexValue * byteModelAttribute.ByteItemLen,
                        byteModelAttribute.ByteItemLen > itemBytes.Length
                           ? itemBytes.Length
                           : byteModelAttribute
                              .ByteItemLen); // 将数值拷贝给bytearray
                  }
               }
            }
         }
         catch (Exception ex)
         {
            // This method uses the same message prefix as ToByteArrayFromList.
            throw new Exception("ToByteArrayFromList error: " + ex.Message);
         }

         return byteArray;
      }

      return null;
   }

   
   /// <summary>
   /// 指定bytearray长度 
   /// </summary>
   /// <param name="list"></param>
   /// <param name="bytelen"></param>
   /// <param name="radioType">因为有些机型公用一套数据解析（保留属性） 需要使用radioType 指定</param>
   /// <param name="dataType">因为有些机型公用一套数据解析（保留属性） 需要使用radioType 指定</param>
   /// <typeparam name="T"></typeparam>
   /// <returns></returns>
   public static byte[] ToByteArrayFromList<T>(this List<T> list, int bytelen, RadioTypeEnum? radioType = null,
      int? dataType = null) where T : new()
   {
      // The length-fixed overload checks list for null up front.
      ArgumentNullException.ThrowIfNull(list);
      // The buffer is sized by the caller and filled with 0xFF before any attribute is looked up.
      // A negative bytelen fails here, outside the try.
      var byteArray = new byte[bytelen];
      new Span<byte>(byteArray).Fill(0xFF);
      //根据radioType DataType 查找对应的 ModelAttribute
      ByteModelAttribute? byteModelAttribute = null;
      if (dataType.HasValue && radioType.HasValue)
      {
         byteModelAttribute = typeof(T)
            .GetCustomAttributes<ByteModelAttribute>()
            .FirstOrDefault(l => l.RadioType.HasValue &&
                                 l.RadioType == radioType &&
                                 (l.DataType.HasValue && l.DataType == dataType));
      }
      else if (dataType.HasValue && radioType.HasValue == false)
      {
         // With only dataType, this overload needs an attribute whose DataType is set and equal;
         // an attribute without a DataType does not match.
         byteModelAttribute = typeof(T)
            .GetCustomAttributes<ByteModelAttribute>()
            .FirstOrDefault(l => l.DataType.HasValue && l.DataType == dataType);
      }
      else if (dataType.HasValue == false && radioType.HasValue)
      {
         byteModelAttribute = typeof(T)
            .GetCustomAttributes<ByteModelAttribute>()
            .FirstOrDefault(l => l.RadioType.HasValue && l.RadioType == radioType);
      }
      else
      {
         byteModelAttribute = typeof(T)
            .GetCustomAttributes<ByteModelAttribute>()
            .FirstOrDefault();
      }

      // Only ByteItemLen is taken from the model attribute; ItemStartIndex and the count field are
      // not used, so nothing but item data is written.
      if (byteModelAttribute != null)
      {
         try
         {
            //根据radioType或dataType筛选对应机型属性
            var properties = typeof(T).GetPropertiesWithAttribute<ByteFieldAttribute>().Where(l =>
               PropertyHasMatchingRadioType(l, radioType));
            if (properties != null && properties.Any())
            {
               //遍历data数据
               for (int i = 0; i < list.Count; i++) //循环创建对象
               {
                  T data = list[i];
                  // Items are packed from offset 0. Example: ByteItemLen 6 and bytelen 20 put
                  // items at 0, 6, 12 and 18; the fourth slot gets only 2 bytes, and a fifth item
                  // is skipped.
                  if (byteArray.Length > i * (byteModelAttribute.ByteItemLen))
                  {
                     var itemBytes = byteArray.Skip(i * (byteModelAttribute.ByteItemLen))
                        .Take(byteModelAttribute.ByteItemLen).ToArray();
                     //遍历所有属性与值
                     foreach (var property in properties)
                     {
                        //属性对应特性
                        var propertyAttribute = property.GetCustomAttributes<ByteFieldAttribute>()
                           .FirstOrDefault(l =>
                           {
                              // The field attribute is chosen by DataType only, as in the other
                              // list encoders.
                              return l.DataType.HasValue && dataType.HasValue
                                 ? (dataType.HasValue && l.DataType == dataType)
                                 : true;
                           });
                        // There is no IsIndex branch here: an index property is encoded like any
                        // other field inside its slot, and each item always goes to slot i.
                        if (propertyAttribute != null)
                        {
                           byte[] resultBytes;
                           // This switch has no nested List<T> case; such properties fall to
                           // GetBytesFromValue, which writes ByteLen zero bytes for them.
                           switch (property.PropertyType)
                           {
                              case var type when type == typeof(string):
                                 resultBytes = GetBytesFromString(itemBytes,
                                    property.GetValue(data)?.ToString(), propertyAttribute);
                                 break;
                              case var type when type == typeof(bool):
                                 resultBytes = GetBytesFromBool(itemBytes, property.GetValue(data),
                                    propertyAttribute);
                                 break;
                              case var type when type == typeof(byte[]):
                                 resultBytes = GetBytesFromByteArray(itemBytes, property.GetValue(data),
                                    propertyAttribute);
                                 break;
                              case var type when type == typeof(List<int>):
                                 resultBytes = GetBytesFromList(itemBytes, property.GetValue(data),
                                    propertyAttribute);
                                 break;
                              default:
                                 resultBytes = GetBytesFromValue(itemBytes, property.GetValue(data),
                                    propertyAttribute);
                                 break;
                           }

                           itemBytes = resultBytes;
                           // 使用itemBytes 代替byteArray
                        }
                     }

                     // The slot is copied back at position i, and the copy is cut to the slot
                     // length.
                     Array.Copy(itemBytes, 0, byteArray, i * byteModelAttribute.ByteItemLen,
                        byteModelAttribute.ByteItemLen > itemBytes.Length
                           ? itemBytes.Length
                           : byteModelAttribute
                              .ByteItemLen); // 将数值拷贝给bytearray
                  }
               }
            }
         }
         catch (Exception ex)
         {
            // Failures are wrapped with the same prefix as the other list encoders.
            throw new Exception("ToByteArrayFromList error: " + ex.Message);
         }

         return byteArray;
      }

      return null;
   }
   
   /// <summary>
   /// 根据模型属性标记生成byte 数据
   /// </summary>
   /// <param name="model"></param>
   /// <param name="radioType"></param>
   /// <param name="dataType"></param>
   /// <typeparam name="T"></typeparam>
   /// <returns></returns>
   public static byte[] ToByteArrayByModel<T>(this T model, RadioTypeEnum? radioType = null,
      int? dataType = null) where T : new()
   {
      ByteModelAttribute? byteModelAttribute = null;
      // The model attribute is chosen with the same rules as in the length-fixed list encoder.
      if (dataType.HasValue && radioType.HasValue)
      {
         byteModelAttribute = typeof(T)
            .GetCustomAttributes<ByteModelAttribute>()
            .FirstOrDefault(l => l.RadioType.HasValue &&
                                 l.RadioType == radioType &&
                                 (l.DataType.HasValue && l.DataType == dataType));
      }
      else if (dataType.HasValue && radioType.HasValue == false)
      {
         byteModelAttribute = typeof(T)
            .GetCustomAttributes<ByteModelAttribute>()
            .FirstOrDefault(l => l.DataType.HasValue && l.DataType == dataType);
      }
      else if (dataType.HasValue == false && radioType.HasValue)
      {
         byteModelAttribute = typeof(T)
            .GetCustomAttributes<ByteModelAttribute>()
            .FirstOrDefault(l => l.RadioType.HasValue && l.RadioType == radioType);
      }
      else
      {
         byteModelAttribute = typeof(T)
            .GetCustomAttributes<ByteModelAttribute>()
            .FirstOrDefault();
      }

      if (byteModelAttribute != null)
      {
         // This buffer is not filled, so bytes that no field covers stay 0, unlike the 0xFF of the
         // list encoders.
         var byteData = new byte[byteModelAttribute.ByteOverallLen];
         // 根据radioType或dataType筛选对应机型属性
         var properties = typeof(T).GetPropertiesWithAttribute<ByteFieldAttribute>().Where(l =>
            PropertyHasMatchingRadioType(l, radioType));
         if (properties != null && properties.Any())
         {
            foreach (var property in properties)
            {
               //属性对应特性
               var propertyAttribute = property.GetCustomAttributes<ByteFieldAttribute>().FirstOrDefault(l =>
               {
                  return l.DataType.HasValue && dataType.HasValue
                     ? (dataType.HasValue && l.DataType == dataType)
                     : true;
               });
               // Index properties are skipped; only plain fields are written, at offsets relative
               // to the start of the buffer.
               if (propertyAttribute != null && propertyAttribute.IsIndex == false)
               {
                  byte[] resultBytes;
                  // As in the length-fixed overload, there is no nested List<T> case here.
                  switch (property.PropertyType)
                  {
                     case var type when type == typeof(string):
                        resultBytes = GetBytesFromString(byteData,
                           property.GetValue(model)?.ToString(), propertyAttribute);
                        break;
                     case var type when type == typeof(bool):
                        resultBytes = GetBytesFromBool(byteData, property.GetValue(model),
                           propertyAttribute);
                        break;
                     case var type when type == typeof(byte[]):
                        resultBytes = GetBytesFromByteArray(byteData, property.GetValue(model),
                           propertyAttribute);
                        break;
                     case var type when type == typeof(List<int>):
                        resultBytes = GetBytesFromList(byteData, property.GetValue(model),
                           propertyAttribute);
                        break;
                     default:
                        resultBytes = GetBytesFromValue(byteData, property.GetValue(model),
                           propertyAttribute);
                        break;
                  }

                  // The same buffer is returned by each writer, so the fields build up in place.
                  byteData = resultBytes;
               }
            }
         }

         return byteData;
      }

      // With no matching model attribute the result is null.
      return null;
   }


   #region 特性转值

   /// <summary>
   /// 特性字节转int  支持逆值
   /// </summary>
   /// <param name="byteArray"></param>
   /// <param name="attribute"></param>
   /// <returns></returns>
   private static object GetValueByByte(byte[] byteArray, ByteFieldAttribute attribute, Type targetType)
   {
      // A field that does not fit yields null, and the property then keeps its value.
      if ((attribute.ByteStartIndex + attribute.ByteLen) <= byteArray.Length)
      {
         // Bit mode needs both bit settings, with BitLen above zero; BitStartPosition 0 is
         // allowed.
         if (attribute.BitStartPosition != null && attribute.BitLen != null &&
             attribute.BitStartPosition >= 0 &&
             attribute.BitLen > 0)
         {
            // In bit mode an unset IsLittleEndian counts as little-endian; in byte mode only an
            // explicit false reverses the bytes, so both modes treat unset as little-endian.
            ulong bytes = GetValueByBit(byteArray, attribute.ByteStartIndex, attribute.ByteLen,
               attribute.BitStartPosition.Value,
               attribute.BitLen.Value, attribute.IsLittleEndian ?? true);
            // Convert.ToInt32 and the other narrowing conversions throw OverflowException when the
            // bit value does not fit. Example: a 32-bit field holding 0xFFFFFFFF cannot become an
            // int, and SetPropertyValue wraps the exception.
            if (targetType == typeof(int) || targetType == typeof(int?))
            {
               return Convert.ToInt32(bytes);
            }
            else if (targetType == typeof(uint) || targetType == typeof(uint?))
            {
               return Convert.ToUInt32(bytes);
            }
            else if (targetType == typeof(short) || targetType == typeof(short?))
            {
               return Convert.ToInt16(bytes);
            }
            else if (targetType == typeof(ushort) || targetType == typeof(ushort?))
            {
               return Convert.ToUInt16(bytes);
            }
            else if (targetType == typeof(long) || targetType == typeof(long?))
            {
               return Convert.ToInt64(bytes);
            }
            else if (targetType == typeof(ulong) || targetType == typeof(ulong?))
            {
               return Convert.ToUInt64(bytes);
            }
            else if (targetType == typeof(float) || targetType == typeof(float?))
            {
               // In bit mode float, double and decimal are numeric conversions: a bit value of 3
               // gives 3.0.
               return Convert.ToSingle(bytes);
            }
            else if (targetType == typeof(double) || targetType == typeof(double?))
            {
               return Convert.ToDouble(bytes);
            }
            else if (targetType == typeof(decimal) || targetType == typeof(decimal?))
            {
               return Convert.ToDecimal(bytes);
            }
            else if (targetType == typeof(bool) || targetType == typeof(bool?))
            {
               // Any nonzero bit value gives true. Types not listed, such as byte or an enum, fall
               // through to null.
               return Convert.ToBoolean(bytes);
            }
         }
         else
         {
            // Big-endian fields are reversed so that BitConverter, which uses machine order, reads
            // them. Example on a little-endian machine: 01 02 big-endian becomes 02 01, is padded
            // to 02 01 00 00, and reads as 258.
            var data = byteArray.Skip(attribute.ByteStartIndex).Take(attribute.ByteLen).ToArray();
            if (attribute.IsLittleEndian == false)
            {
               Array.Reverse(data);
            }
            if (targetType == typeof(int) || targetType == typeof(int?))
            {
               // Padding zero-extends, so a 2-byte FF FF read as int gives 65535, not -1; fields
               // longer than 4 bytes are cut to their first 4.
               return BitConverter.ToInt32(data.ToNumByByteLen(4));
            }
            else if (targetType == typeof(uint) || targetType == typeof(uint?))
            {
               return BitConverter.ToUInt32(data.ToNumByByteLen(4));
            }
            else if (targetType == typeof(short) || targetType == typeof(short?))
            {
               return BitConverter.ToInt16(data.ToNumByByteLen(2));
            }
            else if (targetType == typeof(ushort) || targetType == typeof(ushort?))
            {
               return BitConverter.ToUInt16(data.ToNumByByteLen(2));
            }
            else if (targetType == typeof(long) || targetType == typeof(long?))
            {
               return BitConverter.ToInt64(data.ToNumByByteLen(8));
            }
            else if (targetType == typeof(ulong) || targetType == typeof(ulong?))
            {
               return BitConverter.ToUInt64(data.ToNumByByteLen(8));
            }
            else if (targetType == typeof(float) || targetType == typeof(float?))
            {
               // Float fields hold the float bits; double fields up to 4 bytes are read as int
               // bytes and converted numerically, which matches ToIntByteByDouble.
               return BitConverter.ToSingle(data.ToNumByByteLen(4));
            }
            else if (targetType == typeof(double) || targetType == typeof(double?))
            {
               // Fields of up to 4 bytes are read as a signed int and converted, so 0A 00 00 00
               // gives 10.0; longer fields are read as an unsigned 64-bit integer and converted
               // numerically.
               return attribute.ByteLen <= 4
                  ? (double)BitConverter.ToInt32(data.ToNumByByteLen(4))
                  : (double)BitConverter.ToUInt64(data.ToNumByByteLen(8));
            }
            else if (targetType == typeof(bool) || targetType == typeof(bool?))
            {
               // Only nullable bools reach this point, because bool properties go to
               // GetboolValueByByte; the first byte decides, and nonzero means true. Byte mode has
               // no decimal case, so decimal properties get null.
               return BitConverter.ToBoolean(data.ToNumByByteLen(1));
            }
         }
      }
      return null;
   }

   /// <summary>
   /// 特性字节转bool
   /// </summary>
   /// <param name="byteArray"></param>
   /// <param name="attribute"></param>
   /// <returns></returns>
   private static object GetboolValueByByte(byte[] byteArray, ByteFieldAttribute attribute)
   {
      if ((attribute.ByteStartIndex + attribute.ByteLen) <= byteArray.Length)
      {
         if (attribute.BitStartPosition != null && attribute.BitLen != null &&
             attribute.BitStartPosition >= 0 &&
             attribute.BitLen > 0)
         {
            ulong bytes = GetValueByBit(byteArray, attribute.ByteStartIndex, attribute.ByteLen,
               attribute.BitStartPosition.Value,
               attribute.BitLen.Value, attribute.IsLittleEndian ?? true);
            // Any nonzero bit value counts as true, and IsNegateValue flips it. Example: a 2-bit
            // field holding 2 gives true, or false when negated.
            return attribute.IsNegateValue == true ? bytes < 1 : bytes >= 1;
         }
         else
         {
            var data = byteArray.Skip(attribute.ByteStartIndex).Take(attribute.ByteLen)
               .ToArray();
            // Only the first byte of the field decides the value in byte mode, whatever ByteLen
            // is.
            return attribute.IsNegateValue == true ? !BitConverter.ToBoolean(data, 0) : BitConverter.ToBoolean(data, 0);
         }
      }

      return null;
   }

   /// <summary>
   /// 特性字节转byteArray
   /// </summary>
   /// <param name="byteArray"></param>
   /// <param name="attribute"></param>
   /// <returns></returns>
   private static byte[] GetBytesByByte(byte[] byteArray, ByteFieldAttribute attribute)
   {
      // The field bytes are copied into a new array; a field that does not fit gives null, and the
      // property is left alone.
      if ((attribute.ByteStartIndex + attribute.ByteLen) <= byteArray.Length)
      {
         return byteArray.Skip(attribute.ByteStartIndex).Take(attribute.ByteLen)
            .ToArray();
      }

      return null;
   }

   /// <summary>
   /// 特性字节转 intList
   /// </summary>
   /// <param name="byteArray"></param>
   /// <param name="attribute"></param>
   /// <returns></returns>
   private static List<int>? GetintListByByte(byte[] byteArray, ByteFieldAttribute attribute)
   {
      // Returns an empty list rather than null when the conditions below fail, so the property is
      // overwritten with an empty list.
      var data = new List<int>();
      if (attribute.ByteStartIndex + attribute.ByteLen <= byteArray.Length)
      {
         // Needs ItemLen, with ByteLen strictly larger than ItemLen, and IsArray. Example: ByteLen
         // 4 with ItemLen 4 gives an empty list.
         if ((attribute.ItemLen != null && attribute.ByteLen > attribute.ItemLen.Value))
         {
            if (attribute.IsArray)
            {
               var datalist = byteArray.AsSpan(attribute.ByteStartIndex, attribute.ByteLen);
               // The item count is ByteLen / ItemLen with the remainder dropped. Example: ByteLen
               // 10 and ItemLen 3 give 3 items, and the last byte is ignored.
               int arrayLen = attribute.ByteLen / attribute.ItemLen.Value;
               //转4节字节
               for (int i = 0; i < arrayLen; i++)
               {
                  var tempdata = datalist.Slice(i * attribute.ItemLen.Value, attribute.ItemLen.Value);
                  //4字节转换
                  if (tempdata.Length < 4)
                  {
                     // Short items are zero-padded to 4 bytes, so on a little-endian machine a
                     // 2-byte FF FF gives 65535. IsLittleEndian is not consulted, and items longer
                     // than 4 bytes are read from their first 4.
                     tempdata = tempdata.ToArray().Concat(new byte[4 - tempdata.Length]).ToArray();
                  }

                  var value = BitConverter.ToInt32(tempdata);
                  data.Add(value);
               }
            }
         }
      }

      return data;
   }

   /// <summary>
   /// 获取值通过bit
   /// </summary>
   /// <param name="byteArray"></param>
   /// <param name="byteStartIndex">字节起始位置</param>
   /// <param name="byteLen">字节长度</param>
   /// <param name="bitStartPosition"></param>
   /// <param name="bitLen"></param>
   /// <param name="littleEndian">数据高位在前还是低位在前</param>
   /// <returns></returns>
   private static ulong GetValueByBit(byte[] byteArray, int byteStartIndex, int byteLen, int bitStartPosition,
      int bitLen, bool littleEndian = true)
   {
      //bit操作核心算法
      ulong result = 0;
      // The end bit is inclusive. Example: start 3 with length 4 ends at bit 6.
      var endBitPosition = bitStartPosition + bitLen - 1;
      var bitoverallLen = byteLen * 8;
      // Bit positions are checked against the field's own ByteLen * 8 bits. Example: ByteLen 1,
      // start 6, length 3 ends at bit 8 and throws.
      if (bitStartPosition < 0 || endBitPosition >= bitoverallLen)
      {
         throw new ArgumentOutOfRangeException("Bit positions are out of bounds");
      }

      // The absolute index of the first byte holding the field. Example: ByteStartIndex 10 with
      // bit start 11 gives byte 11, at bit offset 3 within it.
      int byteStartIndexTmp = byteStartIndex + bitStartPosition / 8;
      int endByteIndex = endBitPosition / 8;
      endByteIndex = endByteIndex >= byteLen ? byteStartIndex + byteLen - 1 : byteStartIndex + endByteIndex;
      int startBitIndex = bitStartPosition % 8;
      int endBitIndex = endBitPosition % 8;
      //顺序提取byte组合 
      //只在一个字节中
      if (byteStartIndexTmp == endByteIndex && littleEndian)
      {
         byte datatemple = byteArray[byteStartIndexTmp];
         byte mask = (byte)((1 << (endBitIndex - startBitIndex + 1)) - 1);
         // Single-byte little-endian case: shift, then mask. Example: byte 0xB4 with start 2 and
         // length 3 gives (0xB4 >> 2) & 0x07 = 5.
         result = (ulong)((datatemple >> startBitIndex) & mask);
         return result;
      }
      else if (byteStartIndexTmp == endByteIndex)
      {
         // For big-endian the byte is counted from the end of the field: with ByteStartIndex 0,
         // ByteLen 2 and bitStartPosition 3 this reads byte 1, while bitStartPosition 8 reads
         // byte 0.
         int indextmp = startBitIndex > 0
            ? byteStartIndex + byteLen - bitStartPosition / 8 - 1
            : byteStartIndex + byteLen - bitStartPosition / 8 - 1;
         byte datatemple = byteArray[indextmp];
         byte mask = (byte)((1 << (endBitIndex - startBitIndex + 1)) - 1);
         // Same shift and mask as the little-endian single-byte case; only the choice of byte
         // differs.
         result = (ulong)((datatemple >> startBitIndex) & mask);
      }
      //从低位到高位组合
      else if (littleEndian)
      {
         ulong combinedValue = 0;
         //提取高低位byte到一个ulong中 从低位到高位
         for (int i = 0; i <= endByteIndex - byteStartIndexTmp; i++)
         {
            // Bytes are combined with the first one lowest. Example: bytes 0x34, 0x12 with start
            // bit 4 and length 8 give 0x1234 >> 4 = 0x123, masked to 0x23.
            combinedValue |= (ulong)byteArray[byteStartIndexTmp + i] << (i * 8);
         }

         // The mask keeps bitLen low bits, all 64 when bitLen is 64 or more. Example: bitLen 12
         // gives 0xFFF.
         ulong mask = (ulong)((bitLen >= 64) ? ~0L : ((1L << bitLen) - 1)); // 创建一个掩码来提取目标位
         // combinedValue starts at byte byteStartIndexTmp, so the shift uses the bit offset inside
         // that byte.
         result = (combinedValue >> startBitIndex) & mask;
      }
      //从高位到低位组合
      else
      {
         ulong combinedValue = 0;
         //提取高低位byte到一个ulong中 从高位到低位
         for (int i = 0; i <= endByteIndex - byteStartIndexTmp; i++)
         {
            // Bytes are combined with the first one highest, and the result is shifted by the
            // whole bitStartPosition. Example with a start below 8: bytes 0x12, 0x34 with start 4
            // and length 8 give 0x1234 >> 4 masked to 0x23.
            combinedValue = (combinedValue << 8) | byteArray[byteStartIndexTmp + i];
         }

         ulong mask = (ulong)((bitLen >= 64) ? ~0L : ((1L << bitLen) - 1)); // 创建一个掩码来提取目标位
         result = (combinedValue >> bitStartPosition) & mask;
      }

      return result;
   }

   /// <summary>
   /// 自动匹配编号转换
   /// </summary>
   /// <param name="byteArray"></param>
   /// <param name="attribute"></param>
   /// <returns></returns>
   private static string GetStringValueByByte(byte[] byteArray, ByteFieldAttribute attribute)
   {
      if (attribute.ByteStartIndex + attribute.ByteLen <= byteArray.Length)
      {
         // The field bytes are decoded with the declared encoding; an encoding not listed gives
         // null, which becomes an empty string below.
         var data = byteArray.Skip(attribute.ByteStartIndex).Take(attribute.ByteLen).ToArray();
         string? str = attribute.Encoding switch
         {
            EncodingType.ASCII => data.GetAsciiStrByBytes(),
            EncodingType.UTF8 => data.GetStringByUTF8En(),
            EncodingType.UTF32 => data.GetStringByUTF32En(),
            EncodingType.GB2312 => data.GetStringByGB2312En(),
            EncodingType.HEX => data.BytesToHexStr(),
            _ => null
         };
         // Control characters are dropped, which includes the NUL used as padding, so "AB\0\0"
         // comes back as "AB".
         if (!string.IsNullOrEmpty(str))
         {
            // 只保留字母、数字、符号和可见字符，去掉不可见字符
            return new string(str.Where(c => !char.IsControl(c)).ToArray());
         }
         else
         {
            // An empty decode still overwrites the property with ""; only a field that does not
            // fit returns null and leaves the property unchanged.
            return "";
         }
      }

      return null;
   }

   #endregion

   #region 特性设置 对应属性类型值设置为 byte

   /// <summary>
   /// 特性设值 字节uint  
   ///  需要处理 父级和 子集
   /// </summary>
   /// <param name="byteArys"></param>
   /// <param name="value"></param>
   /// <param name="attribute"></param>
   /// <returns></returns>
   private static byte[] GetBytesFromString(byte[] byteArys, string value, ByteFieldAttribute attribute)
   {
      // A zeroed buffer of ByteLen bytes, so any bytes the encoded text does not reach are written
      // as zeros.
      var byteArray = new byte[attribute.ByteLen];
      if (string.IsNullOrEmpty(value))
      {
         // A null or empty string zeroes the whole field. There is no bounds check here, so a
         // field past the end of the array makes Array.Copy throw, and the caller's wrapper
         // reports it.
         Array.Copy(byteArray, 0,
            byteArys, attribute.ByteStartIndex,
            byteArray.Length);
         return byteArys;
      }
      else
      {
         // Whatever the encoder returns is cut to ByteLen; an encoding not listed writes zeros.
         byte[] resultBytes = value switch
         {
            _ when attribute.Encoding == EncodingType.ASCII => value.GetAsciiBytesByStr(attribute.ByteLen),
            _ when attribute.Encoding == EncodingType.UTF8 => value.GetBytesByUTF8En(attribute.ByteLen),
            _ when attribute.Encoding == EncodingType.UTF32 => value.GetBytesByUTF32En(attribute.ByteLen),
            _ when attribute.Encoding == EncodingType.GB2312 => value.GetBytesByGB2312En(attribute.ByteLen),
            _ when attribute.Encoding == EncodingType.HEX => DataConvertUtil.HexStrTobyte(value,
               attribute.ByteLen),
            _ => new byte[attribute.ByteLen]
         };
         Array.Copy(resultBytes, 0,
            byteArray, 0,
            resultBytes.Length > byteArray.Length ? byteArray.Length : resultBytes.Length);
         Array.Copy(byteArray, 0,
            byteArys, attribute.ByteStartIndex,
            byteArray.Length);
         return byteArys;
      }
      
   }

   /// <summary>
   /// 设置bool值
   /// </summary>
   /// <param name="byteArys"></param>
   /// <param name="value"></param>
   /// <param name="attribute"></param>
   /// <returns></returns>
   private static byte[] GetBytesFromBool(byte[] byteArys, object value, ByteFieldAttribute attribute)
   {
      if (value is bool boolVal)
      {
         // Negation is applied before writing, the reverse of GetboolValueByByte, so a negated
         // field round-trips.
         boolVal = attribute.IsNegateValue == true ? !boolVal : boolVal;
         var datatemp = boolVal == true ? (byte)1 : (byte)0;
         // Bit mode here only checks that both bit settings are present, not their ranges.
         if (attribute.BitStartPosition != null && attribute.BitLen != null)
         {
            //检查并赋值对应 bytebit位 若0和1在尾值时
            if (attribute.ByteLen > 1)
            {
               // Wider fields go through SetValueByBytes with a single source byte; when the bit
               // range spans two bytes, only the first target byte receives a value.
               SetValueByBytes(byteArys, new byte[] { datatemp }, attribute);
            }
            else
            {
               // A single-byte field gets its bits set in place, with the end bit passed before
               // the start bit, the same order SetValueByBytes uses.
               byteArys[attribute.ByteStartIndex] = DataConvertUtil.SetBits(
                  byteArys[attribute.ByteStartIndex],
                  attribute.BitStartPosition.Value + attribute.BitLen.Value - 1, attribute.BitStartPosition.Value,
                  datatemp);
            }
         }
         else
         {
            // Without bit settings, only the first byte of the field is written, and any further
            // bytes keep their content.
            byteArys[attribute.ByteStartIndex] = datatemp;
         }
      }

      return byteArys;
   }

   /// <summary>
   /// 特性字节转byteArray
   /// </summary>
   /// <param name="byteArys"></param>
   /// <param name="value"></param>
   /// <param name="attribute"></param>
   /// <returns></returns>
   private static byte[] GetBytesFromByteArray(byte[] byteArys, object value, ByteFieldAttribute attribute)
   {
      // A null array leaves the field as it was. A shorter array overwrites only its own length,
      // and a longer one is cut to ByteLen.
      if (value is byte[] ByteArrayVal)
      {
         Array.Copy(ByteArrayVal, 0, byteArys, attribute.ByteStartIndex,
            ByteArrayVal.Length > attribute.ByteLen ? attribute.ByteLen : ByteArrayVal.Length);
      }

      return byteArys;
   }

   /// <summary>
   /// intList 值赋值
   /// </summary>
   /// <param name="byteArys"></param>
   /// <param name="value"></param>
   /// <param name="attribute"></param>
   /// <returns></returns>
   private static byte[] GetBytesFromList(byte[] byteArys, object value, ByteFieldAttribute attribute)
   {
      if (value is List<int> listVal)
      {
         // Each int gives 4 machine-order bytes, cut to ItemLen, at ByteStartIndex + i * ItemLen.
         // Example on a little-endian machine: ItemLen 2 with [1, 300] from offset 4 writes 01 00
         // 2C 01.
         for (int i = 0; i < listVal.Count; i++)
         {
            var bytetemp = BitConverter.GetBytes(listVal[i]);
            if (attribute.ItemLen.HasValue)
            {
               // Writing is bounded by the array length, not by ByteLen, and needs ItemLen; if an
               // item starts inside the array but ends past it, Array.Copy throws.
               if (byteArys.Length > attribute.ByteStartIndex + i * attribute.ItemLen.Value)
               {
                  Array.Copy(bytetemp, 0,
                     byteArys, attribute.ByteStartIndex + i * attribute.ItemLen.Value,
                     bytetemp.Length > attribute.ItemLen.Value
                        ? attribute.ItemLen.Value
                        : bytetemp.Length);
               }
            }
         }
      }

      return byteArys;
   }

   /// <summary>
   /// 反射调用泛型解析
   /// </summary>
   /// <param name="list"></param>
   /// <param name="elementType"></param>
   /// <returns></returns>
   private static byte[] InvokeGenericGetBytesFromList(object list, Type elementType)
   {
      // This picks the public ToByteArrayFromList without a fixed length (radioType second) to
      // encode nested lists, with the default fill byte.
      var method = typeof(ByteFieldHelper)
         .GetMethods(BindingFlags.Public | BindingFlags.Static)
         .FirstOrDefault(m => m.Name == nameof(ToByteArrayFromList) && m.GetParameters()[1].ParameterType == typeof(RadioTypeEnum?))
         ?.MakeGenericMethod(elementType);
      // The nested call passes null for both radioType and dataType, so the element type's first
      // ByteModelAttribute is used, and Type.Missing keeps the 0xFF fill. A null result comes from
      // an element type without a model attribute or from the method not being found. Errors
      // arrive wrapped in TargetInvocationException.
      return (byte[]?)method?.Invoke(null, new object[] { list, null, null, Type.Missing });
   }

   /// <summary>
   /// Encodes a nested list and copies it into the field's bytes, cut to the field's length. A
   /// list that can't be encoded leaves the field as it was.
   /// </summary>
   private static byte[] GetBytesFromNestedList(byte[] byteArys, object list, Type elementType, ByteFieldAttribute attribute)
   {
      // The nested result is the element type's ByteOverallLen bytes, and it is cut to this
      // field's ByteLen.
      var nestedBytes = InvokeGenericGetBytesFromList(list, elementType);
      if (nestedBytes != null)
      {
         Array.Copy(nestedBytes, 0, byteArys, attribute.ByteStartIndex,
            nestedBytes.Length > attribute.ByteLen ? attribute.ByteLen : nestedBytes.Length);
      }
      return byteArys;
   }

   /// <summary>
   /// 特性字节转value byte[]  long float double
   /// </summary>
   /// <param name="byteArys"></param>
   /// <param name="value"></param>
   /// <param name="attribute"></param>
   /// <returns></returns>
   private static byte[] GetBytesFromValue(byte[] byteArys, object value, ByteFieldAttribute attribute)
   {
      // A field past the end of the array leaves the bytes unchanged.
      if (attribute.ByteStartIndex + attribute.ByteLen <= byteArys.Length)
      {
         // Values of any other runtime type, such as byte, decimal, bool, an enum or null, produce
         // ByteLen zero bytes.
         byte[] resultBytes = value switch
         {
            int intVal => BitConverter.GetBytes(intVal),
            uint uintVal => BitConverter.GetBytes(uintVal),
            short shortVal => BitConverter.GetBytes(shortVal),
            ushort ushortVal => BitConverter.GetBytes(ushortVal),
            long longVal => BitConverter.GetBytes(longVal),
            ulong ulongVal => BitConverter.GetBytes(ulongVal),
            float floatVal => BitConverter.GetBytes(floatVal),
            double doubleVal => ToIntByteByDouble(doubleVal, attribute),
            _ => new byte[attribute.ByteLen]
         };
         // Byte order and bit fields are applied by SetValueByBytes, so this method only produces
         // the value's bytes in machine order.
         SetValueByBytes(byteArys, resultBytes, attribute);
      }

      return byteArys;
   }

   /// <summary>
   /// 设置对应 bit和byte值
   /// </summary>
   /// <param name="byteArys"></param>
   /// <param name="resultBytes"></param>
   /// <param name="attribute"></param>
   public static void SetValueByBytes(byte[] byteArys, byte[] resultBytes, ByteFieldAttribute attribute)
   {
      //启用bit替换 可以是同一个byte多个bit
      if (attribute.BitStartPosition != null && attribute.BitLen != null && attribute.BitStartPosition >= 0 &&
          attribute.BitLen > 0)
      {
         //开始计算索引位置
         int endBitPosition = attribute.BitStartPosition.Value + attribute.BitLen.Value - 1;
         // The same bounds rule as GetValueByBit: the bit range must lie within ByteLen * 8.
         int bitoverallLen = attribute.ByteLen * 8;

         // 检查 bitPosition 的有效性
         if (attribute.BitStartPosition.Value < 0 || endBitPosition >= bitoverallLen)
         {
            throw new ArgumentOutOfRangeException("Bit positions are out of bounds");
         }

         // The absolute index of the first target byte; endByteIndex below is made absolute in the
         // same way.
         int byteStartIndex = attribute.ByteStartIndex + attribute.BitStartPosition.Value / 8;
         // 结束索引[如 小段位 起始位5 -1**** | ****-7 大段位 long 5bit 为 小段位+大段位  小段位起遍历索引4-1 小段位2-7 大段位+ 0-1]
         int endByteIndex = endBitPosition / 8;
         //用于已经为超过结束索引，防止长度大于应有长度后的开始索引为开始索引
         endByteIndex = endByteIndex >= attribute.ByteLen
            ? attribute.ByteStartIndex + attribute.ByteLen - 1
            : attribute.ByteStartIndex + endByteIndex;
         //起始bit位置
         int startBitIndex = attribute.BitStartPosition.Value % 8;
         //结束bit位置
         int endBitIndex = endBitPosition % 8;
         //大端根据bit 替换值 注意是替换 不是加  [设置对应 bit和byte值 根据大端小端处理]
         //小端替换对应bit操作 在一个byte范围内
         if (byteStartIndex == endByteIndex && attribute.IsLittleEndian != false)
         {
            // Single-byte little-endian or unset case: the bits from startBitIndex to endBitIndex
            // of that byte are set from resultBytes[0]. Example: ByteStartIndex 5, start 3, length
            // 2 changes bits 3 and 4 of byte 5.
            byteArys[byteStartIndex] = DataConvertUtil.SetBits(byteArys[byteStartIndex], endBitIndex, startBitIndex,
               resultBytes[0]);
            return;
         }
         //设置对应bit值
         else if (byteStartIndex == endByteIndex && attribute.IsLittleEndian == false)
         {
            //多Byte情况 (the same byte GetValueByBit reads, counted from the end of the field)
            int endByteIndextemp =
               attribute.ByteStartIndex + attribute.ByteLen - (attribute.BitStartPosition.Value / 8) - 1;
            byteArys[endByteIndextemp] = DataConvertUtil.SetBits(byteArys[endByteIndextemp], endBitIndex,
               startBitIndex,
               resultBytes[0]);
            return;
         }
         else if (attribute.IsLittleEndian == false)
         {
            // Multi-byte big-endian case: the number of bytes written is the smaller of ByteLen
            // and the value's length. Example: an int in a 2-byte field writes resultBytes[1] into
            // bits 0 to endBitIndex of the first byte and resultBytes[0] into bits startBitIndex
            // to 7 of the next.
            int resultBytesLen = attribute.ByteLen > resultBytes.Length ? resultBytes.Length : attribute.ByteLen;
            byteArys[byteStartIndex] =
               DataConvertUtil.SetBits(byteArys[byteStartIndex], endBitIndex, 0, resultBytes[resultBytesLen - 1]);
            // Middle bytes are copied whole, in reversed order.
            for (int i = 1; i < resultBytesLen - 1; i++)
            {
               if ((resultBytesLen - i - 1) < resultBytes.Length)
               {
                  byteArys[byteStartIndex + i] = resultBytes[resultBytesLen - i - 1];
               }
            }

            byteArys[byteStartIndex + resultBytesLen - 1] = DataConvertUtil.SetBits(
               byteArys[byteStartIndex + resultBytesLen - 1], 7, startBitIndex, resultBytes[0]);
            return;
         }
         else
         {
            // Multi-byte little-endian case: each source byte goes to the target byte at the same
            // position, without shifting by startBitIndex. Example: start 4, length 8 sets bits 4
            // to 7 of byte 0 from resultBytes[0] and bits 0 to 3 of byte 1 from resultBytes[1].
            byteArys[byteStartIndex] = DataConvertUtil.SetBits(byteArys[byteStartIndex], 7, startBitIndex, resultBytes[0]);
            //循环拷贝
            for (int i = 1; (byteStartIndex + i) < endByteIndex; i++)
            {
               // A value shorter than the span leaves the remaining middle bytes unchanged.
               if (i < resultBytes.Length)
               {
                  byteArys[byteStartIndex + i] = resultBytes[i];
               }
            }

            //有可能还没拷贝完
            if (endByteIndex - byteStartIndex >= resultBytes.Length) return;
            // This point is reached only when resultBytes has a byte for the last position, as the
            // check above requires; that byte's low bits, up to endBitIndex, are set.
            byteArys[endByteIndex] =
               DataConvertUtil.SetBits(byteArys[endByteIndex], endBitIndex, 0,
                  resultBytes[(endByteIndex - byteStartIndex)]);
            return;
         }
      }

      if (attribute.IsLittleEndian == false)
      {
         //反转bytearray
         var bytearray = resultBytes.ToNumByByteLen(attribute.ByteLen);
         // Example on a little-endian machine: a short 0x0102 gives 02 01, is padded to 02 01 00
         // 00 for ByteLen 4, and is reversed to 00 00 01 02.
         Array.Reverse(bytearray);
         // The whole reversed array of ByteLen bytes is copied, so a shorter value is zero-padded
         // at the front.
         Array.Copy(bytearray, 0,
            byteArys, attribute.ByteStartIndex,
            bytearray.Length);
      }
      else
      {
         // A value shorter than ByteLen leaves the rest of the field as it was: 0xFF from the list
         // encoders or 0 from ToByteArrayByModel. Example: a short in a 4-byte field leaves bytes
         // 2 and 3 unchanged.
         Array.Copy(resultBytes, 0,
            byteArys, attribute.ByteStartIndex,
            resultBytes.Length > attribute.ByteLen ? attribute.ByteLen : resultBytes.Length);
      }
   }

   #endregion

   #endregion

   #region  工具方法

   /// <summary>
   /// 用于属性筛选器
   /// </summary>
   /// <param name="prop"></param>
   /// <param name="radioType"></param>
   /// <returns></returns>
   private static bool PropertyHasMatchingRadioType(this PropertyInfo prop, RadioTypeEnum? radioType = null,
      int? dataType = null)
   {
      // Only radioType given: passes when any attribute names that RadioType. The encoders always
      // call without dataType, so only this branch or the last one applies to them.
      if (dataType == null && radioType != null)
      {
         return prop.GetCustomAttributes<ByteFieldAttribute>()?.Any(l =>
                  l.RadioType.HasValue && l.RadioType == radioType) ==
                true;
      }
      else if (dataType != null && radioType == null)
      {
         // Only dataType given: passes when any attribute has no DataType or an equal one.
         return prop.GetCustomAttributes<ByteFieldAttribute>()?.Any(l =>
                   l.DataType.HasValue == false || l.DataType == dataType) ==
                true;
      }

      if (dataType != null && radioType != null)
      {
         // Both given: one attribute must match the RadioType, and its DataType must be unset or
         // equal.
         return prop.GetCustomAttributes<ByteFieldAttribute>()?.Any(l =>
            l.RadioType.HasValue && l.RadioType == radioType && (l.DataType.HasValue == false ||
                                                                 l.DataType == dataType)) ==
                true;
      }

      // No filter: passes when the property has any ByteFieldAttribute at all.
      return prop.GetCustomAttributes<ByteFieldAttribute>()?.Any() == true;
   }

   /// <summary>
   /// 检查字段转换边界
   /// </summary>
   /// <param name="attr"></param>
   /// <param name="arrayLength"></param>
   /// <returns></returns>
   private static bool IsOutOfBounds(ByteFieldAttribute attr, int arrayLength)
   {
      // The field end is exclusive. Example: ByteStartIndex 12 with ByteLen 4 fits an array of 16.
      return attr.ByteStartIndex + attr.ByteLen > arrayLength;
   }


   /// <summary>
   /// 获取字段值
   /// </summary>
   /// <param name="property"></param>
   /// <param name="bytes"></param>
   /// <param name="attr"></param>
   /// <param name="value"></param>
   /// <returns></returns>
   private static bool TryGetPropertyValue(PropertyInfo property, byte[] bytes, ByteFieldAttribute attr, out object value)
   {
      // Exact type matches again, so bool? and other nullable types reach GetValueByByte, which
      // handles their nullable forms.
      value = property.PropertyType switch 
      {
         var type when type == typeof(string) => GetStringValueByByte(bytes, attr),
         var type when type == typeof(bool) => GetboolValueByByte(bytes, attr),
         var type when type == typeof(byte[]) => GetBytesByByte(bytes, attr),
         var type when type == typeof(List<int>) => GetintListByByte(bytes, attr),
         _ => GetValueByByte(bytes, attr, property.PropertyType)
      };
      // False means the property is left untouched.
      return value != null;
   }

   /// <summary>
   /// 对应 INT转换
   /// </summary>
   /// <param name="value"></param>
   /// <param name="attribute"></param>
   /// <returns></returns>
   private static byte[] ToIntByteByDouble(double value, ByteFieldAttribute attribute)
   {
      //不超过4字节时先转为int 对于大于int 存在溢出风险 【注意】
      if (attribute.ByteLen <= 4)
      {
         // The cast drops the fraction toward zero: 3.9 gives 3 and -3.9 gives -3. The 4 int bytes
         // are then padded or cut to ByteLen by SetValueByBytes.
         return BitConverter.GetBytes((int)value);
      }
      else
      {
         // Wider fields receive the 8 bytes of the double's IEEE 754 form.
         return BitConverter.GetBytes(value);
      }
   }

   /// <summary>
   /// byte数组长度补全或截取
   /// </summary>
   /// <param name="bytes"></param>
   /// <param name="len"></param>
   /// <returns></returns>
   private static byte[] ToNumByByteLen(this byte[] bytes, int len)
   {
      // Returns the same array instance when the length already fits, so a caller that changes the
      // result, such as the reversal in SetValueByBytes, changes the input.
      if (bytes.Length == len)
      {
         return bytes;
      }

      if (bytes.Length > len)
      {
         // Keeps the leading bytes, which are the least significant ones for machine-order numbers
         // on a little-endian machine.
         return bytes.Take(len).ToArray();
      }

      // Pads with zeros at the end. Example: 34 12 padded to 4 gives 34 12 00 00.
      var data = new byte[len];
      Array.Copy(bytes, 0,
         data, 0,
         bytes.Length);
      return data;
   }

   #endregion
}
