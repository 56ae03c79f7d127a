using System;using FenveTor.Explorer.Common.BusinessObjects.MasterManagement;
using FenveTor.Explorer.Common.DataTransferObjects.Requests.MasterManagement;
using FenveTor.ExplorerServer.Business.Managers;
using FenveTor.Explorer.Common.DataTransferObjects;
using FenveTor.ExplorerServer.Services.Core;namespace FenveTor.ExplorerServer.Services.MasterManagement{public class MasterManagementService:ServiceBase,IMasterManagementService{public MasterManagementService(ServiceFacade sf,FenveTor.ExplorerServer.Business.BusinessFacade  facade,BusinessManagers bl,FenveTor.Logging.ILogger logger,bool requiresRepository):base(sf, facade, bl, logger, requiresRepository){}}}
