/*
 * Holds the fixed title and description text for each kind of project party on the form, as static
 * instances that callers read by name. The private setters mean the text can only be set inside
 * this class.
 */
namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Constants
{
    public class ProjectPartyLabel
    {
        /// <summary>
        /// Both properties default to an empty string instead of null, so a label that sets only
        /// one of them still renders the other as empty text.
        /// </summary>
        public string Title { get; private set; } = "";
        public string Description { get; private set; } = "";

        public static ProjectPartyLabel ProjectOwner = new ProjectPartyLabel
        {
            Title = "Applicant - Project Owner or Project Proponent",
            Description = "The person responsible for overseeing the design and execution of the Project. Only one person can be assigned as the Project Owner. If you are a team, please input the primary Project Owner."
        };
        public static ProjectPartyLabel PropertyOwner = new ProjectPartyLabel
        {
            Title = "Property Owners",
            Description = "The people or institutions that own legal title to the land on which the project is conducted. May be the same as the project owner."
        };
        public static ProjectPartyLabel ProjectManager = new ProjectPartyLabel
        {
            Title = "Project Manager",
            Description = "Person or entity conducting the activities of the Project (if different from the Project Owner/Project Proponent)."
        };
        public static ProjectPartyLabel ProjectParties = new ProjectPartyLabel
        {
            Title = "Project Parties or Interested Parties",
            Description = "Person or entity that  can affect, be affected by, or perceive itself to be affected by a decision or activity."
        };
        /// <summary>
        /// Only Title is set here, so Description keeps its empty-string default.
        /// </summary>
        public static ProjectPartyLabel RegulatorContact = new ProjectPartyLabel
        {
            Title = "Regulator Contact",
        };
    }
}
