/*
 * Defines an empty class whose only constructor takes no arguments and does no work.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.VisualBasic.FileIO;
using ZentaRo.Models;
using ZentaRo.Models.Entity;
using ZentaRo.Utils;
using System.Text.Json;
using StreamReader = System.IO.StreamReader;

namespace CpsHelper.Spec.RB48Plus{
    /// <summary>
    /// Instances hold no fields, so every instance carries no state.
    /// </summary>
    public class RB48ACps{
        public RB48ACps(){
        }
    }
}
