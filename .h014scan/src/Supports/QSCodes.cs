using System;

namespace FenveTor.Hyperion.Supports
{
    /// <summary>
    /// Hyperion quick switch codes.
    /// </summary>
    [Serializable]
    public enum QSCodes
    {
        /// <summary>
        /// Task monitor code.
        /// </summary>
        TASKMON,
        /// <summary>
        /// JIT Rendition code.
        /// </summary>
        TRACK,
        /// <summary>
        /// Logs code.
        /// </summary>
        LOGS,
        /// <summary>
        /// Published queue code.
        /// </summary>
        PUBQ,
        /// <summary>
        /// Export jobs
        /// </summary>
        JOB,
        /// <summary>
        /// RE Engines code
        /// </summary>
        RENGINES,
        /// <summary>
        /// Document manager code
        /// </summary>
        DMSMGR,
        /// <summary>
        /// Layouts code
        /// </summary>
        LAYOUTS,
        /// <summary>
        /// ExplorerServers code
        /// </summary>
        EXADM,
        /// <summary>
        /// Alerts code
        /// </summary>
        ALERTS,
        /// <summary>
        /// Task scheduler code
        /// </summary>
        TASKSCHD,
        /// <summary>
        /// System configuration code
        /// </summary>
        SYSCONFIG,
        /// <summary>
        /// Project Groups (used for CT accounts) code
        /// </summary>
        PG,
        /// <summary>
        /// Audit log code
        /// </summary>
        AUDIT,
        /// <summary>
        /// Batch import code
        /// </summary>
        IMPORT,
        /// <summary>
        /// Import Profiles code
        /// </summary>
        IMPORTPROFILE,
        /// <summary>
        /// Layer Translation code
        /// </summary>
        LAYERTRANSLATION,
        /// <summary>
        /// Site Users and Groups Admin code
        /// </summary>
        SITEUSERADMIN
    }
}
