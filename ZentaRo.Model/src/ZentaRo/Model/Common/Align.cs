/*
 * Alignment choices, with numeric values fixed at 0 through 3.
 */
namespace ZentaRo.Model.Common
{
    /// <summary>
    /// 对齐方式,0自动，1左，2右，3中
    /// </summary>
    public enum Align
    {
        Auto = 0,
        Left = 1,
        Right = 2,
        Center = 3
    }
}
