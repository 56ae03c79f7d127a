using System;
using System.Collections.Generic;

namespace FenveTor.IxvoRa.Meridian
{
    /// <summary>
    /// Keeps the objects (tracing proxies and wrappers) made during a unit of work, so that they
    /// are all released together.
    /// </summary>
    public class ComTracer : IComTracer
    {
        private readonly List<IDisposable> _objects = new List<IDisposable>();

        public void Add(IDisposable anObject)
        {
            if (anObject == null)
                throw new ArgumentNullException("anObject");
            lock (_objects)
            {
                if (!_objects.Contains(anObject))
                    _objects.Add(anObject);
            }
        }

        public void Remove(IDisposable anObject)
        {
            lock (_objects)
                _objects.Remove(anObject);
        }

        public bool Contains(IDisposable anObject)
        {
            lock (_objects)
                return _objects.Contains(anObject);
        }

        public int Count
        {
            get { lock (_objects) return _objects.Count; }
        }

        /// <summary>
        /// Disposes the objects in the reverse order of their addition and empties the list.
        /// </summary>
        public void DisposeObjects()
        {
            IDisposable[] objects;
            lock (_objects)
            {
                objects = _objects.ToArray();
                _objects.Clear();
            }
            for (int i = objects.Length - 1; i >= 0; i--)
                objects[i].Dispose();
        }

        public void Dispose()
        {
            DisposeObjects();
        }
    }
}
