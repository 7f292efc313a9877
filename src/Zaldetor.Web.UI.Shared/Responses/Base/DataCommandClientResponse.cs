namespace Zaldetor.Web.UI.Shared.Responses.Base;

/// <summary>
/// What every MediatR request of the client API layer answers: the API's response DTO.
/// </summary>
public class DataCommandClientResponse<T>
{
    public T Data { get; set; }
}
