/*
 * A list of name/value pairs in which each name appears once when pairs go through Add(name,
 * value): adding a name that is already present appends the new value to the old one,
 * comma-separated. Lookups by position or by name return only the value.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Soltetia.BELVERIX.DorreRo.Services
{
    /// <summary>
    /// A name value collection
    /// </summary>
    public class NameValueCollection : List<KeyValuePair<string, string>>
    {
        public string this[int index] => base[index].Value;

        /// <summary>
        /// Matches keys case-sensitively; a missing name yields the default pair, so the result is
        /// null, and SingleOrDefault throws if two pairs share the name.
        /// </summary>
        public string this[string name] => this.SingleOrDefault(kv => kv.Key.Equals(name)).Value;

        public NameValueCollection()
        {
        }

        public NameValueCollection(int capacity) : base(capacity)
        {
        }

        /// <summary>
        /// Scans from the end for an existing key; for example Add("a","1") then Add("a","2")
        /// leaves one pair whose value is "1,2".
        /// </summary>
        public void Add(string name, string value)
        {
            List<KeyValuePair<string, string>> list = this;
            for (int i = Count - 1; i >= 0; i--)
            {
                if (string.Equals(list[i].Key, name))
                {
                    list[i] = new KeyValuePair<string, string>(name, list[i].Value + "," + value);
                    return;
                }
            }

            Add(new KeyValuePair<string, string>(name, value));
        }

        public IEnumerable<string> AllKeys => this.Select(pair => pair.Key);
    }
}
