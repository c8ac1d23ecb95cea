using Force.DeepCloner;

namespace ZentaRo.Utils
{
    /// <summary>
    /// Deep copy through the DeepCloner package; a null source gives the default value.
    /// </summary>
    public static class DeepClonerExtensions
    {
        public static T TryDeepClone<T>(this T obj)
        {
            return obj == null ? default : obj.DeepClone();
        }
    }
}
