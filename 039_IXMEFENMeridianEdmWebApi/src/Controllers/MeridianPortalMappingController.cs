/*
 * Returns the portal property mapping as JSON, built from up to two configuration files and then
 * kept in memory. The first request reads whichever of the main and system mapping files exist and
 * merges them. It stores the serialized result in the cache helper under a fixed key with no
 * absolute expiry. Later requests parse that cached string instead of touching the file system.
 */
using Newtonsoft.Json.Linq;
using System.Web.Http;
using IXMEFEN.MeridianEdm.Domain.ExceptionHandling;
using IXMEFEN.MeridianEdm.Web.Api.Configuration;
using IXMEFEN.MeridianEdm.Web.Api.Services;

namespace IXMEFEN.MeridianEdm.Web.Api.Controllers
{
    [RoutePrefix("propertymapping")]
    public class MeridianPortalMappingController : ApiController
    {
        private readonly IMemoryCacheHelper _memoryCacheHelper;
        private readonly IWebConfig _webConfig;
        private readonly IFileSystemOperationsWrapper _fileSystemOperationsWrapper;

        /// <summary>
        /// Cache key for the merged mapping; the existence check, the read and the load all use
        /// this same key.
        /// </summary>
        private const string MappingKeyValue = "MeridianPortalMap";

        public MeridianPortalMappingController(
            IWebConfig webConfig,
            IFileSystemOperationsWrapper fileSystemOperationsWrapper,
            IMemoryCacheHelper memoryCacheHelper)
        {
            _memoryCacheHelper = memoryCacheHelper;
            _webConfig = webConfig;
            _fileSystemOperationsWrapper = fileSystemOperationsWrapper;
        }

        [HttpGet]
        [Route("")]
        public IHttpActionResult GetMeridianPortalMapping()
        {
            string cachedMappingData;

            if (_memoryCacheHelper.DoesDataExist(MappingKeyValue))
            {
                cachedMappingData = _memoryCacheHelper.GetCachedData(MappingKeyValue);

                // Each cache hit parses the stored string into a new JObject, so no two responses
                // share one mutable instance.
                return Ok(JObject.Parse(cachedMappingData)); ;
            }
            
            var mappingFileExists = _fileSystemOperationsWrapper.DoesFileExist(_webConfig.MeridianPortalMappingFileLocation);
            var mappingSysFileExists = _fileSystemOperationsWrapper.DoesFileExist(_webConfig.MeridianPortalSysMappingFileLocation);

            if (!mappingFileExists && !mappingSysFileExists)
            {
                // Fails only when neither file exists; either file on its own is enough to build
                // the mapping.
                throw new EdmException("There is no any property mapping configuration file.");
            }

            string mappingFileData = string.Empty;
            string mappingSysFileData = string.Empty;

            JObject propertyMapping = new JObject();

            if (mappingFileExists)
            {
                mappingFileData = _fileSystemOperationsWrapper.ReadTextFile(_webConfig.MeridianPortalMappingFileLocation);
                propertyMapping = JObject.Parse(mappingFileData);
            }

            if (mappingSysFileExists)
            {
                mappingSysFileData = _fileSystemOperationsWrapper.ReadTextFile(_webConfig.MeridianPortalSysMappingFileLocation);
                if (mappingFileExists)
                {
                    // When both files exist, the system file is merged into the main mapping with
                    // Json.NET's default settings. Nested objects combine, and a scalar present in
                    // both takes the system file's value.
                    propertyMapping.Merge(JObject.Parse(mappingSysFileData));
                }
                else 
                { 
                    propertyMapping = JObject.Parse(mappingSysFileData); 
                }
            }

            // Nothing in this controller removes the entry, so later edits to either file are not
            // seen while it stays cached.
            _memoryCacheHelper.LoadData(MappingKeyValue, propertyMapping.ToString(), System.Runtime.Caching.ObjectCache.InfiniteAbsoluteExpiration);

            return Ok(propertyMapping);
        }
    }
}
