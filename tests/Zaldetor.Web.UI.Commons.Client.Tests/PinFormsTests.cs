/*
 * Checks each PIN and PIAF section form through the shared CheckForm helper, then the boundaries
 * upload, the input controls and info boxes, the party forms' change history and the buyer-cart
 * volume rule. Each CheckForm call passes a stored entity and the conversions from entity to model
 * and from model to entity. It also passes the section's validator, the name of the form's input
 * parameter and a text the rendered form should contain. Last come a change to the model and the
 * validation message that change should produce. The Party, Timeline and Area builders return new
 * objects on every call, so a test can alter its copy freely.
 */
using System.Text;
using Bunit;
using Microsoft.AspNetCore.Components.Forms;
using NetTopologySuite.Geometries;
using NetTopologySuite.IO.Esri;
using NetTopologySuite.IO.Esri.Shp.Writers;
using Xunit;
using Zaldetor.Model.Misc;
using Zaldetor.Model.Projects;
using Zaldetor.Model.Projects.PIN;
using Zaldetor.Web.UI.Commons.Client.Forms.BuyerCarts.Model;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.InfoBoxes;
using Zaldetor.Web.UI.Commons.Client.Input;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model;
using Piaf = Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIAF;

namespace Zaldetor.Web.UI.Commons.Client.Tests;

/// <summary>Each PIN and PIAF form, the boundaries import and the buyer cart volume rule.</summary>
public class PinFormsTests : IAsyncLifetime
{
    /// <summary>
    /// xUnit makes a new class instance for each test, so each test gets its own context;
    /// InitializeAsync has nothing to do.
    /// </summary>
    private readonly BunitContext ctx = FormsContext.Create();

    public Task InitializeAsync() => Task.CompletedTask;
    public Task DisposeAsync() => ctx.DisposeAsync().AsTask();

    private static Address Address() => new() { Line1 = "12 Range Road", City = "Regina", State = "Saskatchewan", Country = "Canada", PostalCode = "S4P3Y2" };

    /// <summary>
    /// Built through the form model and converted with ToDbEntity, so the entity has the shape the
    /// form itself writes; the country code and the phone number stay separate and both show up
    /// again in the change history test.
    /// </summary>
    private static ProjectPartyInformation Party() => new ProjectPartyInformationFormModel
    {
        Name = "Ana Field", CountryCode = "Canada +1", Phone = "3065550100", Email = "ana@farm.agency", GovernmentIdPath = "pin/ana-id.pdf",
        GovernmentIdUploadedAt = 1700000000, AddressLine1 = "12 Range Road", City = "Regina", State = "Saskatchewan", Country = "Canada", PostalCode = "S4P3Y2"
    }.ToDbEntity();

    private static ProjectTimeline Timeline()
    {
        // Unix seconds at UTC midnight, the unit the timeline fields hold.
        long Day(int y, int m, int d) => new DateTimeOffset(y, m, d, 0, 0, 0, TimeSpan.Zero).ToUnixTimeSeconds();
        // A ten-year project whose crediting period lies between the commencement and end dates;
        // the two timeline forms look for year text taken from these dates.
        return new ProjectTimeline
        {
            ProjectLength = 10, ProjectEndDate = Day(2035, 1, 1), CommencementDate = Day(2025, 1, 1), CreditingPeriodStartDate = Day(2025, 1, 1),
            CreditingPeriodEndDate = Day(2034, 12, 31), BaselineMeasurementDate = Day(2024, 10, 1), FirstPeriodMeasurementDate = Day(2025, 10, 1),
            FirstMonitoringDate = Day(2025, 6, 1), MonitoringFrequency = 6, ImplementationStatus = "draft", MonitoringStatus = "draft", UpdatedAt = 9
        };
    }

    /// <summary>
    /// One field whose reported 12.5 hectares matches its computed 125000, that is 12.5 × 10000
    /// square metres.
    /// </summary>
    private static ProjectArea Area() => new()
    {
        Name = "North Farm", TotalArea = 12.5, DisplayUnit = "hectare", OwnershipStatus = "draft", BoundariesStatus = "draft",
        Fields = { new ProjectAreaField { Id = "f1", Name = "East field", ReportedArea = 12.5, ComputedArea = 125000, OwnershipDocuments = "pin/own.pdf", OwnershipDocumentUploadedAt = 1700000000 } }
    };

