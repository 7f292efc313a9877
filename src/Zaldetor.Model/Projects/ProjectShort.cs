/*
 * Compact project view: ID, title, address, and short owner and program manager records.
 */
using Zaldetor.Model.Misc;
using Zaldetor.Model.Users;

namespace Zaldetor.Model.Projects;

public class ProjectShort
{
    public string Id { get; set; }
    public string Title { get; set; }
    /// <summary>
    /// The nested address and user records are created on construction, so a new view never holds
    /// null for them.
    /// </summary>
    public Address Address { get; set; } = new();
    public UserShort ProjectOwner { get; set; } = new();
    public UserShort ProgramManager { get; set; } = new();
}
