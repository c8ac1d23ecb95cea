/*
 * Holds sixteen decimal values, one for each of the digits 0 to 9 and A to F. Each starts at 0,
 * since none has an initializer.
 */
namespace ZentaRo.Model.Spec
{
    public class NR40_FiveTone
    {
        /// <summary>
        /// The values are separate named properties rather than an array, so code mapping a digit
        /// to its value has to switch over the names.
        /// </summary>
        public decimal FiveToneZero { get; set; }

        public decimal FiveToneOne { get; set; }

        public decimal FiveToneTwo { get; set; }

        public decimal FiveToneThree { get; set; }

        public decimal FiveToneFour { get; set; }

        public decimal FiveToneFive { get; set; }

        public decimal FiveToneSix { get; set; }

        public decimal FiveToneSeven { get; set; }

        public decimal FiveToneEight { get; set; }

        public decimal FiveToneNine { get; set; }

        public decimal FiveToneA { get; set; }

        public decimal FiveToneB { get; set; }

        public decimal FiveToneC { get; set; }

        public decimal FiveToneD { get; set; }

        public decimal FiveToneE { get; set; }

        public decimal FiveToneF { get; set; }
    }
}
