/*
 * Plain data filled by V2012XmlHelper.Extract and read by V2012UpgradeTask. One bundle is made per
 * 2012 configuration database, with one object for each repository, sync job row and publish job
 * row.
 */
using System.Collections.Generic;

namespace FenveTor.EnterpriseService.TaskManagement.Tasks.V2012
{
    /// <summary>
    /// What a 2012 configuration database holds that can be brought over: its Explorer
    /// repositories, its layouts (Layouts.2012.xml) and its synchronization and publishing jobs.
    /// </summary>
    public class Upgrade12Bundle
    {
        /// <summary>
        /// The lists are created here and have private setters, so Extract fills them with AddRange
        /// and readers never find them null. LayoutXml stays null until a Layouts setting is read.
        /// </summary>
        public Upgrade12Bundle()
        {
            Repositories = new List<Repository12>();
            Syncs = new List<SyncJob12>();
            PublishJobs = new List<PublishJob12>();
        }

        public List<Repository12> Repositories { get; private set; }

        public string LayoutXml { get; set; }

        public List<SyncJob12> Syncs { get; private set; }

        public List<PublishJob12> PublishJobs { get; private set; }
    }

    public class Repository12
    {
        public string Repository { get; set; }

        public string ConnectionString { get; set; }
    }

    public class SyncJob12
    {
        public string MachineName { get; set; }

        public SyncJobOptions12 Options { get; set; }
    }

    public class SyncJobOptions12
    {
        public string JobCode { get; set; }

        public string DisplayName { get; set; }

        public bool IsJobDisabled { get; set; }
    }

    public class PublishJob12
    {
        public string JobCode { get; set; }

        public string DisplayName { get; set; }

        public string MachineName { get; set; }

        public bool IsDisabled { get; set; }
    }
}
