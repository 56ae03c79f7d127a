/*
 * Bundles one import profile with its field mappings, group permission links and template bytes.
 * ProfilesList collects such bundles and carries a constant file name for storing the list.
 */
using FenveTor.EnterpriseService.Contracts.DataContracts.Common;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Packages
{
    [Serializable]
    public class ImportProfileData
    {
        public ImportProfile Profile { get; set; }

        public List<ImportProfileMapping> Mappings { get; set; }

        public List<ImportProfilePermissionLink> Permissions { get; set; }

        public byte[] Template { get; set; }
    }

    public class ProfilesList : List<ImportProfileData>
    {
        public const string FileNameToSerialize = "ProfilesConfiguration.xml";
    }
}
