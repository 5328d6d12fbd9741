/*
 * Counts whole seconds since 1970-01-01, ignoring DateTimeKind, so callers pass UTC.
 */
using System;

namespace Enough.OAuth.Util
{
    public static class DateTimeExtensions
    {
        public static long SinceEpoch(this DateTime time)
        {
            return (long)(time - new DateTime(1970, 1, 1)).TotalSeconds;
        }
    }
}
