/*
 * Base class for typed wrappers over a native collection. Items are enumerated from the native
 * collection and each is turned into a T by the factory given at construction. Count, Remove and
 * RemoveAll forward to the native collection, each after the disposal check in TheCollection.
 */
using FenveTor.IxvoRa.Interop.AMAutoSO;
using FenveTor.IxvoRa.Meridian.Factory;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using As = FenveTor.IxvoRa.Interop.AMAutoSO;

namespace FenveTor.IxvoRa.Meridian.Scripting
{
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Integrating with Interop requires extensive use of multiple classes.")]
	public abstract class BCSCollection<T> : DisposableObject, IEnumerable<T> where T : BCScriptObject
	{
		readonly IASCollection _theCollection;
		internal IASCollection TheCollection
		{
			get
			{
				ThrowIfDisposed();
				return _theCollection;
			}
		}

		internal IBCObjectFactory<T> ObjectFactory
		{
			get;
			private set;
		}

		internal BCSCollection(IASCollection collection, BCScriptObjectFactory<T> objectFactory)
			: base(collection)
		{
			// This null check runs only after base(collection) has already been called.
			if (objectFactory == null)
				throw new System.ArgumentNullException("objectFactory");

			ObjectFactory = objectFactory;
			_theCollection = collection;
		}

		public void Remove(int index)
		{
			// The index is boxed so it can be passed by ref to the native Remove; the string
			// overload does the same with the key.
			object indexObject = index;
			TheCollection.Remove(ref indexObject);
		}

		public void Remove(string key)
		{
			object keyObject = key;
			TheCollection.Remove(ref keyObject);
		}

		public int Count
		{
			get { return TheCollection.Count; }
		}

		public void RemoveAll()
		{
			TheCollection.RemoveAll();
		}

		/// <summary>
		/// Returns an enumerator that iterates through the collection.
		/// </summary>
		public IEnumerator<T> GetEnumerator()
		{
			// Both enumerators are iterator blocks, so nothing runs, not even the disposal check,
			// until the first MoveNext. Each item from the non-generic enumerator is cast to T,
			// and every pass calls CreateInstance again for every native item.
			IEnumerator enumerator = ((IEnumerable)this).GetEnumerator();

			while (enumerator.MoveNext())
				yield return (T)enumerator.Current;
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			foreach (object item in TheCollection)
				yield return ObjectFactory.CreateInstance(item);
		}
	}
}
