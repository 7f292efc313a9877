/*
 * Fetches content for a path through BlobStorageClientApiService.GetDocumentFileContent for a
 * MediatR caller. It returns ErrorCode "Fail" for a null or empty path, and also when the service
 * returns null.
 */
using System;
using System.Threading.Tasks;
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands;

public class GetDocumentFileRequestCommand : IRequest<DataCommandClientResponse<FileApiResponseDto>>
{
    public required string Path { get; set; }

}

public class GetDocumentFileRequestCommandHandler(BlobStorageClientApiService blobStorageClientApiService) : IRequestHandler<GetDocumentFileRequestCommand, DataCommandClientResponse<FileApiResponseDto>>
{
    public async Task<DataCommandClientResponse<FileApiResponseDto>> Handle(GetDocumentFileRequestCommand req, CancellationToken cancellationToken)
    {
        // This guard runs before the service call, so a blank path costs no request. Its response
        // is identical to the null-result branch, so ErrorCode alone does not show which one
        // failed.
        if (string.IsNullOrEmpty(req.Path))
        {
            return new DataCommandClientResponse<FileApiResponseDto>() { Data = new FileApiResponseDto() { ErrorCode = "Fail" } };
        }
        var result = await blobStorageClientApiService.GetDocumentFileContent(req.Path);

        if (result == null)
        {
            return new DataCommandClientResponse<FileApiResponseDto>() { Data = new FileApiResponseDto() { ErrorCode = "Fail" } };
        }

        // The service's DTO is returned as is, so any ErrorCode it carries reaches the caller
        // unchanged.
        return new DataCommandClientResponse<FileApiResponseDto>() { Data = result };
    }
}
