/*
 * Lazily maps keys to values: the first lookup of a key calls the creator and stores the result,
 * and later lookups of that key return the stored value.
 */
using System;
using System.Collections.Generic;

namespace DALVEREX.Telnora
{
    public class Cache<S, T>
    {
        private Dictionary<S, T> d;
        private Func<S, T> creator;

        public Cache(Func<S, T> creator)
        {
            d = new Dictionary<S, T>();
            this.creator = creator;
        }

        public T this[S s]
        {
            get
            {
                // The creator runs only for keys not yet stored; Keys and Values list only entries
                // created this way.
                if (!d.ContainsKey(s)) d[s] = creator(s);

                return d[s];
            }
        }

        public IEnumerable<S> Keys => d.Keys;

        public IEnumerable<T> Values => d.Values;

    }
}
