using System;
using System.Runtime.Remoting;
using FenveTor.IxvoRa.Interop.AMLicense;
using FenveTor.IxvoRa.Meridian.Properties;

namespace FenveTor.IxvoRa.Meridian.Server {
  /// <summary>
  /// Encapsulates AM License Server services.
  /// </summary>
  public class BCLicenseServer : DisposableObject {
    #region Data members
    /// <summary>
    /// The pool manager is obtained once in the constructor through a QueryInterface, so both claim
    /// methods always use the second interface.
    /// </summary>
    private readonly IAMPoolMgr2 _thePoolMgr;
    /// <summary>
    /// This stays null when the internal constructor is used directly. Only the machine-name
    /// constructor fills it.
    /// </summary>
    private readonly IComTracer _objectTracer;
    #endregion

    #region Internal properties
    internal IAMPoolMgr2 ThePoolMgr {
      get {
        // Any access after disposal throws instead of reaching a released COM object.
        ThrowIfDisposed();
        return _thePoolMgr;
      }
    }
    #endregion

    #region Constructor
    /// <overloads>Initializes a new instance of the BCLicenseServer class.</overloads>
    /// <summary>
    /// Initializes an instance of the BCLicenseServer class with the Pool Manager for the local machine.
    /// </summary>
    public BCLicenseServer()
      : this((string)null) {}

    /// <summary>
    /// Initializes an instance of the BCLicenseServer class with the Pool Manager on a specified machine.
    /// </summary>
    /// <param name="machineName">Name of the machine.</param>
    public BCLicenseServer(string machineName)
      : this(createComInstance(machineName)) {
      // The object passed to the base constructor is the interceptor proxy built by
      // createComInstance, so its real proxy is a ComInterceptor. The tracer is kept so OnDispose
      // can release the COM objects it recorded.
      _objectTracer = ((ComInterceptor)(RemotingServices.GetRealProxy(UnderlyingObject))).ObjectTracer;
    }
    #endregion

    #region Internal Constructor
    /// <summary>
    /// A pool manager passed in here gets no tracer, so OnDispose releases nothing through one. The
    /// caller keeps responsibility for what the wrapped object hands out.
    /// </summary>
    internal BCLicenseServer(IAMPoolMgr objectToWrap)
      : base(objectToWrap) {
      // The object must also support IAMPoolMgr2. Otherwise construction fails here rather than on
      // the first claim.
      _thePoolMgr = Utils.QueryInterface<IAMPoolMgr2>(objectToWrap);
    }
    #endregion

    #region Private methods
    private static IAMPoolMgr createComInstance(string machineName) {
      IAMPoolMgr result;
      try {
        // A null or empty machine name creates the server on the local machine. Any other name
        // activates it remotely by CLSID on that machine.
        if (string.IsNullOrEmpty(machineName)) {
          result = new AMLicenseServerClass();
        }
        else {
          // Passing true makes an unresolvable CLSID throw here, so it never returns a null type.
          result = (IAMPoolMgr)Activator.CreateInstance(Type.GetTypeFromCLSID(typeof(AMLicenseServerClass).GUID, machineName, true));
        }
      }
      catch (Exception ex) {
        // Any creation failure, local or remote, reaches the caller as a MeridianException with
        // the original exception kept as the inner exception.
        throw new MeridianException(string.Format(Resources.CreateLicenseServerError, ex.Message), ex);
      }
      // Each instance gets its own ComTracer, so disposing one license server releases only the
      // objects traced through it.
      return (IAMPoolMgr)ComInterceptor.GetWrapper(result, typeof(IAMPoolMgr), new ComTracer(), true);
    }
    #endregion

    #region OnDispose
    /// <summary>Releases the object</summary>
    protected override void OnDispose() {
      // The traced objects are released before the base releases the wrapped pool manager.
      if (_objectTracer != null) {
        _objectTracer.DisposeObjects();
      }
      base.OnDispose();
    }
    #endregion

    #region Claim License
    /// <overloads>Claims a normal license</overloads>
    /// <summary>
    /// Claims a normal license on behalf on a specified <paramref name="userName"/> from a specified process in a specified <paramref name="domainName"/>
    /// </summary>
    /// <param name="productCode">The productcode to claim a license for. Example: 54321-12345</param>
    /// <param name="domainName">Type in the name of the calling user's domain. if you leave this open, it will be taken from the current thread.</param>
    /// <param name="userName">Type in the name of the calling user. If you leave this open, it will be taken from the current thread.</param>    
    /// <returns>a <see cref="BCLicense" /> object that represents the claimed license</returns>
    /// <remarks>The logged in user must have the rights to claim licenses for the indicated <paramref name="userName"/> 
    /// </remarks>                  
    public BCLicense ClaimLicense(string productCode, string domainName, string userName) {
      object theLicense;
      // The license comes back as an untyped out object and is narrowed to IAMLicense before
      // wrapping.
      ThePoolMgr.ClaimLicense(productCode, domainName, userName, out theLicense);
      return new BCLicense(Utils.QueryInterface<IAMLicense>(theLicense));
    }
    #endregion

    #region Claim Reserved License
    /// <overloads>Claims a Reserved license</overloads>
    /// <summary>
    /// Claims a Reserved license on behalf on a specified <paramref name="userName"/> from a specified process in a specified <paramref name="domainName"/>
    /// </summary>
    /// <param name="productCode">The productcode to claim a license for. Example: 54321-12345</param>
    /// <param name="domainName">Type in the name of the calling user's domain. if you leave this open, it will be taken from the current thread.</param>
    /// <param name="userName">Type in the name of the calling user. If you leave this open, it will be taken from the current thread.</param>       
    /// <returns>a <see cref="BCLicense" /> object that represents the claimed license</returns>
    /// <remarks>The logged in user must have the rights to claim licenses for the indicated <paramref name="userName"/> 
    /// </remarks>                  
    public BCLicense ClaimReservedLicense(string productCode, string domainName, string userName) {
      object theLicense;
      // This is the same sequence as ClaimLicense, but it calls the reserved-license claim on the
      // pool manager.
      ThePoolMgr.ClaimReservedLicense(productCode, domainName, userName, out theLicense);
      return new BCLicense(Utils.QueryInterface<IAMLicense>(theLicense));
    }
    #endregion
  }
}
