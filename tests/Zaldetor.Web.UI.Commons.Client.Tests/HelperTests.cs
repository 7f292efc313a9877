/*
 * Unit tests of client helpers that need no rendering or API. They cover the results prediction
 * from a plan and measurements, path import from CSV bytes, browser file validation, country code
 * lookup, property difference listing and map text export. Every input is built in memory, with
 * small stub types standing in for browser files and models. The prediction test changes the
 * current culture and restores it in a finally block, so later code sees the original culture.
 */
using System.Text;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Azure.Cosmos.Spatial;
using Zaldetor.Model.CFT.Crops;
using Zaldetor.Model.CFT.Misc;
using Zaldetor.Model.Measurements;
using Zaldetor.Model.Projects.PDRP;
using Zaldetor.Web.UI.Commons.Client.Computations;
using Zaldetor.Web.UI.Commons.Client.Export;
using Zaldetor.Web.UI.Commons.Client.Helper;
using Zaldetor.Web.UI.Commons.Client.Helpers;
using Zaldetor.Web.UI.Commons.Client.Import;
using Zaldetor.Web.UI.Commons.Client.Validation;
using Zaldetor.Web.UI.Shared;

namespace Zaldetor.Web.UI.Commons.Client.Tests;

public class HelperTests
{
    /// <summary>
    /// The tonnes are written as an invariant-culture string into the summary total, so 50.5 always
    /// has a dot, whatever culture the test runs under.
    /// </summary>
    private static CropGhg Crop(double tonnes) => new() { CropResult = new CropResult { summary = new Summary { emissions_total = { tonnes.ToString(System.Globalization.CultureInfo.InvariantCulture) } } } };

