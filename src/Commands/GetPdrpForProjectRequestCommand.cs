/*
 * Loads the PDRP for a project and project period, without a PDRP id, through PdrpClientApiService
 * as a MediatR request and handler. A null result is replaced by a PdrpApiResponseDto with
 * ErrorCode "Fail"; otherwise the API result is the Data.
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Web.UI.Shared.Responses;
using MediatR;
using System;
using System.Threading.Tasks;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    public class GetPdrpForProjectRequestCommand : IRequest<DataCommandClientResponse<PdrpApiResponseDto>>
    {
        /// <summary>
        /// Unlike the other PDRP commands these properties are not required, so either may still be
        /// null when the handler passes them to GetPdrpForProject.
        /// </summary>
        public string ProjectId { get; set; }
        public string ProjectPeriodId { get; set; }
    }


    public class GetPdrpForProjectRequestCommandHandler :
        IRequestHandler<GetPdrpForProjectRequestCommand, DataCommandClientResponse<PdrpApiResponseDto>>
    {
        private readonly PdrpClientApiService pdrpClientApiService;

        public GetPdrpForProjectRequestCommandHandler(PdrpClientApiService pdrpClientApiService)
        {
            this.pdrpClientApiService = pdrpClientApiService;
        }

        public async Task<DataCommandClientResponse<PdrpApiResponseDto>> Handle(GetPdrpForProjectRequestCommand req,
            CancellationToken cancellationToken)
        {
            var result = await pdrpClientApiService.GetPdrpForProject(req.ProjectId, req.ProjectPeriodId);

            // Only null is treated as failure; IsSuccess is not checked.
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
