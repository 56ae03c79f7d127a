using System.Collections;
using System.Collections.Generic;
using FenveTor.IxvoRa.Interop.AMOm;
using FenveTor.IxvoRa.Meridian.Constants;
using FenveTor.IxvoRa.Meridian.Properties;

namespace FenveTor.IxvoRa.Meridian.Server {
  /// <summary>
  /// Encapsulates a collection of <see cref="BCProperty">BCProperty</see> objects.
  /// </summary>
  /// <remarks>
  /// To add or remove properties, use the <see cref="BCFile.NewPropertySet">PropertySet</see> collection returned by <see cref="BCRepositoryObject.NewPropertySet()">NewPropertySet</see> and <see cref="BCRepositoryObject.PropertySet"/>.
  /// </remarks>
  public class BCPropertyCollection : DisposableObject, IEnumerable<BCProperty> {
    #region Data members
    private readonly AMPropertyCollection _theCollection;
    private readonly BCRepository _repository;
    #endregion

    #region Internal properties
    internal AMPropertyCollection TheCollection {
      get {
        ThrowIfDisposed();
        return _theCollection;
      }
    }
    #endregion

    /// <summary>
    /// The constructor is private. A null repository is rejected because every item lookup below
    /// wraps objects through it.
    /// </summary>
    private BCPropertyCollection(AMPropertyCollection collection, BCRepository repository)
      : base(collection) {
      // The check comes after base(collection) has already run, so the base has taken the
      // collection before the throw.
      if (repository == null) {
        throw new System.ArgumentNullException("repository");
      }
      _repository = repository;
      _theCollection = collection;
    }

    /// <summary>The Repository to which this property collection is <see cref="BCRepositoryObject.PropertySet">attached</see>.</summary>
    public BCRepository Repository {
      get {
        ThrowIfDisposed();
        return _repository;
      }
    }

    /// <summary>Adds an existing <see cref="BCProperty">Property</see> to the collection. The property must have been <see cref="BCProperty.LinkTo">linked</see> to the property set of the collection's BCFile (or Group) that the collection is the Property for.</summary>
    /// <param name="property"><see cref="BCProperty">BCProperty</see> object to be added to the collection</param>
    /// <remarks>Use NewProperty to create standard properties. For custom properties, the collection must already contain the corresponding external table that will be read when the information is fetched.</remarks>
    public void Add(BCProperty property) {
      // A null property is passed on as null to the COM collection. It does not throw here, and
      // any check is left to the server.
      TheCollection.Add(property == null ? null : property.TheProperty);
    }

    /// <inheritdoc cref="DACollection{TCollection, TObject}.Count"/>
    public int Count {
      get { return TheCollection.Count; }
    }

    /// <inheritdoc cref="DACollection{TCollection, TObject}.Item(int)"/>
    public BCProperty this[int index] {
      get {
        // Indexes are checked against Count before reaching COM. With an empty collection, every
        // index throws.
        if ((index < 0) || (index >= Count)) {
          throw new System.ArgumentOutOfRangeException("index", Resources.Argument_IndexOutOfRange);
        }
        return Repository.GetWrapper<BCProperty>(TheCollection.Item(index));
      }
    }

    /// <inheritdoc cref="DACollection{TCollection, TObject}.Item(string)"/>
    public BCProperty this[string name] {
      get {
        try {
          return Repository.GetWrapper<BCProperty>(TheCollection.Get(name));
        }
        catch (MeridianException mex) {
          System.Runtime.InteropServices.COMException comException = mex.InnerException as System.Runtime.InteropServices.COMException;
          // Only this one COM error code on the inner exception becomes a KeyNotFoundException,
          // which keeps the dictionary-style contract for a missing name. Every other failure is
          // rethrown unchanged.
          if (comException != null && comException.ErrorCode == -2147217406) {
            throw new KeyNotFoundException(string.Format(Resources.KeyNotFound, name), mex);
          }
          else {
            // A plain throw keeps the original MeridianException and its stack trace.
            throw;
          }
        }
      }
    }

    /// <include file="MeridianExampleCode.xml" path="Docs/DACollection/Get/*"/>
    /// <seealso cref="Item(string)"/>
    [System.Obsolete("This method might be removed from future versions. Use an indexer of the collection.")]
    public BCProperty Get(string name) {
      // This simply forwards to the string indexer, so a missing name throws the same
      // KeyNotFoundException.
      return this[name];
    }

    /// <inheritdoc cref="DACollection{TCollection, TObject}.Name"/>
    public string Name {
      get { return TheCollection.Name; }
    }

    /// <include file="MeridianExampleCode.xml" path="Docs/DACollection/NewProperty/*"/>
    public BCProperty NewProperty(string name, PropertyEffectivityKind effectivityKind) {
      // The new property is created by the COM collection and wrapped through the repository. It
      // is not built locally.
      return Repository.GetWrapper<BCProperty>(TheCollection.NewProperty(name, (int)effectivityKind));
    }

    /// <include file="MeridianExampleCode.xml" path="Docs/DACollection/PropertySet/*"/>
    public BCPropertySet PropertySet {
      get { return Repository.GetWrapper<BCPropertySet>(TheCollection.PropertySet); }
    }

    /// <include file="MeridianExampleCode.xml" path="Docs/DACollection/Remove/*"/>
    public void Remove(BCProperty property) {
      // As with Add, a null argument goes to COM as null.
      TheCollection.Remove(property == null ? null : property.TheProperty);
    }

    #region IEnumerable Members

    /// <summary>Returns an enumerator that iterates through the items in the collection.</summary>
    public IEnumerator<BCProperty> GetEnumerator() {
      // Count is read again on every pass. Adding or removing items while iterating changes how
      // many items are returned. Each item is fetched through the range-checked indexer.
      for (int ii = 0; ii < Count; ii++) {
        yield return this[ii];
      }
    }

    #endregion

    #region IEnumerable Members

    /// <summary>
    /// The non-generic enumerator hands back the generic one, so both kinds of iteration yield the
    /// same wrappers.
    /// </summary>
    IEnumerator IEnumerable.GetEnumerator() {
      return GetEnumerator();
    }

    #endregion
  }
}