    [Fact]
    public void Description()
    {
        var filled = new ProjectDescriptionFormModel
        {
            Description = "A mixed grain farm moving its fields to no-till and cover crops over three seasons.",
            Commodities = "Wheat, canola", Purpose = "Build soil carbon", CurrentPractices = "Conventional tillage"
        };
        // The first GHG option is ticked and given text, so the filled model carries a complete
        // selection before the failing change clears the description.
        filled.Ghg[0].IsSelected = true;
        filled.Ghg[0].Input = "No-till on all fields";
        ctx.CheckForm<ProjectDescriptionForm, ProjectDescriptionFormModel, ProjectDescription>(filled.ToDbEntity(), e => new ProjectDescriptionFormModel(e), m => m.ToDbEntity(),
            new ProjectDescriptionFormModel.ProjectDescriptionFluentValidator(), nameof(ProjectDescriptionForm.ProjectDescriptionInput), "Build soil carbon",
            m => m.Description = "", "Project description is required.");
    }

    [Fact]
    public void Location() => ctx.CheckForm<ProjectLocationForm, ProjectLocationFormModel, ProjectLocation>(
        new ProjectLocation { Line1 = "12 Range Road", City = "Regina", State = "Saskatchewan", Country = "Canada", PostalCode = "S4P3Y2", UpdatedAt = 4 },
        e => new ProjectLocationFormModel(e), m => m.ToDbEntity(), new ProjectLocationFormModel.ProjectLocationFluentValidator(),
        nameof(ProjectLocationForm.ProjectLocationInput), "12 Range Road", m => m.AddressLine1 = "", "Address line 1 is required.");

    [Fact]
    public void AreaOwnership() => ctx.CheckForm<ProjectAreaOwnershipForm, ProjectAreaFormModel, ProjectArea>(
        Area(), e => new ProjectAreaFormModel(e), m => m.ToDbEntity(), new ProjectAreaFormModel.ProjectAreaOwnershipFluentValidator(),
        nameof(ProjectAreaOwnershipForm.ProjectAreaFormModelInput), "East field", m => m.Name = "", "Farm/Ranch name is required.");

    [Fact]
    public void Proponent() => ctx.CheckForm<ProjectPartyProponentInformationForm, ProjectPartyInformationFormModel, ProjectPartyInformation>(
        Party(), e => new ProjectPartyInformationFormModel(e), m => m.ToDbEntity(), new ProjectPartyInformationFormModel.ProjectPartyInformationFluentValidator(),
        nameof(ProjectPartyProponentInformationForm.ProjectPartyInformationInput), "ana@farm.agency", m => m.Name = "", "Full name is required.");

    [Fact]
    public void Owner() => ctx.CheckForm<ProjectPartyInformationForm, ProjectPartyInformationFormModel, ProjectPartyInformation>(
        Party(), e => new ProjectPartyInformationFormModel(e), m => m.ToDbEntity(), new ProjectPartyInformationFormModel.ProjectPartyInformationFluentValidator(),
        nameof(ProjectPartyInformationForm.ProjectPartyInformationInput), "ana@farm.agency", m => m.PostalCode = "", "ZIP/Postal Code is required.");

    [Fact]
    public void PropertyOwnerList() => ctx.CheckForm<PropertyOwnerListForm, PropertyOwnerListFormModel, PropertyOwnerList>(
        new PropertyOwnerList { Parties = { Party() } }, e => new PropertyOwnerListFormModel(e), m => m.ToDbEntity(),
        new PropertyOwnerListFormModel.PropertyOwnerListFluentValidator(), nameof(PropertyOwnerListForm.PropertyOwnerListInput), "Ana Field",
        m => m.Parties[0].Email = "", "Email address is required.");

    [Fact]
    public void PartiesListWithRoleInformation() => ctx.CheckForm<ProjectPartiesListForm, ProjectPartiesListFormModel, ProjectPartiesList>(
        new ProjectPartiesList { Parties = { new ProjectRoleInformationFormModel(Party()).ToDbEntity() }, UpdatedAt = 3 }, e => new ProjectPartiesListFormModel(e), m => m.ToDbEntity(),
        new ProjectPartiesListFormModel.ProjectPartiesListFluentValidator(), nameof(ProjectPartiesListForm.ProjectPartiesListInput), "ana@farm.agency",
        m => m.Parties[0].City = "", "City name is required.");

