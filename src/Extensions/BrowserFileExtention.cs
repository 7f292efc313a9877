/*
 * Reads a browser-selected file fully into a byte array. Passing the file's own size as the
 * allowed maximum lets OpenReadStream accept the file whatever its size, so all of it is buffered
 * in memory.
 */
using Microsoft.AspNetCore.Components.Forms;
using System.IO;
using System.Threading.Tasks;

namespace Zaldetor.Web.UI.Commons.Client.Extensions
{
	public static class BrowserFileExtention
    {
		public static async Task<byte[]> GetBytesAsync(IBrowserFile file)
		{
			var maxAllowedSize = file.Size;
			using var openReadStream = file.OpenReadStream(maxAllowedSize);

			using var ms = new MemoryStream();
			await openReadStream.CopyToAsync(ms);
			openReadStream.Close();

			var bytes = ms.ToArray();
			ms.Close();
			return bytes;
		}
	}
}
