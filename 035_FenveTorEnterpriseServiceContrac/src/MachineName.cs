namespace FenveTor.EnterpriseService.Contracts
{
    using System;
    using System.Net;

    public static class MachineName
    {
        /// <summary>
        /// Gets the name of the local computer.
        /// </summary>
        /// <param name="bFQDN">if set to <c>true</c> return the FQDN name.</param>
        /// <returns></returns>
        public static string GetLocalMachineName(bool bFQDN = false)
        {
            //// Get host name
            string localMachineName = Dns.GetHostName();
            // An empty host name falls back to "localhost". A failed lookup is swallowed and
            // returns the short name.
            if (bFQDN)
            {
                //// If null or empty try local host
                localMachineName = string.IsNullOrEmpty(localMachineName) ? "localhost" : localMachineName;
                ////Force fqdn name
                try
                {
                    localMachineName = Dns.GetHostEntry(localMachineName).HostName;
                }
                catch
                {
                }
            }

            return localMachineName;
        }

        /// <summary>
        /// Determines whether a given machine name identifies the local machine.
        /// </summary>
        /// <param name="machineName">Name of the machine.</param>
        /// <param name="noExceptions">if set to <c>true</c> no exceptions should be raised.</param>
        /// <returns>
        ///   <c>true</c> if the specified machine name is a local machine; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsLocalMachine(string machineName, bool noExceptions = false)
        {
            //// Initializes and validates the parameter value
            machineName = machineName == null ? string.Empty : machineName.Trim();
            // Null or whitespace-only input is never treated as local.
            if (string.IsNullOrEmpty(machineName))
            {
                return false;
            }

            //// Checks the fully qualified domain name (FQDN) over TCP/IP
            if (machineName.Equals(GetLocalMachineName(true), StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            //// Checks the host address loopback and address list entries
            try
            {
                IPAddress machineNameIP = null;
                //// If passing an IP address, check loopback and address list do not require recalculation
                if (IPAddress.TryParse(machineName, out machineNameIP))
                {
                    if (IPAddress.IsLoopback(machineNameIP))
                    {
                        return true;
                    }

                    //// Checks the physical IP address
                    foreach (IPAddress localHostIP in Dns.GetHostAddresses(GetLocalMachineName()))
                    {
                        // Only the addresses resolved from the short host name are compared.
                        if (localHostIP.Equals(machineNameIP))
                        {
                            return true;
                        }
                    }
                }
                else
                {
                    //// If passing a name, check host name entries do not require recalculation
                    string localHostHostName = Dns.GetHostEntry(GetLocalMachineName(true)).HostName;
                    // Both sides are compared after DNS resolution, so aliases of this host match.
                    // A name that does not resolve throws here.
                    if (Dns.GetHostEntry(machineName).HostName.Equals(localHostHostName, StringComparison.OrdinalIgnoreCase))
                    {
                        return true;
                    }
                }
            }
            catch (Exception e)
            {
                //// Checking if we need to not to raise exceptions
                if (noExceptions)
                {
                    // With noExceptions, any lookup failure means "not local". Otherwise the
                    // failure is wrapped with the original as InnerException.
                    return false;
                }

                //// Unable to identify the local machine name!
                throw new Exception(string.Format("Failed to identify machine name '{0}'.", machineName), e);
            }

            return false;
        }

        /// <summary>
        /// Determines whether two machine names can be considered the same machine.
        /// </summary>
        /// <param name="machineNameA">The machine name A.</param>
        /// <param name="machineNameB">The machine name B.</param>
        /// <param name="noExceptions">if set to <c>true</c> no exceptions should be raised.</param>
        /// <returns><c>true</c> if machines names are the same machine; otherwise, <c>false</c>.</returns>
        public static bool IsSameMachine(string machineNameA, string machineNameB, bool noExceptions = false)
        {
            // Null counts as empty, so null and "" are the same machine, but null and "  " are
            // not, because trimming happens later.
            if (machineNameA == null)
            {
                return string.IsNullOrEmpty(machineNameB);
            }
            else if (machineNameB == null)
            {
                return string.IsNullOrEmpty(machineNameA);
            }

            machineNameA = machineNameA.Trim();
            machineNameB = machineNameB.Trim();

            //// Machines names are in fact the same thing
            if (machineNameA.Equals(machineNameB, StringComparison.OrdinalIgnoreCase))
            {
                // Plain case-insensitive equality, such as "SRV01" and "srv01", matches without
                // DNS.
                return true;
            }

            //// Checks for local machine (valid for "localhost", local FQDN, local physical IP, etc.)
            if (IsLocalMachine(machineNameA, noExceptions))
            {
                // When A is local, the result depends only on whether B is local, with no DNS
                // comparison.
                return IsLocalMachine(machineNameB, noExceptions);
            }

            //// Resolves the machine names and compares the results
            try
            {
                //// Checking IP address matching
                IPAddress machineAIP = null;
                if (IPAddress.TryParse(machineNameA, out machineAIP))
                {
                    IPAddress machineBIP = null;
                    if (IPAddress.TryParse(machineNameB, out machineBIP))
                    {
                        // Unequal IP addresses do not return false. They continue to the DNS
                        // comparison, so two addresses of one host can still match.
                        if (machineAIP.Equals(machineBIP))
                        {
                            return true;
                        }
                    }
                }

                //// Checking host name matching
                string hostNameA = Dns.GetHostEntry(machineNameA).HostName;
                string hostNameB = Dns.GetHostEntry(machineNameB).HostName;

                // Compares the canonical host names returned by DNS.
                return hostNameA.Equals(hostNameB, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception e)
            {
                //// Checking if we need to not to raise exceptions
                if (noExceptions)
                {
                    // With noExceptions, a failed lookup means "not the same machine".
                    return false;
                }

                //// Unable to compare machine names '{0}' and '{1}'!
                throw new Exception(string.Format("Failed to compare machine names '{0}' - '{1}'.", machineNameA, machineNameB), e);
            }
        }
    }
}
