/*
 * Wraps one DataQualityManagement alongside the inherited ErrorCode, Message and IsSuccess.
 */
using Zaldetor.Model.Settings;
using Zaldetor.Web.UI.Shared.Responses.Base;

namespace Zaldetor.Web.UI.Shared.Responses.Setting;

public class DataQualityManagementApiResponseDto : ApiResponseDto
{
    public DataQualityManagement DataQualityManagement { get; set; }
}
