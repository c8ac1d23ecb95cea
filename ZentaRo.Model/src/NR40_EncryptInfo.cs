/*
 * Holds one encryption entry as plain properties. EncryptType starts at 255, while the other
 * values start null or false. The ID, type and password each also have a separate string form.
 */
using ZentaRo.Model.Common;

namespace ZentaRo.Model.Spec
{
    public class NR40_EncryptInfo
    {
        public string Index { get; set; }
        public int? EncryptInfoDataSheetIndex { get; set; }
        public int? EncryptType { get; set; }=255;
        public int? EncryptID { get; set; }
        public string EncryptIDStr { get; set; }
        public string EncryptAlias { get; set; }

        public string EncryptTypeStr { get; set; }

        public string EncryptPassword { get; set; }
        public string EncryptPasswordStr { get; set; }

        public string ErrorMsg { get; set; }

        public bool IsEdit { get; set; } = false;
    }
}
