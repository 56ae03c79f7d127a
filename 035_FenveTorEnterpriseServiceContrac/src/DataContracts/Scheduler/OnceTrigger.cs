/*
 * One-time schedule; everything comes from TriggerBase.
 */
#region USES
using System;
#endregion

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Scheduler
{
    [Serializable]
    public class OnceTrigger : TriggerBase
    {
    }
}
