/*
 * Bundles a User, an Address, a ContractOfficeId and a host URL, each null until assigned.
 */
using Zaldetor.Model.Users;
using Zaldetor.Model.Misc;

namespace Zaldetor.Web.UI.Shared.Requests;

public class UserApiRequestDto
{
    public User User { get; set; }
    public Address Address { get; set; }
    public string ContractOfficeId { get; set; }
    public string HostUrl { get; set; }
}
