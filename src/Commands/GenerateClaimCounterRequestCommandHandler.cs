/*
 * Handles GenerateClaimCounterRequestCommand by calling
 * ProjectCounterClientApiService.GenerateClaimCounter with no arguments and wrapping the
 * StringApiResponseDto it returns in a DataCommandClientResponse.
 */
namespace Zaldetor.Web.UI.Commons.Client.Commands;

using MediatR;

using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;

public class GenerateClaimCounterRequestCommandHandler(ProjectCounterClientApiService projectCounterClientApiService) : IRequestHandler<GenerateClaimCounterRequestCommand, DataCommandClientResponse<StringApiResponseDto>>
{
    private readonly ProjectCounterClientApiService projectCounterClientApiService = projectCounterClientApiService;

    public async Task<DataCommandClientResponse<StringApiResponseDto>> Handle(GenerateClaimCounterRequestCommand req, CancellationToken cancellationToken)
    {
        // Nothing is cached in this handler, so every send reaches the service.
        var result = await this.projectCounterClientApiService.GenerateClaimCounter();

        // A null result is replaced by a StringApiResponseDto with only ErrorCode "Fail" set.
        if (result == null)
        {
            return new DataCommandClientResponse<StringApiResponseDto>
            {
                Data = new StringApiResponseDto
                {
                    ErrorCode = "Fail"
                }
            };
        }

        return new DataCommandClientResponse<StringApiResponseDto>
        {
            Data = result
        };
    }
}
