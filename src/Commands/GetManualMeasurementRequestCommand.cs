/*
 * Retrieves one manual measurement by its id and an operator id: MediatR delivers the command to a
 * handler that calls the measurement client API service and wraps the reply. A null reply is
 * replaced by a ManualMeasurementApiResponseDto with ErrorCode "Fail". Unlike the list query, this
 * handler does not rebuild zone polygons, so any Boundaries values arrive exactly as the service
 * produced them.
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Web.UI.Shared.Responses;
using MediatR;
using Microsoft.Azure.Cosmos.Spatial;

namespace Zaldetor.Web.UI.Commons.Client.Commands;
public class GetManualMeasurementRequestCommand : IRequest<DataCommandClientResponse<ManualMeasurementApiResponseDto>>
{
    public required string Id { get; set; }
    public required string OperatorId { get; set; }
}

public class GetManualMeasurementRequestCommandHandler : IRequestHandler<GetManualMeasurementRequestCommand, DataCommandClientResponse<ManualMeasurementApiResponseDto>>
{
    private readonly MeasurementClientApiService measurementClientApiService;

    public GetManualMeasurementRequestCommandHandler(MeasurementClientApiService measurementClientApiService)
    {
        this.measurementClientApiService = measurementClientApiService;
    }

    public async Task<DataCommandClientResponse<ManualMeasurementApiResponseDto>> Handle(GetManualMeasurementRequestCommand req, CancellationToken cancellationToken)
    {
        ManualMeasurementApiResponseDto result = await measurementClientApiService.GetManualMeasurement(req.Id, req.OperatorId);
        if (result is null)
        {
            return new DataCommandClientResponse<ManualMeasurementApiResponseDto>()
            {
                Data = new ManualMeasurementApiResponseDto() { ErrorCode = "Fail" }
            };
        }

        return new DataCommandClientResponse<ManualMeasurementApiResponseDto>()
        {
            Data = result
        };
    }
}