    [Fact]
    public void PriorConditions()
    {
        // Every yes/no answer is 1 and the proof file path and upload time are set; the failing
        // change then deselects every land-use option.
        var filled = new ProjectPriorConditionsFormModel
        {
            BaselinePeriod = 3, IsMeasurementPossible = 1, AttendsLegalRequirements = 1, IsOwned = 1, ProvidesMethodologyEvidence = 1,
            ProvidesSectionEvidence = 1, ProofDocumentsPath = "pin/proof.zip", ProofDocumentsUploadedAt = 1700000000
        };
        filled.LandUse[0].IsSelected = true;
        ctx.CheckForm<ProjectPriorConditionsForm, ProjectPriorConditionsFormModel, ProjectPriorConditions>(filled.ToDbEntity(),
            e => new ProjectPriorConditionsFormModel(e), m => m.ToDbEntity(), new ProjectPriorConditionsFormModel.ProjectPriorConditionsValidator(),
            nameof(ProjectPriorConditionsForm.ProjectPriorConditionsInput), filled.LandUse[0].Content,
            m => m.LandUse.ForEach(l => l.IsSelected = false), "Land use must have at least one option selected.");
    }

    [Fact]
    public void Regulation()
    {
        // A stored summary path shows as a download button, whose label is matched exactly as
        // written.
        ctx.CheckForm<ProjectRegulationForm, ProjectRegulationFormModel, ProjectRegulation>(
            new ProjectRegulation { Requires = true, Summary = "pin/eia.pdf", SummaryUploadedAt = 1700000000, UpdatedAt = 2 },
            e => new ProjectRegulationFormModel(e), m => m.ToDbEntity(), new ProjectRegulationFormModel.ProjectRegulationValidator(),
            nameof(ProjectRegulationForm.ProjectRegulationInput), "Download  Summary PDF",
            m => m.SummaryFilePath = "", "Summary of Environmental Impact Assessment (EIA) is required.");

        // A newly picked file with no stored path also passes, so the summary rule accepts either
        // a path or a file.
        var uploaded = new ProjectRegulationFormModel { Requires = true, SummaryFile = new BrowserFile("eia.pdf", new byte[] { 1 }) };
        Assert.True(new ProjectRegulationFormModel.ProjectRegulationValidator().Validate(uploaded).IsValid);
    }

    [Fact]
    public void TimelineImplementation() => ctx.CheckForm<ProjectTimelineImplementationForm, ProjectTimelineFormModel, ProjectTimeline>(
        Timeline(), e => new ProjectTimelineFormModel(e), m => m.ToDbEntity(), new ProjectTimelineFormModel.PProjectTimelineImplementationValidator(),
        nameof(ProjectTimelineImplementationForm.ProjectTimelineInput), "2025", m => m.CommencementDate = null, "Project commencement date is required.");

    [Fact]
    public void TimelineMonitoring() => ctx.CheckForm<ProjectTimelineMonitoringForm, ProjectTimelineFormModel, ProjectTimeline>(
        Timeline(), e => new ProjectTimelineFormModel(e), m => m.ToDbEntity(), new ProjectTimelineFormModel.ProjectTimeMonitoringlineValidator(),
        nameof(ProjectTimelineMonitoringForm.ProjectTimelineInput), "2024", m => m.FirstMonitoringDate = null, "First monitoring date is required.");

    [Fact]
    public void BaselineScenario()
    {
        // All five confirmations are ticked; clearing only the business-as-usual one is enough to
        // bring up the justification length message.
        var filled = new ProjectBaselineScenarioDeterminationFormModel { ConfirmsChanges = true, ConfirmsBaselineScenario = true, ConfirmsData = true, ConfirmsActivity = true, ConfirmsBusinessAsUsual = true };
        filled.RelevantInformation[0].IsSelected = true;
        filled.RelevantInformation[0].Input = "Provincial water rules";
        ctx.CheckForm<ProjectBaselineScenarioDeterminationForm, ProjectBaselineScenarioDeterminationFormModel, ProjectBaselineDetermination>(filled.ToDbEntity(),
            e => new ProjectBaselineScenarioDeterminationFormModel(e), m => m.ToDbEntity(),
            new ProjectBaselineScenarioDeterminationFormModel.ProjectBaselineDeterminationValidator(),
            nameof(ProjectBaselineScenarioDeterminationForm.ProjectBaselineScenarioDeterminationInput), "Provincial water rules",
            m => m.ConfirmsBusinessAsUsual = false,
            "Business as usual justification must contain at least 5 characters and maximum of 1000 characters.");
    }

