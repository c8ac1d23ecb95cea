/*
 * List<T> extensions that move an element one slot and insert at an index or next to an existing
 * element. The Move methods and the element-relative inserts return false and leave the list
 * untouched on bad input, while InsertAt and InsertRangeAt throw. Anchors are found with IndexOf,
 * so the first element equal to the anchor is used.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZentaRo.Utils
{
    public static class ListHelper
    {
        /// <summary>
        /// 将指定索引的元素上移一个位置
        /// </summary>
        public static bool MoveUp<T>(this List<T> list, int index)
        {
            // Valid indexes run from 1 to Count-1. Example: [a,b,c] with index 2 becomes [a,c,b];
            // index 0 returns false.
            if (list == null || list.Count <= 1 || index <= 0 || index >= list.Count)
                return false;

            // 交换指定位置和前一个位置的元素
            T temp = list[index];
            // Only the two swapped elements move.
            list[index] = list[index - 1];
            list[index - 1] = temp;

            return true;
        }

        /// <summary>
        /// 将指定索引的元素下移一个位置
        /// </summary>
        public static bool MoveDown<T>(this List<T> list, int index)
        {
            // Valid indexes run from 0 to Count-2, so the last element cannot move down.
            if (list == null || list.Count <= 1 || index < 0 || index >= list.Count - 1)
                return false;

            // 交换指定位置和后一个位置的元素
            T temp = list[index];
            list[index] = list[index + 1];
            list[index + 1] = temp;

            return true;
        }

        /// <summary>
        /// 在指定位置插入成员
        /// </summary>
        public static void InsertAt<T>(this List<T> list, int index, T item)
        {
            if (list == null)
                throw new ArgumentNullException(nameof(list));

            // index equal to Count is allowed and appends.
            if (index < 0 || index > list.Count)
                throw new ArgumentOutOfRangeException(nameof(index));

            list.Insert(index, item);
        }

        /// <summary>
        /// 在指定成员之前插入新成员
        /// </summary>
        public static bool InsertBefore<T>(this List<T> list, T existingItem, T newItem)
        {
            // A null anchor is refused even when the list holds nulls; for non-nullable value
            // types this test is always false.
            if (list == null || existingItem == null)
                return false;

            // Only the first equal element is used as the anchor.
            int index = list.IndexOf(existingItem);
            if (index >= 0)
            {
                list.Insert(index, newItem);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 在指定成员之后插入新成员
        /// </summary>
        public static bool InsertAfter<T>(this List<T> list, T existingItem, T newItem)
        {
            if (list == null || existingItem == null)
                return false;

            int index = list.IndexOf(existingItem);
            if (index >= 0)
            {
                // When the anchor is last, index+1 equals Count and the item is appended.
                list.Insert(index + 1, newItem);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 在指定索引位置插入一组成员
        /// </summary>
        public static void InsertRangeAt<T>(this List<T> list, int index, IEnumerable<T> items)
        {
            if (list == null)
                throw new ArgumentNullException(nameof(list));

            if (items == null)
                throw new ArgumentNullException(nameof(items));

            // As with InsertAt, Count is a valid index and appends the whole range.
            if (index < 0 || index > list.Count)
                throw new ArgumentOutOfRangeException(nameof(index));

            list.InsertRange(index, items);
        }

        /// <summary>
        /// 在指定成员之前插入一组新成员
        /// </summary>
        public static bool InsertRangeBefore<T>(this List<T> list, T existingItem, IEnumerable<T> newItems)
        {
            // Null newItems returns false here, where InsertRangeAt throws.
            if (list == null || existingItem == null || newItems == null)
                return false;

            int index = list.IndexOf(existingItem);
            if (index >= 0)
            {
                list.InsertRange(index, newItems);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 在指定成员之后插入一组新成员
        /// </summary>
        public static bool InsertRangeAfter<T>(this List<T> list, T existingItem, IEnumerable<T> newItems)
        {
            if (list == null || existingItem == null || newItems == null)
                return false;

            int index = list.IndexOf(existingItem);
            if (index >= 0)
            {
                // Inserting at index+1 keeps the new items in their own order right after the
                // anchor.
                list.InsertRange(index + 1, newItems);
                return true;
            }
            return false;
        }
    }

}
