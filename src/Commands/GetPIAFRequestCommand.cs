/*
 * Fetches a single interest application by its id through PIAFClientApiService, as a MediatR
 * request and its handler. Null or unsuccessful results become a response with ErrorCode "Fail";
 * otherwise the API result is passed through as Data.
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Web.UI.Shared.Responses;
using MediatR;
using System;
using System.Threading.Tasks;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    public class GetPIAFRequestCommand : IRequest<DataCommandClientResponse<PIAFApiResponseDto>>
    {
        public required string ApplicationId { get; set; }
    }

    public class GetPIAFRequestCommandHandler :
        IRequestHandler<GetPIAFRequestCommand, DataCommandClientResponse<PIAFApiResponseDto>>
    {
        private readonly PIAFClientApiService piafClientApiService;

        public GetPIAFRequestCommandHandler(PIAFClientApiService piafClientApiService)
        {
            this.piafClientApiService = piafClientApiService;
        }

        public async Task<DataCommandClientResponse<PIAFApiResponseDto>> Handle(GetPIAFRequestCommand req,
            CancellationToken cancellationToken)
        {
            var result = await piafClientApiService.GetPIAF(req.ApplicationId);

            // A missing result and one with IsSuccess false map to the same Fail payload, so Data
            // is never null but any API error detail is lost.
            if (result == null || !result.IsSuccess)
            {
                return new DataCommandClientResponse<PIAFApiResponseDto>
                {
                    Data = new PIAFApiResponseDto
                    {
                        ErrorCode = "Fail"
                    }
                };
            }

            return new DataCommandClientResponse<PIAFApiResponseDto>
            {
                Data = result
            };
        }
    }
}
