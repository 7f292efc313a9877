/*
 * Reads a browser-uploaded file fully into a byte array through a memory stream.
 */
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components.Forms;

namespace Zaldetor.Web.UI.Commons.Client.Helpers
{
    public static class FileHelper
    {
        //Convert IBrowserFile to byte[]
        public static async Task<byte[]> GetFileBytes(this IBrowserFile file)
        {
            MemoryStream ms = new MemoryStream();
            try
            {
                // Passing file.Size as the limit lifts the default maximum of 512,000 bytes, above
                // which the read would otherwise throw.
                await using (Stream stream = file.OpenReadStream(file.Size))
                {
                    await stream.CopyToAsync(ms);
                }
                ms.Close();

                // ToArray still works after Close, and the finally block disposes the buffer
                // whether the copy succeeds or throws.
                return ms.ToArray();
            }
            finally
            {
                if (ms != null)
                {
                    //Dispose the memory stream
                    await ms.DisposeAsync();
                }
            }
        }
    }
}
