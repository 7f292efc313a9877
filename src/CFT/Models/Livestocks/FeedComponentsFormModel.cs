/*
 * Carries one feed-component row of a livestock form between the FeedComponents entity and the
 * editable fields. The entity constructor copies the herd section, crop product id and percentage
 * in, and ToDbEntity copies them back out into a new entity. The nested validator checks the row,
 * and its ValidateValue delegate lets the form check one named property at a time.
 */
using Zaldetor.Model.CFT.OtherLivestock;
using FluentValidation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Zaldetor.Web.UI.Commons.Client.CFT.Models.Livestocks;

public class FeedComponentsFormModel
{
    public string? herd_section { get; set; }

    public string? simple_crop_product_id { get; set; }

    public int percentage { get; set; }

    public FeedComponentsFormModel() { }

    public FeedComponentsFormModel(FeedComponents feedComponents)
    {
        herd_section = feedComponents.herd_section;
        simple_crop_product_id = feedComponents.simple_crop_product_id;
        percentage = feedComponents.percentage;
    }
    public FeedComponents ToDbEntity()
    {
        return new FeedComponents
        {
            herd_section = herd_section,
            simple_crop_product_id = simple_crop_product_id,
            percentage = percentage
         };
    }

    public class FeedComponentsValidator : AbstractValidator<FeedComponentsFormModel>
    {
        public FeedComponentsValidator()
        {
            RuleFor(x => x.simple_crop_product_id)
              .NotEmpty()
              .WithMessage("Feed component is required.");

            // NotEmpty treats the int default 0 as empty, so 0 fails here. The Must then bounds
            // the rest: for example 100 passes, while 101 or -5 fail.
            RuleFor(x => x.percentage)
                .NotEmpty()
                .WithMessage("Feed component percentage is required.")
                .Must(x => x > 0 && x <= 100)
                .WithMessage("Feed component must be greater than 0 and less than or equal to 100.");
        }


        public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
        {
            // The cast throws if the form passes anything but a FeedComponentsFormModel.
            // IncludeProperties limits the run to the rules for propertyName, so errors on other
            // fields are not returned.
            var result = await ValidateAsync(ValidationContext<FeedComponentsFormModel>.CreateWithOptions((FeedComponentsFormModel)model, x => x.IncludeProperties(propertyName)));
            if (result.IsValid)
                return Array.Empty<string>();
            return result.Errors.Select(e => e.ErrorMessage);
        };



    }
}
