/*
 * Residue quantity that inherits Value and Unit from Common and adds a management string.
 */
using Zaldetor.Model.CFT.Misc;

namespace Zaldetor.Model.CFT.Crops;

public class Residue : Common
{
    public string management { get; set; }
}
