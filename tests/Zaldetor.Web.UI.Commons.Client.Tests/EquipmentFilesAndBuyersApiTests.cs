/*
 * Each test sends command objects through the shared ApiFixture's Send method and checks the Data
 * of each reply. Steps are chained so that later requests read what earlier ones wrote: an edit is
 * followed by a get, a save by a read, and a checkout by an order query. Classes marked with the
 * "api" xUnit collection share one fixture instance and do not run in parallel with each other.
 * Ids such as "unit-9" or "buyer-1" therefore address one backend for the whole collection.
 */
using System.Text;
using Zaldetor.Model.Applications.Interest;
using Zaldetor.Model.BuyerCarts;
using Zaldetor.Model.Elements;
using Zaldetor.Model.Misc;
using Zaldetor.Model.MinsUnit;
using Zaldetor.Model.MinsUnit.GPSs;
using Zaldetor.Model.Users;
using Zaldetor.Web.UI.Commons.Client.Commands;
using Zaldetor.Web.UI.Commons.Client.Commands.KYX;
using Zaldetor.Web.UI.Commons.Client.Commands.Setting;
using Zaldetor.Web.UI.Shared.Model;

namespace Zaldetor.Web.UI.Commons.Client.Tests;

/// <summary>Jobs 9-13: MINS units and equipment, server-made PDFs, files and snapshots, buyers and orders, settings.</summary>
[Collection("api")]
public class EquipmentFilesAndBuyersApiTests
{
    /// <summary>
    /// Every request in this class goes through this one fixture, so all tests see the same backend
    /// state.
    /// </summary>
    private readonly ApiFixture api;

    /// <summary>
    /// xUnit injects the collection's single ApiFixture here rather than building a new one for
    /// each test class.
    /// </summary>
    public EquipmentFilesAndBuyersApiTests(ApiFixture api) => this.api = api;

    [Fact]
    public async Task MinsUnitAndEquipment_AreCreatedEditedWithMaintenanceRecordsAndActivated()
    {
        Assert.True((await api.Send(new CreateMinsUnitRequestCommand { MinsUnit = new MinsUnit { Id = "unit-9", Name = "MINS 9" } })).Data.IsSuccess);
        var maintenance = new MinsUnitMaintenanceRecord { Description = "Recalibrated" };
        // One edit carries both the renamed unit and a maintenance record. The read below expects
        // exactly one record, so this edit is the only step in the test that adds one.
        Assert.True((await api.Send(new EditMinsUnitRequestCommand { MinsUnit = new MinsUnit { Id = "unit-9", Name = "MINS 9b" }, MinsUnitMaintenance = maintenance })).Data.IsSuccess);
        Assert.Equal("MINS 9b", (await api.Send(new GetMinsUnitRequetCommand { MinsUnitId = "unit-9" })).Data.MinsUnit.Name);
        // Assert.Single fails on zero records as well as on several, so a duplicate record from a
        // repeated run would also fail here.
        Assert.Equal("Recalibrated", Assert.Single((await api.Send(new GetMinsUnitMaintenancesRequestCommand { MinsUnitId = "unit-9" })).Data.MinsUnitMaintenances).Description);

        // The GPS is created under "unit-9" and read back with both ids, so the unit created above
        // must already exist.
        Assert.True((await api.Send(new CreateGpsRequestCommand { GPS = new GPS { Id = "gps-9", Name = "GPS 9" }, MinsUnitId = "unit-9" })).Data.IsSuccess);
        Assert.Equal("GPS 9", (await api.Send(new GetGPSRequestCommand { GpsId = "gps-9", MinsUnitId = "unit-9" })).Data.Gps.Name);

        Assert.True((await api.Send(new CreateElementRequestCommand { Element = new Element { Id = "element-9", Name = "Carbon", IsActive = true } })).Data.IsSuccess);
        // Activate = false turns off an element that was created active, and the read below
        // confirms that IsActive flipped.
        Assert.True((await api.Send(new ActivateElementRequestCommand { ElementId = "element-9", Activate = false })).Data.IsSuccess);
        Assert.False((await api.Send(new GetElementRequestCommand { ElementId = "element-9" })).Data.Element.IsActive);
    }

    [Fact]
    public async Task ServerMadePdfs_AreValidPdfsMadeFromTheRequest()
    {
        // The record PDF is built on the server from the request's fields. "%PDF-" is the
        // five-byte PDF header, and finding "Cleaned" in the ASCII text shows that the description
        // reached the document.
        var record = (await api.Send(new GetMinsUnitMaintenanceRecordRequestCommand { MinsUnitRecord = new MinsUnitMaintenanceRecord { Description = "Cleaned" }, MinsUnitName = "MINS 1", BaseUri = "http://host", IsEnable = true })).Data.Content;
        Assert.StartsWith("%PDF-", Encoding.ASCII.GetString(record, 0, 5));
        Assert.Contains("Cleaned", Encoding.ASCII.GetString(record));

        // This reply carries a storage Path rather than the bytes, so the PDF is fetched by that
        // path next. ErrorCode becomes the assertion message when the call fails.
        var application = (await api.Send(new ProjectApplicationRequestCommand { Id = "pin-1", ProjectId = "project-1", IsEnable = true, HostUrl = "http://host", SignatureBase64 = null })).Data;
        Assert.True(application.IsSuccess, application.ErrorCode);
        Assert.StartsWith("%PDF-", Encoding.ASCII.GetString((await api.Send(new GetFileContentRequestCommand { Path = application.Path })).Data.Content, 0, 5));
    }

