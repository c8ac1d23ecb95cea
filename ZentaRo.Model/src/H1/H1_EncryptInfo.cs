/*
 * Holds one editable encryption row: nullable numbers, text fields, an error message and an edit
 * flag, with no logic.
 */
namespace ZentaRo.Model.Spec.H1
{
    public class H1_EncryptInfo
    {
        public string Index { get; set; }
        public int? EncryptInfoDataSheetIndex { get; set; }
        /// <summary>
        /// Unlike the other nullable numbers, this starts at 0xff, not null.
        /// </summary>
        public int? EncryptType { get; set; } = 0xff;
        public int? EncryptID { get; set; }
        public string EncryptIDStr { get; set; }

        public string EncryptAlias { get; set; }

        public string EncryptTypeStr { get; set; }
        public string EncryptPassword { get; set; }
        public string EncryptPasswordStr { get; set; }
        public string ErrorMsg { get; set; }
        public bool IsEdit { get; set; }
    }
}
