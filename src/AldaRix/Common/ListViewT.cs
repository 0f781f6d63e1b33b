/*
 * ListView<T> keeps its items as objects in a List<object> that each constructor assigns to the
 * Context field of ListViewBase, and casts each item back to T when it is read, sorted or
 * enumerated. A foreach over a variable typed ListView<T> uses the struct Enumerator, which wraps
 * the enumerator of List<object>. Calls through IEnumerable<T> get the same enumerator boxed.
 */
namespace AldaRix.Common
{
	using System;
	using System.Collections;
	using System.Collections.Generic;

	/// <summary>
	/// Typed list over the object Context of ListViewBase. Elements are cast back to T on the way
	/// out; ListLinqView adds ToArray on top of it.
	/// </summary>
	public class ListView<T> : ListViewBase, IEnumerable<T>
	{
		#region Constructors

		public ListView()
		{
			Context = new List<System.Object>();
		}

		public ListView(int capacity)
		{
			Context = new List<System.Object>(capacity);
		}

		public ListView(IEnumerable<T> collection)
		{
			Context = new List<System.Object>();
			AddRange(collection);
		}

		#endregion

		#region Base Interface

		public T this[int index]
		{
			get
			{
				System.Object outObject = Context[index];
				// A null slot reads as default(T) instead of failing on the cast.
				return outObject != null ? (T)outObject : default(T);
			}
			set { Context[index] = value; }
		}

		public void Add(T item)
		{
			Context.Add(item);
		}

		public void AddRange(IEnumerable<T> collection)
		{
			if (collection == null)
			{
				// A null collection adds nothing and raises no error.
				return;
			}

			foreach (T item in collection)
			{
				Context.Add(item);
			}
		}

		public void Insert(int index, T item)
		{
			Context.Insert(index, item);
		}

		public bool Remove(T item)
		{
			// Remove, Contains and IndexOf match the stored objects with object equality, so a
			// boxed value type matches by value.
			return Context.Remove(item);
		}

		public bool Contains(T item)
		{
			return Context.Contains(item);
		}

		public int IndexOf(T item)
		{
			return Context.IndexOf(item);
		}

		/// <summary>
		/// Sorts with the given comparison; the elements are cast to T before each compare.
		/// </summary>
		public void Sort(Comparison<T> comparison)
		{
			// Context.Sort compares objects, so each one is cast to T first, and a null is passed
			// to the comparison as default(T).
			Context.Sort((a, b) => comparison(a != null ? (T)a : default(T), b != null ? (T)b : default(T)));
		}

		public void Sort(IComparer<T> comparer)
		{
			Context.Sort((a, b) => comparer.Compare(a != null ? (T)a : default(T), b != null ? (T)b : default(T)));
		}

		#endregion

		#region Iterator

		// Type-Safe Iterator
		public Enumerator GetEnumerator() { return new Enumerator(Context); }

		public struct Enumerator : IDisposable, System.Collections.IEnumerator, System.Collections.Generic.IEnumerator<T>
		{
			private List<System.Object> Reference;
			private List<System.Object>.Enumerator Iter;

			public Enumerator(List<System.Object> InReference)
			{
				Reference = InReference;
				Iter = Reference.GetEnumerator();
			}

			object IEnumerator.Current { get { return Current; } }

			public T Current
			{
				get { return Iter.Current != null ? (T)Iter.Current : default(T); }
			}

			/// <summary>
			/// Reset takes a fresh enumerator of the same list, so enumeration starts again from
			/// index 0.
			/// </summary>
			public void Reset() { Iter = Reference.GetEnumerator(); }
			public void Dispose() { Iter.Dispose(); Reference = null; }
			public bool MoveNext() { return Iter.MoveNext(); }
		}

		/// <summary>
		/// Both interface versions return the struct Enumerator boxed.
		/// </summary>
		IEnumerator<T> IEnumerable<T>.GetEnumerator()
		{
			return GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		#endregion
	}
}
