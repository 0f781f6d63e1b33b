/*
 * Wraps standard containers that store elements as object behind typed or count-only views.
 * ListViewBase exposes removal, ordering and Count over a List<object> that derived classes must
 * assign. ListLinqView copies such a list into a typed array by casting each element.
 * DictionaryObjectView stores keys and values boxed and casts them back to TKey and TValue on
 * every read. ListValueViewBase only reports a size field that derived classes keep, and
 * ObjectListContextDebugHelper passes failed conditions to MUDebug.LogError without stopping
 * execution.
 */
namespace AldaRix.Common
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	
	// Base non-generic object class.
	public abstract class ListViewBase
	{
		/// <summary>
		/// Never assigned here; a derived class must set it before any member below is used, or
		/// each call throws NullReferenceException.
		/// </summary>
		protected List<System.Object> Context;
		
		#region Base Interface
		
		public int Count
		{
			get { return Context.Count; }
		}
		
		public void Clear()
		{
			Context.Clear();
		}
		
		public void RemoveAt( int index )
		{
			Context.RemoveAt(index);
		}
		
		public void RemoveRange( int index, int count )
		{
			Context.RemoveRange(index, count);
		}
		
		public void Reverse()
		{
			Context.Reverse();
		}
		
		public void Sort()
		{
			// Uses the default comparer on object, so every element must implement IComparable or
			// List.Sort throws InvalidOperationException; mixing types such as int and string also
			// fails.
			Context.Sort();
		}
		
		#endregion
	}
	
	public class ObjectListContextDebugHelper
	{
		/// <summary>
		/// Only reports: a false condition does not throw or return early, so the caller carries on
		/// after the message is passed on, and the default message is empty.
		/// </summary>
		public static void Assert( bool bInCondition, string InErrorMessage = "" )
		{
			if (false == bInCondition)
			{
				MUDebug.LogError(InErrorMessage);
			}
		}
	}
	
	public class ListLinqView<T> : ListView<T>
	{
		public T[] ToArray()
		{
			// The array is sized from Count and filled from Context, so the size check below
			// throws only if these two counts differ.
			T[] objArray = new T[this.Count];
			if ( objArray.Length < Context.Count )
			{
				throw new ArgumentException("Input array has not enough size.");
			}
			
			for ( int i = 0; i < Context.Count; ++i )
			{
				// Each element is cast to T; an element of another type throws
				// InvalidCastException, and a null element throws when T is a value type.
				objArray[i] = (T)Context[i];
			}
			
			return objArray;
		}
	}
	
	#region Value Object
	
	#region Dictionary
	
	public class DictionaryObjectView<TKey, TValue> : IEnumerable, IEnumerable<KeyValuePair<TKey, TValue>>
	{
		/// <summary>
		/// Keys and values are stored as object, so value-type keys and values are boxed on write,
		/// and key equality follows the boxed type's Equals and GetHashCode.
		/// </summary>
		protected Dictionary<System.Object, System.Object> Context;
		
		#region Constructors
		
		public DictionaryObjectView()
		{
			Context = new Dictionary<System.Object, System.Object>();
		}
		
		#endregion
		
		#region Base Interface
		
		public int Count
		{
			get { return Context.Count; }
		}
		
		public TValue this[TKey key]
		{
			get
			{
				// Context[key] throws KeyNotFoundException for a missing key, unlike TryGetValue;
				// a stored null comes back as default(TValue).
				System.Object outObject = Context[key];
				return outObject != null ? (TValue)outObject : default(TValue);
			}
			set{ Context[key] = value; }
		}
		
		public void Add(TKey key, TValue value)
		{
			// Throws ArgumentException if the key already exists, whereas the indexer setter
			// overwrites.
			Context.Add(key, value);
		}
		
		public void Clear()
		{
			Context.Clear();
		}
		
		public bool ContainsKey(TKey key)
		{
			return Context.ContainsKey(key);
		}
		
		public bool Remove(TKey key)
		{
			return Context.Remove(key);
		}
		
		public bool TryGetValue(TKey key, out TValue value)
		{
			System.Object outObject = null;
			bool outResult = Context.TryGetValue(key, out outObject);
			// On a missing key outObject stays null, so value becomes default(TValue) and false is
			// returned.
			value = outObject != null ? (TValue)outObject : default(TValue);
			return outResult;
		}
		
		#endregion
		
		#region Iterator
		
		// Type-Safe Iterator
		public Enumerator GetEnumerator() { return new Enumerator(Context); }
		
		/// <summary>
		/// A struct, so foreach on the concrete view needs no heap allocation, while calls through
		/// the IEnumerable interfaces below box it. Current builds a fresh typed pair on every
		/// read, and MoveNext throws InvalidOperationException if Context changes during iteration.
		/// </summary>
		public struct Enumerator : IDisposable, System.Collections.IEnumerator, System.Collections.Generic.IEnumerator<KeyValuePair<TKey, TValue>>
		{
			private Dictionary<System.Object, System.Object> Reference;
			private Dictionary<System.Object, System.Object>.Enumerator Iter;
			
			public Enumerator(Dictionary<System.Object, System.Object> InReference) 
			{
				Reference = InReference;
				Iter = Reference.GetEnumerator();
			}
			
			#region Base Interface
			
			object IEnumerator.Current { get { return Current; } }
			
			public KeyValuePair<TKey, TValue> Current 
			{
				get
				{
					return new KeyValuePair<TKey, TValue>(Iter.Current.Key != null ? (TKey)Iter.Current.Key : default(TKey),
				                                      		Iter.Current.Value != null ? (TValue)Iter.Current.Value : default(TValue));
				}
			}
			
			/// <summary>
			/// Starts over by fetching a new enumerator; after Dispose, Reference is null and Reset
			/// throws.
			/// </summary>
			public void Reset() { Iter = Reference.GetEnumerator(); }
			public void Dispose() { Iter.Dispose(); Reference = null; }
			public bool MoveNext() {  return Iter.MoveNext(); }
			
			#endregion
		}
		
		#endregion
		
		#region Implement IEnumerable
		
		System.Collections.Generic.IEnumerator<KeyValuePair<TKey, TValue>> IEnumerable<KeyValuePair<TKey, TValue>>.GetEnumerator()
		{
			// Type-Safe Implement.
			return GetEnumerator();
		}
		
		IEnumerator IEnumerable.GetEnumerator()
		{
			// Type-Safe Implement.
			return GetEnumerator();
		}

		#endregion
	}
	
	#endregion
	
	#region List
	
	// Value-Object List as List Based Class for Least Garbage Container for Improving Optimize Safely Without Value Langrage Concept
	public abstract class ListValueViewBase
	{
		#region Constant
		
		// Default capacity for lazy buffer data.
		protected const int DefaultCapacity = 4;
		
		#endregion
		
		#region Member
		/// <summary>
		/// Returned by Count; nothing here changes it, so derived classes must keep it equal to the
		/// number of stored values.
		/// </summary>
		protected int _size;
		protected int _version;
		#endregion
		
		#region Constructors
		
		protected ListValueViewBase()
		{	
		}
		
		#endregion
		
		#region Base Interface
		
		public int Count
		{
			get{ return _size; }
		}
		
		#endregion
	}
	
	#endregion
	
	#endregion
	
	#region Reference Object
	
	#endregion
}
