/*
 * Defines two MediatR requests that both end in the blob-storage client's SaveWithSnapshot: one
 * built from raw bytes and one from a ready FileStreamDto. The byte-array handler first packs
 * FileBytes, ContentType and FileName into a FileStreamDto. The stream-DTO handler forwards its
 * DTO untouched. Both return the client's FileSnapshotApiResponseDto as Data, or one with
 * ErrorCode "Fail" when the client returns null.
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Model;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    public class SaveWithSnapshotFileDtoRequestCommand : IRequest<DataCommandClientResponse<FileSnapshotApiResponseDto>>
    {
        public required string Path { get; set; }
        /// <summary>
        /// Must be non-null: MemoryStream's constructor throws on a null array, before the client
        /// is called.
        /// </summary>
        public required byte[] FileBytes { get; set; }
        public required string ContentType { get; set; }
        public required string FileName { get; set; }
    }

    public class SaveWithSnapshotFileDtoRequestCommandHandler : IRequestHandler<SaveWithSnapshotFileDtoRequestCommand, DataCommandClientResponse<FileSnapshotApiResponseDto>>
    {

        private readonly BlobStorageClientApiService blobStorageClientApiService;

        public SaveWithSnapshotFileDtoRequestCommandHandler(BlobStorageClientApiService blobStorageClientApiService)
        {
            this.blobStorageClientApiService = blobStorageClientApiService;
        }

        public async Task<DataCommandClientResponse<FileSnapshotApiResponseDto>> Handle(SaveWithSnapshotFileDtoRequestCommand req, CancellationToken cancellationToken)
        {
            // The stream wraps FileBytes without copying; ToArray below makes a new array, so Data
            // does not share the caller's buffer.
            await using var ms = new MemoryStream(req.FileBytes);
            ms.Close();
            var data = ms.ToArray();

            var reqFileDto = new FileStreamDto
            {
                FileName = req.FileName,
                ContentType = req.ContentType,
                FileSize = req.FileBytes.Length,
                Data = data
            };

            var postFileResult = await blobStorageClientApiService.SaveWithSnapshot(req.Path, reqFileDto);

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



    public class SaveWithSnapshotFileStreamDtoRequestCommand : IRequest<DataCommandClientResponse<FileSnapshotApiResponseDto>>
    {
        /// <summary>
        /// Sent to the client as given; FileName, ContentType, FileSize and Data are neither
        /// recomputed nor checked here.
        /// </summary>
        public required FileStreamDto FileDto { get; set; }

        public required string Path { get; set; }

    }

    public class SaveWithSnapshotFileStreamDtoRequestCommandHandler : IRequestHandler<SaveWithSnapshotFileStreamDtoRequestCommand, DataCommandClientResponse<FileSnapshotApiResponseDto>>
    {

        private readonly BlobStorageClientApiService blobStorageClientApiService;

        public SaveWithSnapshotFileStreamDtoRequestCommandHandler(BlobStorageClientApiService blobStorageClientApiService)
        {
            this.blobStorageClientApiService = blobStorageClientApiService;
        }

        public async Task<DataCommandClientResponse<FileSnapshotApiResponseDto>> Handle(SaveWithSnapshotFileStreamDtoRequestCommand req, CancellationToken cancellationToken)
        {
            // No conversion step: Path and FileDto go straight into the same SaveWithSnapshot call
            // that the byte-array handler uses.
            var postFileResult = await blobStorageClientApiService.SaveWithSnapshot(req.Path, req.FileDto);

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
