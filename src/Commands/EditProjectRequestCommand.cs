/*
 * Sends an edited Project to the project client API service and wraps the reply in a
 * DataCommandClientResponse. The handler makes a single EditProject call and, when that call
 * yields null, returns a prepared response whose ErrorCode is "Fail" instead.
 */
using Zaldetor.Model.Projects;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    public class EditProjectRequestCommand : IRequest<DataCommandClientResponse<ProjectApiResponseDto>>
    {
        /// <summary>
        /// The required modifier makes every object initializer of this command set Project. The
        /// handler forwards the object whole to EditProject.
        /// </summary>
        public required Project Project { get; set; }
    }

    public class EditProjectRequestCommandHandler : IRequestHandler<EditProjectRequestCommand, DataCommandClientResponse<ProjectApiResponseDto>>
    {
        private readonly ClientApi.ProjectClientApiService projectClientApiService;

        public EditProjectRequestCommandHandler(ClientApi.ProjectClientApiService projectClientApiService)
        {
            this.projectClientApiService = projectClientApiService;
        }

        public async Task<DataCommandClientResponse<ProjectApiResponseDto>> Handle(EditProjectRequestCommand req, CancellationToken cancellationToken)
        {
            // Returned only if EditProject gives back null.
            var resp = new DataCommandClientResponse<ProjectApiResponseDto> { Data = new ProjectApiResponseDto { ErrorCode = "Fail" } };

            var res = await projectClientApiService.EditProject(req.Project);

            if (res == null)
            {
                return resp;
            }


            // A non-null reply is wrapped as is, without checking its error code.
            return new DataCommandClientResponse<ProjectApiResponseDto> { Data = res };
        }
    }
}
