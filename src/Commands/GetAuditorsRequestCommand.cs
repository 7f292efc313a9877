/*
 * Declares a MediatR request with no properties whose expected result is a wrapped
 * UsersApiResponseDto typed to Model.Users.Auditor.
 */
using MediatR;
using Microsoft.Extensions.Configuration;
using Microsoft.JSInterop;
using System.Linq.Expressions;
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Requests;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Web.UI.Shared.Responses;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    public class GetAuditorsRequestCommand : IRequest<DataCommandClientResponse<UsersApiResponseDto<Model.Users.Auditor>>>
    {
    }
}
