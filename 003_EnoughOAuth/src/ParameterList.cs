/*
 * An ordered list of string key/value pairs that keeps duplicates and insertion order, with
 * helpers to add pairs and join them as a query-style string.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Enough.OAuth
{
    public class ParameterList : List<KeyValuePair<string, string>>
    {
        public ParameterList()
            :base()
        {

        }
        public ParameterList(int capacity)
            : base(capacity)
        {

        }
        public ParameterList(IEnumerable<KeyValuePair<string, string>> collection)
            : base(collection)
        {

        }

        /// <summary>
        /// Duplicates are allowed; Add never replaces an existing key.
        /// </summary>
        public void Add(string key, string value)
        {
            base.Add(new KeyValuePair<string, string>(key, value));
        }

        /// <summary>
        /// Format values using <see cref="ToString"/>.
        /// </summary>
        public void Add(string key, object value)
        {
            // A null value throws NullReferenceException here.
            base.Add(new KeyValuePair<string, string>(key, value.ToString()));
        }

        public string AllParamsAsGet
        {
            get
            {
                // An empty list returns ""; otherwise pairs are joined unencoded, e.g.
                // [(a,1),(b,2)] gives "a=1&b=2".
                if (this.Count == 0)
                {
                    return "";
                }
                var builder = new StringBuilder();
                for (var index = 0; index < this.Count; index++)
                {
                    var parameter = this[index];
                    if (index != 0)
                    {
                        builder.Append('&');
                    }
                    builder.Append(parameter.Key).Append('=').Append(parameter.Value);
                }
                return builder.ToString();
            }
        }
    }
}
