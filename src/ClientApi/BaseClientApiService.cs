using Zaldetor.Web.UI.Commons.Store;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Flurl;
using Flurl.Http;
using Flurl.Http.Configuration;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;

namespace Zaldetor.Web.UI.Commons.Client.ClientApi;

public abstract class BaseClientApiService
{
    protected readonly ILogger _logger;

    public BaseClientApiService(ILogger logger)
    {
        _logger = logger;
    }

    protected async Task<T> Execute<T>(Func<Task<T>> requestFunc, T errorValue, T cancelledValue = default(T), string requestUrl = "") where T : ApiResponseDto
    {
        if (cancelledValue == null)
        {
            cancelledValue = errorValue;
            cancelledValue.ErrorCode = "Cancelled";
        }

        try
        {
            var response = await requestFunc.Invoke();
            return response;
        }
        catch (TaskCanceledException ex)
        {
            _logger.LogError(ex, ex.Message);
            return cancelledValue;
        }
        catch (OperationCanceledException ex)
        {
            _logger.LogError(ex, ex.Message);
            return cancelledValue;
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, ex.Message);
            if (ex.Message.Contains("The operation was canceled") || ex.Message.Contains("OperationCanceled"))
            {
                return cancelledValue;
            }

            return errorValue;
        }
    }
}
