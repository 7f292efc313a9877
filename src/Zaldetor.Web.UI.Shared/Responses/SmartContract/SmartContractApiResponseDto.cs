/*
 * Holds a transaction hash string and a holder address string, plus the inherited error fields.
 */
using Zaldetor.Web.UI.Shared.Responses.Base;

namespace Zaldetor.Web.UI.Shared.Responses.SmartContract;

public class SmartContractApiResponseDto : ApiResponseDto
{
    public string TransactionHash { get; set; }
    public string HolderAddress { get; set; }
}
