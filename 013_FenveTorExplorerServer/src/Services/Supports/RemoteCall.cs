/*
 * Mirror the Windows RPC authorization, authentication-service, impersonation and
 * authentication-level constants, so each explicit value, not declaration order, carries the
 * meaning and must stay equal to the constant it names.
 */
using System;




namespace FenveTor.ExplorerServer.Services.Supports
{
    internal enum RpcAuthor
    {
        Name = 1,
        DCE = 2,
        None = 0,
        /// <summary>
        /// -1 is the signed 32-bit form of 0xFFFFFFFF, the RPC default value.
        /// </summary>
        Default = -1
    }

    internal enum RpcAuthent
    {
        None = 0,
        DcePrivate = 1,
        DecPublic = 4,
        DcePublic = 2,
        GssNegotiate = 9,
        WinNT = 10,
        GssSchannel = 14,
        GssKerberos = 16,
        DPA = 17,
        MSN = 18,
        Digest = 21,
        MQ = 100,
        Default = -1
    }

    internal enum RpcImpers
    {
        Anonymous = 1,
        Identify = 2,
        Impersonate = 3,
        Delegate = 4,
        Default = 0
    }

    
    internal enum RpcLevel
    {
        None = 1,
        Connect = 2,
        Call = 3,
        Pkt = 4,
        PktIntegrity = 5,
        PktPrivacy = 6,
        Default = 0
    }
}