    [Fact]
    public void PiafOwner() => ctx.CheckForm<Piaf.ProjectOwnerForm, Piaf.Model.ProjectOwnerFormModel, ProjectPartyInformation>(
        new Piaf.Model.ProjectOwnerFormModel(Party()).ToDbEntity(), e => new Piaf.Model.ProjectOwnerFormModel(e), m => m.ToDbEntity(),
        new Piaf.Model.ProjectOwnerFormModel.ProjectOwnerFluentValidator(), nameof(Piaf.ProjectOwnerForm.ProjectOwnerInput), "ana@farm.agency",
        m => m.Name = "", "Full name is required.");

    [Fact]
    public void PiafDescription()
    {
        var filled = new Piaf.Model.ProjectDescriptionFormModel
        {
            Description = "A mixed grain farm moving its fields to no-till and cover crops over three seasons.", Commodities = "Wheat", Purpose = "Build soil carbon"
        };
        // The form has a box only for "Other": tillage and grazing ticked with no text are valid, an empty "Other" is not.
        filled.Ghg[0].IsSelected = filled.Ghg[6].IsSelected = true;
        ctx.CheckForm<Piaf.ProjectDescriptionForm, Piaf.Model.ProjectDescriptionFormModel, ProjectDescription>(filled.ToDbEntity(),
            e => new Piaf.Model.ProjectDescriptionFormModel(e), m => m.ToDbEntity(), new Piaf.Model.ProjectDescriptionFormModel.ProjectDescriptionFluentValidator(),
            nameof(Piaf.ProjectDescriptionForm.ProjectDescriptionInput), "Build soil carbon", m => m.Ghg[^1].IsSelected = true, "Input is required.");
    }

    [Fact]
    public void PiafLocation() => ctx.CheckForm<Piaf.ProjectLocationForm, Piaf.Model.ProjectLocationFormModel, ProjectLocation>(
        new ProjectLocation { Line1 = "12 Range Road", City = "Regina", State = "Saskatchewan", Country = "Canada", PostalCode = "S4P3Y2" },
        e => new Piaf.Model.ProjectLocationFormModel(e), m => m.ToDbEntity(), new Piaf.Model.ProjectLocationFormModel.ProjectLocationFluentValidator(),
        nameof(Piaf.ProjectLocationForm.ProjectLocationInput), "Regina", m => m.City = "", "City name is required.");

    [Fact]
    public void PiafArea()
    {
        var area = Area();
        // The PIAF field carries no ownership document, and both statuses are cleared before the
        // form is checked.
        area.Fields[0] = new ProjectAreaField { Id = "f1", Name = "East field", ReportedArea = 12.5, ComputedArea = 125000 };
        area.OwnershipStatus = area.BoundariesStatus = null;
        ctx.CheckForm<Piaf.ProjectAreaForm, Piaf.Model.ProjectAreaFormModel, ProjectArea>(area,
            e => new Piaf.Model.ProjectAreaFormModel(e), m => m.ToDbEntity(), new Piaf.Model.ProjectAreaFormModel.ProjectAreaFluentValidator(),
            nameof(Piaf.ProjectAreaForm.ProjectAreaFormModelInput), "East field", m => m.Fields[0].FieldName = "", "Field name is required.");
    }

