/*
 * An administrator user with no fields beyond the base user.
 */
namespace Zaldetor.Model.Users;

public class Administrator : User
{

}
