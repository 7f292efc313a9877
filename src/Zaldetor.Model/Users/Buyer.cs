/*
 * A buyer user with no fields beyond the base user.
 */
namespace Zaldetor.Model.Users;

public class Buyer : User
{

}
