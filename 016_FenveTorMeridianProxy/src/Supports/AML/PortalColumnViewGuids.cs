/*
 * Fixed, read-only GUIDs, one for each portal column view. They are parsed once when the class is
 * first used, so callers compare against the same shared values.
 */
using System;

namespace FenveTor.MeridianProxy.Supports.AML
{
    public static class PortalColumnViewGuids
    {
        public static readonly Guid AsBuilt = Guid.Parse("9249d1a9-54f0-42ff-883d-b3582f09bdcf");
        public static readonly Guid Documentation = Guid.Parse("fe46753e-623e-4ec1-848c-d0daef3eeebe");
        public static readonly Guid ProjectCopies = Guid.Parse("f5350d0d-218b-41ce-a7e2-79bf88b58843");
        public static readonly Guid ProjectDocuments = Guid.Parse("56d83b8b-ac20-4fce-a22a-3c26caf0874e");
        public static readonly Guid ReferencedDocuments = Guid.Parse("46aa8912-02cb-47f7-87f8-f41c70f67704");
        public static readonly Guid Revision = Guid.Parse("724ce03f-a74d-4123-bcb7-9cfcda059df6");
        public static readonly Guid ProjectDocumentsExternal = Guid.Parse("fae9a18b-8cd3-466b-92fd-ac679f6d08c2");
    }
}
