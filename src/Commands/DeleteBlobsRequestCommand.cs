/*
 * Passes the Blobs list to BlobStorageClientApiService.DeleteBlobs through a MediatR handler. It
 * returns the service's ApiResponseDto, or a fallback with ErrorCode "Fail" when the service
 * returns null.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Zaldetor.Web.UI.Shared.Model;
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands;

public class DeleteBlobsRequestCommand : IRequest<DataCommandClientResponse<ApiResponseDto>>
{
    public required List<string> Blobs { get; set; }

}

public class DeleteBlobsRequestCommandHandler(BlobStorageClientApiService blobStorageClientApiService) : IRequestHandler<DeleteBlobsRequestCommand, DataCommandClientResponse<ApiResponseDto>>
{
    public async Task<DataCommandClientResponse<ApiResponseDto>> Handle(DeleteBlobsRequestCommand req, CancellationToken cancellationToken)
    {
        // This result is used only for the empty case. Its ErrorCode is empty rather than "Fail",
        // so an empty list reads as success.
        var output = new DataCommandClientResponse<ApiResponseDto>() { Data = new() { ErrorCode = "" } };

        // No service call is made for zero blobs. Blobs must be a non-null list, because Count is
        // read without a check.
        if (req.Blobs.Count == 0) return output;
        var result = await blobStorageClientApiService.DeleteBlobs(req.Blobs);

        if (result == null)
        {
            return new DataCommandClientResponse<ApiResponseDto>() { Data = new ApiResponseDto() { ErrorCode = "Fail" } };
        }

        return new DataCommandClientResponse<ApiResponseDto>() { Data = result };
    }
}
