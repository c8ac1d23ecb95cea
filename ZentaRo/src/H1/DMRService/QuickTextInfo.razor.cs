using CpsHelper.Spec;
using Microsoft.AspNetCore.Components;
using ZentaRo.Model.Spec.H1;
using ZentaRo.Pages.H1.Components;
using ZentaRo.Utils;

namespace ZentaRo.Pages.H1.DMRService
{
    /// <summary>
    /// The H1 quick texts, "H1_QuickTextList" in H1Cps.H1_Table (the NR40 page's list, for H1).
    /// </summary>
    [Route("/H1/QuickTextInfo")]
    public partial class QuickTextInfo : CpsListBase<H1_QuickText>
    {
        public QuickTextInfo()
        {
            Table = H1Cps.H1_Table;
            Key = "H1_QuickTextList";
        }

        private void OnAdd()
        {
            // The radio holds 25 quick texts.
            if (List_Model.Count >= 25)
            {
                return;
            }
            List_Model.Add(new H1_QuickText { DataSheetIndex = List_Model.Count, QuickText = $"{T("Message")} {List_Model.Count + 1}" });
            SaveConfig();
        }

        /// <summary>A text is 128 GB2312 bytes at most; longer input is cut as it is typed.</summary>
        private void ValidateText(H1_QuickText item)
        {
            if (CommUtil.GetGB2312Encoding().GetByteCount(item.QuickText ?? "") > 128)
            {
                item.QuickText = CommUtil.SubstringByBytes(item.QuickText, 128);
            }
            SaveConfig();
        }
    }
}
