/*
 * Pairs a success flag with a message text.
 */
namespace ZentaRo.Model.Common
{
    public class ReturnResult
    {
        public bool Success { get; set; }
        public string Msg { get; set; }
    }
}
