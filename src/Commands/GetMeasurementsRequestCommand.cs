/*
 * Queries measurements with a set of optional filters (user, contractor office, project, statuses,
 * active and blocked flags, search text) by sending the command through MediatR to a handler that
 * passes them to the measurement client API service. The reply is wrapped unchanged, or replaced
 * by a MeasurementsApiResponseDto with ErrorCode "Fail" when it is null.
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Web.UI.Shared.Responses;
using MediatR;
using System.Text.Json;

namespace Zaldetor.Web.UI.Commons.Client.Commands;
public class GetMeasurementsRequestCommand : IRequest<DataCommandClientResponse<MeasurementsApiResponseDto>>
{
    public string? UserId { get; set; }
    public string? ContractorOfficeId { get; set; }
    /// <summary>
    /// ProjectId is neither required nor initialized, so it is null unless the sender sets it.
    /// </summary>
    public string ProjectId { get; set; }
    public string[]? Statuses { get; set; }
    public string? Search { get; set; }
    /// <summary>
    /// Both flags default to null and are forwarded that way, which the service receives as a value
    /// distinct from false.
    /// </summary>
    public bool? IsActive { get; set; } = null;
    public bool? IsBlocked { get; set; } = null;
}

public class GetMeasurementsRequestCommandHandler : IRequestHandler<GetMeasurementsRequestCommand, DataCommandClientResponse<MeasurementsApiResponseDto>>
{
    private readonly MeasurementClientApiService measurementClientApiService;

    public GetMeasurementsRequestCommandHandler(MeasurementClientApiService measurementClientApiService)
    {
        this.measurementClientApiService = measurementClientApiService;
    }

    public async Task<DataCommandClientResponse<MeasurementsApiResponseDto>> Handle(GetMeasurementsRequestCommand req, CancellationToken cancellationToken)
    {
        MeasurementsApiResponseDto result = await measurementClientApiService.GetMeasurements(req.UserId, req.ContractorOfficeId, req.ProjectId, req.Statuses, req.IsActive, req.IsBlocked, req.Search);
        if (result is null)
        {
            return new DataCommandClientResponse<MeasurementsApiResponseDto>()
            {
                Data = new MeasurementsApiResponseDto() { ErrorCode = "Fail" }
            };
        }

        return new DataCommandClientResponse<MeasurementsApiResponseDto>()
        {
            Data = result
        };
    }
}
