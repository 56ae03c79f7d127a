namespace FenveTor.SiteCache.Models.Tasks
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    using System;
    using System.Collections.Generic;
    
    /// <summary>
    /// scheduled task result
    /// </summary>
    [Serializable]
    [JsonObject]
    public class ScTaskResult
    {
        /// <summary>
        /// result of last start
        /// </summary>
        [JsonProperty("Status"), JsonConverter(typeof(StringEnumConverter))]
        public ScTaskStatus Status { get; set; }
        /// <summary>
        /// message supplied with status - custom error message
        /// </summary>
        [JsonProperty("Message")]
        public string Message { get; set; }
        /// <summary>
        /// task start time
        /// </summary>
        [JsonProperty("Started")]
        public DateTime? Started { get; set; }
        /// <summary>
        /// task finish time
        /// </summary>
        [JsonProperty("Finished")]
        public DateTime? Finished { get; set; }
    }
    /// <summary>
    /// task result extensions
    /// </summary>
    public static class ScTaskResultExtensions
    {
        /// <summary>
        /// updates task result fields when task starts
        /// </summary>
        /// <param name="tr">task result to update</param>
        public static void Start(this ScTaskResult tr)
        {
            // Status moves to Running and the message is cleared, so a message left by an earlier
            // run is not shown with the new status.
            tr.Status = ScTaskStatus.Running;
            tr.Message = null;
            // Local time from DateTime.Now, not UTC; code that compares Started with Finished has
            // to use the same clock.
            tr.Started = DateTime.Now;
            // Finished is set to DateTime.MinValue, not null, while the task runs. A reader that
            // tests Finished only for null will take a running task as finished.
            tr.Finished = DateTime.MinValue;
        }
    }
    /// <summary>
    /// task schedule descriptor
    /// </summary>
    [Serializable]
    [JsonObject]
    public class ScTaskSchedule
    {
        /// <summary>
        /// task start account user name (MachineName\User)
        /// </summary>
        [JsonProperty("UserName")]
        public string UserName { get; set; }
        /// <summary>
        /// task user password
        /// </summary>
        [JsonProperty("Password")]
        public string Password { get; set; }
        /// <summary>
        /// list of triggers to start the task
        /// </summary>
        [JsonProperty("Triggers")]
        public List<ScTrigger> Triggers { get; set; }
    }
    /// <summary>
    /// trigger descriptor
    /// </summary>
    [Serializable]
    [JsonObject]
    public class ScTrigger
    {
        /// <summary>
        /// trigger type
        /// </summary>
        [JsonProperty("TriggerType"), JsonConverter(typeof(StringEnumConverter))]
        public ScTriggerType TriggerType { get; set; }
        /// <summary>
        /// date and time when the trigger is activated
        /// </summary>
        [JsonProperty("StartBoundary")]
        public DateTime StartBoundary { get; set; }
        /// <summary>
        /// trigger task by daily schedule
        /// </summary>
        [JsonProperty("Daily")]
        public ScDailyTrigger Daily { get; set; }
        /// <summary>
        /// trigger task by weekly schedule
        /// </summary>
        [JsonProperty("Weekly")]
        public ScWeeklyTrigger Weekly { get; set; }
        /// <summary>
        /// trigger task by monthly schedule - defines which days of which months the task should be run
        /// </summary>
        [JsonProperty("Monthly")]
        public ScMonthlyTrigger Monthly { get; set; }
        /// <summary>
        /// trigger task by monthly schedule - defines which weeks of which months the task should be run
        /// </summary>
        [JsonProperty("MonthlyDOW")]
        public ScMonthlyDOWTrigger MonthlyDOW { get; set; }
        /// <summary>
        /// random delay, sets up random variation of the schedule time
        /// </summary>
        [JsonProperty("RandomDelay"), JsonConverter(typeof(StringEnumConverter))]
        public ScSpanDelay RandomDelay { get; set; }
        /// <summary>
        /// repetition, sets up repetition pattern for the task
        /// </summary>
        [JsonProperty("Repetition")]
        public ScRepetitionPattern Repetition { get; set; }
        /// <summary>
        /// execution limit, sets up how much time the task allowed to run
        /// </summary>
        [JsonProperty("ExecutionTimeLimit"), JsonConverter(typeof(StringEnumConverter))]
        public ScSpanLimit ExecutionTimeLimit { get; set; }
        /// <summary>
        /// date and time when the trigger deactivate
        /// </summary>
        [JsonProperty("EndBoundary")]
        public DateTime EndBoundary { get; set; }
    }
    /// <summary>
    /// task trigger by daily schedule
    /// </summary>
    [Serializable]
    [JsonObject]
    public class ScDailyTrigger
    {
        /// <summary>
        /// interval between the days in the schedule
        /// </summary>
        [JsonProperty("DaysInterval")]
        public int DaysInterval { get; set; }
    }
    /// <summary>
    /// task trigger by weekly schedule
    /// </summary>
    [Serializable]
    [JsonObject]
    public class ScWeeklyTrigger
    {
        /// <summary>
        /// week days when the task should run
        /// </summary>
        [JsonProperty("DaysOfWeek"), JsonConverter(typeof(StringEnumConverter))]
        public ScDaysOfTheWeek DaysOfWeek { get; set; }
        /// <summary>
        /// defines the interval between the weeks in the schedule
        /// </summary>
        [JsonProperty("WeeksInterval")]
        public int WeeksInterval { get; set; }
    }
    /// <summary>
    /// task trigger by monthly schedule - defines which days of which months the task should be run
    /// </summary>
    [Serializable]
    [JsonObject]
    public class ScMonthlyTrigger
    {
        /// <summary>
        /// days of the month when the task should run
        /// </summary>
        [JsonProperty("DaysOfMonth")]
        public List<int> DaysOfMonth { get; set; }
        /// <summary>
        /// months of the year when the task should run
        /// </summary>
        [JsonProperty("MonthsOfYear"), JsonConverter(typeof(StringEnumConverter))]
        public ScMonthsOfTheYear MonthsOfYear { get; set; }
    }
    /// <summary>
    /// task trigger by monthly schedule - defines which weeks of which months the task should be run 
    /// </summary>
    [Serializable]
    [JsonObject]
    public class ScMonthlyDOWTrigger
    {
        /// <summary>
        /// week days when the task should run
        /// </summary>
        [JsonProperty("DaysOfWeek"), JsonConverter(typeof(StringEnumConverter))]
        public ScDaysOfTheWeek DaysOfWeek { get; set; }
        /// <summary>
        /// months of the year when the task should run
        /// </summary>
        [JsonProperty("MonthsOfYear"), JsonConverter(typeof(StringEnumConverter))]
        public ScMonthsOfTheYear MonthsOfYear { get; set; }
        /// <summary>
        /// weeks of the month
        /// </summary>
        [JsonProperty("WeeksOfMonth"), JsonConverter(typeof(StringEnumConverter))]
        public ScWhichWeek WeeksOfMonth { get; set; }
    }
    /// <summary>
    /// task repetition descriptor - sets how often the task is repeated after it starts 
    /// </summary>
    [Serializable]
    [JsonObject]
    public class ScRepetitionPattern
    {
        /// <summary>
        /// duration of the task execution - how long the task repeated 
        /// </summary>
        [JsonProperty("Duration"), JsonConverter(typeof(StringEnumConverter))]
        public ScSpanDuration Duration { get; set; }
        /// <summary>
        /// interval between the task repetitions
        /// </summary>
        [JsonProperty("Interval"), JsonConverter(typeof(StringEnumConverter))]
        public ScSpanInterval Interval { get; set; }
        /// <summary>
        /// defines if running tasks should be stopped when the repetition duration is expired
        /// </summary>
        [JsonProperty("StopAtDurationEnd")]
        public bool StopAtDurationEnd { get; set; }
    }
}
