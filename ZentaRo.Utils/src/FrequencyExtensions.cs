/*
 * Parses frequency text and clamps values into allowed ranges, by default 136–174 and 400–480 in
 * the caller's units. ValidateFrequency turns empty or unparsable input into a default, then
 * ClampToRanges keeps in-range values and otherwise FindClosestInRanges snaps to the nearest range
 * boundary. The value comes back with a five-decimal string.
 */
using ZentaRo.Model.Common;
using System.Collections.Generic;
using System.Linq;

namespace ZentaRo.Utils
{
    public static class FrequencyExtensions
    {
        // 默认频率范围
        private static List<FrequencyRange> DefaultRanges { get; } =
        [
            new() { Min = 136, Max = 174 },  // VHF频段
            new() { Min = 400, Max = 480 }   // UHF频段
        ];

        /// <summary>
        /// 解析频率字符串并确保在全局频率范围内，失败返回建议值
        /// </summary>
        public static (double Value, string DisplayValue) ValidateFrequency(
            this string frequencyString,
            List<FrequencyRange> validRanges = null,
            double defaultFrequency = 400)
        {
            // 输入为空时返回默认频率
            if (string.IsNullOrEmpty(frequencyString))
            {
                // The default is returned unchecked, so it need not lie in validRanges; 400
                // displays as "400.00000".
                return (defaultFrequency, defaultFrequency.ToString("F5"));
            }

            // 使用默认值如果未提供范围
            validRanges ??= DefaultRanges;

            // 尝试解析用户输入
            if (!double.TryParse(frequencyString, out double frequency))
            {
                // 解析失败时使用默认频率
                frequency = defaultFrequency;
            }

            // 核心校验逻辑
            var validFreq = ClampToRanges(frequency, validRanges, defaultFrequency);
            // TryParse above and this ToString both use the current culture, so the decimal
            // separator follows it.
            var displayFreq = validFreq.ToString("F5");

            return (validFreq, displayFreq);
        }

        /// <summary>
        /// 将频率值截断到最近的合法范围内
        /// </summary>
        public static double ClampToRanges(this double frequency, List<FrequencyRange> validRanges, double defaultFrequency = 400)
        {
            // 检查是否已在合法范围内
            if (validRanges.Any(range => frequency >= range.Min && frequency <= range.Max))
            {
                // Bounds are inclusive: 174 and 400 stay as they are.
                return frequency;
            }

            // 查找最近边界值
            return FindClosestInRanges(frequency, validRanges,defaultFrequency);
        }

        private static double FindClosestInRanges(double frequency, List<FrequencyRange> ranges,double defaultFrequency)
        {
            // An empty range list gives the default.
            if (!ranges.Any()) return defaultFrequency;

            double closestValue = defaultFrequency;
            // Example with the default ranges: 200 is 200 below 400 and 26 above 174, so 174 wins;
            // 300 is 126 above 174 and 100 below 400, so 400 wins.
            double minDistance = double.MaxValue;

            foreach (var range in ranges)
            {
                // 低于范围的情况
                if (frequency < range.Min)
                {
                    var distance = range.Min - frequency;
                    // Strict less-than keeps the earlier range on a tie: 287 is 113 from both 174
                    // and 400 and returns 174.
                    if (distance < minDistance)
                    {
                        minDistance = distance;
                        closestValue = range.Min;
                    }
                    // For a range with Min ≤ Max a value below Min cannot also be above Max.
                    continue;
                }

                // 高于范围的情况
                if (frequency > range.Max)
                {
                    var distance = frequency - range.Max;
                    if (distance < minDistance)
                    {
                        minDistance = distance;
                        closestValue = range.Max;
                    }
                }
            }

            // NaN fails every comparison, so it matches no range and comes back as the default.
            return closestValue;
        }
    }
}
