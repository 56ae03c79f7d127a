namespace FenveTor.EnterpriseService.Data.DataTransferObjects
{
    /// <summary>
    /// A queued task request as BCRequestQueue holds it: task code, job input code and input data.
    /// </summary>
    public class DbTaskRequestDto
    {
        public DbTaskRequestDto(string taskCode, string uniqueTaskInputID, byte[] inputData)
        {
            TaskCode = taskCode;
            UniqueTaskInputID = uniqueTaskInputID;
            InputData = inputData;
        }

        public string TaskCode { get; private set; }

        public string UniqueTaskInputID { get; private set; }

        public byte[] InputData { get; private set; }
    }
}
