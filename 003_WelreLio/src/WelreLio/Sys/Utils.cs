using System;

namespace WelreLio.Sys
{
    public static class Utils
    {
        public static bool IsWindows => OperatingSystem.IsWindows();

        /// <summary>
        /// The number of positions at which two strings differ; the longer string's extra
        /// characters count as differences.
        /// </summary>
        public static int CalculateHammingDistance(string a, string b)
        {
            var length = Math.Min(a.Length, b.Length);
            var distance = Math.Abs(a.Length - b.Length);
            for (var i = 0; i < length; i++)
            {
                if (a[i] != b[i])
                    distance++;
            }
            return distance;
        }
    }
}
