/*
 * Narrows the base factory so CreateInstance returns T, a DisposableObject.
 */
using FenveTor.IxvoRa.Meridian.Server;

namespace FenveTor.IxvoRa.Meridian.Factory
{
  interface IBCObjectFactory<T> : IBCObjectFactory
    where T : DisposableObject
  {
    new T CreateInstance(params object[] parameters);
  }
}