    [Fact]
    public void BoundariesImport_KmlAndShpBecomeFieldParts()
    {
        // a 0.001° square on the equator: (6378137 m · 0.001 · π / 180)² ≈ 12392 m²
        var ring = new[] { (0.0, 0.0), (0.0, 0.001), (0.001, 0.001), (0.001, 0.0), (0.0, 0.0) };
        // KML coordinates are written as longitude,latitude,altitude triples separated by spaces,
        // the same ring the shapefile gets.
        var kml = $"<kml xmlns=\"http://www.opengis.net/kml/2.2\"><Placemark><Polygon><outerBoundaryIs><LinearRing><coordinates>{string.Join(" ", ring.Select(p => $"{p.Item1},{p.Item2},0"))}</coordinates></LinearRing></outerBoundaryIs></Polygon></Placemark></kml>";
        var shp = new MemoryStream();
        // The index goes to a second stream that is never read; only the .shp bytes are uploaded,
        // taken after the using block ends.
        using (var writer = new ShpPolygonWriter(shp, new MemoryStream(), ShapeType.Polygon))
        {
            var factory = new GeometryFactory();
            // The ring becomes a multipolygon with one polygon, written as the single shape
            // record.
            writer.Geometry = factory.CreateMultiPolygon(new[] { factory.CreatePolygon(ring.Select(p => new NetTopologySuite.Geometries.Coordinate(p.Item1, p.Item2)).ToArray()) });
            writer.Write();
        }

        var input = new ProjectComputedAreaFormModel();
        var editor = ctx.Render<ProjectComputedAreaEditorForm>(p => p.Add(x => x.ProjectAreaInput, input));
        // Both files go in one upload, so the editor has to read KML and SHP in the same batch.
        editor.FindComponent<InputFile>().UploadFiles(
            InputFileContent.CreateFromText(kml, "north.kml"),
            InputFileContent.CreateFromBinary(shp.ToArray(), "south.shp"));

        // Parts are added after the upload call returns, so the test waits until both exist.
        editor.WaitForAssertion(() => Assert.Equal(2, input.Parts.Count));
        // Sorted, because the order in which the parts are added is not asserted.
        Assert.Equal(new[] { "north.kml", "south.shp" }, input.Parts.Select(p => p.OriginFileName).OrderBy(n => n));
        // The range brackets the ≈12392 m² estimate above by under 100 m² either way.
        Assert.All(input.Parts, p => Assert.InRange(p.ComputedArea, 12300, 12480));
        // The area's total equals the sum of its parts to six decimal places.
        Assert.Equal(input.Parts.Sum(p => p.ComputedArea), input.ComputedArea, 6);

        // Each excluded boundary comes off the area once, however many are uploaded one after another.
        var part = input.Parts[0];
        var area = part.ComputedArea;
        // The change callback stores each new area in the local variable, and the component is
        // re-rendered with it before the next upload.
        var partEditor = ctx.Render<ProjectAreaPartEditorForm>(p => p.Add(x => x.ProjectComputedAreaPart, part).Add(x => x.ComputedArea, area)
            .Add(x => x.UploadExcludedBoundariesChanged, a => area = a));
        // Two uploads in a row: "pond.kml" lowers the area once, then "yard.kml" must subtract
        // only its own area and not the pond's again.
        foreach (var name in new[] { "pond.kml", "yard.kml" })
        {
            partEditor.FindComponent<InputFile>().UploadFiles(InputFileContent.CreateFromText(kml, name));
            partEditor.WaitForAssertion(() => Assert.Equal(name, part.ExcludedParts[^1].OriginFileName));
            partEditor.Render(p => p.Add(x => x.ComputedArea, area));
        }
        // Each excluded part comes off exactly once, so the final area is the part's area minus
        // the two excluded areas; a second subtraction of the pond would put it one more square
        // lower.
        Assert.Equal(part.ComputedArea - part.ExcludedParts.Sum(x => x.ComputedArea), area, 6);
    }

