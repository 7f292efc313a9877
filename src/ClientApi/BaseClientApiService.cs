/*
 * Shared base for the API client services. It keeps the logger, hands out URL builders rooted at
 * the empty base route, and runs each request through Execute, which turns any thrown exception
 * into a returned DTO. Callers pass the request as a delegate together with a ready error value. A
 * cancellation comes back either as a separate cancelled value or as ErrorCode "Cancelled" on the
 * error value.
 */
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

    /// <summary>
    /// Root of the platform API's routes: empty, so that each route stays relative to the HttpClient's BaseAddress.
    /// </summary>
    protected static class ApiUrl
    {
        public static string BaseApiUrl => string.Empty;
    }

    /// <summary>
    /// Builds a new Url on every access, so path segments that one request appends never carry over
    /// into another.
    /// </summary>
    protected Url RequestUrl => new Url(ApiUrl.BaseApiUrl);

    protected Url GetZaldetorServerUrl() => new Url(ApiUrl.BaseApiUrl);

    public BaseClientApiService(ILogger logger)
    {
        _logger = logger;
    }

    /// <summary>
    /// Returns whatever requestFunc yields, null included; only a thrown exception is logged and
    /// mapped to cancelledValue or errorValue.
    /// </summary>
    protected async Task<T> Execute<T>(Func<Task<T>> requestFunc, T errorValue, T cancelledValue = default(T), string requestUrl = "") where T : ApiResponseDto
    {
        // When no cancelledValue is given (null by default), the caller's own errorValue instance
        // is marked "Cancelled" and returned.
        T Cancelled()
        {
            if (cancelledValue != null)
            {
                return cancelledValue;
            }

            errorValue.ErrorCode = "Cancelled";
            return errorValue;
        }

        try
        {
            var response = await requestFunc.Invoke();
            return response;
        }
        catch (TaskCanceledException ex)
        {
            _logger.LogError(ex, ex.Message);
            return Cancelled();
        }
        catch (OperationCanceledException ex)
        {
            _logger.LogError(ex, ex.Message);
            return Cancelled();
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, ex.Message);
            // Other exceptions still count as cancelled when their message contains either phrase;
            // every remaining one returns errorValue as it was passed.
            if (ex.Message.Contains("The operation was canceled") || ex.Message.Contains("OperationCanceled"))
            {
                return Cancelled();
            }

            return errorValue;
        }
    }
}
