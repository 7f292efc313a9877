/*
 * Defines a MediatR request that carries a list of record names, and its handler, which passes the
 * list to the blob-storage client's ZipRequestedRecords and wraps the returned FileApiResponseDto.
 * When the client returns null, the handler answers with ErrorCode "Fail"; otherwise the client's
 * DTO is the response's Data.
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    public class GetZipRequestedRecordsRequestCommand : IRequest<DataCommandClientResponse<FileApiResponseDto>>
    {
        /// <summary>
        /// Handed to the client as given; Handle does not check it for emptiness or duplicates
        /// before the call.
        /// </summary>
        public required List<string> RequestedRecords { get; set; }
    }

    public class GetZipRequestedRecordsRequestCommandHandler : IRequestHandler<GetZipRequestedRecordsRequestCommand, DataCommandClientResponse<FileApiResponseDto>>
    {
        private readonly BlobStorageClientApiService blobStorageClientApiService;

        public GetZipRequestedRecordsRequestCommandHandler(BlobStorageClientApiService blobStorageClientApiService)
        {
            this.blobStorageClientApiService = blobStorageClientApiService;
        }

        public async Task<DataCommandClientResponse<FileApiResponseDto>> Handle(GetZipRequestedRecordsRequestCommand req, CancellationToken cancellationToken)
        {
            var getFileResult = await blobStorageClientApiService.ZipRequestedRecords(req.RequestedRecords);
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
