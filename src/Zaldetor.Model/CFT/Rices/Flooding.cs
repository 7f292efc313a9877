/*
 * Rice flooding inputs: before and during cultivation as strings, plus the time under cultivation.
 */
using Zaldetor.Model.CFT.Misc;

namespace Zaldetor.Model.CFT.Rices;

public class Flooding
{
    public string before_cultivation { get; set; }
    public string during_cultivation { get; set; }
    public Common time_under_cultivation { get; set; } = new();
}
