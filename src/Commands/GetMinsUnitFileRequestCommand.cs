/*
 * Defines a MediatR request that carries one path, and its handler, which fetches a file through
 * the blob-storage client's GetMinsUnitFileContent. The handler checks the path, makes a single
 * client call, and wraps the outcome in a DataCommandClientResponse. A missing path and a null
 * client result both produce a FileApiResponseDto whose ErrorCode is "Fail".
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    public class GetMinsUnitFileRequestCommand : IRequest<DataCommandClientResponse<FileApiResponseDto>>
    {
        public required string Path { get; set; }
    }

    public class GetMinsUnitFileRequestCommandHandler : IRequestHandler<GetMinsUnitFileRequestCommand, DataCommandClientResponse<FileApiResponseDto>>
    {
        private readonly BlobStorageClientApiService blobStorageClientApiService;

        public GetMinsUnitFileRequestCommandHandler(BlobStorageClientApiService blobStorageClientApiService)
        {
            this.blobStorageClientApiService = blobStorageClientApiService;
        }

        public async Task<DataCommandClientResponse<FileApiResponseDto>> Handle(GetMinsUnitFileRequestCommand req, CancellationToken cancellationToken)
        {
            // Example: Path = null returns "Fail" at once; Path = "a" goes on to the client call.
            if (string.IsNullOrEmpty(req.Path))
            {
                return new DataCommandClientResponse<FileApiResponseDto>
                {
                    Data = new FileApiResponseDto()
                    {
                        ErrorCode = "Fail"
                    }
                };
            }

            var getFileResult = await blobStorageClientApiService.GetMinsUnitFileContent(req.Path);
            if (getFileResult == null)
            {
                return new DataCommandClientResponse<FileApiResponseDto>
                {
                    Data = new FileApiResponseDto()
                    {
                        ErrorCode = "Fail"
                    }
                };
            }

            // The success branch passes the client's DTO through unchanged as Data.
            return new DataCommandClientResponse<FileApiResponseDto>()
            {
                Data = getFileResult
            };
        }
    }
}
