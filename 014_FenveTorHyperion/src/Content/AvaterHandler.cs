/*
 * Serves a user's avatar image as a downloadable attachment. ProcessRequestCore picks the user
 * from the ID query value or the signed-in user and loads stored bytes through LoadAvaterBytes,
 * falling back to the style's default avatar. ConvertSize can then redraw the image as a PNG of at
 * most 16 or 96 pixels through FromByteArray, Scale and ToByteArray before the bytes are written
 * to the response.
 */
using System;
using System.IO;
using System.Web;
using System.Drawing;
using System.Drawing.Imaging;
using FenveTor.Hyperion.Abstracts;
using FenveTor.ExplorerServer;
using FenveTor.Hyperion.Themes;
using FenveTor.Hyperion.Supports;

namespace FenveTor.Hyperion.Content
{
    /// <summary>
    /// Resolves user avatar requests from HyperionClient.
    /// </summary>
    public class AvaterHandler : BCHandlerBase, IHttpHandler
    {
        // Image files are required to be large enough to be drawn at different sizes.
        public static Image Scale(Image image, int maxWidth, int maxHeight)
        {
            // The smaller ratio keeps the aspect ratio inside the box: a 200x100 image fitted to
            // 96x96 gives ratios 0.48 and 0.96, so it becomes 96x48. A 10x10 image is enlarged to
            // 96x96, and the int casts drop fractional pixels.
            var ratioX = (double)maxWidth / image.Width;
            var ratioY = (double)maxHeight / image.Height;
            var ratio = Math.Min(ratioX, ratioY);

            var newWidth = (int)(image.Width * ratio);
            var newHeight = (int)(image.Height * ratio);

            var newImage = new Bitmap(newWidth, newHeight);
            Graphics.FromImage(newImage).DrawImage(image, 0, 0, newWidth, newHeight);

            return newImage;
        }

        public static Image FromByteArray(byte[] bytes)
        {
            using (var stream = new MemoryStream(bytes))
            {
                using (var decoded = Image.FromStream(stream))
                {
                    // Copying into a new Bitmap lets the result outlive the stream, which GDI+
                    // otherwise needs open for the image's whole lifetime.
                    return new Bitmap(decoded);
                }
            }
        }

        public static byte[] ToByteArray(Image image)
        {
            using (var stream = new MemoryStream())
            {
                image.Save(stream, ImageFormat.Png);
                return stream.ToArray();
            }
        }

        private byte[] LoadAvaterBytes(int userID)
        {
            // Any exception, like a null result, comes back as null, which LoadAvatarBytesForUser
            // turns into the default avatar.
            try
            {
                byte[] bytes = DaldeVik.Application.GetAvatar(userID);
                if (null != bytes) return bytes;
            }
            catch { }

            return null;
        }

        /// <summary>
        /// Gets an user avatar
        /// </summary>
        /// <returns>The avatar image bytes</returns>
        /// <remarks>
        /// If the current user avatar is not found the method returns a default avatar.
        /// </remarks>
        private byte[] LoadAvatarBytesForUser()
        {
            int userIDint = 0;

            // A missing or non-numeric ID falls back to the signed-in user. A parsed ID of zero or
            // below is kept, skips the lookup and yields the default avatar: ID=abc uses
            // SecurityUtils.UserID, while ID=0 gets the default.
            if (string.IsNullOrWhiteSpace(GetContextQueryString(Abstracts.QueryString.ID))
                || !Int32.TryParse(GetContextQueryString(Abstracts.QueryString.ID), out userIDint))
            {
                userIDint = SecurityUtils.UserID;
            }
            byte[] bytes = userIDint > 0 ? LoadAvaterBytes(userIDint) : null;
            if (bytes == null || bytes.Length == 0)
            {
                bytes = StyleManager.GetDefaultAvater();
            }

            return bytes;
        }

        private byte[] ConvertSize(byte[] image)
        {
            if (!string.IsNullOrWhiteSpace(GetContextQueryString(Abstracts.QueryString.ContType)))
            {
                // Matching is case-sensitive. Any value other than "S" or "M", or no value at all,
                // returns the bytes untouched in their stored format.
                switch (GetContextQueryString(Abstracts.QueryString.ContType))
                {
                    case "S": // 16x16
                        using (var source = FromByteArray(image))
                        using (var scaled = Scale(source, 16, 16))
                        {
                            return ToByteArray(scaled);
                        }
                    case "M": // 96x96
                        using (var source = FromByteArray(image))
                        using (var scaled = Scale(source, 96, 96))
                        {
                            return ToByteArray(scaled);
                        }
                }
            }
            return image;
        }

        protected override void ProcessRequestCore(HttpContext context)
        {
            // Any failure along the way is swallowed, leaving the response with whatever status
            // and headers it already had.
            try
            {
                byte[] bytes = ConvertSize(LoadAvatarBytesForUser());

                // The name always ends in ".png", so type becomes "png": an identity "ab\cd"
                // yields "abcd__Avatar.png" and Content-Type image/png.
                string name = string.Format("{0}_{1}", context.User.Identity.Name.Replace(@"\", ""), "_Avatar.png");
                string type = Path.GetExtension(name);
                if (!string.IsNullOrEmpty(type))
                {
                    type = type.Substring(1);
                }

                context.Response.Cache.SetCacheability(HttpCacheability.NoCache);
                context.Response.Cache.SetMaxAge(new TimeSpan(0, 0, 20));

                context.Response.ClearContent();
                context.Response.ClearHeaders();

                context.Response.ContentType = string.Format("image/{0}", type);
                context.Response.Buffer = true;

                name = HttpUtility.UrlPathEncode(name);
                context.Response.AddHeader("content-disposition", string.Format("attachment; filename={0}", name));

                HttpResponse response = HttpContext.Current.Response;
                if (response.IsClientConnected)
                {
                    // Nothing is written once the client has gone, and an empty array sends only
                    // the headers.
                    int length = bytes == null ? 0 : bytes.Length;
                    if (length > 0) response.OutputStream.Write(bytes, 0, length);
                    response.Flush();
                }
            }
            catch { }
        }
    }
}
