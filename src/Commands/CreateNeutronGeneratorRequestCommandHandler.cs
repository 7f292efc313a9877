/*
 * Handles the neutron generator creation request by forwarding the generator and MinsUnitId to
 * CreateNeutronGenerator and wrapping its ApiResponseDto. If the service gives back null, the
 * handler builds an ApiResponseDto with ErrorCode "Fail" instead, so the returned wrapper always
 * carries a non-null Data.
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using MediatR;
using Zaldetor.Web.UI.Shared.Responses.Base;

namespace Zaldetor.Web.UI.Commons.Client.Commands;
public class CreateNeutronGeneratorRequestCommandHandler : IRequestHandler<CreateNeutronGeneratorRequestCommand, DataCommandClientResponse<ApiResponseDto>>
{
    private readonly MinsUnitClientApiService minsUnitClientApiService;
    public CreateNeutronGeneratorRequestCommandHandler(MinsUnitClientApiService minsUnitClientApiService)
    {
        this.minsUnitClientApiService = minsUnitClientApiService;
    }

    public async Task<DataCommandClientResponse<ApiResponseDto>> Handle(CreateNeutronGeneratorRequestCommand req, CancellationToken cancellationToken)
    {
        // An exception from the service is not caught here and reaches the caller of Send.
        var result = await minsUnitClientApiService.CreateNeutronGenerator(req.NeutronGenerator, req.MinsUnitId);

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
