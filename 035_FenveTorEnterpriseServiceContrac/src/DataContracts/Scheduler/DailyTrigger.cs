/*
 * Daily schedule; all its settings come from TriggerBase.
 */
#region USES
using System;
#endregion

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Scheduler
{
    [Serializable]    
    public class DailyTrigger : TriggerBase
    {
    }
}
