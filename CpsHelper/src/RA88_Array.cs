namespace CpsHelper.Spec
{
    /// <summary>
    /// The CTCSS/DCS values of an RA88 channel in list order: 0 (off), the CTCSS tones, the DCS
    /// codes normal (N) and inverted (I); the order of the tone list the pages show.
    /// </summary>
    public static class RA88_Array
    {
        public class CTCSS_DCS
        {
            public string dmiitem2 { get; init; }
        }

        private const string Tones = "67.0 71.9 74.4 77.0 79.7 82.5 85.4 88.5 91.5 94.8 97.4 100.0 103.5 107.2 110.9 114.8 118.8 123.0 127.3 131.8 136.5 141.3 146.2 151.4 156.7 162.2 167.9 173.8 179.9 186.2 192.8 203.5 210.7 218.1 225.7 233.6 241.8 250.3 69.3 62.5 159.8 165.5 171.3 177.3 183.5 189.9 196.6 199.5 206.5 229.1 254.1";

        private const string DcsCodes = "023 025 026 031 032 043 047 051 054 065 071 072 073 074 114 115 116 125 131 132 134 143 152 155 156 162 165 172 174 205 223 226 243 244 245 251 261 263 265 271 306 311 343 346 351 364 365 371 411 412 413 423 431 432 445 464 465 466 503 506 516 532 546 565 606 612 624 627 631 632 654 662 664 703 712 723 731 732 734 743 754";

        public static readonly CTCSS_DCS[] CTCSS_DCSArray = new[] { "0" }
            .Concat(Tones.Split(' '))
            .Concat(DcsCodes.Split(' ').Select(l => "D" + l + "N"))
            .Concat(DcsCodes.Split(' ').Select(l => "D" + l + "I"))
            .Select(l => new CTCSS_DCS { dmiitem2 = l })
            .ToArray();
    }
}
