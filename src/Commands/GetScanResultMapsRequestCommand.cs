/*
 * Defines a MediatR request keyed by a measurement id, and its handler, which asks the
 * blob-storage client's ScanResultMaps for the related file and wraps it in a
 * DataCommandClientResponse. A null result from the client becomes a FileApiResponseDto with
 * ErrorCode "Fail"; any other result is returned as Data.
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    public class GetScanResultMapsRequestCommand : IRequest<DataCommandClientResponse<FileApiResponseDto>>
    {
        public required string MeasurementId { get; set; }
    }

    public class GetScanResultMapsRequestCommandHandler : IRequestHandler<GetScanResultMapsRequestCommand, DataCommandClientResponse<FileApiResponseDto>>
    {
        private readonly BlobStorageClientApiService blobStorageClientApiService;

        public GetScanResultMapsRequestCommandHandler(BlobStorageClientApiService blobStorageClientApiService)
        {
            this.blobStorageClientApiService = blobStorageClientApiService;
        }

        public async Task<DataCommandClientResponse<FileApiResponseDto>> Handle(GetScanResultMapsRequestCommand req, CancellationToken cancellationToken)
        {
            // The id goes to the client without an emptiness check, so an empty id still leads to
            // the call; only the null-result check below shapes the failure response.
            var getFileResult = await blobStorageClientApiService.ScanResultMaps(req.MeasurementId);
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
