/*
 * Sends a new measurement to the measurement service through MediatR and returns the reply wrapped
 * in a DataCommandClientResponse. When the reply carries a measurement with a zone, the handler
 * turns the raw coordinate lists into polygon objects before returning, filling in Boundaries on
 * every cell, every excluded area and the zone itself. A reply without a measurement or without a
 * zone passes through untouched, and a null reply becomes a new dto whose ErrorCode is "Fail".
 */
using Zaldetor.Model.Measurements;
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    public class CreateMeasurementRequestCommandHandler : IRequestHandler<CreateMeasurementRequestCommand, DataCommandClientResponse<MeasurementApiResponseDto>>
    {
        private readonly MeasurementClientApiService measurementClientApiService;
        public CreateMeasurementRequestCommandHandler(MeasurementClientApiService measurementClientApiService)
        {
            this.measurementClientApiService = measurementClientApiService;
        }

        public async Task<DataCommandClientResponse<MeasurementApiResponseDto>> Handle(CreateMeasurementRequestCommand req, CancellationToken cancellationToken)
        {
            var result = await this.measurementClientApiService.CreateMeasurement(req.Measurement);
            // Covers two cases: a null reply is replaced by a dto with ErrorCode "Fail", while a
            // reply that exists but has no measurement is returned as received, so any error
            // details the service set still reach the caller.
            if (result?.Measurement == null)
            {
                return new DataCommandClientResponse<MeasurementApiResponseDto>()
                {
                    Data = result ?? new MeasurementApiResponseDto()
                    {
                        ErrorCode = "Fail"
                    }
                };
            }
            // A measurement with no zone has no geometry to convert, so it is returned as is.
            if (result.Measurement.Zone == null)
            {
                return new DataCommandClientResponse<MeasurementApiResponseDto>() { Data = result };
            }
            // Each cell's BoundariesPolygon.Coordinates is mapped to a polygon; when MapToPolygon
            // yields null, the cell keeps whatever Boundaries it already had.
            foreach (var cell in result.Measurement.Zone.Cells)
            {
                var polygonBoundaries = PolygonUtils.MapToPolygon(cell.BoundariesPolygon.Coordinates);
                if (polygonBoundaries != null)
                {
                    cell.Boundaries = polygonBoundaries;
                }
            }
            foreach (var excluded in result.Measurement.Zone.ExcludedArea)
            {
                var polygonBoundaries = PolygonUtils.MapToPolygon(excluded.BoundariesPolygon.Coordinates);
                if (polygonBoundaries != null)
                {
                    excluded.Boundaries = polygonBoundaries;
                }
            }
            // The zone outline is converted after its cells and excluded areas, under the same
            // rule: a null mapping leaves Zone.Boundaries unchanged.
            var zonePolygonBoundaries = PolygonUtils.MapToPolygon(result.Measurement.Zone.BoundariesPolygon.Coordinates);
            if (zonePolygonBoundaries != null)
            {
                result.Measurement.Zone.Boundaries = zonePolygonBoundaries;
            }
            return new DataCommandClientResponse<MeasurementApiResponseDto>()
            {
                Data = result
            };
        }
    }

    /// <summary>
    /// Measurement is required, so it must be set in the object initializer when the command is
    /// created.
    /// </summary>
    public class CreateMeasurementRequestCommand : IRequest<DataCommandClientResponse<MeasurementApiResponseDto>>
    {
        public required Measurement Measurement { get; set; }
    }
}
