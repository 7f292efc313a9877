/*
 * Holds only the cft_version string attached to each assessment input.
 */
namespace Zaldetor.Model.CFT.Misc;

public class Information
{
    public string cft_version { get; set; }
}
