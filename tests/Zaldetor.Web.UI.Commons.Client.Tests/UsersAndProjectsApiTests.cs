/*
 * Exercises the client request commands for users, contractor offices, interest applications,
 * projects, PINs and project periods end to end through the shared API fixture. Each test creates
 * or reads records, changes them and reads them back to confirm the change was stored, so the
 * steps inside a test depend on their order. Failures come back as error codes on the response
 * data, and several checks assert those codes for missing or unknown ids. Tests share the
 * fixture's data, so checks that expect a single match depend on no other record matching the same
 * filter.
 */
using Zaldetor.Model.Applications.Interest;
using Zaldetor.Model.ContractorOffices;
using Zaldetor.Model.Misc;
using Zaldetor.Model.ProjectPeriods;
using Zaldetor.Model.Projects;
using Zaldetor.Model.Users;
using Zaldetor.Web.UI.Commons.Client.Commands;

namespace Zaldetor.Web.UI.Commons.Client.Tests;

/// <summary>Jobs 2-5: users and contractor offices, project interest applications, projects and PINs, project periods.</summary>
[Collection("api")]
public class UsersAndProjectsApiTests
{
    private readonly ApiFixture api;

    public UsersAndProjectsApiTests(ApiFixture api) => this.api = api;

    [Fact]
    public async Task UsersAndContractorOffices_AreCreatedEditedActivatedAndListedByRole()
    {
        var user = new User { Name = "Nora New", Username = "nora", Email = "nora@example.test", Role = "auditor", IsActive = true };
        // The address is sent beside the user, yet it is stored on the user, as the lookup by
        // email shows.
        var created = (await api.Send(new CreateUserRequestCommand { User = user, HostUrl = "http://host", Address = new Address { Country = "Kenya" } })).Data;
        // The error code doubles as the assertion message, so a failed create reports why.
        Assert.True(created.IsSuccess, created.ErrorCode);

        var found = (await api.Send(new GetUserByEmailRequestCommand { Email = "nora@example.test" })).Data.User;
        Assert.Equal("Kenya", found.Address.Country);
        found.Name = "Nora Renamed";
        Assert.True((await api.Send(new EditUserRequestCommand { User = found })).Data.IsSuccess);
        // Activate false deactivates the user; the read-back below shows both the new name and the
        // inactive flag.
        Assert.True((await api.Send(new ActvateUserRequestCommand { UserId = found.Id, Activate = false, HostUrl = "http://host" })).Data.IsSuccess);

        var again = (await api.Send(new GetUserRequestCommand { ObjectId = found.Id })).Data.User;
        Assert.Equal(("Nora Renamed", false), (again.Name, again.IsActive));
        // The auditor list still includes the user after deactivation.
        Assert.Contains((await api.Send(new GetAuditorsRequestCommand())).Data.Users, a => a.Id == found.Id);

        var all = (await api.Send(new GetAllUsersRequestCommand { Page = 1, PageSize = 100 })).Data;
        Assert.Contains(all.Users, u => u.Id == found.Id);
        Assert.Contains(all.Users, u => u.Role == "projectOwner");
        // A request with no user id answers with the Fail error code rather than throwing.
        Assert.Equal("Fail", (await api.Send(new GetUserRequestCommand())).Data.ErrorCode);

        var office = new ContractorOffice { Name = "Field Probe Co", Email = "probe@example.test", IsActive = true, Address = new Address { Country = "Chile" } };
        Assert.True((await api.Send(new CreateContractorOfficeRequestCommand { ContractorOffice = office })).Data.IsSuccess);
        var offices = (await api.Send(new GetContractorOfficesRequestCommand { Page = 1, PageSize = 10, Country = "Chile" })).Data.ContractorOffices;
        // Filtering by country must leave exactly this one office, so no other office in the
        // fixture data may share that country.
        var stored = Assert.Single(offices);
        Assert.True((await api.Send(new ActvateContractorOfficeRequestCommand { ContractorOfficeId = stored.Id, Activate = false })).Data.IsSuccess);
        Assert.False((await api.Send(new GetContractorOfficeRequestCommand { Id = stored.Id })).Data.ContractorOffice.IsActive);
    }

