/*
 * Defines a MediatR request that swaps a stored file for an uploaded browser file, and its
 * handler. The handler reads the whole IBrowserFile into memory and packs the bytes, name, content
 * type and size into a FileStreamDto. It sends that DTO, with the old and new names, to the
 * blob-storage client's ReplaceFilesMinsUnit. A null client result becomes a
 * FilePathApiResponseDto with ErrorCode "Fail".
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Model;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;
using Microsoft.AspNetCore.Components.Forms;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    public class ReplaceMinsUnitFilesRequestCommand : IRequest<DataCommandClientResponse<FilePathApiResponseDto>>
    {
        public required string OldFileName { get; set; }
        public required string NewFileName { get; set; }
        public required IBrowserFile File { get; set; }

    }

    public class ReplaceMinsUnitFilesRequestCommandHandler : IRequestHandler<ReplaceMinsUnitFilesRequestCommand, DataCommandClientResponse<FilePathApiResponseDto>>
    {
        private readonly BlobStorageClientApiService blobStorageClientApiService;

        public ReplaceMinsUnitFilesRequestCommandHandler(BlobStorageClientApiService blobStorageClientApiService)
        {
            this.blobStorageClientApiService = blobStorageClientApiService;
        }

        public async Task<DataCommandClientResponse<FilePathApiResponseDto>> Handle(ReplaceMinsUnitFilesRequestCommand req, CancellationToken cancellationToken)
        {
            await using var ms = new MemoryStream();
            // Passing the file's own Size as the maximum allowed size keeps OpenReadStream from
            // rejecting files larger than its default limit.
            await using var fileStream = req.File.OpenReadStream(req.File.Size);
            await fileStream.CopyToAsync(ms);
            // MemoryStream.ToArray still returns the written bytes after Close, so closing first
            // does not lose the content.
            ms.Close();
            var data = ms.ToArray();

            var reqFileDto = new FileStreamDto
            {
                FileName = req.File.Name,
                ContentType = req.File.ContentType,
                FileSize = req.File.Size,
                Data = data
            };


            var postFileResult = await blobStorageClientApiService.ReplaceFilesMinsUnit(req.OldFileName, req.NewFileName, reqFileDto);

            if (postFileResult == null)
            {
                return new DataCommandClientResponse<FilePathApiResponseDto>
                {
                    Data = new FilePathApiResponseDto()
                    {
                        ErrorCode = "Fail"
                    }
                };
            }

            return new DataCommandClientResponse<FilePathApiResponseDto>()
            {
                Data = postFileResult
            };
        }


    }
}
