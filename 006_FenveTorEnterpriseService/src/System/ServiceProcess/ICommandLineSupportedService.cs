/*
 * Declares a start operation that takes arguments and a stop operation for implementing services.
 */
using FenveTor.EnterpriseService.Common;
using System;
using System.ServiceProcess;

namespace System.ServiceProcess
{
    internal interface ICommandLineSupportedService
    {
        void CmdStart(String[] args);
        void CmdStop();
    }
}
