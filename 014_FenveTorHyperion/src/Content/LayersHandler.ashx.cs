/*
 * Returns the whole App_Data\Layers.dat file under a custom content type. The file is read into
 * memory in one piece and written only when the client is still connected.
 */
using System;
using System.Web;
using System.Web.Services;
using System.IO;

namespace FenveTor.Hyperion.Content
{
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]    
    public class LayersHandler : Abstracts.BCHandlerBase, IHttpHandler
    {
        protected override void ProcessRequestCore(HttpContext context)
        {
            HttpResponse response = context.Response;
            using (FileStream fs = File.OpenRead(AppDomain.CurrentDomain.BaseDirectory + @"\App_Data\Layers.dat"))
            {
            response.ContentType = "application/x-AMMeridianLayerDefs";
            if (response.IsClientConnected)
            {
                long length = fs.Length;
                byte[] data = new byte[length];
                fs.Read(data, 0, (int)length);
                response.OutputStream.Write(data, 0, (int)length);
                response.Flush();
            }
            }
        }
    }
}
