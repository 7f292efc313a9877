/*
 * Defines a MediatR request that carries a list of BlobVersioned snapshots, and its handler, which
 * passes them to the blob-storage client's RestoreSnapshots and wraps the ApiResponseDto it
 * returns. An empty list returns success with an empty ErrorCode without calling the client. A
 * null client result becomes ErrorCode "Fail".
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Model;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    public class RestoreSnapshotsRequestCommand : IRequest<DataCommandClientResponse<ApiResponseDto>>
    {
        public required List<BlobVersioned> Snapshots { get; set; }
    }

    public class RestoreSnapshotsRequestCommandHandler : IRequestHandler<RestoreSnapshotsRequestCommand, DataCommandClientResponse<ApiResponseDto>>
    {
        private readonly BlobStorageClientApiService blobStorageClientApiService;

        public RestoreSnapshotsRequestCommandHandler(BlobStorageClientApiService blobStorageClientApiService)
        {
            this.blobStorageClientApiService = blobStorageClientApiService;
        }

        public async Task<DataCommandClientResponse<ApiResponseDto>> Handle(RestoreSnapshotsRequestCommand req, CancellationToken cancellationToken)
        {
            // A success response with ErrorCode "", returned only when there is nothing to
            // restore.
            var apiResponse = new DataCommandClientResponse<ApiResponseDto>()
            {
                Data = new ApiResponseDto()
                {
                    ErrorCode = ""
                }
            };
            // Example: Snapshots with Count 0 returns the ErrorCode "" response at once; Count 3
            // sends all three to the client in one call.
            if (req.Snapshots.Count == 0)
            {
                return apiResponse;
            }

            var postFileResult = await blobStorageClientApiService.RestoreSnapshots(req.Snapshots);

            if (postFileResult == null)
            {
                return new DataCommandClientResponse<ApiResponseDto>
                {
                    Data = new ApiResponseDto()
                    {
                        ErrorCode = "Fail"
                    }
                };
            }

            return new DataCommandClientResponse<ApiResponseDto>()
            {
                Data = postFileResult
            };
        }
    }
}
