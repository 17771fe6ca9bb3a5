/*
 * Two helpers for probability-based draws. GetBaseNumber picks a power of ten large enough to turn
 * every given probability into an integer. GetRandomNumber draws a 64-bit random number by
 * generating its high and low 32-bit halves separately.
 */
using System;
using System.Linq;
using System.Text;

namespace FreePrizeDraw
{
    public static class ToolMethods
    {
        /// <summary>
        /// 根据概率概率最小的数据获得基数。
        /// <para>如：100的10%返回值为10，而不是0.1</para>
        /// </summary>
        /// <param name="array"></param>
        /// <returns></returns>
        public static Int64 GetBaseNumber(double[] array)
        {
            Int64 result = 0;
            try
            {
                if (array == null || array.Length == 0)
                {
                    return result;
                }

                string str = string.Empty;
                // Example: {0.5, 0.25} gives the fractional digits "5" and "25"; the longest has 2
                // digits, so the result is 100. Values without '.' are skipped, so an all-integer
                // array returns 0, as does any exception.
                foreach (var item in array)
                {
                    var strFloat = item.ToString();
                    if (!strFloat.Contains('.'))
                    {
                        continue;
                    }

                    strFloat = strFloat.Substring(strFloat.IndexOf('.')).Replace(".", string.Empty);
                    if (str.Length < strFloat.Length)
                    {
                        str = strFloat;
                    }
                }

                if (!string.IsNullOrEmpty(str))
                {
                    int count = str.Length;
                    result = (Int64)Math.Pow(10, count);
                }
            }
            catch
            { }

            return result;
        }

        /// <summary>
        /// 在限制范围（包含最大、最小值）内获取Int64的随机数。
        /// </summary>
        /// <param name="random"></param>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <returns></returns>
        public static Int64 GetRandomNumber(Random random, Int64 min, Int64 max)
        {
            #region 数据转换。

            // Each bound is split into two ints following BitConverter's byte order; on a
            // little-endian machine the first four bytes are the low half and the last four the
            // high half.
            var minBytes = BitConverter.GetBytes(min);
            int minMax = BitConverter.ToInt32(minBytes, 4);
            int minMin = BitConverter.ToInt32(new[] { minBytes[0], minBytes[1], minBytes[2], minBytes[3] }, 0);

            var maxBytes = BitConverter.GetBytes(max);
            int maxMax = BitConverter.ToInt32(maxBytes, 4);
            int maxMin = BitConverter.ToInt32(new[] { maxBytes[0], maxBytes[1], maxBytes[2], maxBytes[3] }, 0);

            #endregion

            if (random == null)
            {
                random = new Random();
            }

            // Random.Next excludes its upper bound unless both bounds are equal.
            int resultHigh = random.Next(minMax, maxMax);
            int resultLow = 0;
            //当Int64的高32位相同时，
            if (resultHigh == minMax)
            {
                // Example: min 5 and max 20 share the high half 0, so Next(0, 0) gives 0 and the
                // low half comes from Next(5, 21), which yields 5 to 20 inclusive.
                resultLow = random.Next(Math.Min(minMin, maxMin), Math.Max(minMin, maxMin) + 1);
            }
            else
            {
                // For any other high half, the low half is any non-negative int below
                // Int32.MaxValue.
                resultLow = random.Next(0, Int32.MaxValue);
            }

            #region 数据转换。

            byte[] resultLowBytes = BitConverter.GetBytes(resultLow), resultHighBytes = BitConverter.GetBytes(resultHigh);
            byte[] result = new byte[sizeof(Int64)];
            // Puts the low bytes into positions 0 to 3 and the high bytes into 4 to 7, reversing
            // the split above.
            for (int i = 0; i < resultLowBytes.Length; i++)
            {
                result[i] = resultLowBytes[i];
                result[i + 4] = resultHighBytes[i];
            }

            return BitConverter.ToInt64(result, 0);

            #endregion
        }
    }
}
