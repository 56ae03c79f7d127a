/*
 * Fixed GUID identifiers for two location-level portal properties, exposed as static fields.
 */
using System;

namespace FenveTor.MeridianToExplorer.Explorer.MeridianCloud.Providers {
    public static class PortalProperties {
        public static Guid LocationLevel0 = new Guid("1ee8b05d-b9e1-446c-80eb-977342a13759");
        public static Guid LocationLevel1 = new Guid("2d1f6062-4e57-40c6-8f9a-be7df3fee568");
    }
}
