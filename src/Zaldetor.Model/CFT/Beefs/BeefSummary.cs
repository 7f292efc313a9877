/*
 * Beef summary, adding nothing to the GhgResults emissions total list.
 */
using Zaldetor.Model.CFT.Misc;

namespace Zaldetor.Model.CFT.Beefs;

public class BeefSummary : GhgResults
{
}