    [Fact]
    public async Task ProjectInterestApplication_IsCreatedVerifiedSubmittedAndRejected()
    {
        // The send command returns the verification code in its Message, and the last six
        // characters are the code itself.
        var code = (await api.Send(new SendVerificationCodeRequestCommand { PoName = "Owen", PoEmail = "owen@example.test" })).Message;
        // A code that does not match the one sent is refused.
        Assert.False((await api.Send(new POEmailVerificationRequestCommand { Code = "000000x", PoEmail = "owen@example.test" })).IsSuccess);
        Assert.True((await api.Send(new POEmailVerificationRequestCommand { Code = code[^6..], PoEmail = "owen@example.test" })).IsSuccess);

        var app = new ProjectOwnerInterestApplication { Id = "piaf-test" };
        Assert.True((await api.Send(new CreatePIAFRequestCommand { ProjectInterestApp = app })).Data.IsSuccess);
        // Submitting sets the application status to Submitted, and the list then shows it under
        // its Submitted group.
        var submitted = (await api.Send(new SubmitPIAFRequestCommand { ProjectInterestApp = app, ProgramManager = new ProjectPMAccess { ProjectId = "project-9", ProgramManagerId = "pm-1" }, CoProgramManager = new(), HostUrl = "http://host" })).Data;
        Assert.Equal("Submitted", submitted.ProjectInterestApp.Status);
        Assert.Contains((await api.Send(new GetPIAFsRequestCommand { Page = 1, PageSize = 10 })).Data.Submitted, a => a.Id == "piaf-test");

        Assert.True((await api.Send(new RejectPIAFRequestCommand { ApplicationId = "piaf-test", RejectionReason = "Outside the programme" })).Data.IsSuccess);
        // Rejection is stored as the Rejected status on the same application.
        Assert.Equal("Rejected", (await api.Send(new GetPIAFRequestCommand { ApplicationId = "piaf-test" })).Data.ProjectInterestApp.Status);
        // An unknown application id answers with the Fail error code.
        Assert.Equal("Fail", (await api.Send(new GetPIAFRequestCommand { ApplicationId = "nope" })).Data.ErrorCode);
    }

