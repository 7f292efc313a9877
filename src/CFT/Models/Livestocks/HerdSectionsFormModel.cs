/*
 * Carries one herd section (phase, animal count, phase length and daily dry matter intake) between
 * the HerdSections entity and the form. The two measured amounts are wrapped as CommonFormModel
 * and converted by their own constructor and ToDbEntity. HerdSectionLivestockValidator checks one
 * section. HerdSectionLivestockListValidator checks the whole list: it requires at least one
 * section with animals and runs the single-section rules over each item. ValidateValue on both
 * validators runs only one named property's rules, for field-level messages.
 */
using Zaldetor.Model.CFT.OtherLivestock;
using Zaldetor.Web.UI.Commons.Client.CFT.Models.Misc;
using FluentValidation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Zaldetor.Web.UI.Commons.Client.CFT.Models.Livestocks;

public class HerdSectionsFormModel
{
    public string? phase { get; set; }

    public double animals { get; set; }

    /// <summary>
    /// Both amounts start non-null so the validator rules that read Value and Unit work on a new,
    /// unfilled section.
    /// </summary>
    public CommonFormModel length_of_phase { get; set; } = new CommonFormModel();

    public CommonFormModel dry_matter_intake { get; set; } = new CommonFormModel();

    public HerdSectionsFormModel() { }

    public HerdSectionsFormModel(HerdSections herdSections)
    {
        phase = herdSections.phase;
        animals = herdSections.animals;
        length_of_phase = new CommonFormModel(herdSections.length_of_phase);
        dry_matter_intake = new CommonFormModel(herdSections.dry_matter_intake);
    }
    public HerdSections ToDbEntity()
    {
        return new HerdSections
        {
            phase = phase,
            animals = animals,
            length_of_phase = length_of_phase.ToDbEntity(),
            dry_matter_intake = dry_matter_intake.ToDbEntity()
        };
    }

    public class HerdSectionLivestockValidator : AbstractValidator<HerdSectionsFormModel>
    {
        public HerdSectionLivestockValidator()
        {
            // animals is a double, so NotEmpty rejects 0.0, and GreaterThan(0) also rejects
            // negatives such as -1.5.
            RuleFor(x => x.animals)
                .NotEmpty()
                .WithMessage("Number of animals is required.")
                .GreaterThan(0)
                .WithMessage("Number of animals must be greater than 0.");

            RuleFor(x => x.length_of_phase.Value)
               .NotEmpty()
               .WithMessage("Length of phase is required.")
               .GreaterThan(0)
               .WithMessage("Length of phase must be greater than 0.");

            RuleFor(x => x.length_of_phase.Unit)
                .NotEmpty()
                .WithMessage("Length of phase unit is required.");

            RuleFor(x => x.dry_matter_intake.Value)
                .NotEmpty()
                .WithMessage("Daily DMI per head is required.")
                .GreaterThan(0)
                .WithMessage("Daily DMI per head must be greater than 0.");

            RuleFor(x => x.dry_matter_intake.Unit)
                .NotEmpty()
                .WithMessage("Daily DMI per head unit is required.");
        }


        public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
        {
            var result = await ValidateAsync(ValidationContext<HerdSectionsFormModel>.CreateWithOptions((HerdSectionsFormModel)model, x => x.IncludeProperties(propertyName)));
            if (result.IsValid)
                return Array.Empty<string>();
            return result.Errors.Select(e => e.ErrorMessage);
        };



    }

    public class HerdSectionLivestockListValidator : AbstractValidator<List<HerdSectionsFormModel>>
    {
        public HerdSectionLivestockListValidator()
        {
            // Validates the list as a whole: an empty list, or one where every section has 0
            // animals, fails with this message. For example, sections with 0 and 0 animals fail,
            // while 0 and 12 pass.
            RuleFor(task => task)
                .Must(coll => coll.Any(item => item.animals > 0))
                .WithMessage("At least one on-farm animal should be present.");

            // Each item, including a section with 0 animals, goes through
            // HerdSectionLivestockValidator, so its errors appear alongside the list-level rule.
            RuleForEach(x => x)
                .SetValidator(new HerdSectionLivestockValidator());
        }

        public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
        {
            // The cast requires a List<HerdSectionsFormModel>, and an all-valid run returns an
            // empty array instead of error messages.
            var result = await ValidateAsync(ValidationContext<List<HerdSectionsFormModel>>.CreateWithOptions((List<HerdSectionsFormModel>)model, x => x.IncludeProperties(propertyName)));
            if (result.IsValid)
                return Array.Empty<string>();
            return result.Errors.Select(e => e.ErrorMessage);
        };
    }
}
