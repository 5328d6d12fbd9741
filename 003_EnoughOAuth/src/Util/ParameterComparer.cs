/*
 * Orders pairs ordinally by key, breaking ties by value, for OAuth signing and request parameter
 * order.
 */
using System;
using System.Collections.Generic;

namespace Enough.OAuth.Util
{
    public class ParameterComparer : IComparer<KeyValuePair<string, string>>
    {
        public int Compare(KeyValuePair<string, string> x, KeyValuePair<string, string> y)
        {
            if (x.Key == y.Key)
            {
                // The comparison is ordinal, not numeric, so "10" sorts before "2".
                return string.Compare(x.Value, y.Value, StringComparison.Ordinal);
            } else
            {
                return string.Compare(x.Key, y.Key, StringComparison.Ordinal);
            }
        }
    }
}
