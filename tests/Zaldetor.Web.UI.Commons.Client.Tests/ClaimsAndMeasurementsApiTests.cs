/*
 * Runs library commands through MediatR against the stub server, without rendering components, and
 * checks that each answer carries the stored state. It covers PDRPs edited by section, copied and
 * deleted along with their carbon intensity scores, and a credit claim edited and submitted. It
 * also covers an auditor communication created, listed and deleted, and a measurement with a
 * polygon zone read back and exported as KML. Unknown or zone-less records must come back with an
 * error code or empty members instead of an exception. Ids such as claim-1, period-1 and project-1
 * are read without being created here, so these tests depend on the store's seed.
 */
using System.Text;
using Zaldetor.Model.CreditClaims;
using Zaldetor.Model.CreditClaims.Communication;
using Zaldetor.Model.Measurements;
using Zaldetor.Model.Models.Projects.PDRP;
using Zaldetor.Model.Projects.PDRP;
using Zaldetor.Model.Projects.PDRP.GHG;
using Zaldetor.Web.UI.Commons.Client.Commands;

namespace Zaldetor.Web.UI.Commons.Client.Tests;

/// <summary>Jobs 6-8: PDRPs and carbon intensity scores, credit claims and auditor communication, measurements.</summary>
[Collection("api")]
public class ClaimsAndMeasurementsApiTests
{
    private readonly ApiFixture api;

    public ClaimsAndMeasurementsApiTests(ApiFixture api) => this.api = api;

    [Fact]
    public async Task Pdrp_IsCreatedEditedBySectionCopiedAndDeleted_WithItsScores()
    {
        var pdrp = (await api.Send(new CreatePdrpRequestCommand { Pdrp = new ProjectDesignReviewPlan { ProjectId = "project-2", ProjectPeriodId = "period-2" } })).Data.Pdrp;
        var section = new BaselineCropQuantification { UseAverage = true };
        // Section names the path of the PDRP member to replace; Data pairs the section's type name
        // with its value.
        var edit = new EditPdrpRequestCommand { Id = pdrp.Id, PartitionId = pdrp.PartitionId, Section = "baselineGhgQuantification/crop", Data = new("BaselineCropQuantification", section) };
        Assert.True((await api.Send(edit)).Data.IsSuccess);
        Assert.True((await api.Send(new GetPdrpByIdRequestCommand { PdrpId = pdrp.Id })).Data.Pdrp.BaselineGhgQuantification.Crop.UseAverage);
        // The change-history record needs only the PDRP id here, and its IsSuccess sits on the
        // outer response, not in Data.
        Assert.True((await api.Send(new CreatePDRPChangeHistoryRequestCommand { ChangeHistory = new PDRPChangeRecord { PdrpId = pdrp.Id } })).IsSuccess);

        // The copy must get a new Id but keep the edited section.
        var copy = (await api.Send(new CopyPdrpRequestCommand { OldPdrpId = pdrp.Id })).Data.Pdrp;
        Assert.NotEqual(pdrp.Id, copy.Id);
        Assert.True(copy.BaselineGhgQuantification.Crop.UseAverage);
        Assert.True((await api.Send(new DeletePdrpRequestCommand { Id = copy.Id, ProjectPeriodId = "period-2" })).Data.IsSuccess);
        // A missing PDRP comes back as ErrorCode "NotFound" in Data rather than as a thrown error.
        Assert.Equal("NotFound", (await api.Send(new GetPdrpByIdRequestCommand { PdrpId = copy.Id })).Data.ErrorCode);

        var score = new CarbonIntensityScore { Id = "cis-1", PdrpId = pdrp.Id, ProductName = "Wheat", ProductQuantity = 12 };
        Assert.True((await api.Send(new UpdateCISRequestCommand { CarbonIntensityScore = score })).Data.IsSuccess);
        Assert.Equal("Wheat", Assert.Single((await api.Send(new GetCarbonIntensityScoresRequestCommand { PdrpId = pdrp.Id })).Data.CarbonIntensityScores).ProductName);
        // Removal is matched by id, PDRP and product name, and no certificate file is passed.
        Assert.True((await api.Send(new RemoveCISRequestCommnad { Id = "cis-1", PdrpId = pdrp.Id, ProductName = "Wheat", Certificate = null })).Data.IsSuccess);
        Assert.Empty((await api.Send(new GetCarbonIntensityScoresRequestCommand { PdrpId = pdrp.Id })).Data.CarbonIntensityScores);
    }

