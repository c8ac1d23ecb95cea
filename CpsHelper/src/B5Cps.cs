using Newtonsoft.Json;
using ZentaRo.Model;
using ZentaRo.Model.Spec;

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
