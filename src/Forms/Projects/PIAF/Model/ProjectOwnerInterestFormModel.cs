/*
 * Groups the sub-forms of a project owner interest application (owner, description, area and
 * location) into one model and maps the whole application to and from its entity. The entity
 * constructor builds each sub-form model from the matching part of the application, and ToDbEntity
 * asks each sub-form for its own entity and assembles them into a new application.
 */
using Zaldetor.Model.Applications.Interest;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIAF.Model
{
    public class ProjectOwnerInterestFormModel
    {
        public ProjectOwnerInterestFormModel()
        {

        }

        public ProjectOwnerInterestFormModel(ProjectOwnerInterestApplication projectOwnerInterestApplication)
        {
            // A null ProjectOwnerId becomes an empty string, so ToDbEntity later writes "" rather
            // than null.
            ProjectOwnerId = projectOwnerInterestApplication.ProjectOwnerId ?? string.Empty;
            ProjectOwner = new ProjectOwnerFormModel(projectOwnerInterestApplication.ProjectOwner);
            ProjectDescription = new ProjectDescriptionFormModel(projectOwnerInterestApplication.ProjectDescription);
            ProjectArea = new ProjectAreaFormModel(projectOwnerInterestApplication.ProjectArea);
            // The entity's ProjectAddress feeds the ProjectLocation sub-form, and ToDbEntity maps
            // it back to ProjectAddress.
            ProjectLocation = new ProjectLocationFormModel(projectOwnerInterestApplication.ProjectAddress);
        } //end ctor

        public ProjectOwnerInterestApplication  ToDbEntity()
        {
            return new ProjectOwnerInterestApplication()
            {
            ProjectOwnerId = ProjectOwnerId,
            ProjectOwner = ProjectOwner.ToDbEntity(),
            ProjectDescription = ProjectDescription.ToDbEntity(),
            ProjectArea = ProjectArea.ToDbEntity(),
            ProjectAddress = ProjectLocation.ToDbEntity(),
            };
        } //end ToDbEntity()

        public string ProjectOwnerId { get; set; } = "";
        /// <summary>
        /// Each sub-form starts as a fresh empty model, so ToDbEntity on a new instance finds no
        /// null sub-forms.
        /// </summary>
        public ProjectOwnerFormModel ProjectOwner { get; set; } = new ProjectOwnerFormModel();
        public ProjectDescriptionFormModel ProjectDescription { get; set; } = new ProjectDescriptionFormModel();
        public ProjectAreaFormModel ProjectArea { get; set; } = new ProjectAreaFormModel();
        public ProjectLocationFormModel ProjectLocation { get; set; } = new ProjectLocationFormModel();
    } //end ProjectOwnerInterestFormModel
} //end namespace
