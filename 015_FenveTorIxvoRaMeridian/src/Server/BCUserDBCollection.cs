using System.Collections;
using System.Collections.Generic;

using FenveTor.IxvoRa.Interop;
using FenveTor.IxvoRa.Interop.AMOm;
using FenveTor.IxvoRa.Meridian.Factory;
using FenveTor.IxvoRa.Meridian.Properties;

namespace FenveTor.IxvoRa.Meridian.Server
{
    /// <summary>
    /// Represents a collection of <see cref="BCUserDBObject"/> objects.
    /// </summary>
    public class BCUserDBCollection<T> : BCUserDBCollection, IEnumerable<T> where T : BCUserDBObject
    {
        internal BCUserDBCollection(IICCollection collection, BCUserDBObjectFactory<T> objectFactory) : base(collection, objectFactory)
        {
        }

        /// <summary>
        /// Supports iteration over a collection. Returns a collection enumerator. This allows collections to be used in a <b>for each-in</b> loop. This method is required by the Microsoft .NET Framework iteration framework.
        /// </summary>
        /// <returns>Returns an enumerator that can be use to iterate the collection.</returns>
        public new IEnumerator<T> GetEnumerator()
        {
            // Casting to IEnumerable reaches the base's non-generic enumerator rather than this
            // method, so there is no recursion.
            IEnumerator enumerator = ((IEnumerable)this).GetEnumerator();
            while (enumerator.MoveNext())
            {
                yield return (T)enumerator.Current;
            }
        }

        new public T this[int index]
        {
            get { return (T)base[index]; }
        }

        new public T this[string key]
        {
            get { return (T)base[key]; }
        }

        /// <summary>
        /// Hides the base method; a missing key gives null because the cast of null succeeds.
        /// </summary>
        new public bool TryGetValue(string key, out T value)
        {
            BCUserDBObject genericValue;
            // base. calls the non-generic overload, avoiding recursion into this method.
            bool returnValue = base.TryGetValue(key, out genericValue);

            value = (T)genericValue;
            return returnValue;
        }
    }
}
