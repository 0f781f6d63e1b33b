namespace AldaRix.Common
{
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// Typed dictionary of the game (the reference-object twin of DictionaryObjectView); its
	/// Enumerator is the struct enumerator of Dictionary, so a foreach allocates nothing.
	/// </summary>
	public class DictionaryView<TKey, TValue> : Dictionary<TKey, TValue>
	{
		public DictionaryView()
		{
		}

		public DictionaryView(int capacity) : base(capacity)
		{
		}

		/// <summary>
		/// Calls action for every pair, in insertion order.
		/// </summary>
		public void Each(Action<TKey, TValue> action)
		{
			Enumerator iter = GetEnumerator();
			while (iter.MoveNext())
			{
				action(iter.Current.Key, iter.Current.Value);
			}
		}
	}
}
