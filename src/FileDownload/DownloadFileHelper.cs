/*
 * Triggers browser downloads from .NET through JavaScript interop. The constructor injects the
 * BlazorDownloadFile script once. Each download awaits that same task before calling the script's
 * functions, so a download started right after construction waits for the script. Text and JSON
 * content are UTF-8 encoded and sent to JavaScript as base64, while PDF bytes are sent as they
 * are.
 */
using Microsoft.JSInterop;
using BlazorDownloadFile;
using System.IO;
using System.Text;
using System.Threading.Tasks;

namespace Zaldetor.Web.UI.Commons.Client.FileDownload
{
    public class DownloadFileHelper
    {
        protected IJSRuntime JSRuntime { get; set; }

        private readonly Task initTask;

        public DownloadFileHelper(IJSRuntime jSRuntime)
        {
            JSRuntime = jSRuntime;

            // Task.Run starts the injection without blocking the constructor. If the injection
            // fails, the exception is rethrown in every download that awaits initTask.
            initTask = Task.Run(async () =>
            {
                await JSRuntime.InvokeVoidAsync("eval", BlazorDownloadFileScript.InitializeBlazorDownloadFile());
            });
        }

        public async ValueTask DownloadTextFile(string name, string username, string password)
        {
            await initTask;

            var lines = $"Name: {name}\nUsername: {username}\nPassword: {password}";
            const string textFileName = "Credentials.txt";
            const string contentType = "application/octet-stream";

            var base64string = ToBase64Encode(lines, Encoding.UTF8);
            await JSRuntime.InvokeVoidAsync(
                "_blazorDowloadFileBase64String",
                textFileName,
                base64string,
                contentType);
        }

        public string DownloadFileText(string name, string username, string password)
        {

            var lines = $"Name: {name}\nUsername: {username}\nPassword: {password}";

            // Returns the same base64 text that DownloadTextFile sends, without calling JavaScript
            // or awaiting initialization.
            var base64string = ToBase64Encode(lines, Encoding.UTF8);
            return base64string;
        }

        public void DownloadJsonFile(string name, string data)
        {
            // The task is discarded, so this call returns before the download has run.
            _ = DownloadJsonFileAsync(name, data);
        }

        private async Task DownloadJsonFileAsync(string name, string data)
        {
            await initTask;
            await JSRuntime.InvokeVoidAsync(
                "_blazorDowloadFileBase64String",
                Path.GetFileName(name),
                ToBase64Encode(data, Encoding.UTF8),
                "application/json");
        }

        public string ToBase64Encode(string plainText, Encoding encoding)
        {
            return System.Convert.ToBase64String(encoding.GetBytes(plainText));
        }

        public async ValueTask DownloadPDFFile(string name, byte[] data)
        {
            string targetContentName = name;
            string contentType = "application/pdf";
            await initTask;
            // The bytes are pushed to the script first. The partitioned download is called
            // afterwards with the name and content type.
            await JSRuntime.InvokeVoidAsync(
                "_blazorDownloadFileBuffersPush", data);
            await JSRuntime.InvokeVoidAsync(
                       "_blazorDowloadFileByteArrayPartitioned",
                       targetContentName,
                       contentType);


        }
    }
}
