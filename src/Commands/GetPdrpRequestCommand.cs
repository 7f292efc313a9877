/*
 * Loads a PDRP by id and partition id through PdrpClientApiService and, before returning it,
 * rebuilds the polygon shapes of every field's boundaries and exclusions from their stored
 * coordinates. The MediatR handler returns the API response as Data, substituting a Fail response
 * only when the response itself is null.
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Web.UI.Shared.Responses;
using MediatR;
using System;
using System.Threading.Tasks;
using Zaldetor.Model.Projects;
using Zaldetor.Web.UI.Shared;
using Microsoft.Azure.Cosmos.Spatial;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    public class GetPdrpRequestCommand : IRequest<DataCommandClientResponse<PdrpApiResponseDto>>
    {
        public required string Id { get; set; }
        public required string PartitionId { get; set; }
    }

    public class GetPdrpRequestCommandHandler :
        IRequestHandler<GetPdrpRequestCommand, DataCommandClientResponse<PdrpApiResponseDto>>
    {
        private readonly PdrpClientApiService pdrpClientApiService;

        public GetPdrpRequestCommandHandler(PdrpClientApiService pdrpClientApiService)
        {
            this.pdrpClientApiService = pdrpClientApiService;
        }

        public async Task<DataCommandClientResponse<PdrpApiResponseDto>> Handle(GetPdrpRequestCommand req,
            CancellationToken cancellationToken)
        {
            var result = await pdrpClientApiService.GetPdrp(req.Id, req.PartitionId);

            // A response without a Pdrp skips the polygon step: if the response exists it is
            // returned as is, keeping its own error details, and only a null response is replaced
            // by ErrorCode "Fail".
            if (result?.Pdrp == null)
            {
                return new DataCommandClientResponse<PdrpApiResponseDto>
                {
                    Data = result ?? new PdrpApiResponseDto
                    {
                        ErrorCode = "Fail"
                    }
                };
            }

            foreach (var area in result.Pdrp.ProjectArea.Fields)
            {
                foreach (var bnd in area.Boundaries)
                {
                    // Boundaries is overwritten only when MapToPolygon yields a polygon; on null
                    // the value already on the boundary is kept.
                    var poly = PolygonUtils.MapToPolygon(bnd.BoundariesPolygon.Coordinates);
                    if (poly != null)
                    {
                        bnd.Boundaries = poly;
                    }
                }

                // Excluded areas of each field get the same treatment as its boundaries.
                foreach (var ex in area.Excluded)
                {
                    var poly = PolygonUtils.MapToPolygon(ex.BoundariesPolygon.Coordinates);
                    if (poly != null)
                    {
                        ex.Boundaries = poly;
                    }
                }
            }



            return new DataCommandClientResponse<PdrpApiResponseDto>
            {
                Data = result
            };
        }
    }
}
