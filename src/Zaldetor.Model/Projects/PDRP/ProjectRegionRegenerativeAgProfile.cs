/*
 * Groups farm profiles under one section that carries the shared status and update time.
 */
using Zaldetor.Model.Projects.PIN;

namespace Zaldetor.Model.Projects.PDRP;

public class ProjectRegionRegenerativeAgProfile : CommonProjectInterestNoteEntity
{
    public List<ProjectRegionFarmAgProfile> Farms { get; set; } = new();
}
