/*
 * Handles GetAreaBoundariesDocumentsRequestCommand by passing its Boundaries and Excluded lists to
 * PINClientApiService.GetAreaBoundaries and wrapping the FileApiResponseDto it returns in a
 * DataCommandClientResponse.
 */
namespace Zaldetor.Web.UI.Commons.Client.Commands;

using MediatR;

using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;

public class GetAreaBoundariesDocumentsRequestCommandHandler(PINClientApiService pinClientApiService) : IRequestHandler<GetAreaBoundariesDocumentsRequestCommand, DataCommandClientResponse<FileApiResponseDto>>
{
    private readonly PINClientApiService pinClientApiService = pinClientApiService;

    public async Task<DataCommandClientResponse<FileApiResponseDto>> Handle(GetAreaBoundariesDocumentsRequestCommand req, CancellationToken cancellationToken)
    {
        var result = await this.pinClientApiService.GetAreaBoundaries(req.Boundaries, req.Excluded);

        // On a null result, the failure DTO carries ErrorCode "Fail" and an empty byte array as
        // Content. Code that reads Content then gets zero bytes instead of null.
        if (result == null)
        {
            return new DataCommandClientResponse<FileApiResponseDto>
            {
                Data = new FileApiResponseDto
                {
                    ErrorCode = "Fail",
                    Content = System.Array.Empty<byte>()
                }
            };
        }

        return new DataCommandClientResponse<FileApiResponseDto>
        {
            Data = result
        };
    }
}
