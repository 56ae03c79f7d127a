/*
 * Holds fixed GUID identifiers for issue reasons, parsed once by the static initializer when the
 * class is first used; a malformed literal would surface there as a TypeInitializationException.
 */
using System;

namespace FenveTor.EnterpriseService.Packages.Meridian
{
    public static class IssueReasonIds
    {
        public static readonly Guid SendForRevisionId = Guid.Parse("581368a2-bee9-4bb8-a7aa-a7abc3268903");
        public static readonly Guid SendForInformationId = Guid.Parse("32739735-151a-46db-9154-e287b02ec2a5");
        public static readonly Guid SendForRoutingId = Guid.Parse("581368a2-bee9-4bb8-a7aa-a7abc3268903");
        public static readonly Guid SendAsReleasedId = Guid.Parse("eb3f449f-5f3a-47ce-8af2-05bea507560b");
    }
}
