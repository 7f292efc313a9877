/*
 * Maps one grazing row of a livestock form to and from the Grazing entity, copying the herd
 * section, type, quality, grazing flag and percentage field by field. GrazingLivestockValidator
 * checks a single row. GrazingLivestockListValidator applies it to every grazing row of a
 * LivestockDataFormModel, but only when HaveHerdSection finds a row whose herd section has
 * animals. Both validators expose ValidateValue, which runs the rules of one named property and
 * returns their messages.
 */
using Zaldetor.Model.CFT.OtherLivestock;
using FluentValidation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Zaldetor.Web.UI.Commons.Client.CFT.Models.Livestocks;

public class GrazingFormModel
{
    public string? herd_section { get; set; }

    public int type { get; set; }

    public int quality { get; set; }

    public bool has_grazing { get; set; }

    public int percentage { get; set; }

    public GrazingFormModel() { }

    public GrazingFormModel(Grazing grazing)
    {
        herd_section = grazing.herd_section;
        type = grazing.type;
        quality = grazing.quality;
        has_grazing = grazing.has_grazing;
        percentage = grazing.percentage;
    }

    public Grazing ToDbEntity()
    {
        return new Grazing
        {
            herd_section = herd_section,
            type = type,
            quality = quality,
            has_grazing = has_grazing,
            percentage = percentage
        };
    }

    public class GrazingLivestockValidator : AbstractValidator<GrazingFormModel>
    {
        public GrazingLivestockValidator()
        {
            // 0 fails NotEmpty as the int default, and the Must then accepts only 1 through 100.
            RuleFor(x => x.percentage)
                .NotEmpty()
                .WithMessage("Grazing percentage is required.")
                .Must(x => x > 0 && x <= 100)
                .WithMessage("Grazing percentage must be greater than 0 and less than or equal to 100.");

            // type and quality are ints, so NotEmpty rejects only 0.
            RuleFor(x => x.type)
                .NotEmpty()
                .WithMessage("Grazing type is required.");

            RuleFor(x => x.quality)
                .NotEmpty()
                .WithMessage("Grazing quality is required.");
        }


        public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
        {
            var result = await ValidateAsync(ValidationContext<GrazingFormModel>.CreateWithOptions((GrazingFormModel)model, x => x.IncludeProperties(propertyName)));
            if (result.IsValid)
                return Array.Empty<string>();
            return result.Errors.Select(e => e.ErrorMessage);
        };



    }

    public class GrazingLivestockListValidator : AbstractValidator<LivestockDataFormModel>
    {
        public GrazingLivestockListValidator()
        {
            // The condition is evaluated on the whole model. Once it is true, every grazing row is
            // validated, including rows whose herd section has no animals.
            When(x => HaveHerdSection(x.herd_sections, x.grazing), () =>
            {
                RuleForEach(x => x.grazing)
                .SetValidator(new GrazingLivestockValidator());
            });
        }

        /// <summary>
        /// Matches each grazing row to the first herd section whose phase equals its herd_section,
        /// and returns true at the first match with more than 0 animals. An empty grazing list
        /// gives false. Example: rows for A and B, with section A at 0 animals and B at 3, return
        /// true on row B.
        /// </summary>
        public bool HaveHerdSection(List<HerdSectionsFormModel> herd_sections, List<GrazingFormModel> grazing)
        {
            foreach(var g in grazing)
            {
                var herd = herd_sections.Where(c => c.phase == g.herd_section).FirstOrDefault();
                if(herd != null && herd.animals > 0)
                    return true;
            }

            return false;
        }

        public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
           {
               // The cast requires a LivestockDataFormModel, and IncludeProperties limits the run
               // to the rules for propertyName.
               var result = await ValidateAsync(ValidationContext<LivestockDataFormModel>.CreateWithOptions((LivestockDataFormModel)model, x => x.IncludeProperties(propertyName)));
               if (result.IsValid)
                   return Array.Empty<string>();
               return result.Errors.Select(e => e.ErrorMessage);
           };
    }
}
