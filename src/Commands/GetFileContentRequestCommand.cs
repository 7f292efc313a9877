/*
 * Fetches content for a path through BlobStorageClientApiService.GetFileContent for a MediatR
 * caller. It gives ErrorCode "Fail" when the path is null or empty, and also when the service
 * returns null.
 */
using System;
using System.Threading.Tasks;
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands;

public class GetFileContentRequestCommand : IRequest<DataCommandClientResponse<FileApiResponseDto>>
{
    public required string Path { get; set; }

}

public class GetFileContentRequestCommandHandler(BlobStorageClientApiService blobStorageClientApiService) : IRequestHandler<GetFileContentRequestCommand, DataCommandClientResponse<FileApiResponseDto>>
{
    public async Task<DataCommandClientResponse<FileApiResponseDto>> Handle(GetFileContentRequestCommand req, CancellationToken cancellationToken)
    {
        // An empty or null path is rejected without calling the service. The response matches the
        // null-result branch, so callers see a single failure code for both cases.
        if (string.IsNullOrEmpty(req.Path))
        {
            return new DataCommandClientResponse<FileApiResponseDto>() { Data = new FileApiResponseDto() { ErrorCode = "Fail" } };
        }
        var result = await blobStorageClientApiService.GetFileContent(req.Path);

        if (result == null)
        {
            return new DataCommandClientResponse<FileApiResponseDto>() { Data = new FileApiResponseDto() { ErrorCode = "Fail" } };
        }

        // A non-null service result is wrapped unchanged, so its own ErrorCode, if any, is what
        // the caller reads.
        return new DataCommandClientResponse<FileApiResponseDto>() { Data = result };
    }
}
