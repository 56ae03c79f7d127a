namespace FenveTor.Hyperion.LocalDtos.Publisher
{
    using System;
    using System.Collections.Generic;
    using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;

    /// <summary>
    /// A publishing job as the configuration screens show it: its identity and state, with the
    /// source and target systems in the flat client shape (<see cref="DmsAgileSpec"/>).
    /// </summary>
    [Serializable]
    public class PublishJobDto
    {
        public PublishJobDto()
        {
            SourceSystems = new List<DmsAgileSpec>();
            TargetSystems = new List<DmsAgileSpec>();
        }

        public string Name { get; set; }

        public string DisplayName { get; set; }

        public PublishBehavior Behavior { get; set; }

        public bool IsActive { get; set; }

        public string TargetClusterName { get; set; }

        public List<DmsAgileSpec> SourceSystems { get; set; }

        public List<DmsAgileSpec> TargetSystems { get; set; }
    }
}
