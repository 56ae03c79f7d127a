/*
 * Exception carrying a caller-supplied message plus a globalId string kept in a public field.
 */
using System;

namespace IXMEFEN.MeridianEdm.Domain.ExceptionHandling
{
    [Serializable]
    public class AssetAlreadyExistsException : Exception
    {
        public string GlobalId;
        public AssetAlreadyExistsException(string message, string globalId) : base(message)
        {
            // Stored as given, with no check, so it may be null.
            GlobalId = globalId;
        }
    }
}
