/*
 * Pairs a Meridian server document object with a dictionary of named property values.
 */
using System.Collections.Generic;

using FenveTor.IxvoRa.Meridian.Server;

namespace IXMEFEN.MeridianEdm.Domain.Models
{
    public class AssetDocument
    {
        public BCDocument BcDocument;
        public Dictionary<string, object> Properties;
    }
}