    [Fact]
    public void InputsAndInfoBoxes_ShowTheirValues()
    {
        string country = null, code = null;
        // Country and PhoneNumber report values through their callbacks when rendered, so the
        // locals hold what each control gives on first render, with no input.
        ctx.Render<Country>(p => p.Add(x => x.For, () => country).Add(x => x.GetCountryCode, v => country = v));
        // Code and phone are both read from the same local; only the code callback writes to it.
        ctx.Render<PhoneNumber>(p => p.Add(x => x.ForCode, () => code).Add(x => x.ForPhone, () => code).Add(x => x.GetCode, v => code = v));
        Assert.Equal(("Canada", "Canada +1"), (country, code));
        // The country list's name plus phone code has the same form as the CountryCode values,
        // such as "Canada +1".
        Assert.Contains("United States +1", Zaldetor.Web.UI.Shared.Model.Countries.CountryList.Select(c => c.Country + " " + c.PhoneCode));

        Assert.Contains("Last Updated", ctx.Render<LastUpdatedTime>(p => p.Add(x => x.UpdatedAt, 1700000000)).Markup, StringComparison.OrdinalIgnoreCase);
        var timeline = ctx.Render<Timeline>(p => p.Add(x => x.TimelineModel, new List<TimelineModel> { new() { Index = 1, Content = "Project Description", Status = "approved" } }));
        Assert.Contains("Project Description", timeline.Markup);
        // Rendered only to show they render without throwing; nothing is asserted on them or on
        // the three info boxes at the end.
        ctx.Render<MultiSelectCountry>();
        ctx.Render<MultiSelectUser>(p => p.Add(x => x.UserList, new() { new() { Key = "po-1", Text = "Owen Owner" } }));

        Assert.Contains("Your Program Manager is reviewing", ctx.Render<POSectionStatusInfoBox>(p => p.Add(x => x.Status, "pending")).Markup);
        Assert.Contains("The Project Owner is reviewing", ctx.Render<PMSectionStatusInfoBox>(p => p.Add(x => x.Status, "pending").Add(x => x.IsEditable, true)).Markup);
        ctx.Render<POApproveSectionStatusInfoBox>(p => p.Add(x => x.Status, "pending"));
        ctx.Render<PMApproveSectionStatusInfoBox>(p => p.Add(x => x.Status, "pending"));
        ctx.Render<POSdgSectionStatusInfoBox>(p => p.Add(x => x.Status, "pending"));
    }

    [Fact]
    public void ChangeHistory_OfThePartyForms_RecordsAPhoneOnlyWhenItChanges()
    {
        var stored = Party();
        // Set before the form model is built from it, so form and stored entity start out equal.
        stored.ProjectProponent.IsEntity = true;
        var owners = new PropertyOwnerList { Parties = { Party() } };
        var parties = new ProjectPartiesList { Parties = { new ProjectRoleInformationFormModel(Party()).ToDbEntity() } };
        var (party, ownersForm, partiesForm) = (new ProjectPartyInformationFormModel(stored), new PropertyOwnerListFormModel(owners), new ProjectPartiesListFormModel(parties));
        // Gathers only the entries whose parameter name ends in "Phone" from all three forms,
        // rebuilt on each call so it reflects the latest edits.
        var phones = () => ProjectPartyInformationFormModel.GetChangerHistory("owner", party, stored)
            .Concat(PropertyOwnerListFormModel.GetChangerHistory("owners", ownersForm, owners))
            .Concat(ProjectPartiesListFormModel.GetChangerHistory("parties", partiesForm, parties)).Where(c => c.ParameterName.EndsWith("Phone")).ToList();
        // Forms that equal their stored entities record no phone change.
        Assert.Empty(phones());

        // One new number in each of the three forms yields four phone entries in total.
        party.Phone = ownersForm.Parties[0].Phone = partiesForm.Parties[0].Phone = "3065550199";
        Assert.Equal(4, phones().Count);
        // Each old and new value puts the country code before the number, separated by a space.
        Assert.All(phones(), c => Assert.Equal(("Canada +1 3065550100", "Canada +1 3065550199", "edited"), (c.OldValue, c.NewValue, c.Action)));
    }

    [Fact]
    public void BuyerCart_VolumeMayNotExceedWhatIsOnSale()
    {
        // on sale: 20 % of 1000 issued - 50 assigned - 30 already in the cart - 20 ordered = 100
        var cart = new BuyerCartFormModel { Issued = 1000, Assigned = 50, UsedVolume = 30, BuyerOrdersSum = 20, Volume = 100 };
        var validator = new BuyerCartFormModel.BuyerCartFluentValidator();
        // Exactly at the limit passes; one over must give a single error that names the limit.
        Assert.True(validator.Validate(cart).IsValid);

        cart.Volume = 101;
        Assert.Equal("Volume should not be greater than the On Sale amount (100).", Assert.Single(validator.Validate(cart).Errors).ErrorMessage);
    }

    /// <summary>
    /// In-memory IBrowserFile for validator input: the content type is always PDF, the size limit
    /// passed to OpenReadStream is ignored, and each call returns a new stream over the same bytes.
    /// </summary>
    private class BrowserFile(string name, byte[] content) : IBrowserFile
    {
        public string Name => name;
        public DateTimeOffset LastModified => DateTimeOffset.Now;
        public long Size => content.Length;
        public string ContentType => "application/pdf";
        public Stream OpenReadStream(long maxAllowedSize = 512000, CancellationToken cancellationToken = default) => new MemoryStream(content);
    }
}
