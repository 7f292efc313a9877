/*
 * Handles DeleteProjectPeriodRequestCommand by forwarding Id and then ProjectId to
 * ProjectPeriodClientApiService.DeleteProjectPeriod, and wrapping the ApiResponseDto it returns in
 * a DataCommandClientResponse.
 */
namespace Zaldetor.Web.UI.Commons.Client.Commands;

using MediatR;

using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;

public class DeleteProjectPeriodRequestCommandHandler(ProjectPeriodClientApiService projectPeriodClientApiService) : IRequestHandler<DeleteProjectPeriodRequestCommand, DataCommandClientResponse<ApiResponseDto>>
{
    private readonly ProjectPeriodClientApiService projectPeriodClientApiService = projectPeriodClientApiService;

    public async Task<DataCommandClientResponse<ApiResponseDto>> Handle(DeleteProjectPeriodRequestCommand req, CancellationToken cancellationToken)
    {
        var result = await this.projectPeriodClientApiService.DeleteProjectPeriod(req.Id, req.ProjectId);

        // When the service returns null, a new ApiResponseDto with ErrorCode "Fail" is returned
        // instead. Callers can therefore check ErrorCode without first testing Data for null.
        if (result == null)
        {
            return new DataCommandClientResponse<ApiResponseDto>
            {
                Data = new ApiResponseDto
                {
                    ErrorCode = "Fail"
                }
            };
        }

        return new DataCommandClientResponse<ApiResponseDto>
        {
            Data = result
        };
    }
}
