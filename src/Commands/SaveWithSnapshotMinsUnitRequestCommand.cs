/*
 * Defines a MediatR request that saves an uploaded browser file to a path through the blob-storage
 * client's SaveWithSnapshotMinsUnit, and its handler. The handler buffers the whole upload in
 * memory and builds a FileStreamDto from the file's name, content type, size and bytes. It sends
 * that DTO with the path. A null client result becomes a FileSnapshotApiResponseDto with ErrorCode
 * "Fail"; otherwise the client's DTO is returned as Data.
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Model;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;
using Microsoft.AspNetCore.Components.Forms;
using System.IO;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    public class SaveWithSnapshotMinsUnitRequestCommand : IRequest<DataCommandClientResponse<FileSnapshotApiResponseDto>>
    {
        public required string Path { get; set; }

        public required IBrowserFile File { get; set; }

    }

    public class SaveWithSnapshotMinsUnitRequestCommandHandler : IRequestHandler<SaveWithSnapshotMinsUnitRequestCommand, DataCommandClientResponse<FileSnapshotApiResponseDto>>
    {

        private readonly BlobStorageClientApiService blobStorageClientApiService;

        public SaveWithSnapshotMinsUnitRequestCommandHandler(BlobStorageClientApiService blobStorageClientApiService)
        {
            this.blobStorageClientApiService = blobStorageClientApiService;
        }

        public async Task<DataCommandClientResponse<FileSnapshotApiResponseDto>> Handle(SaveWithSnapshotMinsUnitRequestCommand req, CancellationToken cancellationToken)
        {
            await using var ms = new MemoryStream();
            // The browser stream sits in its own using block, so it is disposed as soon as the
            // copy ends rather than at the end of the method. Its size cap is the file's own Size,
            // so larger files are not rejected by the default limit.
            await using (var fileStream = req.File.OpenReadStream(req.File.Size))
            {
                await fileStream.CopyToAsync(ms);
            }
            ms.Close();
            // ToArray works after Close, so data holds every byte copied from the upload.
            var data = ms.ToArray();

            var reqFileDto = new FileStreamDto
            {
                FileName = req.File.Name,
                ContentType = req.File.ContentType,
                FileSize = req.File.Size,
                Data = data
            };


            var postFileResult = await blobStorageClientApiService.SaveWithSnapshotMinsUnit(req.Path, reqFileDto);

            if (postFileResult == null)
            {
                return new DataCommandClientResponse<FileSnapshotApiResponseDto>
                {
                    Data = new FileSnapshotApiResponseDto()
                    {
                        ErrorCode = "Fail"
                    }
                };
            }

            return new DataCommandClientResponse<FileSnapshotApiResponseDto>()
            {
                Data = postFileResult
            };
        }

    }
}
