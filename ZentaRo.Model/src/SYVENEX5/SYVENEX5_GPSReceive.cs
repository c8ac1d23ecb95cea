/*
 * Declares a model type with no members, defined only by its ByteModel attribute arguments.
 */
using ZentaRo.Model.Attribute;

namespace ZentaRo.Model.Spec.SYVENEX5
{
    [ByteModel(0x00, 0x44, 0x00, 0x02, 0x06, 0x1f, 0x03, 0x01)]
    public class SYVENEX5_GPSReceive
    {

    }
}