    [Fact]
    public async Task CreditClaimAndCommunication_AreEditedSubmittedAndThreaded()
    {
        var claim = (await api.Send(new GetCreditClaimRequstCommand { Id = "claim-1", ProjectPeriodId = "period-1" })).Data.CreditClaim;
        (claim.Type, claim.Status) = ("FCRU", "Draft");
        Assert.True((await api.Send(new EditCreditClaimRequestCommand { CreditClaim = claim, SendEmail = false })).Data.IsSuccess);
        Assert.Equal("Draft", (await api.Send(new GetCreditClaimRequstCommand { Id = "claim-1", ProjectPeriodId = "period-1" })).Data.CreditClaim.Status);
        // Submitting addresses the claim by project period rather than by claim id. It must set
        // Status to Submitted and leave the edited Type in place.
        Assert.True((await api.Send(new SubmitCreditClaimRequestCommand { ProjectPeriodId = "period-1", SendEmail = false })).Data.IsSuccess);
        var stored = (await api.Send(new GetCreditClaimRequstCommand { Id = "claim-1", ProjectPeriodId = "period-1" })).Data.CreditClaim;
        Assert.Equal("FCRU", stored.Type);
        Assert.Equal("Submitted", stored.Status);

        // Claim.Id is what ties the communication to claim-1 for the per-claim listing below.
        var communication = new AuditorCommunication { Id = "comm-1", Claim = { Id = "claim-1" }, Status = "Open" };
        Assert.True((await api.Send(new CreateAuditorCommunicationRequestCommnad { Communication = communication })).Data.IsSuccess);
        Assert.True((await api.Send(new SendAuditorCommunicationRequestCommand { Communication = communication, IsAuditor = true })).Data.IsSuccess);
        Assert.Contains((await api.Send(new GetCommunicationsRequestCommand { ClaimId = "claim-1", Page = 1, PageSize = 10 })).Data.Communications, c => c.Id == "comm-1");
        Assert.True((await api.Send(new DeleteCommunicationRequestCommand { Id = "comm-1", ClaimId = "claim-1" })).Data.IsSuccess);
        Assert.DoesNotContain((await api.Send(new GetCommunicationsRequestCommand { ClaimId = "claim-1", Page = 1, PageSize = 10 })).Data.Communications, c => c.Id == "comm-1");
    }

    [Fact]
    public async Task Measurement_IsStoredWithItsZoneAndExportedAsKml()
    {
        var zone = new Zone();
        // Adds one closed ring, with the first point repeated last, and each pair read as
        // longitude then latitude. Position 2 is {11, 51}, and the read-back below expects its
        // Latitude to be 51.
        zone.BoundariesPolygon.Coordinates.Add(new() { new() { 10, 50 }, new() { 11, 50 }, new() { 11, 51 }, new() { 10, 50 } });
        var measurement = new Measurement { Id = "measurement-9", ProjectId = "project-1", Zone = zone, Results = { new MeasurementResult { Total30cm = 3.5 } } };

        Assert.True((await api.Send(new CreateMeasurementRequestCommand { Measurement = measurement })).Data.IsSuccess);
        var stored = (await api.Send(new GetMeasurementRequestCommand { MeasurementId = "measurement-9", ProjectPeriodId = "period-1" })).Data.Measurement;
        Assert.Equal(51, stored.Zone.Boundaries.Rings[0].Positions[2].Latitude);
        Assert.Contains((await api.Send(new GetMeasurementsRequestCommand { ProjectId = "project-1" })).Data.Measurements, m => m.Id == "measurement-9");

        // Export by stored id returns file bytes, while the zone export below works from the Zone
        // object itself and returns KML text.
        var kml = (await api.Send(new ExportAsKmlRequestCommand { MeasurementId = "measurement-9", ProjectPeriodId = "period-1" })).Data;
        // KML writes coordinates as longitude,latitude, so the first corner appears as "10,50".
        Assert.Contains("10,50", Encoding.UTF8.GetString(kml.Content));
        Assert.Contains("11,51", (await api.Send(new ExportZoneRequestCommand { Zone = zone })).Data.Kml);
    }

    [Fact]
    public async Task FailedAnswersAndRecordsWithoutAZone_AreHandedBackWithoutAThrow()
    {
        Assert.Equal("NotFound", (await api.Send(new GetPINRequestCommand { Id = "pin-unknown" })).Data.ErrorCode);
        Assert.Equal("NotFound", (await api.Send(new GetPdrpRequestCommand { Id = "pdrp-unknown", PartitionId = "period-1" })).Data.ErrorCode);
        Assert.Equal("NotFound", (await api.Send(new GetMeasurementRequestCommand { MeasurementId = "measurement-unknown", ProjectPeriodId = "period-1" })).Data.ErrorCode);

        // A measurement created with no zone must be stored and read back with Zone still null.
        var created = (await api.Send(new CreateMeasurementRequestCommand { Measurement = new Measurement { Id = "measurement-nozone", ProjectId = "project-nozone" } })).Data;
        Assert.Equal("measurement-nozone", created.Measurement.Id);
        Assert.Null((await api.Send(new GetMeasurementRequestCommand { MeasurementId = "measurement-nozone", ProjectPeriodId = "period-1" })).Data.Measurement.Zone);
        // The claim's project is the one the zone-less measurement was created for, so the FCRU
        // answer must list that single measurement without failing on its missing zone.
        await api.Send(new EditCreditClaimRequestCommand { CreditClaim = new CreditClaim { Id = "claim-nozone", ProjectId = "project-nozone", ProjectPeriodId = "period-nozone", Type = "FCRU" } });
        Assert.Single((await api.Send(new GetFCRUCreditClaimRequestCommand { ClaimId = "claim-nozone", ProjectPeriodId = "period-nozone" })).Data.Measurements);
    }
}
