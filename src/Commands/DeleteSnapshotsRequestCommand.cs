/*
 * Forwards a list of BlobVersioned snapshots to BlobStorageClientApiService.DeleteSnapshots
 * through a MediatR handler. It returns the service's ApiResponseDto, or a fallback with ErrorCode
 * "Fail" when the service returns null.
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

public class DeleteSnapshotsRequestCommand : IRequest<DataCommandClientResponse<ApiResponseDto>>
{
    public required List<BlobVersioned> Snapshots { get; set; }
}

public class DeleteSnapshotsRequestCommandHandler(BlobStorageClientApiService blobStorageClientApiService) : IRequestHandler<DeleteSnapshotsRequestCommand, DataCommandClientResponse<ApiResponseDto>>
{
    public async Task<DataCommandClientResponse<ApiResponseDto>> Handle(DeleteSnapshotsRequestCommand req, CancellationToken cancellationToken)
    {
        // This result is used only when the list is empty. It has an empty ErrorCode, not "Fail",
        // so deleting nothing counts as success without a round trip.
        var output = new DataCommandClientResponse<ApiResponseDto>() { Data = new() { ErrorCode = "" } };

        // Snapshots must be non-null, because Count is read without a check.
        if (req.Snapshots.Count == 0) return output;
        var result = await blobStorageClientApiService.DeleteSnapshots(req.Snapshots);

        if (result == null)
        {
            return new DataCommandClientResponse<ApiResponseDto>() { Data = new ApiResponseDto() { ErrorCode = "Fail" } };
        }

        return new DataCommandClientResponse<ApiResponseDto>() { Data = result };
    }
}
