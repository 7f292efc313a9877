// Stand-in for the BlazorDownloadFile package: a service that hands file bytes to the browser,
// which saves them under the given name. Only the members the library calls.
using Microsoft.Extensions.DependencyInjection;
using Microsoft.JSInterop;

namespace BlazorDownloadFile
{
    /// <summary>
    /// Both methods return a plain Task in this stub, while the BlazorDownloadFile package returns
    /// a result that reports whether the download succeeded.
    /// </summary>
    public interface IBlazorDownloadFileService
    {
        Task DownloadFile(string fileName, byte[] bytes, string contentType);

        /// <summary>Sends the bytes in pieces of at most bufferSize bytes.</summary>
        Task DownloadFile(string fileName, byte[] bytes, long bufferSize, string contentType,
            CancellationToken? cancellationToken = null);
    }

    public class BlazorDownloadFileService : IBlazorDownloadFileService
    {
        private readonly IJSRuntime jsRuntime;
        private bool scriptAdded;

        public BlazorDownloadFileService(IJSRuntime jsRuntime)
        {
            this.jsRuntime = jsRuntime;
        }

        public async Task DownloadFile(string fileName, byte[] bytes, string contentType)
        {
            await AddScript(CancellationToken.None);
            await jsRuntime.InvokeVoidAsync("_blazorDowloadFileBase64String", fileName, Convert.ToBase64String(bytes ?? []), contentType);
        }

        public async Task DownloadFile(string fileName, byte[] bytes, long bufferSize, string contentType,
            CancellationToken? cancellationToken = null)
        {
            var token = cancellationToken ?? CancellationToken.None;
            bytes ??= [];
            var size = (int)Math.Clamp(bufferSize, 1, int.MaxValue);
            await AddScript(token);
            for (var offset = 0; offset < bytes.Length; offset += size)
            {
                var piece = bytes.AsSpan(offset, Math.Min(size, bytes.Length - offset)).ToArray();
                await jsRuntime.InvokeVoidAsync("_blazorDownloadFileBuffersPush", token, piece);
            }
            await jsRuntime.InvokeVoidAsync("_blazorDowloadFileByteArrayPartitioned", token, fileName, contentType);
        }

        private async Task AddScript(CancellationToken token)
        {
            if (scriptAdded)
            {
                return;
            }
            await jsRuntime.InvokeVoidAsync("eval", token, BlazorDownloadFileScript.InitializeBlazorDownloadFile());
            scriptAdded = true;
        }
    }

    public static class BlazorDownloadFileScript
    {
        /// <summary>
        /// JavaScript that defines the browser-side functions: a base64 download, and a download
        /// of pieces pushed one by one. Run it once through eval.
        /// </summary>
        public static string InitializeBlazorDownloadFile() => """
            (function () {
                function toBytes(data) {
                    if (typeof data !== 'string') { return data; }
                    var text = atob(data);
                    var bytes = new Uint8Array(text.length);
                    for (var i = 0; i < text.length; i++) { bytes[i] = text.charCodeAt(i); }
                    return bytes;
                }
                function save(blob, fileName) {
                    var url = URL.createObjectURL(blob);
                    var link = document.createElement('a');
                    link.href = url;
                    link.download = fileName;
                    document.body.appendChild(link);
                    link.click();
                    link.remove();
                    setTimeout(function () { URL.revokeObjectURL(url); }, 1000);
                }
                window._blazorDownloadFileBuffers = window._blazorDownloadFileBuffers || [];
                window._blazorDowloadFileBase64String = function (fileName, base64, contentType) {
                    save(new Blob([toBytes(base64)], { type: contentType }), fileName);
                };
                window._blazorDownloadFileBuffersPush = function (data) {
                    window._blazorDownloadFileBuffers.push(toBytes(data));
                };
                window._blazorDowloadFileByteArrayPartitioned = function (fileName, contentType) {
                    var blob = new Blob(window._blazorDownloadFileBuffers, { type: contentType });
                    window._blazorDownloadFileBuffers = [];
                    save(blob, fileName);
                };
            })();
            """;
    }

    public static class BlazorDownloadFileServiceCollectionExtensions
    {
        public static IServiceCollection AddBlazorDownloadFile(this IServiceCollection services,
            ServiceLifetime lifeTime = ServiceLifetime.Scoped)
        {
            services.Add(new ServiceDescriptor(typeof(IBlazorDownloadFileService), typeof(BlazorDownloadFileService), lifeTime));
            return services;
        }
    }
}
