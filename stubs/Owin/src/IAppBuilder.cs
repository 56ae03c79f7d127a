// Stand-in for Owin.IAppBuilder of the OWIN interface assembly (package Owin): the members the project calls.
using System.Collections.Generic;

namespace Owin
{
    public partial interface IAppBuilder
    {
        IDictionary<string, object> Properties { get; }

        IAppBuilder Use(object middleware, params object[] args);
    }
}
