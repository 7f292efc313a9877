/*
 * Requests, through MediatR, a FormulaMaintenancesApiResponseDto identified by FormulaName and
 * MinsUnitId. The handler passes both to GetFormulaMaintenances and returns the reply in
 * DataCommandClientResponse.Data. A null reply is replaced by a new
 * FormulaMaintenancesApiResponseDto with ErrorCode "Fail".
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    public class GetFormulaMaintenancesRequestCommand : IRequest<DataCommandClientResponse<FormulaMaintenancesApiResponseDto>>
    {
        /// <summary>
        /// The formula is identified by name here, not by an id; the string goes to the service
        /// unchanged and unchecked.
        /// </summary>
        public required string FormulaName { get; set; }
        public required string MinsUnitId { get; set; }
    }

    public class GetFormulaMaintenancesRequestCommandHandler : IRequestHandler<GetFormulaMaintenancesRequestCommand, DataCommandClientResponse<FormulaMaintenancesApiResponseDto>>
    {
        private readonly MinsUnitClientApiService minsUnitClientApiService;

        public GetFormulaMaintenancesRequestCommandHandler(MinsUnitClientApiService minsUnitClientApiService)
        {
            this.minsUnitClientApiService = minsUnitClientApiService;
        }

        public async Task<DataCommandClientResponse<FormulaMaintenancesApiResponseDto>> Handle(GetFormulaMaintenancesRequestCommand req, CancellationToken cancellationToken)
        {
            var res = await minsUnitClientApiService.GetFormulaMaintenances(req.FormulaName, req.MinsUnitId);
            // Only a null reference triggers the substitute; a non-null DTO is returned even if it
            // already holds an error code.
            if (res == null)
            {
                return new DataCommandClientResponse<FormulaMaintenancesApiResponseDto>
                {
                    Data = new FormulaMaintenancesApiResponseDto
                    {
                        ErrorCode = "Fail"
                    }
                };
            }

            return new DataCommandClientResponse<FormulaMaintenancesApiResponseDto>
            {
                Data = res
            };
        }
    }
}
