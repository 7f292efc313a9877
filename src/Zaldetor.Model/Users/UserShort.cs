/*
 * Holds a user's id, name and contact details as plain strings.
 */
namespace Zaldetor.Model.Users;

public class UserShort
{
    public string Id { get; set; }
    public string Name { get; set; }
    public string Email { get; set; }
    public string Phone { get; set; }
}
