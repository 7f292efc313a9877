using Zaldetor.Web.UI.Shared.Responses.Base;

namespace Zaldetor.Web.UI.Shared.Responses.Setting;

public class DataQualityManagementApiResponseDto : ApiResponseDto
{
    public string DataQualityManagement { get; set; }
}
