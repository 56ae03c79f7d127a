using System;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.IxvoRa.Meridian.Server;
using Xunit;
using Utils = FenveTor.MeridianProxy.Supports.Utils;

namespace Enterprise.Tests.MeridianProxy
{
    public class LookupListSyncTests
    {
        /// <summary>
        /// The portal's values of a list are made a lookup list of the vault, and a later sync
        /// replaces the values when they differ.
        /// </summary>
        [Fact]
        public void EmbeddedLookupListIsMadeAndItsValuesReplaced()
        {
            var vault = new MeridianSpecification { DataStore = "Meridian", Server = "" };
            string name = "Disciplines" + Guid.NewGuid().ToString("N");

            Utils.SyncEmbeddedLookupList(vault, name, "Disciplines", new[] { "Civil", "Mechanical" });
            Utils.SyncEmbeddedLookupList(vault, name, "Disciplines", new[] { "Electrical" });

            using (var repository = new BCRepository(vault.DataStore, vault.Server))
            {
                var list = repository.Environment.LookupLists[name];
                Assert.Equal("Disciplines", list.DisplayName);
                Assert.Equal(new[] { "Electrical" }, list.Values);
            }
        }
    }
}
