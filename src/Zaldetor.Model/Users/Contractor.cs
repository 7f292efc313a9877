/*
 * A contractor user, carrying the contractor office ID from its base.
 */
namespace Zaldetor.Model.Users;

public class Contractor : UserContractAddress
{

}
