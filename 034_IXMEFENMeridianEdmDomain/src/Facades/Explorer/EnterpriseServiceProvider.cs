/*
 * Gives domain code the explorer's shared application object, explorer services, per-call
 * enterprise-service clients and lookups of the current or named user. A static constructor points
 * the configuration manager at the web app data path. It then sets up two Lazy values: one
 * configures the shared DaldeVik application from the database connection config, the other reads
 * the server location used to open channels. The user lookups catch exceptions thrown inside the
 * lookup, log a warning and return a fallback value instead of throwing.
 */
using FenveTor;
using FenveTor.Afx.Extensions.AppConfiguration;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.EnterpriseService.Contracts.DataContracts.Preferences;
using FenveTor.EnterpriseService.Contracts.Discovery;
using FenveTor.ExplorerServer;
using log4net;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace IXMEFEN.MeridianEdm.Domain.Facades.Explorer
{
  [ExcludeFromCodeCoverage]
  public sealed class EnterpriseServiceProvider : IEnterpriseServiceProvider
  {
    private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    /// <summary>
    /// Built on first use; a default Lazy caches a factory exception, so a failed configuration
    /// rethrows on every later access.
    /// </summary>
    private static readonly Lazy<DaldeVik> Explorer;
    private static readonly Lazy<EnterpriseServiceProvider.BCESLocDto> EnterpriseServerConfig;

    public T GetExplorerService<T>() where T : class
    {
      return EnterpriseServiceProvider.Explorer.Value.Resolve<T>();
    }

    public IEnterpriseServiceClient<T> GetEnterpriseService<T>() where T : class
    {
      EnterpriseServiceProvider.BCESLocDto bceesLocDto = EnterpriseServiceProvider.EnterpriseServerConfig.Value;
      // Opens a fresh channel and client on each call; nothing is cached apart from the location
      // settings.
      return new EnterpriseServiceClient<T>(DiscoveryFactory.CreateChannel<T>(bceesLocDto.MachineName, bceesLocDto.Port, bceesLocDto.Upn, null, new int?(20), new int?(), null, null));
    }

    public int GetCurrentUserId()
    {
      // Stays -1 when the explorer or its current user cannot be loaded.
      int userId = -1;
      try
      {
        userId = EnterpriseServiceProvider.Explorer.Value.User.BCID;
      }
      catch (Exception ex)
      {
        EnterpriseServiceProvider.Log.Warn("Load user id failed. Error: " + ex.Message, ex);
      }
      return userId;
    }

    public string GetUserEmail(string userName)
    {
      string email = string.Empty;
      try
      {
        string address = EnterpriseServiceProvider.Explorer.Value.GetUserByAccountName(userName)?.MailAdressen?.FirstOrDefault<string>();
        if (!string.IsNullOrWhiteSpace(address))
          email = address.Trim().ToLowerInvariant();
      }
      catch (Exception ex)
      {
        EnterpriseServiceProvider.Log.Warn("An error occurred while trying to load user's email. Details: " + ex.Message, ex);
      }
      return email;
    }

    public string GetUserNameByUserId(int userId)
    {
      string userName = null;
      try
      {
        EnterpriseUser user = EnterpriseServiceProvider.Explorer.Value.GetEnterpriseUserById(userId);
        // A null user throws inside the try, so the method returns null; an empty DisplayName
        // falls back to Name.
        userName = !string.IsNullOrEmpty(user.DisplayName) ? user.DisplayName : user.Name;
      }
      catch (Exception ex)
      {
        EnterpriseServiceProvider.Log.Warn("Load user name failed. Error: " + ex.Message, ex);
      }
      return userName;
    }

    public CultureInfo GetUserCulture()
    {
      string name = "en-US";
      UserProfile preference = null;
      try
      {
        DaldeVik explorer = EnterpriseServiceProvider.Explorer.Value;
        EnterpriseUser enterpriseUser = explorer.User;
        // The profile is fetched only for ids of 0 or more, so the -1 fallback id skips the
        // lookup.
        preference = enterpriseUser.BCID > -1 ? explorer.GetUserProfile(enterpriseUser.BCID) : null;
      }
      catch (Exception ex)
      {
        EnterpriseServiceProvider.Log.Warn("Load user profile failed. Error: " + ex.Message, ex);
      }
      // Uses "en-US" when there is no profile or code; an invalid code throws here, outside the
      // try, to the caller.
      return new CultureInfo(preference?.CultureCode ?? name, true);
    }

    static EnterpriseServiceProvider()
    {
      // Must run before either factory reads configuration, since both read through
      // AppConfigManager.
      AppConfigManager.DataPath = ExecutionEnvironment.WebAppDataPath;
      EnterpriseServiceProvider.Explorer = new Lazy<DaldeVik>(() =>
      {
        DbConnectionConfig configuration = AppConfigManager.GetConfiguration<DbConnectionConfig>(null);
        DatabaseDescriptor dd = new DatabaseDescriptor()
        {
          ConnectionString = configuration.ConnectionString,
          Provider = configuration.Provider
        };
        // Configures the shared DaldeVik.Application once per process. Every later call reuses
        // that instance.
        DaldeVik.Application.Configure(dd, true);
        DaldeVik.Application.UseUnionForFullTextCount = false;
        DaldeVik.Application.UseUnionForFullTextSelect = false;
        return DaldeVik.Application;
      });
      // Read on the first GetEnterpriseService call and reused afterwards.
      EnterpriseServiceProvider.EnterpriseServerConfig = new Lazy<EnterpriseServiceProvider.BCESLocDto>(() => AppConfigManager.GetConfiguration<EnterpriseServiceProvider.BCESLocDto>(null));
    }

    /// <summary>
    /// Holds the server location that AppConfigManager loads and that GetEnterpriseService passes
    /// to DiscoveryFactory.
    /// </summary>
    [Serializable]
    private class BCESLocDto
    {
      public string MachineName { get; set; }

      public int Port { get; set; }

      public string Upn { get; set; }
    }
  }
}
