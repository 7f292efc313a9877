/*
 * Sends an edited carbon intensity score to PdrpClientApiService.EditCIS through a MediatR request
 * and handler. The whole CarbonIntensityScore object is forwarded as is, and a null API result is
 * replaced by an ApiResponseDto with ErrorCode "Fail" wrapped as Data.
 */
using Zaldetor.Model.Applications.Interest;
using Zaldetor.Model.Models.Projects.PDRP;
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Model;
using Zaldetor.Web.UI.Shared.Requests;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;
using Microsoft.AspNetCore.Components.Forms;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    public class UpdateCISRequestCommand : IRequest<DataCommandClientResponse<ApiResponseDto>>
    {
        public required CarbonIntensityScore CarbonIntensityScore { get; set; }
    }

    public class UpdateCISRequestCommandHandler :
        IRequestHandler<UpdateCISRequestCommand, DataCommandClientResponse<ApiResponseDto>>
    {
        private readonly PdrpClientApiService pdrpClientApiService;

        public UpdateCISRequestCommandHandler(PdrpClientApiService pdrpClientApiService)
        {
            this.pdrpClientApiService = pdrpClientApiService;
        }

        public async Task<DataCommandClientResponse<ApiResponseDto>> Handle(UpdateCISRequestCommand req,
            CancellationToken cancellationToken)
        {
            // No fields of the score are checked or changed before the call.
            var result = await pdrpClientApiService.EditCIS(req.CarbonIntensityScore);

            // An unsuccessful non-null reply is still returned as Data, since IsSuccess is not
            // checked.
            if (result == null)
            {
                return new DataCommandClientResponse<ApiResponseDto>
                {
                    Data = new ApiResponseDto
                    {
                        ErrorCode = "Fail"
                    }
                };
            }

            return new DataCommandClientResponse<ApiResponseDto>
            {
                Data = result
            };
        }
    }
}
