/*
 * To-do person bits, where 0 makes the manager the to-do person. The two combined members join the
 * client-specify bit with another bit: 5 is 4 | 1 (unchanged) and 6 is 4 | 2 (current user).
 */
namespace FenveTor.IxvoRa.Meridian.Server
{
    using System;

    [System.Flags]
    public enum WorkflowManagerToDoFlags
    {
        WFMANTODO_MANAGER_IS_TODOPERSON = 0,
        WFMANTODO_TODOPER_UNCHANGED = 1,
        WFMANTODO_TODOPER_CURRENT_USER = 2,
        WFMANTODO_CLIENT_SPECIFY_TODOPER = 4,
        WFMANTODO_CLIENT_OR_TODOPER_UNCHANGED = 5,
        WFMANTODO_CLIENT_OR_TODOPER_CURRENT_USER = 6,
        // Names the EDM domain (034) uses.
        UseManagers = WFMANTODO_MANAGER_IS_TODOPERSON,
        UseToDoPersons = WFMANTODO_TODOPER_UNCHANGED,
        UseCurrentUser = WFMANTODO_TODOPER_CURRENT_USER,
        CustomSource = WFMANTODO_CLIENT_SPECIFY_TODOPER,
    }
}
