/*
 * Loads the full record of one credit claim for a project period and prepares its geometry for
 * display. After a null check, it walks three optional parts of the reply in turn: the project
 * interest note, the Pdrp section and the measurements. In each part it replaces raw coordinate
 * lists with polygons built by PolygonUtils.MapToPolygon. The reply object is changed in place and
 * then returned, so the caller receives the same dto the service produced, with Boundaries filled
 * in. A null reply short-circuits to a dto with ErrorCode "Fail", and no geometry work is done.
 */
using Zaldetor.Model.CreditClaims;
using Zaldetor.Model.Measurements;
using Zaldetor.Model.Projects;
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    public class GetFCRUCreditClaimRequestCommandHandler : IRequestHandler<GetFCRUCreditClaimRequestCommand, DataCommandClientResponse<FCRUApiResponseDto>>
    {
        private readonly CreditClaimClientApiService creditClaimClientApiService;
        public GetFCRUCreditClaimRequestCommandHandler(CreditClaimClientApiService creditClaimClientApiService)
        {
            this.creditClaimClientApiService = creditClaimClientApiService;
        }

        public async Task<DataCommandClientResponse<FCRUApiResponseDto>> Handle(GetFCRUCreditClaimRequestCommand req, CancellationToken cancellationToken)
        {
            // IncludeOnlyCommunications is forwarded as the third argument; it is false when the
            // command leaves it unset.
            var result = await this.creditClaimClientApiService.GetFCRU(req.ClaimId, req.ProjectPeriodId, req.IncludeOnlyCommunications);
            if (result == null)
            {
                return new DataCommandClientResponse<FCRUApiResponseDto>()
                {
                    Data = new FCRUApiResponseDto()
                    {
                        ErrorCode = "Fail"
                    }
                };
            }
            // Each part is converted only when it is present, so a reply that holds only some of
            // the parts still has those parts converted.
            if (result?.ProjectInterestNote != null)
            {
                // For every field of the project area, both the boundary entries and the excluded
                // entries get polygons; if MapToPolygon returns null, the entry keeps its current
                // Boundaries.
                foreach (var field in result.ProjectInterestNote.ProjectArea.Fields)
                {
                    foreach (var boundaries in field.Boundaries)
                    {
                        var polygonBoundaries = PolygonUtils.MapToPolygon(boundaries.BoundariesPolygon.Coordinates);
                        if (polygonBoundaries != null) { boundaries.Boundaries = polygonBoundaries; }
                    }
                    foreach (var boundaries in field.Excluded)
                    {
                        var polygonBoundaries = PolygonUtils.MapToPolygon(boundaries.BoundariesPolygon.Coordinates);
                        if (polygonBoundaries != null) { boundaries.Boundaries = polygonBoundaries; }
                    }
                }
            }

            // Applies the same conversion as above to the fields of the Pdrp project area.
            if (result?.Pdrp != null)
            {
                foreach (var field in result.Pdrp.ProjectArea.Fields)
                {
                    foreach (var boundaries in field.Boundaries)
                    {
                        var polygonBoundaries = PolygonUtils.MapToPolygon(boundaries.BoundariesPolygon.Coordinates);
                        if (polygonBoundaries != null) { boundaries.Boundaries = polygonBoundaries; }
                    }
                    foreach (var boundaries in field.Excluded)
                    {
                        var polygonBoundaries = PolygonUtils.MapToPolygon(boundaries.BoundariesPolygon.Coordinates);
                        if (polygonBoundaries != null) { boundaries.Boundaries = polygonBoundaries; }
                    }
                }
            }

            // Skipped when the list is null or empty. Measurements without a zone are filtered
            // out, since they have no cells, excluded areas or outline to convert.
            if (result?.Measurements != null && result.Measurements.Any())
            {
                foreach (var measurement in result.Measurements.Where(m => m.Zone != null))
                {
                    foreach (var cell in measurement.Zone.Cells)
                    {
                        var polygonBoundaries = PolygonUtils.MapToPolygon(cell.BoundariesPolygon.Coordinates);
                        if (polygonBoundaries != null) { cell.Boundaries = polygonBoundaries; }
                    }
                    foreach (var excluded in measurement.Zone.ExcludedArea)
                    {
                        var polygonBoundaries = PolygonUtils.MapToPolygon(excluded.BoundariesPolygon.Coordinates);
                        if (polygonBoundaries != null) { excluded.Boundaries = polygonBoundaries; }
                    }
                    // Follows the single-measurement handlers: cells and excluded areas first,
                    // then the zone outline, each left unchanged when the mapping is null.
                    var zonePolygonBoundaries = PolygonUtils.MapToPolygon(measurement.Zone.BoundariesPolygon.Coordinates);
                    if (zonePolygonBoundaries != null) { measurement.Zone.Boundaries = zonePolygonBoundaries; }
                }
            }
            // Returns the same dto received from the service, now carrying the converted
            // Boundaries.
            return new DataCommandClientResponse<FCRUApiResponseDto>()
            {
                Data = result ?? new FCRUApiResponseDto()
            };
        }
    }

    /// <summary>
    /// ClaimId and ProjectPeriodId must be set; IncludeOnlyCommunications is optional and false by
    /// default.
    /// </summary>
    public class GetFCRUCreditClaimRequestCommand : IRequest<DataCommandClientResponse<FCRUApiResponseDto>>
    {
        public required string ClaimId { get; set; }
        public required string ProjectPeriodId { get; set; }
        public bool IncludeOnlyCommunications { get; set; }
    }
}
