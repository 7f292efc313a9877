/*
 * Wraps one contractor office record for sending.
 */
using Zaldetor.Model.ContractorOffices;

namespace Zaldetor.Web.UI.Shared.Requests;

public class ContractorOfficeApiRequestDto
{
    public ContractorOffice ContractorOffice { get; set; }
}
