/*
 * Handles the MediatR request that loads a PDRP by its id through PdrpClientApiService. Only a
 * null result is treated as failure and replaced with a PdrpApiResponseDto whose ErrorCode is
 * "Fail".
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Web.UI.Shared.Responses;
using MediatR;
using System;
using System.Threading.Tasks;
using Zaldetor.Web.UI.Shared;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    public class GetPdrpByIdRequestCommandHandler :
        IRequestHandler<GetPdrpByIdRequestCommand, DataCommandClientResponse<PdrpApiResponseDto>>
    {
        private readonly PdrpClientApiService pdrpClientApiService;

        public GetPdrpByIdRequestCommandHandler(PdrpClientApiService pdrpClientApiService)
        {
            this.pdrpClientApiService = pdrpClientApiService;
        }

        public async Task<DataCommandClientResponse<PdrpApiResponseDto>> Handle(GetPdrpByIdRequestCommand req,
            CancellationToken cancellationToken)
        {
            // PdrpId is the only value taken from the request.
            var result = await pdrpClientApiService.GetPdrpById(req.PdrpId);

            // Unlike the PIAF handlers, IsSuccess is not checked: a non-null response reporting an
            // error is returned as Data unchanged.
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
