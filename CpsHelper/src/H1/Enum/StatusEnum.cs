/*
 * Selection flag codes, both small enough for one byte.
 */
namespace CpsHelper.Spec.H1.Enum;

public enum StatusEnum
{
    E_Unselect = 0x00, //未选中状态
    E_Select = 0x01, //选中状态
}
