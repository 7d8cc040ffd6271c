using System;

namespace Core.Utils
{
    /// <summary>
    /// Clock helpers.
    /// </summary>
    public static class Date
    {
        /// <summary>
        /// Milliseconds since 1970-01-01 UTC.
        /// </summary>
        public static long GetEpochTimeMills()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        }
    }
}
