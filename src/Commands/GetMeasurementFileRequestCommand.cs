/*
 * Defines a MediatR request that carries one path, and its handler, which fetches a file through
 * the blob-storage client's GetMeasurementFileContent. The handler returns early with ErrorCode
 * "Fail" when the path is null or empty. It gives the same "Fail" DTO when the client returns
 * null, and otherwise returns the client's FileApiResponseDto as Data.
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    public class GetMeasurementFileRequestCommand : IRequest<DataCommandClientResponse<FileApiResponseDto>>
    {
        /// <summary>
        /// Required at creation but not checked for content by the compiler; Handle treats null or
        /// "" as a failure.
        /// </summary>
        public required string Path { get; set; }
    }

    public class GetMeasurementFileRequestCommandHandler : IRequestHandler<GetMeasurementFileRequestCommand, DataCommandClientResponse<FileApiResponseDto>>
    {
        private readonly BlobStorageClientApiService blobStorageClientApiService;

        public GetMeasurementFileRequestCommandHandler(BlobStorageClientApiService blobStorageClientApiService)
        {
            this.blobStorageClientApiService = blobStorageClientApiService;
        }

        public async Task<DataCommandClientResponse<FileApiResponseDto>> Handle(GetMeasurementFileRequestCommand req, CancellationToken cancellationToken)
        {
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

            var getFileResult = await blobStorageClientApiService.GetMeasurementFileContent(req.Path);
            // Turning null into a "Fail" DTO means Data is never null in any response this handler
            // returns.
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

            return new DataCommandClientResponse<FileApiResponseDto>()
            {
                Data = getFileResult
            };
        }
    }
}
