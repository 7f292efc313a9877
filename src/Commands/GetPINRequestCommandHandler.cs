/*
 * Fetches a note with PINClientApiService.GetProjectInterestNote. Before returning it, the handler
 * turns each boundary's and exclusion's coordinate list into a polygon via
 * PolygonUtils.MapToPolygon. The DTO is changed in place, so the returned Data is the object the
 * service produced.
 */
namespace Zaldetor.Web.UI.Commons.Client.Commands;

using MediatR;

using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Web.UI.Shared;

public class GetPINRequestCommandHandler(PINClientApiService pinClientApiService) : IRequestHandler<GetPINRequestCommand, DataCommandClientResponse<PINApiResponseDto>>
{
    private readonly PINClientApiService pinClientApiService = pinClientApiService;

    public async Task<DataCommandClientResponse<PINApiResponseDto>> Handle(GetPINRequestCommand req, CancellationToken cancellationToken)
    {
        var result = await this.pinClientApiService.GetProjectInterestNote(req.ProjectId, req.Id);

        // Both a null DTO and a DTO without a ProjectInterestNote skip conversion. If the service
        // returned a DTO, that DTO is returned with its own ErrorCode kept. A new DTO with
        // ErrorCode "Fail" is built only when the result is null.
        if (result?.ProjectInterestNote == null)
        {
            return new DataCommandClientResponse<PINApiResponseDto>
            {
                Data = result ?? new PINApiResponseDto
                {
                    ErrorCode = "Fail"
                }
            };
        }

        // Convert Coordinates list into Geography Polygon
        foreach (var field in result.ProjectInterestNote.ProjectArea.Fields)
        {
            // ProjectArea, Fields, each field's Boundaries and Excluded lists, and every
            // BoundariesPolygon must be non-null here, since none is checked before use.
            foreach (var boundary in field.Boundaries)
            {
                var polygonGeography = PolygonUtils.MapToPolygon(boundary.BoundariesPolygon.Coordinates);

                // When MapToPolygon returns null, the boundary keeps whatever Boundaries value it
                // already had.
                if (polygonGeography != null)
                {
                    boundary.Boundaries = polygonGeography;
                }
            }

            foreach (var boundary in field.Excluded)
            {
                var polygonGeography = PolygonUtils.MapToPolygon(boundary.BoundariesPolygon.Coordinates);

                if (polygonGeography != null)
                {
                    boundary.Boundaries = polygonGeography;
                }
            }
        }

        return new DataCommandClientResponse<PINApiResponseDto>
        {
            Data = result
        };
    }
}
