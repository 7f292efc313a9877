/*
 * Wraps three blob-copy calls on BlobStorageClientApiService as MediatR request and handler pairs.
 * Each handler passes its command's strings straight to one service method and puts the result in
 * a DataCommandClientResponse. When the service returns null, the handler builds a fallback DTO
 * with ErrorCode "Fail" instead. Data is therefore never null, and callers decide success by
 * reading ErrorCode.
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands;

/// <summary>
/// Request for CopyFilesMinsUnit. All three names are declared required, so each must be set when
/// the command is created.
/// </summary>
public class CopyFilesMinsUnitRequestCommand : IRequest<DataCommandClientResponse<FilePathApiResponseDto>>
{
    public required string OldFileName { get; set; }
    public required string NewFileName { get; set; }
    public required string ContentType { get; set; }
}

public class CopyFilesMinsUnitRequestCommandHandler(BlobStorageClientApiService blobStorageClientApiService) : IRequestHandler<CopyFilesMinsUnitRequestCommand, DataCommandClientResponse<FilePathApiResponseDto>>
{
    public async Task<DataCommandClientResponse<FilePathApiResponseDto>> Handle(CopyFilesMinsUnitRequestCommand req, CancellationToken cancellationToken)
    {

        var result = await blobStorageClientApiService.CopyFilesMinsUnit(req.OldFileName, req.NewFileName, req.ContentType);

        if (result == null)
        {
            // The fallback sets only ErrorCode, and its other members keep their defaults.
            return new DataCommandClientResponse<FilePathApiResponseDto>() { Data = new FilePathApiResponseDto() { ErrorCode = "Fail" } };
        }

        return new DataCommandClientResponse<FilePathApiResponseDto>() { Data = result };
    }
}

/// <summary>
/// Carries the four ids that CopyOldPdrpToNewPdrp receives, each required at construction.
/// </summary>
public class CopyOldPdrpToNewPdrpRequestCommand : IRequest<DataCommandClientResponse<CopyPinPdrpApiResponseDto>>
{
    public required string ProjectId { get; set; }
    public required string ProjectPeriodId { get; set; }
    public required string NewPdrpId { get; set; }
    public required string OldPdrpId { get; set; }
}
public class CopyOldPdrpToNewPdrpRequestCommandHandler(BlobStorageClientApiService blobStorageClientApiService) : IRequestHandler<CopyOldPdrpToNewPdrpRequestCommand, DataCommandClientResponse<CopyPinPdrpApiResponseDto>>
{
    public async Task<DataCommandClientResponse<CopyPinPdrpApiResponseDto>> Handle(CopyOldPdrpToNewPdrpRequestCommand req, CancellationToken cancellationToken)
    {

        // The service takes the new id before the old one, which is the reverse of the order the
        // properties are declared in. Keep this argument order when editing.
        var result = await blobStorageClientApiService.CopyOldPdrpToNewPdrp(req.ProjectId, req.ProjectPeriodId, req.NewPdrpId, req.OldPdrpId);

        if (result == null)
        {
            // Files is set to an empty collection, so code that enumerates the fallback's Files
            // does not hit null.
            return new DataCommandClientResponse<CopyPinPdrpApiResponseDto>() { Data = new CopyPinPdrpApiResponseDto() { ErrorCode = "Fail", Files = new() } };
        }

        return new DataCommandClientResponse<CopyPinPdrpApiResponseDto>() { Data = result };
    }
}

public class CopyPinToPdrpRequestCommand : IRequest<DataCommandClientResponse<CopyPinPdrpApiResponseDto>>
{
    public required string ProjectId { get; set; }
    public required string ProjectPeriodId { get; set; }
    public required string PdrpId { get; set; }
    public required string PinId { get; set; }
}
public class CopyPinToPdrpRequestCommandHandler(BlobStorageClientApiService blobStorageClientApiService) : IRequestHandler<CopyPinToPdrpRequestCommand, DataCommandClientResponse<CopyPinPdrpApiResponseDto>>
{
    public async Task<DataCommandClientResponse<CopyPinPdrpApiResponseDto>> Handle(CopyPinToPdrpRequestCommand req, CancellationToken cancellationToken)
    {

        // This follows the same shape as the handler above: PdrpId comes before PinId in the call,
        // and the null fallback also gets an empty Files collection.
        var result = await blobStorageClientApiService.CopyPinToPdrp(req.ProjectId, req.ProjectPeriodId, req.PdrpId, req.PinId);

        if (result == null)
        {
            return new DataCommandClientResponse<CopyPinPdrpApiResponseDto>() { Data = new CopyPinPdrpApiResponseDto() { ErrorCode = "Fail", Files = new() } };
        }

        return new DataCommandClientResponse<CopyPinPdrpApiResponseDto>() { Data = result };
    }
}
