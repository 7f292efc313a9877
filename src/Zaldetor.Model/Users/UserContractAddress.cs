/*
 * Extends User with one more field, a contractor office id.
 */
namespace Zaldetor.Model.Users;

public class UserContractAddress : User
{
    public string ContractorOfficeId { get; set; }
}
