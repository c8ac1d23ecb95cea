using Newtonsoft.Json;
using ZentaRo.Model;
using ZentaRo.Model.Spec;
using ZentaRo.Model.Spec.G1.List;
using ZentaRo.Model.Spec.G2.Menu;
using Util.Helpers;
using static ZentaRo.Model.Spec.G2.AptRecode_Struct;
using static ZentaRo.Model.Spec.G2.G2RecType_Struct;

namespace CpsHelper.Spec
{
    public class B5Cps : SYVENEXCps
    {
        /// <summary>
        /// Reuses the SYVENEXCps programming logic and only replaces the model names the new radio
        /// answers to.
        /// </summary>
        public B5Cps()
        {
            CurrentRadioType = "MateTalk B5";
            // Extra model name accepted alongside the main type name.
            CurrentRadioTypeArys = new string[] { "MateTalk B65" };
        }
    }
}
