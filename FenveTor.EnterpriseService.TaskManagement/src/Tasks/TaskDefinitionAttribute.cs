using System;

namespace FenveTor.EnterpriseService.TaskManagement.Tasks
{
    /// <summary>
    /// Marks a task class with the definition id the request queue stores (TaskCode) and the type
    /// of its input payload.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class TaskDefinitionAttribute : Attribute
    {
        public TaskDefinitionAttribute(string id, Type inputType)
        {
            ID = id;
            InputType = inputType;
        }

        public string ID { get; private set; }

        public Type InputType { get; private set; }
    }
}
