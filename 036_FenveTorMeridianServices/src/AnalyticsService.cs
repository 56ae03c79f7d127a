/*
 * Sends usage analytics from COM callers to an enterprise analytics service. When the host
 * initializes the command set, it reads the enterprise server address from the repository, builds
 * a ServiceHelper for it and registers the current Windows user, caching the returned BCID. Each
 * later tracking call opens a short-lived IAnalyticsService client through that helper and sends
 * the event tagged with the cached BCID and application type. If initialization found no address,
 * _sh stays null and every tracking call returns without doing anything. CreateNewEvent builds
 * AnalyticsEvent objects whose name/value dictionary TrackEvent passes to the service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Text;
using Polly;
using FenveTor.EnterpriseService.Contracts;
using FenveTor.EnterpriseService.Contracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.EnterpriseService.Contracts.Discovery;
using FenveTor.IxvoRa.Interop.AMEdm;
using FenveTor.IxvoRa.Interop.AMOm;
using FenveTor.IxvoRa.Interop.BCEnterpriseServicesPS;
using FenveTor.IxvoRa.Meridian;

namespace FenveTor.MeridianServices
{
  [System.Runtime.InteropServices.ComVisible(true)]
  [System.Runtime.InteropServices.GuidAttribute("272692D6-5F0B-4B73-868B-7401F1014EF7")]
  [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
  public class AnalyticsService : System.EnterpriseServices.ServicedComponent,
    IBCAnalyticsService, IAMCommandSetInitialize
  {
    /// <summary>
    /// Created only in InitializeCommandSet. While it is null, every service call below is skipped
    /// and OptInConfirmed reports false.
    /// </summary>
    private ServiceHelper _sh;

    public AnalyticsService()
    {
    }

    #region AM Command Set
    void IAMCommandSetInitialize.InitializeCommandSet(AMDocumentRepository Repository) 
    {
      // Stays null if wrapping the repository fails before assignment. In that case the finally
      // block releases the caller's Repository COM object; when wrapping succeeds, the raw
      // reference is not released here.
      AMDocumentRepository tracedRepository = null;
      try
      { 
        using (var t = new ComTracer())
        {
          tracedRepository = (AMDocumentRepository)TraceUtils.getTracedComInstance(Repository, typeof(AMDocumentRepository), t, true);
          // The server object must implement IAMServer11 for the enterprise server address to be
          // read.
          string ens = (((IAMDocumentRepository)tracedRepository).AMServer as IAMServer11)
                        .EnterpriseServerAddress;
          if (!string.IsNullOrEmpty(ens))
          {
            this._sh = new ServiceHelper(ens);
            // Registration errors are swallowed so the command set still initializes. _BCID then
            // stays 0 and _UserName null, so later tracking calls send BCID 0.
            try
            {
              ((IBCAnalyticsService)this).SetUserAccount(WindowsIdentity.GetCurrent().Name);
            }
            catch 
            {
            }
          }
        }
      }
      finally
      {
        if (tracedRepository == null)
          System.Runtime.InteropServices.Marshal.ReleaseComObject(Repository);
      }
    }

	  #endregion AM Command Set

    #region IBCAnalyticsService

    /// <summary>
    /// Asks the service each time it is read. A missing helper and any non-bool result, including
    /// null, both yield false.
    /// </summary>
    bool IBCAnalyticsService.OptInConfirmed
    {
      get 
      {
        bool ret = false;
        if (this._sh != null)
        { 
          using (ServiceClientWrapper<IAnalyticsService> wrapper = this._sh.GetClientContract<IAnalyticsService>())
          {
            var result = wrapper.Client.OptInConfirmed();
            if (result is bool)
            {
              ret = (bool)result;
            }
          }
        }
        return ret;
      }
    }

    /// <summary>
    /// Defaults to Meridian. The Application property converts between this and BCAS_APP_TYPE by
    /// plain enum casts, so the two enums' numeric values must line up.
    /// </summary>
    private Application _app = Application.Meridian;
    
    private string _UserName = null;
    string IBCAnalyticsService.UserAccount
    {
      get { return _UserName; }
    }

    /// <summary>
    /// 0 until SetUserAccount succeeds; sent with every tracking call.
    /// </summary>
    private int _BCID = 0;
    /// <summary>
    /// Null or empty names throw before any service call. With no helper, the method returns
    /// without changing any state. Otherwise the service registers the Windows identity if needed
    /// and returns the user whose BCID is cached.
    /// </summary>
    void IBCAnalyticsService.SetUserAccount(string accountName)
    {
      if (String.IsNullOrEmpty(accountName))
        throw new ArgumentNullException("accountName");

      if (this._sh != null)
      { 
        using (ServiceClientWrapper<IUserManagementService> wrapper = this._sh.GetClientContract<IUserManagementService>())
        {
          var entUser = wrapper.Client.EnsureUserRegistrationFromWinID(new WinIdentityInfo { Name = accountName });
          _BCID = entUser.BCID;
          // Set only after the service call returned, so a failed call leaves both the name and
          // the BCID unchanged.
          _UserName = accountName;
        }
      }
    }

    BCAS_APP_TYPE IBCAnalyticsService.Application
    {
      get { return (BCAS_APP_TYPE)_app; }
      set { _app = (Application)value; }
    }

    /// <summary>
    /// Sends the cached BCID and application, and does nothing without a helper. The
    /// navigation-view and scope tracking methods below follow the same pattern.
    /// </summary>
    void IBCAnalyticsService.TrackUserLogon()
    {
      if (this._sh != null)
      { 
        using (ServiceClientWrapper<IAnalyticsService> wrapper = this._sh.GetClientContract<IAnalyticsService>())
        {
          wrapper.Client.TrackUserLogon(_BCID, _app);
        }
      }
    }

    void IBCAnalyticsService.TrackUserLogoff()
    {
      if (this._sh != null)
      { 
        using (ServiceClientWrapper<IAnalyticsService> wrapper = this._sh.GetClientContract<IAnalyticsService>())
        {
          wrapper.Client.TrackUserLogoff(_BCID, _app);
        }
      }
    }

    void IBCAnalyticsService.TrackChangeNavigationView(string viewName)
    {
      if (this._sh != null)
      { 
        using (ServiceClientWrapper<IAnalyticsService> wrapper = this._sh.GetClientContract<IAnalyticsService>())
        {
          wrapper.Client.TrackChangeNavigationView(_BCID, _app, viewName);
        }
      }
    }

    void IBCAnalyticsService.TrackChangeScope(string scopeName)
    {
      if (this._sh != null)
      { 
        using (ServiceClientWrapper<IAnalyticsService> wrapper = this._sh.GetClientContract<IAnalyticsService>())
        {
          wrapper.Client.TrackChangeScope(_BCID, _app, scopeName);
        }
      }
    }

    /// <summary>
    /// Works even without a helper. The event carries only its name and an empty property bag until
    /// TrackEvent sends it.
    /// </summary>
    IBCAnalyticsEvent IBCAnalyticsService.CreateNewEvent(string eventName)
    {
      return new AnalyticsEvent(eventName);
    }

    void IBCAnalyticsService.TrackEvent(IBCAnalyticsEvent e)
    {
      if (this._sh != null)
      { 
        // The event is expected to be an AnalyticsEvent from CreateNewEvent, since its EventName
        // and Dict are what the service receives.
        AnalyticsEvent evt = (e as AnalyticsEvent);

        using (ServiceClientWrapper<IAnalyticsService> wrapper = this._sh.GetClientContract<IAnalyticsService>())
        {
          wrapper.Client.TrackEvent(_BCID, evt.EventName, _app, evt.Dict);
        }
      }
    }

    
    /// <summary>
    /// Returns null for null, empty or whitespace-only input. Otherwise it trims and lowercases the
    /// value, hashes its UTF-8 bytes with MD5 and renders the 16 bytes as 32 lowercase hex digits,
    /// so " Alice " and "alice" give the same hash.
    /// </summary>
    string IBCAnalyticsService.ComputeHash(string value)
    {
      if (String.IsNullOrWhiteSpace(value))
        return null;
      
      string hashKey = value.Trim().ToLowerInvariant();
      byte[] bytes = MD5.Create()
                        .ComputeHash(Encoding.UTF8.GetBytes(hashKey));
      StringBuilder sb = new StringBuilder();
      foreach (byte b in bytes)
      {
        // x2 pads each byte to two digits, e.g. 10 becomes 0a, which keeps the result at a fixed
        // 32 characters.
        sb.Append(b.ToString("x2"));
      }
      return sb.ToString();
    }

    #endregion IBCAnalyticsService
  }

  /// <summary>
  /// A name plus a string property bag that COM callers fill through get_Property and set_Property
  /// before passing it to TrackEvent.
  /// </summary>
  [System.Runtime.InteropServices.ComVisible(true)]
  [System.Runtime.InteropServices.GuidAttribute("2A84F3F4-F7B9-4F54-8B72-8E5781493A9B")]
  [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
  public class AnalyticsEvent : IBCAnalyticsEvent
  { 
    Dictionary<string, string> _dict = new Dictionary<string,string>();

    public AnalyticsEvent(string eventName)
    {
      this.EventName = eventName;
    }
 
    public string EventName { get; set; }
    public Dictionary<string, string> Dict { get { return _dict; } }

    string IBCAnalyticsEvent.get_Property(string Name)
    {
      // Reading a name that was never set throws KeyNotFoundException.
      return _dict[Name];
    }

    void IBCAnalyticsEvent.set_Property(string Name, string Value)
    {
      // Setting an existing name overwrites its value; names are compared case-sensitively.
      _dict[Name] = Value;
    }
  }
}
