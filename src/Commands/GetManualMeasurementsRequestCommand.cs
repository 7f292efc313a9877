/*
 * Lists manual measurements filtered by optional countries, statuses and search text, then
 * prepares their zone geometry as Cosmos spatial Polygon objects. The handler fetches the list
 * from the measurement client API service and returns a "Fail" placeholder if the reply is null.
 * Otherwise, for each measurement that has a zone, it converts the coordinates in
 * BoundariesPolygon of every cell, every excluded area and the zone itself through PolygonUtils
 * and stores the result in Boundaries, changing the reply in place before wrapping it.
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Web.UI.Shared.Responses;
using MediatR;
using Microsoft.Azure.Cosmos.Spatial;

namespace Zaldetor.Web.UI.Commons.Client.Commands;
public class GetManualMeasurementsRequestCommand : IRequest<DataCommandClientResponse<ManualMeasurementsApiResponseDto>>
{
    public string[]? Countries { get; set; }
    public string[]? Statuses { get; set; }
    public string? Search { get; set; }
}

public class GetManualMeasurementsRequestCommandHandler : IRequestHandler<GetManualMeasurementsRequestCommand, DataCommandClientResponse<ManualMeasurementsApiResponseDto>>
{
    private readonly MeasurementClientApiService measurementClientApiService;

    public GetManualMeasurementsRequestCommandHandler(MeasurementClientApiService measurementClientApiService)
    {
        this.measurementClientApiService = measurementClientApiService;
    }

    public async Task<DataCommandClientResponse<ManualMeasurementsApiResponseDto>> Handle(GetManualMeasurementsRequestCommand req, CancellationToken cancellationToken)
    {
        // Statuses are passed before Countries here, the reverse of their order on the command, so
        // the argument order must follow the service's parameters.
        ManualMeasurementsApiResponseDto result = await measurementClientApiService.GetManualMeasurements(req.Statuses, req.Countries, req.Search);
        if (result is null)
        {
            return new DataCommandClientResponse<ManualMeasurementsApiResponseDto>()
            {
                Data = new ManualMeasurementsApiResponseDto() { ErrorCode = "Fail" }
            };
        }

        // Measurements without a zone are skipped, since all three conversions below read through
        // Zone.
        foreach (var manualMeasurement in result.ManualMeasurements.Where(m => m.Zone != null))
        {
            foreach (var cell in manualMeasurement.Zone.Cells)
            {
                Polygon? resultPolygon = PolygonUtils.MapToPolygon(cell.BoundariesPolygon.Coordinates);

                // When the mapper yields null, the existing Boundaries value is left as it was
                // rather than cleared.
                if (resultPolygon is not null)
                    cell.Boundaries = resultPolygon;
            }

            foreach (var exclArea in manualMeasurement.Zone.ExcludedArea)
            {
                Polygon? resultPolygon = PolygonUtils.MapToPolygon(exclArea.BoundariesPolygon.Coordinates);

                if (resultPolygon is not null)
                    exclArea.Boundaries = resultPolygon;
            }

            Polygon? resultZonePolygon = PolygonUtils.MapToPolygon(manualMeasurement.Zone.BoundariesPolygon.Coordinates);

            if (resultZonePolygon is not null)
                manualMeasurement.Zone.Boundaries = resultZonePolygon;
        }

        return new DataCommandClientResponse<ManualMeasurementsApiResponseDto>()
        {
            Data = result
        };
    }
}
