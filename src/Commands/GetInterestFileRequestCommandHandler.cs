/*
 * Handles a MediatR request for one file by path: it checks that the path is present, asks the
 * blob-storage client's GetInterestFileContent for the file, and wraps the result in a
 * DataCommandClientResponse. Failures come back inside the response instead of being thrown.
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    public class GetInterestFileRequestCommandHandler : IRequestHandler<GetInterestFileRequestCommand, DataCommandClientResponse<FileApiResponseDto>>
    {
        private readonly BlobStorageClientApiService blobStorageClientApiService;

        public GetInterestFileRequestCommandHandler(BlobStorageClientApiService blobStorageClientApiService)
        {
            this.blobStorageClientApiService = blobStorageClientApiService;
        }

        public async Task<DataCommandClientResponse<FileApiResponseDto>> Handle(GetInterestFileRequestCommand req, CancellationToken cancellationToken)
        {
            // A null or empty path returns early, before the client is called.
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

            var getFileResult = await blobStorageClientApiService.GetInterestFileContent(req.Path);
            // A null result gets the same "Fail" ErrorCode as a missing path, so callers cannot
            // tell the two cases apart from ErrorCode alone.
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
