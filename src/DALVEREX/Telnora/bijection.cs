/*
 * Keeps a forward and a reverse dictionary in step so each key maps to one value and each value
 * maps back to one key. Add is the only method that writes, and it throws on a repeated key or
 * value, so both dictionaries always hold the same pairs.
 */
using System.Collections.Generic;

namespace DALVEREX.Telnora
{
	public class Bijection<K,V>
	{
		private Dictionary<K, V> forwardDictionary;
		private Dictionary<V, K> reverseDictionary;

        public Bijection()
		{
			forwardDictionary = new Dictionary<K, V>();
			reverseDictionary = new Dictionary<V, K>();
		}

		public Bijection(Dictionary<K,V> dictionary)
		{
			forwardDictionary = new Dictionary<K, V>();
			reverseDictionary = new Dictionary<V, K>();

			foreach (K key in dictionary.Keys)
			{
				V value = dictionary[key];
				Add(key, value);
			}
		}

		public override string ToString()
		{
			return string.Format(baa.bgt.Bj(), reverseDictionary.Keys.Count, typeof (K).Name, typeof (V).Name);
		}

		public int Count
		{
			get { return forwardDictionary.Keys.Count; }
		}

		public IEnumerable<K> Keys
		{
			get { return forwardDictionary.Keys; }
		}

		public IEnumerable<V> Values
		{
			get { return forwardDictionary.Values; }
		}

		public V this[K key]
		{
			get { return forwardDictionary[key]; }
			// Assigning to a key that already exists throws instead of replacing the value,
			// because the setter goes through Add.
			set { Add(key, value); }
		}

		public K FindKey(V value)
		{
			if (!reverseDictionary.ContainsKey(value))
				throw new System.Exception(baa.bgt.BK());

			return reverseDictionary[value];
		}

		private void Add(K k, V v)
		{
			if (forwardDictionary.ContainsKey(k)) 
				throw new System.Exception(baa.bgt.Bk());
			// ContainsValue scans the forward values one by one; reverseDictionary holds the same
			// values as keys.
			if (forwardDictionary.ContainsValue(v))
				throw new System.Exception(baa.bgt.BL());
			forwardDictionary[k] = v;
			reverseDictionary[v] = k;
		}
	}
}
