/*
 * Loads a PDRP for a project period through PdrpClientApiService.GetPdrpForPublicProjectPeriod,
 * answering with a PublicPdrpApiResponseDto instead of a PdrpApiResponseDto. The MediatR handler
 * forwards the three ids and turns a null result into a response whose ErrorCode is "Fail".
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Web.UI.Shared.Responses;
using MediatR;
using System;
using System.Threading.Tasks;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    public class GetPdrpForPublicProjectPeriodRequestCommand : IRequest<DataCommandClientResponse<PublicPdrpApiResponseDto>>
    {
        public required string PdrpId { get; set; }
        public required string ProjectId { get; set; }
        public required string ProjectPeriodId { get; set; }
    }


    public class GetPdrpForPublicProjectPeriodRequestCommandHandler :
        IRequestHandler<GetPdrpForPublicProjectPeriodRequestCommand, DataCommandClientResponse<PublicPdrpApiResponseDto>>
    {
        private readonly PdrpClientApiService pdrpClientApiService;

        public GetPdrpForPublicProjectPeriodRequestCommandHandler(PdrpClientApiService pdrpClientApiService)
        {
            this.pdrpClientApiService = pdrpClientApiService;
        }

        public async Task<DataCommandClientResponse<PublicPdrpApiResponseDto>> Handle(GetPdrpForPublicProjectPeriodRequestCommand req,
            CancellationToken cancellationToken)
        {
            // The ids go in the order ProjectId, ProjectPeriodId, PdrpId, not the order they are
            // declared on the command.
            var result = await pdrpClientApiService.GetPdrpForPublicProjectPeriod(req.ProjectId, req.ProjectPeriodId, req.PdrpId);

            // A non-null result is returned as Data even if it reports an error, since IsSuccess
            // is not checked.
            if (result == null)
            {
                return new DataCommandClientResponse<PublicPdrpApiResponseDto>
                {
                    Data = new PublicPdrpApiResponseDto
                    {
                        ErrorCode = "Fail"
                    }
                };
            }

            return new DataCommandClientResponse<PublicPdrpApiResponseDto>
            {
                Data = result
            };
        }
    }
}