    [Fact]
    public async Task FileSavedWithSnapshot_IsReadRestoredAndDeleted()
    {
        // The same path is saved twice so that the second save overwrites "one" with "two".
        const string path = "documents/test/notes.txt";
        var first = (await api.Send(new SaveWithSnapshotFileDtoRequestCommand { Path = path, FileBytes = Encoding.UTF8.GetBytes("one"), ContentType = "text/plain", FileName = "notes.txt" })).Data;
        await api.Send(new SaveWithSnapshotFileDtoRequestCommand { Path = path, FileBytes = Encoding.UTF8.GetBytes("two"), ContentType = "text/plain", FileName = "notes.txt" });
        Assert.Equal("two", Encoding.UTF8.GetString((await api.Send(new GetFileContentRequestCommand { Path = path })).Data.Content));

        // The first save's reply holds exactly one snapshot. Restoring it brings "one" back even
        // though "two" was written later.
        var snapshot = Assert.Single(first.Snapshots);
        Assert.True((await api.Send(new RestoreSnapshotsRequestCommand { Snapshots = new List<BlobVersioned> { snapshot } })).Data.IsSuccess);
        Assert.Equal("one", Encoding.UTF8.GetString((await api.Send(new GetFileContentRequestCommand { Path = path })).Data.Content));

        Assert.True((await api.Send(new DeleteBlobsRequestCommand { Blobs = new List<string> { path } })).Data.IsSuccess);
        // After deletion, reading the path is expected to report IsSuccess false rather than
        // throw.
        Assert.False((await api.Send(new GetFileContentRequestCommand { Path = path })).Data.IsSuccess);
    }

    [Fact]
    public async Task BuyerCart_IsCheckedOutIntoAnOrderThatIsInvoiced_AndKycAndHolderAreStarted()
    {
        // The cart's volume of 40 is later expected to carry over unchanged into the order.
        var cart = new BuyerCart { BuyerId = "buyer-1", ProjectPeriodId = "period-1", PartId = "part-1", TokenType = "VCRU", Volume = 40 };
        Assert.True((await api.Send(new SaveBuyerCartRequestCommand { BuyerCart = cart })).Data.IsSuccess);
        Assert.Equal(40, Assert.Single((await api.Send(new GetBuyerCartsRequestCommand { BuyerId = "buyer-1" })).Data.BuyerCarts).Volume);

        // Checkout is expected both to empty the buyer's carts and to create a single order from
        // the one cart.
        Assert.True((await api.Send(new CheckoutBuyerCartRequestCommand { BuyerId = "buyer-1" })).Data.IsSuccess);
        Assert.Empty((await api.Send(new GetBuyerCartsRequestCommand { BuyerId = "buyer-1" })).Data.BuyerCarts);
        var order = Assert.Single((await api.Send(new GetBuyerOrdersRequestCommand { BuyerId = "buyer-1" })).Data.BuyerOrders);
        // The tuple compares period and volume together; 40d matches an order Volume held as a
        // double.
        Assert.Equal(("period-1", 40d), (order.ProjectPeriodId, order.Volume));
        Assert.True((await api.Send(new IssueInvoiceRequestCommand { BuyerOrder = order, HostUrl = "http://host" })).Data.IsSuccess);

        // The same application object is sent to both the KYC and the KYB start commands.
        var application = new BuyerInterestApplication { Id = "bia-1", CompanyName = "Carbon Buyers", ContactEmail = "cb@example.test", Address = new Address { Country = "Norway" } };
        Assert.True((await api.Send(new InitiateKYCRequestCommand { BuyerInterestApplication = application })).Data.IsSuccess);
        Assert.True((await api.Send(new InitiateKYBRequestCommand { BuyerInterestApplication = application })).Data.IsSuccess);
        Assert.True((await api.Send(new CreateHolderRequestCommand { Buyer = new Buyer { Id = "buyer-1" } })).Data.IsSuccess);
        // A holder is expected to be created only for a buyer id that has data behind it, so
        // "nobody" must fail.
        Assert.False((await api.Send(new CreateHolderRequestCommand { Buyer = new Buyer { Id = "nobody" } })).Data.IsSuccess);
    }

    [Fact]
    public async Task DataQualityManagementSetting_IsRead()
    {
        // The setting is read by its document id, and the expected value is a relative blob path.
        Assert.Equal("documents/data-quality-management.pdf", (await api.Send(new GetDataQualityManagementRequestCommand { Id = "zaldetor-Documents" })).Data.DataQualityManagement.DataQualityManagementDocument);
    }
}
