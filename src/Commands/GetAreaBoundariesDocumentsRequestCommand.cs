/*
 * Request message carrying two string lists, Boundaries and Excluded, and expecting the result as
 * a FileApiResponseDto.
 */
namespace Zaldetor.Web.UI.Commons.Client.Commands;

using System.ComponentModel;

using MediatR;

using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;

using System.Collections.Generic;

[Description("Retrieves the GeoJson for PIN Boundaries for Project Area")]
public class GetAreaBoundariesDocumentsRequestCommand : IRequest<DataCommandClientResponse<FileApiResponseDto>>
{
    /// <summary>
    /// Neither list is required, so either may be null when the request is sent.
    /// </summary>
    public List<string> Boundaries { get; set; }
    public List<string> Excluded { get; set; }
}
