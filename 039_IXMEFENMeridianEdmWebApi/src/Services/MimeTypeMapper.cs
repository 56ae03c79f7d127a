using System.Web;
using IXMEFEN.MeridianEdm.Domain.Facades;

namespace IXMEFEN.MeridianEdm.Web.Api.Services
{
    /// <summary>The media type of a file extension (".pdf" or "PDF"); unknown ones are application/octet-stream.</summary>
    public class MimeTypeMapper : IMimeTypeMapper
    {
        public string Map(string fileExtension)
        {
            if (string.IsNullOrEmpty(fileExtension))
                return "application/octet-stream";
            var extension = fileExtension.StartsWith(".") ? fileExtension : "." + fileExtension;
            return MimeMapping.GetMimeMapping("file" + extension.ToLowerInvariant());
        }
    }
}
