using System.Collections.Generic;
using ZentaRo.Model;
using ZentaRo.Model.Spec.H1.Menu;
using static CpsHelper.Spec.H1.Model.H1NewDataModel;

namespace CpsHelper.Spec.H1
{
    /// <summary>
    /// 菜单控制项数据的读取
    /// </summary>
    public class MenuUtil
    {
        /// <summary>
        /// Copies menu flags from menuCovert into the tree and returns the same list. A null list
        /// gives a new empty list. An item with LeafLevel 0 reads its own BitNum at
        /// ByteOffsetIndex.
        /// </summary>
        public static List<H1_Menu> GetMenuData(byte[] menuCovert, List<H1_Menu> list)
        {
            if (list == null)
                return new List<H1_Menu>();

            foreach (H1_Menu item in list)
            {
                if (item.LeafLevel == 0)
                    item.Selected = (menuCovert[item.ByteOffsetIndex] & BitAry[item.BitNum]) != 0;

                if (item.Children != null && item.Children.Count > 0)
                {
                    BatchGet_ChexkBoxState(item.Children, menuCovert);
                    // The recursion runs after the batch read, so a child with LeafLevel 0 ends up
                    // with the value from its own BitNum.
                    GetMenuData(menuCovert, item.Children);
                }
            }

            return list;
        }


        /// <summary>
        /// Writes into menuCovert in place and returns the same array. A null list leaves it
        /// unchanged. Only the addressed bit of each byte changes.
        /// </summary>
        public static byte[] WriteMenuData(byte[] menuCovert, List<H1_Menu> list)
        {
            if (list == null)
                return menuCovert;

            foreach (H1_Menu item in list)
            {
                if (item.LeafLevel == 0)
                {
                    byte bits = BitAry[item.BitNum];
                    menuCovert[item.ByteOffsetIndex] = item.Selected ? (byte)(menuCovert[item.ByteOffsetIndex] | bits) : (byte)(menuCovert[item.ByteOffsetIndex] & ~bits);
                }

                if (item.Children != null && item.Children.Count > 0)
                {
                    BatchSet_ChexkBoxState(item.Children, ref menuCovert);
                    // This is the same order as the read: child bits by position first, then each
                    // LeafLevel 0 child's own BitNum.
                    WriteMenuData(menuCovert, item.Children);
                }
            }
            return menuCovert;
        }


        /// <summary>
        /// 批量写入菜单子级数据
        /// </summary>
        /// <param name="list"></param>
        /// <param name="StateData"></param>
        public static void BatchGet_ChexkBoxState(List<H1_Menu> list, byte[] StateData)
        {
            for (int i = 0; i < list.Count; i++)
            {
                var item = list[i];
                // Child i reads bit i counted from its own ByteOffsetIndex. For example, child 10
                // reads byte ByteOffsetIndex + 1 with BitAry[2].
                item.Selected = (StateData[i / 8 + item.ByteOffsetIndex] & BitAry[i % 8]) != 0;
            }
        }

        /// <summary>
        /// 批量设置菜单子级的状态
        /// </summary>
        /// <param name="list"></param>
        /// <param name="menuCovert"></param>
        public static void BatchSet_ChexkBoxState(List<H1_Menu> list, ref byte[] menuCovert)
        {
            for (int i = 0; i < list.Count; i++)
            {
                var item = list[i];
                int multipleIndex = i / 8, iOffsetRemainder = i % 8;
                if (item.Selected)
                {
                    menuCovert[multipleIndex + item.ByteOffsetIndex] = (byte)(menuCovert[multipleIndex + item.ByteOffsetIndex] | BitAry[iOffsetRemainder]);
                }
                else
                {
                    // XOR with 0xFF inverts the mask, so the AND clears just this bit.
                    byte dat = (byte)(BitAry[iOffsetRemainder] ^ 0xFF);
                    menuCovert[multipleIndex + item.ByteOffsetIndex] = (byte)(menuCovert[multipleIndex + item.ByteOffsetIndex] & dat);
                }
            }
        }
    }
}
