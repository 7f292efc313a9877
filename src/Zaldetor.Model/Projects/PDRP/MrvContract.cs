/*
 * Holds the Pin string with its upload stamp and the signed contract string.
 */
using Zaldetor.Model.Projects.PIN;

namespace Zaldetor.Model.Projects.PDRP;

public class MrvContract : CommonProjectInterestNoteEntity
{
    public string Pin { get; set; }
    public long PinUploadedAt { get; set; }
    public string SignedContract { get; set; }
}
