/*
 * Deletes a PDRP through the PDRP client service, identifying it by both Id and ProjectPeriodId.
 * The MediatR handler makes a single Delete call and wraps the result. When the service returns
 * null, Data is a new ApiResponseDto with ErrorCode "Fail", so callers can read ErrorCode without
 * a null check on Data.
 */
namespace Zaldetor.Web.UI.Commons.Client.Commands;

using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Web.UI.Shared.Responses;
using MediatR;

public class DeletePdrpRequestCommand : IRequest<DataCommandClientResponse<ApiResponseDto>>
{
    public required string Id { get; set; }
    
    public required string ProjectPeriodId { get; set; }
}

public class DeletePdrpRequestCommandHandler : IRequestHandler<DeletePdrpRequestCommand, DataCommandClientResponse<ApiResponseDto>>
{
    private readonly PdrpClientApiService pdrpClientApiService;

    public DeletePdrpRequestCommandHandler(PdrpClientApiService pdrpClientApiService)
    {
        this.pdrpClientApiService = pdrpClientApiService;
    }

    public async Task<DataCommandClientResponse<ApiResponseDto>> Handle(DeletePdrpRequestCommand req, CancellationToken cancellationToken)
    {
        // The arguments go in the order Id, then ProjectPeriodId; both are strings, so a swapped
        // call would still compile.
        var response = await pdrpClientApiService.Delete(req.Id, req.ProjectPeriodId);

        if (response == null)
        {
            return new DataCommandClientResponse<ApiResponseDto>()
            {
                Data = new ApiResponseDto()
                {
                    ErrorCode = "Fail"
                }
            };
        }

        return new DataCommandClientResponse<ApiResponseDto>()
        {
            Data = response
        };
    }
}
