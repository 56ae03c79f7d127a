using System;

namespace FenveTor.EnterpriseService.Common.Supports.CommandLineSupports
{
    /// <summary>
    /// Enum that represents the command line switch tokens that we support.
    /// </summary>
    [Serializable]
    public enum CmdLineSwitchs
    {
        /// <summary>
        /// Values run from 0 in order, so inserting a member renumbers those after it.
        /// </summary>
        Exec,
        Code, 
        Schd,
        THGen,
        CIdx,
        InFile,
        OutFile,
        Width,
        Height,
        Help
    };
}
