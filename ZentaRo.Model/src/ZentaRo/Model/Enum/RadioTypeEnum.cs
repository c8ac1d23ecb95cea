/*
 * Radio models a mapping can be limited to; only one is defined.
 */
namespace ZentaRo.Model.Enum
{
    public enum RadioTypeEnum
    {
        SYVENEX5
    }
}
