/*
 * User account with contact details, a role string, an active flag, an address, and created and
 * updated times. FriendlyRole turns the stored role into display text.
 */
using Zaldetor.Model.Misc;

namespace Zaldetor.Model.Users;

public class User
{
    public string Id { get; set; }
    public string PartitionId { get; set; }
    public string Name { get; set; }
    public string Username { get; set; }
    public string Email { get; set; }
    public string Phone { get; set; }
    public string Role { get; set; }
    public bool IsActive { get; set; }
    /// <summary>
    /// Address has no initializer, so a newly created user holds a null address.
    /// </summary>
    public Address Address { get; set; }
    public long CreatedAt { get; set; }
    public long UpdatedAt { get; set; }

    /// <summary>
    /// Formats this user's own Role through the static overload.
    /// </summary>
    public string FriendlyRole(bool capitalize) => FriendlyRole(Role, capitalize);

    /// <summary>"programManager" → "Program Manager" (capitalized) or "program manager".</summary>
    public static string FriendlyRole(string role, bool capitalize)
    {
        // A null role becomes empty text. A space goes in only where a lowercase letter meets an
        // uppercase one, so "buyer" stays "buyer" and becomes "Buyer" when capitalized.
        var words = System.Text.RegularExpressions.Regex.Replace(role ?? "", "([a-z])([A-Z])", "$1 $2").ToLowerInvariant();
        return capitalize ? System.Globalization.CultureInfo.InvariantCulture.TextInfo.ToTitleCase(words) : words;
    }
}
