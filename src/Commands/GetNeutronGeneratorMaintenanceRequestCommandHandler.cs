/*
 * Handles GetNeutronGeneratorMaintenancesRequestCommand. MediatR pairs the two through the
 * IRequestHandler type arguments, not through the class name. The request's MinsUnitId goes to
 * GetNeutronGeneratorMaintenances, and the NeutronGeneratorMaintenancesApiResponseDto it returns
 * is wrapped as Data. A null return is replaced by a new
 * NeutronGeneratorMaintenancesApiResponseDto whose ErrorCode is "Fail".
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using MediatR;
using Zaldetor.Web.UI.Shared.Responses.Base;

namespace Zaldetor.Web.UI.Commons.Client.Commands;
public class GetNeutronGeneratorMaintenanceRequestCommandHandler : IRequestHandler<GetNeutronGeneratorMaintenancesRequestCommand, DataCommandClientResponse<NeutronGeneratorMaintenancesApiResponseDto>>
{
    private readonly MinsUnitClientApiService minsUnitClientApiService;
    public GetNeutronGeneratorMaintenanceRequestCommandHandler(MinsUnitClientApiService minsUnitClientApiService)
    {
        this.minsUnitClientApiService = minsUnitClientApiService;
    }

    public async Task<DataCommandClientResponse<NeutronGeneratorMaintenancesApiResponseDto>> Handle(GetNeutronGeneratorMaintenancesRequestCommand req, CancellationToken cancellationToken)
    {
        // An exception thrown by the service is not caught here and reaches the caller of Send.
        var result = await minsUnitClientApiService.GetNeutronGeneratorMaintenances(req.MinsUnitId);

        if (result == null)
        {
            var commandResponse = new DataCommandClientResponse<NeutronGeneratorMaintenancesApiResponseDto>
            {
                Data = new NeutronGeneratorMaintenancesApiResponseDto
                {
                    ErrorCode = "Fail"
                }
            };
            return commandResponse;
        }
        else
        {
            var commandResponse = new DataCommandClientResponse<NeutronGeneratorMaintenancesApiResponseDto>
            {
                Data = result
            };
            return commandResponse;
        }
    }
}
