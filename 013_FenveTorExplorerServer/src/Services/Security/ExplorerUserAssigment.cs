using System;using FenveTor.Explorer.Common.BusinessObjects.Security;
namespace FenveTor.ExplorerServer.Services.Security {public class ExplorerUserAssigment : SecUserAssigment{public int UserID { get;set;}public int GroupID{get;set;} public bool Everyone{get;set;}}}
