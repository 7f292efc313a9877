/*
 * Defines a MediatR request that carries a list of file names, and its handler, which forwards the
 * list to the blob-storage client's RemoveExcessive and wraps the ApiResponseDto it returns. An
 * empty list succeeds at once, with an empty ErrorCode and no client call. A null client result
 * becomes ErrorCode "Fail".
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    public class RemoveExcessiveRequestCommand : IRequest<DataCommandClientResponse<ApiResponseDto>>
    {
        public required List<string> ActualFiles { get; set; }
    }

    public class RemoveExcessiveRequestCommandHandler : IRequestHandler<RemoveExcessiveRequestCommand, DataCommandClientResponse<ApiResponseDto>>
    {
        private readonly BlobStorageClientApiService blobStorageClientApiService;

        public RemoveExcessiveRequestCommandHandler(BlobStorageClientApiService blobStorageClientApiService)
        {
            this.blobStorageClientApiService = blobStorageClientApiService;
        }

        public async Task<DataCommandClientResponse<ApiResponseDto>> Handle(RemoveExcessiveRequestCommand req, CancellationToken cancellationToken)
        {
            // A success response with ErrorCode "", used only by the empty-list shortcut below.
            var apiResponse = new DataCommandClientResponse<ApiResponseDto>()
            {
                Data = new ApiResponseDto()
                {
                    ErrorCode = ""
                }
            };
            // Example: ActualFiles with Count 0 returns the empty-ErrorCode response; a null list
            // would throw here before any client call.
            if (req.ActualFiles.Count == 0)
            {
                return apiResponse;
            }

            var getFileResult = await blobStorageClientApiService.RemoveExcessive(req.ActualFiles);
            if (getFileResult == null)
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
                Data = getFileResult
            };
        }
    }
}
