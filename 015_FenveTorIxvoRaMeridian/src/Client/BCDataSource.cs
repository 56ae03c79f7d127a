using System;
using FenveTor.IxvoRa.Interop.AMOm;
using FenveTor.IxvoRa.Interop.AMOmlUI;
using FenveTor.IxvoRa.Meridian.Server;

namespace FenveTor.IxvoRa.Meridian.Client
{
   /// <summary>
   /// Provides access to Meridian ECM PropertySet data.
   /// </summary>
   /// <remarks>
   /// <para>
   /// This class directly wraps the underlying COM data source object.
   /// </para>
   /// </remarks>
   public class BCDataSource : DisposableObject
   {
      /// <summary>
      /// This reference is queried from the wrapped object once, in the constructor, and is read
      /// only through TheDataSource so every use checks for disposal first.
      /// </summary>
      private readonly IAMDataSource3 _theDataSource;

      internal IAMDataSource3 TheDataSource 
      { 
         get
         {
            // Every public member goes through this getter, so any call after Dispose throws
            // instead of reaching the COM object.
            ThrowIfDisposed();
            return _theDataSource; 
         }
      }

      /// <summary>
      /// This constructor allows the user to create this client-side object given
      /// the server side data (<paramref name="anObject"/>).
      /// </summary>
      /// <param name="anObject">Server side data to use for constructing this client side object.</param>
      /// <exception cref="System.ArgumentNullException">Thrown when <paramref name="anObject"/> is <c>null</c>.</exception>
      public BCDataSource(BCRepositoryObject anObject)
         : this(createTracedComInstance(anObject))
      {
      }

      /// <summary>
      /// The base class receives the same wrapped object, so it owns that object's lifetime.
      /// </summary>
      private BCDataSource(IAMDataSource objectToWrap)
         : base(objectToWrap)
      {
         _theDataSource = objectToWrap.QueryInterface<IAMDataSource3>();
      }

      private static IAMDataSource createTracedComInstance(BCRepositoryObject anObject)
      {
         if (null == anObject)
         {
            throw new ArgumentNullException("anObject");
         }

         // The new data source is wrapped with the repository's tracer, so every call through this
         // wrapper is traced.
         IAMDataSource3 wrapper = (IAMDataSource3)ComInterceptor.GetWrapper(new AMDataSourceClass(), typeof(IAMDataSource3), anObject.Repository.ObjectTracer, true);

         // The repository object is attached through the host interface before the wrapper is
         // returned, so the data source is bound before any property is read.
         IAMExtensionHostWrite host = wrapper.QueryInterface<IAMExtensionHostWrite>();
         host.Object = anObject.UnderlyingObject;

         return wrapper;
      }

      /// <summary>
      /// Both parts are required; an empty string throws ArgumentNullException too, not
      /// ArgumentException.
      /// </summary>
      private static string getPropertyDefFullName(string propertySetName, string propertyDefName)
      {
         if (string.IsNullOrEmpty(propertySetName))
         {
            throw new ArgumentNullException("propertySetName");
         }
         if (string.IsNullOrEmpty(propertyDefName))
         {
            throw new ArgumentNullException("propertyDefName");
         }

         // Builds the qualified name, e.g. "Custom" and "Title" give "Custom.Title".
         return string.Format("{0}.{1}", propertySetName, propertyDefName);
      }

      /// <summary>
      /// Causes the PropertySet to commit any proposed changes into the objects.
      /// </summary>
      public void ApplyChanges()
      {
         TheDataSource.ApplyPropertyValues();
      }

      /// <summary>
      /// Gets or sets the EnableChangeFPR flag of the underlying data source.
      /// </summary>
      public bool EnableChangeFPR
      {
         get { return TheDataSource.EnableChangeFPR; }
         set { TheDataSource.EnableChangeFPR = value; }
      }

      /// <summary>
      /// Indicates whether the property could be modified.
      /// </summary>
      /// <param name="propertySetName">The name of the PropertySet to which this property belongs.</param>
      /// <param name="propertyDefName">The name of the property.</param>
      /// <returns><c>true</c> when this property could be modified; <c>false</c> otherwise.</returns>
      /// <exception cref="System.ArgumentNullException">
      /// Thrown when <paramref name="propertySetName"/> or <paramref name="propertyDefName"/> are <c>null</c> or empty.
      /// </exception>
      public bool CanEditProperty(string propertySetName, string propertyDefName)
      {
         return TheDataSource.get_CanEditProperty(getPropertyDefFullName(propertySetName, propertyDefName));
      }

      /// <summary>
      /// Sets the property value. The PropertySet will not commit any changes
      /// until you call <see cref="ApplyChanges"/>.
      /// </summary>
      /// <param name="propertySetName">The name of the PropertySet to which this property belongs.</param>
      /// <param name="propertyDefName">The name of the property.</param>
      /// <param name="value">The property value to set.</param>
      /// <exception cref="System.ArgumentNullException">Thrown when <paramref name="propertySetName"/> or <paramref name="propertyDefName"/> is <c>null</c> or empty.</exception>
      public void SetPropertyValue(string propertySetName, string propertyDefName, object value)
      {
         // The COM setter takes the value by reference, which is why the parameter is passed with
         // ref; the caller's variable is not affected.
         TheDataSource.set_PropertyValue(getPropertyDefFullName(propertySetName, propertyDefName), ref value);
      }

      /// <summary>
      /// Gets a value of the specified property. 
      /// </summary>
      /// <param name="propertySetName">The name of the PropertySet to which this property belongs.</param>
      /// <param name="propertyDefName">The name of the property.</param>
      /// <returns>The value of the property; <c>null</c> when the specified property has no value.</returns>
      /// <exception cref="System.ArgumentNullException">
      /// Thrown when <paramref name="propertySetName"/> or <paramref name="propertyDefName"/> are <c>null</c> or empty.
      /// </exception>
      public object GetPropertyValue(string propertySetName, string propertyDefName)
      {
         return GetPropertyValue(propertySetName, propertyDefName, null);
      }

      /// <summary>
      /// Gets a value of the specified property. 
      /// </summary>
      /// <param name="propertySetName">The name of the PropertySet to which this property belongs.</param>
      /// <param name="propertyDefName">The name of the property.</param>
      /// <param name="defaultValue">This value is returned when the specified property has no value.</param>
      /// <returns>The value of the property; <paramref name="defaultValue" /> when the specified property has no value.</returns>
      /// <exception cref="System.ArgumentNullException">
      /// Thrown when <paramref name="propertySetName"/> or <paramref name="propertyDefName"/> are <c>null</c> or empty.
      /// </exception>
      public object GetPropertyValue(string propertySetName, string propertyDefName, object defaultValue)
      {
         // A null from the data source is replaced by defaultValue; a non-null value is returned
         // unchanged, even if it is an empty string.
         return TheDataSource.get_PropertyValue(getPropertyDefFullName(propertySetName, propertyDefName)) ?? defaultValue;
      }

      /// <summary>
      /// Refreshes the property values of the underlying data source.
      /// </summary>
      public void RefreshPropertyValues()
      {
         TheDataSource.RefreshPropertyValues();
      }
   }
}
