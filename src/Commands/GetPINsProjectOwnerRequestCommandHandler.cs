/*
 * Handles GetPINsProjectOwnerRequestCommand by passing ProjectOwnerId to
 * PINClientApiService.GetPINsProjectOwner and wrapping the PINsApiResponseDto in a
 * DataCommandClientResponse.
 */
namespace Zaldetor.Web.UI.Commons.Client.Commands;

using MediatR;

using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;

public class GetPINsProjectOwnerRequestCommandHandler(PINClientApiService pinClientApiService) : IRequestHandler<GetPINsProjectOwnerRequestCommand, DataCommandClientResponse<PINsApiResponseDto>>
{
    private readonly PINClientApiService pinClientApiService = pinClientApiService;

    public async Task<DataCommandClientResponse<PINsApiResponseDto>> Handle(GetPINsProjectOwnerRequestCommand req, CancellationToken cancellationToken)
    {
        var result = await this.pinClientApiService.GetPINsProjectOwner(req.ProjectOwnerId);

        // A null result from the service is mapped to a PINsApiResponseDto with ErrorCode "Fail".
        // Callers therefore inspect ErrorCode rather than testing Data for null.
        if (result == null)
        {
            return new DataCommandClientResponse<PINsApiResponseDto>
            {
                Data = new PINsApiResponseDto
                {
                    ErrorCode = "Fail"
                }
            };
        }

        return new DataCommandClientResponse<PINsApiResponseDto>
        {
            Data = result
        };
    }
}
