/*
 * Carries GammaDetector entries under the name Detectors, null until assigned.
 */
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Model.MinsUnit.Detectors;

namespace Zaldetor.Web.UI.Shared.Responses;

public class DetectorsApiResponseDto : ApiResponseDto
{
    public List<GammaDetector> Detectors { get; set; }
}
