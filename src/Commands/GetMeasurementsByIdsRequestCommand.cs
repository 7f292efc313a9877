/*
 * Loads several measurements at once from an array of ids, routed through MediatR to a handler
 * that calls the measurement client API service. The reply is wrapped as it is; a null reply is
 * replaced by a MeasurementsApiResponseDto with ErrorCode "Fail". No zone polygons are rebuilt
 * here.
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Web.UI.Shared.Responses;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands;
public class GetMeasurementsByIdsRequestCommand : IRequest<DataCommandClientResponse<MeasurementsApiResponseDto>>
{
    /// <summary>
    /// Holds every id to fetch; the whole array goes to the service in a single call, with no
    /// splitting or de-duplication here.
    /// </summary>
    public required string[] MeasurementId { get; set; }
}

public class GetMeasurementsByIdsRequestCommandHandler : IRequestHandler<GetMeasurementsByIdsRequestCommand, DataCommandClientResponse<MeasurementsApiResponseDto>>
{
    private readonly MeasurementClientApiService measurementClientApiService;

    public GetMeasurementsByIdsRequestCommandHandler(MeasurementClientApiService measurementClientApiService)
    {
        this.measurementClientApiService = measurementClientApiService;
    }

    public async Task<DataCommandClientResponse<MeasurementsApiResponseDto>> Handle(GetMeasurementsByIdsRequestCommand req, CancellationToken cancellationToken)
    {
        MeasurementsApiResponseDto result = await measurementClientApiService.GetMeasurementsByIds(req.MeasurementId);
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
