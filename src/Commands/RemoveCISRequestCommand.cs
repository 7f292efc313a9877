/*
 * Removes a carbon intensity score entry from a PDRP via
 * PdrpClientApiService.RemoveCarbonIntensityScores, as a MediatR request named
 * RemoveCISRequestCommnad and its handler. The entry is identified by four required strings, all
 * passed through unchanged, and a null API result becomes a response with ErrorCode "Fail".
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
    public class RemoveCISRequestCommnad : IRequest<DataCommandClientResponse<ApiResponseDto>>
    {
        public required string Id { get; set; }
        public required string PdrpId { get; set; }
        public required string ProductName { get; set; }
        public required string Certificate { get; set; }
    }

    public class RemoveCISRequestCommnadHandler :
        IRequestHandler<RemoveCISRequestCommnad, DataCommandClientResponse<ApiResponseDto>>
    {
        private readonly PdrpClientApiService pdrpClientApiService;

        public RemoveCISRequestCommnadHandler(PdrpClientApiService pdrpClientApiService)
        {
            this.pdrpClientApiService = pdrpClientApiService;
        }

        public async Task<DataCommandClientResponse<ApiResponseDto>> Handle(RemoveCISRequestCommnad req,
            CancellationToken cancellationToken)
        {
            // Arguments go in the command's declaration order: Id, PdrpId, ProductName, then
            // Certificate.
            var result = await pdrpClientApiService.RemoveCarbonIntensityScores(req.Id,req.PdrpId,req.ProductName,req.Certificate);

            // Only a null result is treated as failure; a non-null reply is returned as Data
            // whatever its IsSuccess value.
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
