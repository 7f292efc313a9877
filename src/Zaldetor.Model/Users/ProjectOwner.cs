/*
 * A project owner user with no fields beyond the base user.
 */
namespace Zaldetor.Model.Users;

public class ProjectOwner : User
{

}
