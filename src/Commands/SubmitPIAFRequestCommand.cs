/*
 * Submits an interest application together with its program manager, co-program managers and a
 * host URL through PIAFClientApiService.SubmitPIAF, from a MediatR request and handler. The four
 * required properties are passed through unchanged; a null result becomes a
 * PIAFSubmitApiResponseDto with ErrorCode "Fail", and otherwise the result is wrapped as Data.
 */
using Zaldetor.Model.Applications.Interest;
using Zaldetor.Model.Projects;
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    public class SubmitPIAFRequestCommand : IRequest<DataCommandClientResponse<PIAFSubmitApiResponseDto>>
    {
        public required ProjectOwnerInterestApplication ProjectInterestApp { get; set; }
        public required ProjectPMAccess ProgramManager { get; set; }
        /// <summary>
        /// Required, but an empty list is accepted and passed on as is.
        /// </summary>
        public required List<ProjectPMAccess> CoProgramManager { get; set; }
        /// <summary>
        /// HostUrl is handed to the API unchanged; this handler neither validates nor builds it.
        /// </summary>
        public required string HostUrl { get; set; }
    }

    public class SubmitPIAFRequestCommandHandler :
        IRequestHandler<SubmitPIAFRequestCommand, DataCommandClientResponse<PIAFSubmitApiResponseDto>>
    {
        private readonly PIAFClientApiService piafClientApiService;

        public SubmitPIAFRequestCommandHandler(PIAFClientApiService piafClientApiService)
        {
            this.piafClientApiService = piafClientApiService;
        }

        public async Task<DataCommandClientResponse<PIAFSubmitApiResponseDto>> Handle(SubmitPIAFRequestCommand req,
            CancellationToken cancellationToken)
        {
            var result = await piafClientApiService.SubmitPIAF(req.ProjectInterestApp, req.ProgramManager, req.CoProgramManager, req.HostUrl);

            // Only null counts as failure here; IsSuccess is not consulted.
            if (result == null)
            {
                return new DataCommandClientResponse<PIAFSubmitApiResponseDto>
                {
                    Data = new PIAFSubmitApiResponseDto
                    {
                        ErrorCode = "Fail"
                    }
                };
            }

            return new DataCommandClientResponse<PIAFSubmitApiResponseDto>
            {
                Data = result
            };
        }
    }
}
