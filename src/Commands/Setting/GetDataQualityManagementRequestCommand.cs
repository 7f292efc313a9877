/*
 * Loads one data quality management setting by id through DataQualityManagementClientApiService
 * and wraps the result for MediatR callers.
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Web.UI.Shared.Responses.Setting;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands.Setting;

public class GetDataQualityManagementRequestCommand : IRequest<DataCommandClientResponse<DataQualityManagementApiResponseDto>>
{
    /// <summary>
    /// Must be set in object initializers and is forwarded as given to GetDataQualityManagement.
    /// </summary>
    public required string Id { get; set; }
}

public class GetDataQualityManagementRequestCommandHandler : IRequestHandler<GetDataQualityManagementRequestCommand, DataCommandClientResponse<DataQualityManagementApiResponseDto>>
{
    private readonly DataQualityManagementClientApiService dataQualityManagementClientApiService;

    public GetDataQualityManagementRequestCommandHandler(DataQualityManagementClientApiService dataQualityManagementClientApiService)
    {
        this.dataQualityManagementClientApiService = dataQualityManagementClientApiService;
    }

    public async Task<DataCommandClientResponse<DataQualityManagementApiResponseDto>> Handle(GetDataQualityManagementRequestCommand req, CancellationToken cancellationToken)
    {
        var apiResponse = await dataQualityManagementClientApiService.GetDataQualityManagement(req.Id);
        // A null result is replaced with a DTO whose ErrorCode is "Fail", so Data is always set. A
        // non-null DTO is returned as received, including any error it carries.
        if (apiResponse == null)
        {
            return new DataCommandClientResponse<DataQualityManagementApiResponseDto>()
            {
                Data = new DataQualityManagementApiResponseDto() { ErrorCode = "Fail" },
            };
        }

        return new DataCommandClientResponse<DataQualityManagementApiResponseDto>()
        {
            Data = apiResponse,
        };
    }
}
