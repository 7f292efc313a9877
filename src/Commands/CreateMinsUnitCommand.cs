/*
 * Routes a new MinsUnit through MediatR to a handler that calls the client API service to create
 * it, with no other input. The caller always receives a wrapper whose Data is set: either the
 * service's reply or, on a null reply, a placeholder ApiResponseDto marked with ErrorCode "Fail".
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Web.UI.Shared.Responses;
using MediatR;
using Zaldetor.Model.MinsUnit;

namespace Zaldetor.Web.UI.Commons.Client.Commands;
public class CreateMinsUnitRequestCommand : IRequest<DataCommandClientResponse<ApiResponseDto>>
{
    public required MinsUnit MinsUnit { get; set; }
}

public class CreateMinsUnitRequestCommandHandler : IRequestHandler<CreateMinsUnitRequestCommand, DataCommandClientResponse<ApiResponseDto>>
{
    private readonly MinsUnitClientApiService minsUnitClientApiService;

    /// <summary>
    /// The service arrives through the constructor and is kept for every Handle call made on this
    /// instance.
    /// </summary>
    public CreateMinsUnitRequestCommandHandler(MinsUnitClientApiService minsUnitClientApiService)
    {
        this.minsUnitClientApiService = minsUnitClientApiService;
    }

    public async Task<DataCommandClientResponse<ApiResponseDto>> Handle(CreateMinsUnitRequestCommand req, CancellationToken cancellationToken)
    {
        ApiResponseDto result = await minsUnitClientApiService.CreateMinsUnitAsync(req.MinsUnit);
        if (result is null)
        {
            return new DataCommandClientResponse<ApiResponseDto>()
            {
                Data = new ApiResponseDto() { ErrorCode = "Fail" }
            };
        }

        return new DataCommandClientResponse<ApiResponseDto>()
        {
            Data = result
        };
    }
}
