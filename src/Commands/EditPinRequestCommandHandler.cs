/*
 * Handles EditPinRequestCommand by passing its Id, PartitionId, Data, Section,
 * IsResetProjectContract and Index to PINClientApiService.EditPin in that order. It then wraps the
 * returned ApiResponseDto in a DataCommandClientResponse.
 */
namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    using Zaldetor.Web.UI.Commons.Client.ClientApi;
    using Zaldetor.Web.UI.Shared.Responses.Base;

    using MediatR;

    public class EditPinRequestCommandHandler(PINClientApiService pinClientApiService) : IRequestHandler<EditPinRequestCommand, DataCommandClientResponse<ApiResponseDto>>
    {
        private readonly PINClientApiService pinClientApiService = pinClientApiService;

        public async Task<DataCommandClientResponse<ApiResponseDto>> Handle(EditPinRequestCommand req, CancellationToken cancellationToken)
        {
            var result = await this.pinClientApiService.EditPin(req.Id, req.PartitionId, req.Data, req.Section, req.IsResetProjectContract, req.Index);

            // A null result becomes an ApiResponseDto with ErrorCode "Fail". Any non-null result,
            // including one that reports its own error, is passed through as is.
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
