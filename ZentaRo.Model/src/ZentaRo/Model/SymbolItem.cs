namespace ZentaRo.Model
{
    /// <summary>
    /// Describes one symbol entry, where the image is carried both as raw bytes and as a base64
    /// data URI string.
    /// </summary>
    public class SymbolItem
    {
        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// id
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// 序号
        /// </summary>
        public int Index {  get; set; }
        /// <summary>
        /// 呼号
        /// </summary>
        public char? callSign { get; set; }
        /// <summary>
        /// 图片标识
        /// </summary>
        public char? ImageSign { get; set; }
        /// <summary>
        /// 图片后缀名
        /// </summary>
        public string ImageSuffix { get; set; }
        /// <summary>
        /// 是否启用
        /// </summary>
        public bool Status { get; set; }
        /// <summary>
        /// 图片文件数据
        /// </summary>
        public byte[] ImageBytes { get; set; }
        /// <summary>
        /// 图片文件数据 base64格式 data:image/png;base64,XXXXXXX
        /// </summary>
        public string Base64ImageStr { get; set; }
    }
}
