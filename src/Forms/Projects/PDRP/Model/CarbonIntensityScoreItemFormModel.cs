/*
 * Holds one editable carbon intensity score row: a product name, its certificate and recording
 * time, and baseline and project scores. A row is built blank, from a product name alone, or from
 * a saved CarbonIntensityScore. The nested validator requires a product name and offers a
 * validation callback for a single property.
 */
using Zaldetor.Model.Models.Projects.PDRP;
using Zaldetor.Model.Projects.PDRP;
using Zaldetor.Model.Projects.PDRP.GHG;
using FluentValidation;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PDRP.Model;

public class CarbonIntensityScoreItemFormModel
{
    public string Id { get; set; } = string.Empty;

    public string ProductName { get; set; } = string.Empty;

    public string Certificate { get; set; } = string.Empty;

    /// <summary>
    /// Filled from the saved score's RecordedAt; stays 0 for rows created from a product name.
    /// </summary>
    public long CertificateRecordedAt { get; set; }

    public double BaselineScore { get; set; }

    public double ProjectScore { get; set; }

    public double? ProductQuantity { get; set; }

    public ProjectGhgQuantification? ProjectGhgQuantification { get; set; }

    public CarbonIntensityScoreItemFormModel()
    {
    }

    /// <summary>
    /// Placeholder row for a product that has data but no saved score: Id and Certificate stay
    /// empty and both scores stay 0.
    /// </summary>
    public CarbonIntensityScoreItemFormModel(string product)
    {
        this.ProductName = product;
    }

    /// <summary>
    /// ProductQuantity and ProjectGhgQuantification are not copied here and stay null.
    /// </summary>
    public CarbonIntensityScoreItemFormModel(CarbonIntensityScore carbonIntensityScore)
    {
        this.Id = carbonIntensityScore.Id;
        this.ProductName = carbonIntensityScore.Product;
        this.Certificate = carbonIntensityScore.Certificate;
        this.BaselineScore = carbonIntensityScore.BaselineScore ;
        this.ProjectScore = carbonIntensityScore.ProjectScore;
        this.CertificateRecordedAt = carbonIntensityScore.RecordedAt;
    }

    public CarbonIntensityScore ToDbEntity()
    {
        return new CarbonIntensityScore();
    }

    public static List<PDRPChangedProperty> GetChangerHistory(string formName, CarbonIntensityScoreItemFormModel newModel, Leakage oldModel)
    {
        return new List<PDRPChangedProperty>();
    }
    public class CarbonIntensityScoreItemFluentValidator : AbstractValidator<CarbonIntensityScoreItemFormModel>
    {
        public CarbonIntensityScoreItemFluentValidator()
        {
            // NotEmpty also rejects null and whitespace-only names.
            RuleFor(x => x.ProductName).NotEmpty().WithMessage("Product name is required.");
        }

        /// <summary>
        /// Same single-property pattern as the parent form's validator; a model of another type
        /// throws on the cast.
        /// </summary>
        public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
        {
            var result = await ValidateAsync(ValidationContext<CarbonIntensityScoreItemFormModel>.CreateWithOptions((CarbonIntensityScoreItemFormModel)model,
                x => x.IncludeProperties(propertyName)));

            if (result.IsValid)
                return Array.Empty<string>();

            return result.Errors.Select(e => e.ErrorMessage);
        };
    }
}
