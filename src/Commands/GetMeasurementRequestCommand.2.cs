/*
 * Fetches one measurement by id and project period id and fills in the zone's Polygon boundaries
 * before returning it. The handler asks the measurement client API service for the measurement,
 * and a null reply becomes a MeasurementApiResponseDto with ErrorCode "Fail". Otherwise it
 * converts the BoundariesPolygon coordinates of every cell, every excluded area and finally the
 * zone itself with PolygonUtils.MapToPolygon, writing each result into Boundaries on the same
 * objects it then wraps and returns.
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Web.UI.Shared.Responses;
using MediatR;
using Microsoft.Azure.Cosmos.Spatial;

namespace Zaldetor.Web.UI.Commons.Client.Commands;
public class GetMeasurementRequestCommand : IRequest<DataCommandClientResponse<MeasurementApiResponseDto>>
{
    public required string MeasurementId { get; set; }
    public required int ProjectPeriodId { get; set; }
}

public class GetMeasurementRequestCommandHandler : IRequestHandler<GetMeasurementRequestCommand, DataCommandClientResponse<MeasurementApiResponseDto>>
{
    private readonly MeasurementClientApiService measurementClientApiService;

    public GetMeasurementRequestCommandHandler(MeasurementClientApiService measurementClientApiService)
    {
        this.measurementClientApiService = measurementClientApiService;
    }

    public async Task<DataCommandClientResponse<MeasurementApiResponseDto>> Handle(GetMeasurementRequestCommand req, CancellationToken cancellationToken)
    {

        MeasurementApiResponseDto response = await measurementClientApiService.GetMeasurement(req.MeasurementId, req.ProjectPeriodId);
        if (response is null)
        {
            return new DataCommandClientResponse<MeasurementApiResponseDto>()
            {
                Data = new MeasurementApiResponseDto() { ErrorCode = "Fail" }
            };
        }

        foreach (var cell in response.Measurement.Zone.Cells)
        {
            Polygon? resultPolygon = PolygonUtils.MapToPolygon(cell.BoundariesPolygon.Coordinates);

            // A null mapping result keeps the cell's previous Boundaries value.
            if (resultPolygon is not null)
                cell.Boundaries = resultPolygon;
        }

        foreach (var exclArea in response.Measurement.Zone.ExcludedArea)
        {
            Polygon? resultPolygon = PolygonUtils.MapToPolygon(exclArea.BoundariesPolygon.Coordinates);

            if (resultPolygon is not null)
                exclArea.Boundaries = resultPolygon;
        }

        // The outer zone boundary is mapped last, under the same rule that a null result leaves
        // the old value in place.
        Polygon? resultZonePolygon = PolygonUtils.MapToPolygon(response.Measurement.Zone.BoundariesPolygon.Coordinates);

        if (resultZonePolygon is not null)
            response.Measurement.Zone.Boundaries = resultZonePolygon;

        return new DataCommandClientResponse<MeasurementApiResponseDto>()
        {
            Data = response
        };
    }
}