    [Fact]
    public void ResultsCalculator_PredictsFromBaselineProjectAndMeasurements()
    {
        var pdrp = new ProjectDesignReviewPlan();
        pdrp.ProjectTimeline.ProjectLength = 10;
        pdrp.BaselineGhgQuantification.Crop.Year1.Add(Crop(30));
        pdrp.BaselineGhgQuantification.Crop.Year2.Add(Crop(60));
        pdrp.BaselineGhgQuantification.Crop.Year3.Add(Crop(90));
        pdrp.ProjectGhgQuantification.Crop.Ghg.Add(Crop(400));
        var baseline = new List<Measurement> { new() { Results = { new MeasurementResult { Total30cm = 12 } } } };
        var project = new List<Measurement> { new() { Results = { new MeasurementResult { Total30cm = 24 } } } };

        // baseline 60 a year; project 400 over 10 years = 40 a year; (40 - 60) * 10 = -200 t; measured (24 - 12) * 44 / 12 = 44
        Assert.Equal(244, ResultsCalculator.CalculatePrediction(pdrp, baseline, project), 6);

        // With the average on, its 50 replaces the 60 three-year baseline: (40 - 50) * 10 = -100,
        // and 44 + 100 = 144.
        pdrp.BaselineGhgQuantification.Crop.UseAverage = true;
        pdrp.BaselineGhgQuantification.Crop.AverageGhg.Add(Crop(50));
        Assert.Equal(44 + 100, ResultsCalculator.CalculatePrediction(pdrp, baseline, project), 6);

        var culture = System.Globalization.CultureInfo.CurrentCulture;
        System.Globalization.CultureInfo.CurrentCulture = System.Globalization.CultureInfo.GetCultureInfo("de-DE");
        try
        {
            // (40 - 50.5) * 10 = -105, giving 149. The stored "50.5" has a dot, so reading it
            // under German culture must still give 50.5.
            pdrp.BaselineGhgQuantification.Crop.AverageGhg[0] = Crop(50.5);
            Assert.Equal(44 + 105, ResultsCalculator.CalculatePrediction(pdrp, baseline, project), 6);
        }
        finally
        {
            System.Globalization.CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public async Task PathImporter_ReadsPointsWithDecimalDots()
    {
        // A header, a two-column row and a three-column row. The header gives no point, and the
        // three-column row is read with latitude from its last value and longitude from its middle
        // one.
        var file = Encoding.UTF8.GetBytes("Latitude,Longitude\n45.5,-73.25\n1,12.5,46.75\n");

        var points = await PathImporter.ParsePathToCoordinates(file);

        Assert.Equal(2, points.Count);
        Assert.Equal((45.5, -73.25), (points[0].Lat, points[0].Lng));
        Assert.Equal((46.75, 12.5), (points[1].Lat, points[1].Lng));
    }

    /// <summary>
    /// Only the name, size and content type vary between files; the stream is always empty.
    /// </summary>
    private class BrowserFile : IBrowserFile
    {
        public string Name { get; init; }
        public DateTimeOffset LastModified => DateTimeOffset.Now;
        public long Size { get; init; }
        public string ContentType { get; init; }
        public Stream OpenReadStream(long maxAllowedSize = 512000, CancellationToken cancellationToken = default) => new MemoryStream();
    }

    [Fact]
    public void FileValidator_ChecksCountTypeAndTotalSize()
    {
        // With a size limit of 1, one 600,000-byte file passes but two of them together fail.
        var pdf = new BrowserFile { Name = "a.pdf", ContentType = "application/pdf", Size = 600_000 };
        var png = new BrowserFile { Name = "b.png", ContentType = "image/png", Size = 10 };
        string[] types = { "application/pdf" };

        FileValidator.Validate(new[] { pdf }, 1, types, 1);
        Assert.Throws<FileValidator.NoFileException>(() => FileValidator.Validate(Array.Empty<IBrowserFile>(), 1, types, 1));
        // Two files against a maximum of one fail on count.
        Assert.Throws<FileValidator.TooManyFilesException>(() => FileValidator.Validate(new[] { pdf, pdf }, 1, types, 1));
        // The count allows two and the total fits, so the png fails on its type.
        Assert.Throws<FileValidator.InvalidFileTypeException>(() => FileValidator.Validate(new IBrowserFile[] { pdf, png }, 2, types, 1));
        Assert.Throws<FileValidator.FilesTooBigException>(() => FileValidator.Validate(new[] { pdf, pdf }, 2, types, 1));
        Assert.Throws<FileValidator.InvalidFileTypeException>(() => FileValidator.ValidateKMLSHPFile(new[] { pdf }, 1, 1));
        // A .kml name passes even with no content type set.
        FileValidator.ValidateKMLSHPFile(new[] { new BrowserFile { Name = "fields.kml", Size = 10 } }, 1, 1);
    }

    [Fact]
    public void CountryHelperService_GivesTheIso2CodeOfANameAndEmptyForUnknown()
    {
        Assert.Equal("CA", CountryHelperService.GetISO2CodeCountry("Canada"));
        Assert.Equal(string.Empty, CountryHelperService.GetISO2CodeCountry("Atlantis"));
        // Null gives an empty string, like an unknown name, instead of throwing.
        Assert.Equal(string.Empty, CountryHelperService.GetISO2CodeCountry(null));
    }

    /// <summary>
    /// Status and UpdatedAt are the properties the difference check leaves out. Tags starts as a
    /// separate empty list in each instance.
    /// </summary>
    private class Sample
    {
        public string Name { get; set; }
        public string Status { get; set; }
        public long UpdatedAt { get; set; }
        public List<string> Tags { get; set; } = new();
    }

    [Fact]
    public void ModelPropertyDifferences_NamesChangedPropertiesButNotStatusOrTimestamps()
    {
        var oldData = new Sample { Name = "Farm", Status = "draft", UpdatedAt = 1 };
        var newData = new Sample { Name = "Farm 2", Status = "submitted", UpdatedAt = 2 };

        // Arguments go new then old. Status, UpdatedAt and Name all change, but only Name is
        // listed; the two separate empty Tags lists are not reported.
        Assert.Equal(new[] { "Name" }, ModelPropertyDifferences.GetModelPropertyValueDifferences(newData, oldData));
        Assert.Empty(ModelPropertyDifferences.GetModelPropertyValueDifferences(oldData, oldData));
    }

    [Fact]
    public void MapTextDescriptorExporter_WritesZonesThenNumberedCells()
    {
        // Builds one ring of four [x, y] points, [x,1], [x+1,1], [x+1,2], [x,1], nested as a list
        // of rings for MapToPolygon.
        List<List<List<double>>> Square(double x) => new() { new() { new() { x, 1 }, new() { x + 1, 1 }, new() { x + 1, 2 }, new() { x, 1 } } };
        var zone = new Zone { Boundaries = PolygonUtils.MapToPolygon(Square(10)) };
        zone.Cells.Add(new ZoneArea { Boundaries = PolygonUtils.MapToPolygon(Square(20)) });

        var text = MapTextDescriptorExporter.Export(new List<Zone> { zone });

        // Each point [x, y] is written as "y,x", so [10,1] appears as 1,10. The Cells part numbers
        // each cell from 1 before listing its points; line endings are normalised before
        // comparing.
        Assert.Equal(
            "Zone\nColor: #0011FF\nBig Side: -1\nSmall Side: -1\nTotal Cells: 1\n1,10\n1,11\n2,11\n1,10\nCells\n1\n1,20\n1,21\n2,21\n1,20\n",
            text.Replace("\r\n", "\n"));
    }
}
