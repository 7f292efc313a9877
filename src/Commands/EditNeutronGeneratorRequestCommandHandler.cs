/*
 * Handles the neutron generator edit request by handing the generator, MinsUnitId and optional
 * maintenance record to EditNeutronGenerator and wrapping the ApiResponseDto. A null result is
 * replaced by an ApiResponseDto with ErrorCode "Fail", so callers get a non-null Data on both
 * paths.
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using MediatR;
using Zaldetor.Web.UI.Shared.Responses.Base;

namespace Zaldetor.Web.UI.Commons.Client.Commands;
public class EditNeutronGeneratorRequestCommandHandler : IRequestHandler<EditNeutronGeneratorRequestCommand, DataCommandClientResponse<ApiResponseDto>>
{
    private readonly MinsUnitClientApiService minsUnitClientApiService;
    public EditNeutronGeneratorRequestCommandHandler(MinsUnitClientApiService minsUnitClientApiService)
    {
        this.minsUnitClientApiService = minsUnitClientApiService;
    }

    public async Task<DataCommandClientResponse<ApiResponseDto>> Handle(EditNeutronGeneratorRequestCommand req, CancellationToken cancellationToken)
    {
        // NeutronGeneratorMaintenance may be null here because the request does not require it.
        var result = await minsUnitClientApiService.EditNeutronGenerator(req.NeutronGenerator, req.MinsUnitId, req.NeutronGeneratorMaintenance);

        if (result == null)
        {
            var commandResponse = new DataCommandClientResponse<ApiResponseDto>
            {
                Data = new ApiResponseDto
                {
                    ErrorCode = "Fail"
                }
            };
            return commandResponse;
        }
        else
        {
            var commandResponse = new DataCommandClientResponse<ApiResponseDto>
            {
                Data = result
            };
            return commandResponse;
        }
    }
}
