/*
 * Loads a PDRP for a given project and project period through PdrpClientApiService, as a MediatR
 * request handled by GetApprovedPdrpForProjectPeriodRequestCommandHandler. A null result becomes a
 * PdrpApiResponseDto with ErrorCode "Fail"; any other result, successful or not, is returned as
 * Data.
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Web.UI.Shared.Responses;
using MediatR;
using System;
using System.Threading.Tasks;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    public class GetPdrpForProjectPeriodRequestCommand : IRequest<DataCommandClientResponse<PdrpApiResponseDto>>
    {
        public required string PdrpId { get; set; }
        public required string ProjectId { get; set; }
        public required string ProjectPeriodId { get; set; }
    }


    public class GetApprovedPdrpForProjectPeriodRequestCommandHandler :
        IRequestHandler<GetPdrpForProjectPeriodRequestCommand, DataCommandClientResponse<PdrpApiResponseDto>>
    {
        private readonly PdrpClientApiService pdrpClientApiService;

        public GetApprovedPdrpForProjectPeriodRequestCommandHandler(PdrpClientApiService pdrpClientApiService)
        {
            this.pdrpClientApiService = pdrpClientApiService;
        }

        public async Task<DataCommandClientResponse<PdrpApiResponseDto>> Handle(GetPdrpForProjectPeriodRequestCommand req,
            CancellationToken cancellationToken)
        {
            // Argument order differs from property order: ProjectId and ProjectPeriodId come first
            // and PdrpId last, so reordering here would swap the ids sent to the API.
            var result = await pdrpClientApiService.GetPdrpForProjectPeriod(req.ProjectId, req.ProjectPeriodId, req.PdrpId);

            // IsSuccess is not inspected; only null counts as failure.
            if (result == null)
            {
                return new DataCommandClientResponse<PdrpApiResponseDto>
                {
                    Data = new PdrpApiResponseDto
                    {
                        ErrorCode = "Fail"
                    }
                };
            }

            return new DataCommandClientResponse<PdrpApiResponseDto>
            {
                Data = result
            };
        }
    }
}