    [Fact]
    public async Task ProjectsPinsAreasAndPmAccess_AreReadEditedAndListed()
    {
        var projects = (await api.Send(new GetProjectsRequestCommand { Page = 1, PageSize = 10 })).Data.Projects;
        Assert.Contains(projects, p => p.Id == "project-1");
        Assert.Contains((await api.Send(new GetPublicProjectsRequestCommand { Page = 1, PageSize = 10 })).Data.Projects, p => p.Id == "project-1");

        // The owner id is read from the project list because a project lookup needs it.
        var owner = projects.Single(p => p.Id == "project-2").ProjectOwnerId;
        // Without the owner id, the same lookup answers Fail.
        Assert.Equal("Fail", (await api.Send(new GetProjectRequestCommand { ProjectId = "project-2" })).Data.ErrorCode);
        var project = (await api.Send(new GetProjectRequestCommand { ProjectId = "project-2", ProjectOwnerId = owner })).Data.Project;
        project.Title = "Delta Rice, phase 2";
        Assert.True((await api.Send(new EditProjectRequestCommand { Project = project })).Data.IsSuccess);
        Assert.Equal("Delta Rice, phase 2", (await api.Send(new GetProjectRequestCommand { ProjectId = "project-2", ProjectOwnerId = owner })).Data.Project.Title);

        var pin = (await api.Send(new GetPINRequestCommand { ProjectId = "project-1", Id = "pin-1" })).Data.ProjectInterestNote;
        Assert.Equal("project-1", pin.ProjectId);
        // The PIN is edited one section at a time. The payload pairs a property name with a value,
        // and only the project area's ownership status is set here.
        var edit = new EditPinRequestCommand { Id = pin.Id, PartitionId = pin.PartitionId, Section = "projectArea", Data = new("ProjectArea", new ProjectArea { OwnershipStatus = "Completed" }) };
        Assert.True((await api.Send(edit)).Data.IsSuccess);
        Assert.Equal("Completed", (await api.Send(new GetPINRequestCommand { ProjectId = "project-1", Id = "pin-1" })).Data.ProjectInterestNote.ProjectArea.OwnershipStatus);

        // The area part is created for one owner and project, listed, then deleted, and the final
        // listing confirms it is gone.
        Assert.True((await api.Send(new CreateProjectAreaRequestCommand { ProjectOwnerId = "po-1", ProjectAreaPart = new ProjectAreaPart { Id = "part-9", ProjectId = "project-1", Name = "North" } })).Data.IsSuccess);
        Assert.Contains((await api.Send(new GetProjectAreasForProjectRequestCommand { ProjectId = "project-1" })).Data.ProjectAreaParts, a => a.Id == "part-9");
        Assert.True((await api.Send(new DeleteProjectAreaRequestCommand { Id = "part-9", ProjectOwnerId = "po-1" })).Data.IsSuccess);
        Assert.DoesNotContain((await api.Send(new GetProjectAreasForProjectRequestCommand { ProjectId = "project-1" })).Data.ProjectAreaParts, a => a.Id == "part-9");

        // The created access is returned with an id, which the list check and the removal both
        // use.
        var access = (await api.Send(new CreateProjectPmAccessRequestCommand { ProjectPmAccess = new ProjectPMAccess { ProjectId = "project-2", ProgramManagerId = "pm-2" }, Project = project })).Data.ProjectPmAccess;
        Assert.Contains((await api.Send(new GetPmAccessForProjectRequestCommand { ProjectId = "project-2" })).Data.ProjectPmAccesses, a => a.Id == access.Id);
        Assert.True((await api.Send(new RemoveProjectPMAccessRequestCommand { Id = access.Id, ProjectId = "project-2" })).Data.IsSuccess);
        Assert.DoesNotContain((await api.Send(new GetPmAccessForProjectRequestCommand { ProjectId = "project-2" })).Data.ProjectPmAccesses, a => a.Id == access.Id);

        var first = (await api.Send(new GenerateClaimCounterRequestCommand())).Data.Value;
        // Two consecutive calls to the claim counter yield different values.
        Assert.NotEqual(first, (await api.Send(new GenerateClaimCounterRequestCommand())).Data.Value);
    }

    [Fact]
    public async Task ProjectPeriods_AreCreatedEditedAndDeleted()
    {
        // The create response carries the stored period with its assigned id, which every later
        // call uses.
        var period = (await api.Send(new CreateProjectPeriodRequestCommand { ProjectPeriod = new ProjectPeriod { ProjectId = "project-2", Status = "Draft" } })).Data.ProjectPeriod;
        period.Status = "Active";
        Assert.True((await api.Send(new EditProjectPeriodRequestCommand { ProjectPeriod = period })).Data.IsSuccess);
        Assert.Equal("Active", (await api.Send(new GetProjectPeriodByPeriodIdRequestCommand { ProjectPeriodId = period.Id, ProjectId = "project-2" })).Data.ProjectPeriod.Status);

        Assert.True((await api.Send(new DeleteProjectPeriodRequestCommand { Id = period.Id, ProjectId = "project-2" })).Data.IsSuccess);
        // Once the period is deleted, the lookup answers NotFound, a different code from the Fail
        // seen for other missing records.
        Assert.Equal("NotFound", (await api.Send(new GetProjectPeriodByPeriodIdRequestCommand { ProjectPeriodId = period.Id, ProjectId = "project-2" })).Data.ErrorCode);
    }
}
