using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace PelleTro.Tests.Web
{
    /// <summary>Channels and image files for the back-office picture, product and guest-book tests.</summary>
    public static class UploadChannels
    {
        /// <summary>A channel (menu row) of the first language shown on the home page; Attributer 3 pictures, 4 products, 5 guest book.</summary>
        public static int Menu(Site site, int attributer, string fileName)
        {
            return site.Execute("INSERT INTO menu (MenuName, FileName, Attributer, Show, Target, SiteLanguage, ShowMiddle) VALUES (?, ?, ?, 1, '_self', 1, 1)",
                fileName + "频道", fileName, attributer);
        }

        /// <summary>A tiny image in the given format.</summary>
        public static byte[] Image(ImageFormat format, Color color)
        {
            using (Bitmap bitmap = new Bitmap(4, 3))
            using (MemoryStream stream = new MemoryStream())
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.Clear(color);
                }
                bitmap.Save(stream, format);
                return stream.ToArray();
            }
        }

        /// <summary>Upload fields for Browser.PostFiles: field, file name, bytes, ...</summary>
        public static Dictionary<string, Tuple<string, byte[]>> Files(params object[] fieldNameBytes)
        {
            var files = new Dictionary<string, Tuple<string, byte[]>>();
            for (int i = 0; i < fieldNameBytes.Length; i += 3)
            {
                files[(string)fieldNameBytes[i]] = Tuple.Create((string)fieldNameBytes[i + 1], (byte[])fieldNameBytes[i + 2]);
            }
            return files;
        }

        /// <summary>The file an upload path ("~/upload/...") of the site points at.</summary>
        public static string File(Site site, string virtualPath)
        {
            return Path.Combine(site.Root, virtualPath.Substring(2).Replace('/', Path.DirectorySeparatorChar));
        }
    }
}
