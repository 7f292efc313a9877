/*
 * A field reference by id and name, listed in assessment records.
 */
namespace Zaldetor.Model.CFT.Misc;

public class GhgField
{
    public string FieldId { get; set; }
    public string FieldName { get; set; }
}
