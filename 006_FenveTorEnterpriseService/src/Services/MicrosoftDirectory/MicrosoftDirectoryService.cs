/*
 * Reads groups and users from Active Directory over LDAP, binding every connection with the
 * server, user name and password from a MicrosoftDirectorySpecification. GetUserGroups lists group
 * account names, and IsValidAD only tests a bind. GetUsers finds one group by account name, then
 * CheckRecursiveADGroups walks it and its nested groups, filling a shared list of member
 * distinguished names while a second shared list of visited groups keeps each group from being
 * expanded twice. GetADUserInfo then binds each gathered name, resolves foreign security
 * principals through their SID, expands member groups again, and maps user objects to
 * MicrosoftDirectoryUser with a NetBIOS-qualified name and an OU path.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.DirectoryServices;
using System.DirectoryServices.ActiveDirectory;
using System.Linq;
using System.Security.Principal;
using System.ServiceModel;
using System.Text;

using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.EnterpriseService.Contracts.DataContracts.MicrosoftDirectory;
using FenveTor.EnterpriseService.Contracts.Dms;
using FenveTor.EnterpriseService.ServerUtility;
using FenveTor.EnterpriseService.ServerUtility.Inspectors;
using FenveTor.Logging;

namespace FenveTor.EnterpriseService.Services.MicrosoftDirectory
{
    /// <summary>
    /// A new instance serves each call, and the class keeps no fields, so all state for one request
    /// travels through the list parameters passed between the methods.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    [BCProtectedServiceBehavior]
    public class MicrosoftDirectoryService : EnterpriseServiceBase, IMicrosoftDirectoryService
    {
        /// <summary>
        /// Returns the first value of the named property as a string, or an empty string when the
        /// property is absent or has no values, so callers can test the result with
        /// string.IsNullOrEmpty.
        /// </summary>
        private string GetProperty(SearchResult searchResult, string PropertyName)
        {
            string result = string.Empty;
            if (searchResult.Properties.Contains(PropertyName))
            {
                ResultPropertyValueCollection ADValueCollection = searchResult.Properties[PropertyName];
                if (ADValueCollection != null && ADValueCollection.Count > 0)
                {
                    result = ADValueCollection[0].ToString();
                }
            }
            return result;
        }

        /// <summary>
        /// Escapes the LDAP filter special characters backslash, parentheses and NUL as a backslash
        /// plus two hex digits, and does the same for '*' unless allowWildcard is set. For example
        /// "a(b)*" becomes "a\28b\29\2a", or "a\28b\29*" with wildcards allowed. Each character is
        /// handled once, so the backslashes added by escaping are not escaped again. Null or empty
        /// input is returned unchanged.
        /// </summary>
        private static string EscapeLdapFilterValue(string value, bool allowWildcard)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            var builder = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                switch (c)
                {
                    case '\\':
                        builder.Append(@"\5c");
                        break;
                    case '(':
                        builder.Append(@"\28");
                        break;
                    case ')':
                        builder.Append(@"\29");
                        break;
                    case '\0':
                        builder.Append(@"\00");
                        break;
                    case '*':
                        builder.Append(allowWildcard ? "*" : @"\2a");
                        break;
                    default:
                        builder.Append(c);
                        break;
                }
            }

            return builder.ToString();
        }

        internal static string GetDomenUserName(MicrosoftDirectorySpecification activeDirectory)
        {
            var userName = activeDirectory.UserName;
            if (!userName.Contains(@"\") && !userName.Contains("@"))
            {
                if (activeDirectory.Server.IndexOf('.') > 0 || activeDirectory.Server.IndexOf('@') > 0)
                {
                    var domainName = activeDirectory.Server;
                    var domainNameArrayString = domainName.Split('@');
                    // Only a server value with exactly one '@' is cut down to its domain part;
                    // otherwise the whole server value follows the '@'.
                    if (domainNameArrayString.Length == 2)
                    {
                        domainName = domainNameArrayString[1];
                    }
                    userName = String.Format("{0}@{1}", activeDirectory.UserName, domainName);
                }
                else if (activeDirectory.Server.IndexOf('\\') > 0)
                {
                    var domainName = activeDirectory.Server;
                    var domainNameArrayString = domainName.Split('\\');
                    if (domainNameArrayString.Length == 2)
                    {
                        domainName = domainNameArrayString[0];
                    }

                    userName = String.Format(@"{0}\{1}", domainName, activeDirectory.UserName);
                }
                else
                {
                    userName = String.Format(@"{0}\{1}", activeDirectory.Server, activeDirectory.UserName);
                }
            }

            return userName;
        }

        /// <summary>
        /// Searches the whole directory under the server root for groups, optionally narrowed by a
        /// CN pattern in which '*' stays a wildcard, and returns each result's sAMAccountName.
        /// Results with no account name are skipped, and duplicate names are not removed.
        /// </summary>
        public Collection<EnterpriseUserGroup> GetUserGroups(MicrosoftDirectorySpecification activeDirectory, string filter = null)
        {
            if (activeDirectory == null)
            {
                throw new ArgumentNullException("activeDirectory");
            }

            var userGroupList = new Collection<EnterpriseUserGroup>();

            DirectoryEntry directoryEntry = new DirectoryEntry(
                string.Format("LDAP://{0}", activeDirectory.Server), 
                GetDomenUserName(activeDirectory),
                activeDirectory.UnsafeUserPassword);
            // Loading the property cache forces the bind, so a wrong server or bad credentials
            // throw here, before any search runs.
            directoryEntry.RefreshCache();

            using (DirectorySearcher searcher = new DirectorySearcher(directoryEntry))
            {
                var searcherFilter = "(objectClass=Group)";
                if(!string.IsNullOrEmpty(filter))
                {
                    searcherFilter = string.Format("(&(objectClass=Group)(CN={0}))", EscapeLdapFilterValue(filter, true));
                }
                searcher.Filter = searcherFilter;
                // A nonzero page size turns on paged searching, so results beyond the server's
                // per-query size limit are still returned.
                searcher.PageSize = 1000;

                // The result collection holds unmanaged search resources and is disposed when the
                // loop ends.
                using (SearchResultCollection searchResultAD = searcher.FindAll())
                {
                    DebugLogger.WriteInformation(string.Format("GetUserGroups: Search for groups with filter '{0}', {1} groups was found", searcherFilter, searchResultAD.Count));
                    foreach (SearchResult searchResult in searchResultAD)
                    {
                        var groupName = GetProperty(searchResult, "samaccountname");
                        if(!string.IsNullOrEmpty(groupName))
                        {
                            DebugLogger.WriteInformation("GetUserGroups: '" + groupName + "' found");
                            userGroupList.Add(new EnterpriseUserGroup() { Name = groupName });
                        }
                    }
                }
            }

            return userGroupList;
        }

        /// <summary>
        /// Returns every user reached from the group whose sAMAccountName equals groupName exactly,
        /// since '*' is escaped here. An empty groupName throws like a null one, and an unknown
        /// group gives an empty collection.
        /// </summary>
        public Collection<MicrosoftDirectoryUser> GetUsers(MicrosoftDirectorySpecification activeDirectory, string groupName)
        {
            if (activeDirectory == null)
            {
                throw new ArgumentNullException("activeDirectory");
            }

            if (string.IsNullOrEmpty(groupName))
            {
                throw new ArgumentNullException("groupName");
            }

            var result = new Collection<MicrosoftDirectoryUser>();

            string serverAddress = @"LDAP://" + activeDirectory.Server;
            var directoryEntry = new DirectoryEntry(serverAddress, GetDomenUserName(activeDirectory), 
                activeDirectory.UnsafeUserPassword);
            DebugLogger.WriteInformation("GetUsers: get users from server " + activeDirectory.Server + " for '" + groupName + "' group started");
            directoryEntry.RefreshCache();

            // Distinguished names of groups already expanded; the same list is handed through
            // every recursive call, including those from GetADUserInfo, so a group is never
            // expanded twice and cycles between groups end.
            List<string> searchedGroups = new List<string>();

            string searchPath;
            // Distinguished names of the members still to be resolved into users by GetADUserInfo.
            List<string> groupMembers = new List<string>();
            using (DirectorySearcher searcher = new DirectorySearcher(directoryEntry))
            {
                searcher.Filter = string.Format("(&(objectCategory=group)(samaccountname={0}))", EscapeLdapFilterValue(groupName, false));
                searcher.PageSize = 1000;
                searcher.PropertiesToLoad.Add("distinguishedName");
                var searchResult = searcher.FindOne();
                if (searchResult == null)
                {
                    DebugLogger.WriteError("GetUsers: AD group '" + groupName + "' was not found.");
                    return result;
                }

                // The group's ADsPath; GetADUserInfo passes it on for the NetBIOS lookup, which
                // reads its "DC=" suffix.
                searchPath = searchResult.Path;

                CheckRecursiveADGroups(activeDirectory, directoryEntry, new List<SearchResult>(){searchResult}, 
                    searchedGroups, groupMembers);
            }

            // Runs after the searcher is disposed, with the two lists that the recursive walk
            // filled.
            result = GetADUserInfo(activeDirectory, serverAddress, searchPath, searchedGroups, groupMembers);

            return result;
        }

        /// <summary>
        /// Builds a MicrosoftDirectoryUser from the entry's attributes; Convert.ToString turns a
        /// missing attribute's null Value into an empty string. NetBiosName becomes
        /// "DOMAIN\account", for example "CORP\jdoe", and is empty when no NetBIOS name was found.
        /// </summary>
        private MicrosoftDirectoryUser ADUserFromDirectoryEntry(DirectoryEntry deUser, string netbiosDomainName, string accountName)
        {
            PropertyCollection collection = deUser.Properties;

            MicrosoftDirectoryUser result = new MicrosoftDirectoryUser()
            {
                AccountName = accountName,
                City = Convert.ToString(collection["l"].Value),
                Company = Convert.ToString(collection["company"].Value),
                Country = Convert.ToString(collection["co"].Value),
                Department = Convert.ToString(collection["department"].Value),
                Description = Convert.ToString(collection["description"].Value),
                DisplayName = Convert.ToString(collection["displayName"].Value),
                EMail = Convert.ToString(collection["mail"].Value),
                FullName = Convert.ToString(collection["cn"].Value),
                Initials = Convert.ToString(collection["initials"].Value),
                JobTitle = Convert.ToString(collection["title"].Value),
                NetBiosName = 
                    !string.IsNullOrEmpty(netbiosDomainName) ? 
                        netbiosDomainName + @"\" + accountName : 
                        string.Empty,
                PostOfficeBox = Convert.ToString(collection["postOfficeBox"].Value),
                PostalCode = Convert.ToString(collection["postalCode"].Value),
                PrincipalName = Convert.ToString(collection["userPrincipalName"].Value),
                State = Convert.ToString(collection["st"].Value),
                StreetAddress = Convert.ToString(collection["streetAddress"].Value),
                Title = Convert.ToString(collection["personalTitle"].Value)
            };

            // Получить имя пути до OU.
            using (var deParent = deUser.Parent)
            {
                // The parent container's name, such as "OU=Sales,OU=Staff,DC=corp,DC=local",
                // becomes "corp.local/Staff/Sales/".
                string distinguishedName = (string)deParent.Properties["distinguishedName"].Value;
                result.OrgUnit = this.GetADOrgUnitPathUser(distinguishedName);
            }

            return result;
        }

        /// <summary>
        /// Reading Name makes the entry bind with the given credentials, so a bind failure surfaces
        /// as an exception from the directory provider rather than as false.
        /// </summary>
        public bool IsValidAD(MicrosoftDirectorySpecification activeDirectory)
        {
            if (activeDirectory == null)
            {
                throw new ArgumentNullException("activeDirectory");
            }

            var testEntry = new DirectoryEntry("LDAP://" + activeDirectory.Server, GetDomenUserName(activeDirectory), activeDirectory.UnsafeUserPassword);
            return testEntry.Name != null;
        }

        /// <summary>
        /// Получить информацию по пользователям
        /// </summary>
        private Collection<MicrosoftDirectoryUser> GetADUserInfo(MicrosoftDirectorySpecification activeDirectory,
            string serverAddress, string distinctGroupPath, List<string> searchedGroups, List<string> groupMembers)
        {
            // Each member name is bound, and any group among them is expanded again within its own
            // domain. netbiosDomainName is looked up once for distinctGroupPath and applied to
            // every direct user; users from expanded groups get their domain's name in the nested
            // call.
            Collection<MicrosoftDirectoryUser> result = new Collection<MicrosoftDirectoryUser>();
            string sUserName = GetDomenUserName(activeDirectory);
            DebugLogger.WriteInformation(" GetADUserInfo('" + serverAddress + "' for user " + sUserName + ", for group path '" + distinctGroupPath + "'...");

            string netbiosDomainName = GetNetBiosDomainName(activeDirectory, serverAddress, distinctGroupPath);
            DebugLogger.WriteInformation("  START enum users (netbiosDomainName '" + netbiosDomainName + "')...");

            foreach (string distinguishedName in groupMembers)
            {
                string directoryPath = distinguishedName;
                // '/' separates parts of an ADsPath, so it is escaped inside the name:
                // "CN=A/B,OU=X" becomes "CN=A\/B,OU=X".
                directoryPath = directoryPath.Replace("/", @"\/");

                string groupEntryPath = serverAddress + "/" + directoryPath;
                string foreignDomainName = string.Empty;

                const string strFSP = @",CN=ForeignSecurityPrincipals";
                // Members from trusted domains appear as foreign security principals whose CN is
                // the account's SID, as in
                // "CN=S-1-5-21-…,CN=ForeignSecurityPrincipals,DC=corp,DC=local".
                int indexFSP = distinguishedName.IndexOf(strFSP, StringComparison.OrdinalIgnoreCase);

                DebugLogger.WriteInformation("   Processing entry '" + groupEntryPath + "'");
                if (indexFSP >= 0)
                {
                    // Keeps the text before ",CN=ForeignSecurityPrincipals" and removes "CN=",
                    // leaving the SID string.
                    string modPath = distinguishedName.Substring(0, indexFSP).Replace(@"CN=", "");

                    string strSID;
                    try
                    {
                        // Translation to an NTAccount yields "DOMAIN\name". Only
                        // IdentityNotMappedException is caught here, so any other exception from
                        // parsing or translating leaves this method.
                        strSID = new SecurityIdentifier(modPath).Translate(typeof(NTAccount)).ToString();
                    }
                    catch (IdentityNotMappedException)
                    {
                        DebugLogger.WriteError("   SID '" + modPath + "' to process ForeignSecurityPrincipals could not be translated, skipped.");
                        continue;
                    }
                    var arrSID = strSID.Split('\\');
                    if (arrSID.Length == 2)
                    {
                        foreignDomainName = arrSID[0];
                        groupEntryPath = @"LDAP://" + foreignDomainName + "/<SID=" + modPath + ">";
                        DebugLogger.WriteInformation("   Processing ForeignSecurityPrincipals for account '" + 
                            strSID + "', modified entry '" + groupEntryPath + "'");
                    }
                    else
                    {
                        DebugLogger.WriteError("   Account '" + strSID + "' to process ForeignSecurityPrincipals has invalid format, skipped.");
                        continue;
                    }
                }

                using (DirectoryEntry directoryEntry = new DirectoryEntry(groupEntryPath, sUserName, activeDirectory.UnsafeUserPassword))
                {
                    if (directoryEntry == null)
                    {
                        LogFacade.WriteError("Cannot get DirectoryEntry('" + groupEntryPath + "') for user '" + sUserName + "', skipped", 
                            LogCategory.Error);
                        DebugLogger.WriteError("   Cannot get DirectoryEntry('" + groupEntryPath + "') for user '" + sUserName + "', skipped.");
                        continue;
                    }

                    PropertyCollection properties = directoryEntry.Properties;

                    string accountName = "";
                    string userName = "";
                    try
                    {
                        // The name is used only for logging; if reading it fails, the property
                        // read below usually fails too and the entry is skipped.
                        userName = directoryEntry.Name;
                    }
                    catch (Exception ex)
                    {
                        LogFacade.WriteError("Failed to get user name. Error: " + ex.Message, LogCategory.Error);
                    }
                    try
                    {
                        accountName = Convert.ToString(properties["samaccountname"].Value);
                    }
                    catch (Exception ex)
                    {
                        LogFacade.WriteError("Failed to get account name property for user " + userName + ". Error: " + ex.Message, LogCategory.Error);
                    }

                    // Entries without an account name are skipped, including those whose bind or
                    // property read failed above.
                    if (string.IsNullOrEmpty(accountName))
                    {
                        continue;
                    }

                    // The ordinal, case-sensitive comparison treats only the exact class name
                    // "group" as a group; every other class is mapped as a user.
                    if (directoryEntry.SchemaClassName.Equals("group"))
                    {
                        string currentADGroup = Convert.ToString(directoryEntry.Properties["distinguishedName"].Value);

                        DebugLogger.WriteInformation("    Entry is group '" + currentADGroup + "'");

                        // Groups from a trusted domain are searched in that domain, and all others
                        // in the original server.
                        string groupDomainPath = string.IsNullOrEmpty(foreignDomainName) ? serverAddress : "LDAP://" + foreignDomainName;
                        DirectoryEntry groupDomainEntry = new DirectoryEntry(groupDomainPath, sUserName, activeDirectory.UnsafeUserPassword);
                        if (groupDomainEntry == null)
                        {
                            DebugLogger.WriteWarning("    Cannot get DirectoryEntry('" + groupDomainPath + "') for user '" + sUserName + "', skipped");
                            continue;
                        }
                        DirectorySearcher searcher = new DirectorySearcher(groupDomainEntry);
                        searcher.Filter = "(&(objectCategory=group)(samaccountname=" + EscapeLdapFilterValue(accountName, false) + "))";
                        // Following all referrals lets the search continue into other domains that
                        // the server points to.
                        searcher.ReferralChasing = ReferralChasingOption.All;
                        searcher.PageSize = 1000;
                        searcher.PropertiesToLoad.Add("distinguishedName");
                        
                        var searchResult = searcher.FindOne();
                        
                        if (searchResult != null)
                        {
                            // A fresh member list keeps the nested call to this group's own
                            // members. Since searchedGroups is shared, a group that was already
                            // expanded adds no members here, so its users are not collected a
                            // second time.
                            List<string> childGroupMembers = new List<string>();

                            // Поиск рекурсивно до конца иерархии.
                            CheckRecursiveADGroups(
                                activeDirectory,
                                groupDomainEntry,
                                new List<SearchResult>(){searchResult},
                                searchedGroups,
                                childGroupMembers);
                            
                            // Внести пользователей в результирующий список.
                            var innerUsers = GetADUserInfo(activeDirectory, groupDomainPath, currentADGroup, searchedGroups, childGroupMembers);
                            foreach (var innerUser in innerUsers)
                            {
                                result.Add(innerUser);
                            }
                        }
                    }
                    else
                    {
                        try
                        {
                            DebugLogger.WriteInformation("    Before ADUserFromDirectoryEntry, schema " +
                                directoryEntry.SchemaClassName + ", account " + accountName);
                            
                            // Any failure while mapping is logged and only this entry is dropped.
                            var enterpriseUser = ADUserFromDirectoryEntry(directoryEntry, netbiosDomainName, accountName);
                            result.Add(enterpriseUser);

                            // The logged name falls back from PrincipalName to FullName to
                            // DisplayName, whichever is first non-empty.
                            var userNameToLog = enterpriseUser.PrincipalName;
                            if (string.IsNullOrEmpty(userNameToLog))
                            {
                                userNameToLog = enterpriseUser.FullName;
                            }

                            if (string.IsNullOrEmpty(userNameToLog))
                            {
                                userNameToLog = enterpriseUser.DisplayName;
                            }

                            DebugLogger.WriteInformation("    After ADUserFromDirectoryEntry, user '" + userNameToLog + "' added");
                        }
                        catch (Exception ex)
                        {
                            LogFacade.WriteError("Failed to get user info for '" + userName + "'. Error: " + ex.Message, LogCategory.Error);
                        }
                    }

                    directoryEntry.Close();
                }
            }

            return result;
        }

        /// <summary>
        /// Получить netbios name организации.
        /// </summary>
        private string GetNetBiosDomainName(MicrosoftDirectorySpecification activeDirectory, string serverAddress, string searchPath)
        {
            string netbiosDomainName = string.Empty;
            try
            {
                netbiosDomainName = GetNetBiosDomainName1(activeDirectory, serverAddress, searchPath);
            }
            catch (Exception)
            {
                netbiosDomainName = string.Empty;
            }

            if (string.IsNullOrEmpty(netbiosDomainName))
            {
                Domain domain = Domain.GetCurrentDomain();
                netbiosDomainName = GetNetBiosDomainName2(domain);
            }

            return netbiosDomainName;
        }

        // Поиск netbiosname через канал: serveraddress -> Configuration > Partitions > (CN=xxxx.bbb.cc,OU=fff,DC=xxxx,DC=bbb,DC=cc) 
        private string GetNetBiosDomainName1(MicrosoftDirectorySpecification activeDirectory, string serverAddress, string searchPath)
        {
            string foundDomainName = string.Empty;

            string strServerAddress = serverAddress + "/CN=Partitions,CN=Configuration";
            string netbiosFilter = "netbiosname=*";
            int indDC = searchPath.IndexOf("DC=");
            if (indDC != -1)
            {
                string addressSuf = searchPath.Substring(indDC);
                strServerAddress += ",";
                strServerAddress += addressSuf;
                netbiosFilter = "(&(netbiosname=*)(ncName=" + EscapeLdapFilterValue(addressSuf, false) + "))";
            }

            try
            {
                using (DirectoryEntry directoryEntry = new DirectoryEntry(strServerAddress, GetDomenUserName(activeDirectory), 
                    activeDirectory.UnsafeUserPassword))
                {
                    using (DirectorySearcher searcher = new DirectorySearcher(directoryEntry))
                    {
                        searcher.Filter = netbiosFilter;
                        searcher.PageSize = 1000;
                        searcher.PropertiesToLoad.Add(@"cn");

                        DebugLogger.WriteInformation("  Search for NetBiosDomainName '" + strServerAddress + "', Filter: '" + searcher.Filter + "'");
                        var searchResult = searcher.FindOne();
                        if (searchResult != null)
                        {
                            foundDomainName = GetProperty(searchResult, "CN");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string sError = "Failed to find NetBios domain name. " + serverAddress + " ; " + searchPath;
                DebugLogger.WriteError(sError);
                throw new Exception(sError, ex);
            }

            if (string.IsNullOrWhiteSpace(foundDomainName))
            {
                string sError = "NetBios domain name not found. " + serverAddress + " ; " + searchPath;
                DebugLogger.WriteError(sError);
                throw new Exception(sError);
            }

            return foundDomainName;
        }

        // Поиск netbiosname через канал: Domain -> GetDirectoryEntry -> Filter...
        private string GetNetBiosDomainName2(Domain domain)
        {
            System.DirectoryServices.DirectoryEntry root = new System.DirectoryServices.DirectoryEntry("LDAP://RootDSE");
            System.DirectoryServices.DirectoryEntry entryForest = new System.DirectoryServices.DirectoryEntry("LDAP://cn=Partitions," + root.Properties["configurationNamingContext"].Value);
            var eDomain = domain.GetDirectoryEntry();

            System.DirectoryServices.DirectorySearcher searcher = new System.DirectoryServices.DirectorySearcher(entryForest);
            searcher.Filter =
                "(&(objectCategory=crossRef)(ncName=" +
                (eDomain.Path.Replace("LDAP://", string.Empty).Replace(domain.Name + "/", string.Empty))
                + "))";
            searcher.SearchScope = System.DirectoryServices.SearchScope.Subtree;

            searcher.PropertiesToLoad.Add("nETBIOSName");

            DebugLogger.WriteInformation("  Search for NetBiosDomainName2 (nETBIOSName), Filter: '" + searcher.Filter + "'");

            System.DirectoryServices.SearchResult result = searcher.FindOne();
            if (result == null)
            {
                return null;
            }
            return GetProperty(result, "nETBIOSName");
        }

        /// <summary>
        /// Получить путь вида "домен/OU/.../" из составных частей "DC=" и "OU=" отличительного имени.
        /// </summary>
        private string GetADOrgUnitPathUser(string distinguishedName)
        {
            string result = string.Empty;
            if (!string.IsNullOrEmpty(distinguishedName))
            {
                var path = distinguishedName.Split(',');
                string domainPath = string.Empty;
                foreach (var pathItem in path)
                {
                    var pathArray = pathItem.Split('=');
                    if (pathArray[0].Trim() == "OU")
                    {
                        result = pathArray[1].Trim() + "/" + result;
                    }
                    else if (pathArray[0].Trim() == "DC")
                    {
                        if (string.IsNullOrEmpty(domainPath))
                        {
                            domainPath = pathArray[1].Trim();
                        }
                        else
                        {
                            domainPath = domainPath + "." + pathArray[1].Trim();
                        }
                    }
                }

                if (!string.IsNullOrEmpty(domainPath))
                {
                    result = domainPath + "/" + result;
                }
            }

            return result;
        }

        /// <summary>
        /// Рекурсивное выявление всех членов группы.
        /// </summary>
        private void CheckRecursiveADGroups(MicrosoftDirectorySpecification activeDirectory, DirectoryEntry searchRoot,
            IEnumerable<SearchResult> activeDirectoryGroups, List<string> searchedGroups, List<string> groupMembers)
        {
            foreach (SearchResult se in activeDirectoryGroups)
            {
                var directoryPath = se.Path;

                DebugLogger.WriteInformation(" CheckRecursiveADGroups for group path '" + directoryPath + "'...");

                DirectoryEntry directoryEntry = se.GetDirectoryEntry();

                string distinguishedName = directoryEntry.Properties["distinguishedName"].Value.ToString();
                if (!searchedGroups.Contains(distinguishedName))
                {
                    searchedGroups.Add(distinguishedName);

                    DebugLogger.WriteInformation("  Get members for group '" + distinguishedName + 
                        "' from properties (EnumerateAllGroupMembers is ON)");
                    try
                    {
                        // These values can name nested groups as well as users; GetADUserInfo
                        // later tells them apart by schema class. A COM failure while reading them
                        // is only logged, and the other member sources still run.
                        foreach (object objMember in directoryEntry.Properties["member"])
                        {
                            string strDirectoryEntry = objMember.ToString();
                            string s = "    Group member '" + strDirectoryEntry + "' ";
                            if (!groupMembers.Contains(strDirectoryEntry))
                            {
                                s += "added to group members";
                                groupMembers.Add(strDirectoryEntry);
                            }
                            else
                            {
                                s += "was already in group members, skipped";
                            }
                            DebugLogger.WriteInformation(s);
                        }
                    }
                    catch (DirectoryServicesCOMException ex)
                    {
                        DebugLogger.WriteInformation("   ERROR: " + ex.Message);
                    }

                    // The group is rebound with the specification's credentials so that its
                    // objectSid can be read.
                    using (DirectoryEntry activeDirectoryEntry = new DirectoryEntry(directoryPath, GetDomenUserName(activeDirectory), 
                        activeDirectory.UnsafeUserPassword))
                    {
                        DebugLogger.WriteInformation("  Before GetADUsers for group '" + distinguishedName + "', path '" + 
                            activeDirectoryEntry.Path + "'");

                        GetADUsers(searchRoot, distinguishedName, groupMembers);

                        DebugLogger.WriteInformation("  After GetADUsers");

                        // The binary SID becomes text like "S-1-5-21-…-1105", and its last part,
                        // "1105", is the group's relative ID. Users whose primary group this is
                        // hold that number in primaryGroupID and are not listed in member or
                        // memberOf, so they need a search of their own. A value that does not
                        // parse, or zero, skips that search.
                        string strObjectSID = new SecurityIdentifier((byte[])activeDirectoryEntry.Properties["objectSid"][0], 0).ToString();
                        string strObjectSIDLast = strObjectSID.Substring(strObjectSID.LastIndexOf('-') + 1);
                        int primaryParsed = 0;
                        int.TryParse(strObjectSIDLast, out primaryParsed);
                        if (primaryParsed != 0)
                        {
                            DebugLogger.WriteInformation("  Before AppendMembersPrimaryGroup, Parsed group relative SID '" + 
                                strObjectSIDLast + "'");
                            AppendMembersPrimaryGroup(searchRoot, strObjectSIDLast, groupMembers);
                        }

                        activeDirectoryEntry.Close();
                    }

                    DebugLogger.WriteInformation("  CheckRecursiveADGroups recursive...");

                    // GetNestedADGroups returns only the groups directly inside this one, so
                    // recursion goes one nesting level per call; its empty list on failure ends
                    // that branch.
                    CheckRecursiveADGroups(
                        activeDirectory,
                        searchRoot,
                        GetNestedADGroups(searchRoot, distinguishedName),
                        searchedGroups,
                        groupMembers);
                }
            }
        }

        /// <summary>
        /// Добавить в список участников тех пользователей, для которых данная группа является основной
        /// (Primary group).
        /// </summary>
        private void AppendMembersPrimaryGroup(
            DirectoryEntry searchRoot, 
            string objectSid,
            List<string> groupMembers)
        {
            if (string.IsNullOrEmpty(objectSid) == false)
            {
                DebugLogger.WriteInformation("   Inside AppendMembersPrimaryGroup, search root path '" + searchRoot.Path + "'");

                using (var searcher = new DirectorySearcher(searchRoot))
                {
                    searcher.PageSize = 1000;
                    searcher.ReferralChasing = ReferralChasingOption.All;
                    searcher.SearchScope = SearchScope.Subtree;
                    searcher.Filter = "(&(primaryGroupID=" + objectSid + "))";

                    DebugLogger.WriteInformation("    Filter: '" + searcher.Filter + "'");

                    using (SearchResultCollection userResults = searcher.FindAll())
                    {
                        if (userResults != null)
                        {
                            foreach (SearchResult se in userResults)
                            {
                                string user = se.Path.Substring(se.Path.LastIndexOf('/') + 1);

                                DebugLogger.WriteInformation("    Group member added: '" + user + "' from '" + se.Path + "'");
                                groupMembers.Add(user);
                            }
                        }
                        else
                        {
                            DebugLogger.WriteInformation("    Nothing was found");
                        }
                    }

                    DebugLogger.WriteInformation("   Inside AppendMembersPrimaryGroup, all done");
                }
            }
        }

        /// <summary>
        /// Получить список пользователей путем перебора участников переданной группы (не добавляя саму группу в 
        /// результирующий уникальный список участников групп).
        /// </summary>
        private void GetADUsers(
            DirectoryEntry searchRoot, 
            string activeDirectoryGroup,
            List<string> groupMembers)
        {
            // Escaping the distinguished name keeps characters such as its own backslashes and
            // parentheses from breaking the filter.
            string groupMembership = "(memberOf=" + EscapeLdapFilterValue(activeDirectoryGroup, false) + ")";
            string nonInternalMembership = "(&(objectCategory=person)(objectClass=user))";
            string internalMembership = "(objectClass=foreignSecurityPrincipal)";
            string leftMemberOfFilter = "(&" + groupMembership + nonInternalMembership + ")";
            string rightMemberOfFilter = "(&" + groupMembership + internalMembership + ")";
            string memberOfFilter = "(|" + leftMemberOfFilter + rightMemberOfFilter + ")";

            DirectorySearcher deGroupMembersSearcher = new DirectorySearcher(searchRoot);
            deGroupMembersSearcher.Filter = memberOfFilter;
            deGroupMembersSearcher.ReferralChasing = ReferralChasingOption.All;
            deGroupMembersSearcher.PageSize = 1000;

            DebugLogger.WriteInformation("   Inside GetADUsers, Filter '" + memberOfFilter + "'");

            using (SearchResultCollection groupMembersResultAD = deGroupMembersSearcher.FindAll())
            {
                foreach (SearchResult se in groupMembersResultAD)
                {
                    // samAccountName skipped, we need distinguishedName for avoid problem with users in multidomain configurations 
                    // that have identical accounts
                    var groupMember = GetProperty(se, @"distinguishedName");

                    string s = "    Distinguished name '" + groupMember + "' ";
                    if (!groupMembers.Contains(groupMember))
                    {
                        s += "added to group members";
                        groupMembers.Add(groupMember);
                    }
                    else
                    {
                        s += "was already in group members, skipped";
                    }
                    DebugLogger.WriteInformation(s);
                }
            }
        }

        /// <summary>
        /// Returns the groups whose memberOf holds the given group, which are its directly nested
        /// groups, loading distinguishedName and member for them. Any search failure is logged and
        /// yields an empty list.
        /// </summary>
        private IEnumerable<SearchResult> GetNestedADGroups(DirectoryEntry searchRoot, string activeDirectoryGroup)
        {
            const string strGroup = "(objectClass=group)";
            string strMetOf = "(memberOf=" + EscapeLdapFilterValue(activeDirectoryGroup, false) + ")";
            string memLeft = "(&" + strMetOf + strGroup + ")";
            string strUserMemberOf = memLeft;

            DirectorySearcher activeDirectoryMemberGroupSearcher = new DirectorySearcher(searchRoot)
            {
                Filter = strUserMemberOf,
                ReferralChasing = ReferralChasingOption.All
            };
            activeDirectoryMemberGroupSearcher.PageSize = 1000;
            activeDirectoryMemberGroupSearcher.PropertiesToLoad.Add("distinguishedName");
            activeDirectoryMemberGroupSearcher.PropertiesToLoad.Add(@"member");
            
            try
            {
                DebugLogger.WriteInformation("   Inside GetNestedADGroups, trying to search in group '" + activeDirectoryGroup + "'");

                SearchResultCollection activeDirectoryMemberGroupResultController = activeDirectoryMemberGroupSearcher.FindAll();
                // The results are put into a list before the collection is disposed, so callers
                // enumerate a list rather than the disposed collection.
                var result = activeDirectoryMemberGroupResultController
                    .Cast<SearchResult>()
                    .Select(searchResult => searchResult)
                    .ToList();
                
                activeDirectoryMemberGroupResultController.Dispose();
                return result;
            }
            catch (Exception ex)
            {
                LogFacade.WriteError("Failed to search in group '" + activeDirectoryGroup + "'. Error: " + ex.Message + ")",
                    LogCategory.Error);
                return new List<SearchResult>();
            }
        }
    }
}
