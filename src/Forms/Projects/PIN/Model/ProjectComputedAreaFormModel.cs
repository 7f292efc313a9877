/*
 * Holds the editable project area, a total area plus a list of boundary parts, and converts it to
 * and from the stored entity. The constructor and ToDbEntity convert each part through
 * ProjectComputedAreaPartFormModel and carry UpdatedAt across unchanged. Validate returns messages
 * for a non-positive area or an empty part list, while the nested FluentValidation validator
 * checks the area only.
 */
using Zaldetor.Model.Projects.PIN;
using FluentValidation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model
{
    public class ProjectComputedAreaFormModel
    {
        public ProjectComputedAreaFormModel()
        {

        }

        /// <summary>
        /// Each stored part becomes a new part form model, and a null Parts list on the entity
        /// throws NullReferenceException.
        /// </summary>
        public ProjectComputedAreaFormModel(ProjectComputedArea projectArea)
        {
            ComputedArea = projectArea.ComputedArea;
            Parts = projectArea.Parts.ConvertAll(p => new ProjectComputedAreaPartFormModel(p));
            UpdatedAt = projectArea.UpdatedAt;
        }

        public double ComputedArea;
        public List<ProjectComputedAreaPartFormModel> Parts = new();
        public long UpdatedAt;

        public ProjectComputedArea ToDbEntity()
        {
            var projectArea = new ProjectComputedArea()
            {
                ComputedArea = ComputedArea
            };

            projectArea.Parts = Parts.ConvertAll(p => p.ToDbEntity());
            projectArea.UpdatedAt = UpdatedAt;
            return projectArea;
        }

        /// <summary>
        /// Returns every failing message, or an empty list when valid. An area of 0 or less fails,
        /// and an empty Parts list fails whatever the area value.
        /// </summary>
        public List<string> Validate()
        {
            var ret = new List<string>();

            if (ComputedArea <= 0)
            {
                ret.Add("Area must be a positive number.");
            }

            if (Parts.Count == 0)
            {
                ret.Add("Please, import the project area boundaries.");
            }

            return ret;
        }

        public class ProjectComputedAreaFluentValidator
            : AbstractValidator<ProjectComputedAreaFormModel>
        {
            public ProjectComputedAreaFluentValidator()
            {
                // NotEmpty fails on the default 0 and GreaterThan(0) also rejects negatives, so
                // any value of 0 or less gives the same message.
                RuleFor(x => x.ComputedArea)
                    .NotEmpty()
                    .WithMessage("Area must be greater than 0.")
                    .GreaterThan(0)
                    .WithMessage("Area must be greater than 0.");
            }

            /// <summary>
            /// Validates only the named property and returns its messages, or an empty sequence
            /// when it passes. Only ComputedArea has a rule here.
            /// </summary>
            public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
            {
                var result = await ValidateAsync(ValidationContext<ProjectComputedAreaFormModel>.CreateWithOptions((ProjectComputedAreaFormModel)model, x => x.IncludeProperties(propertyName)));
                if (result.IsValid)
                {
                    return Array.Empty<string>();
                }
                return result.Errors.Select(e => e.ErrorMessage);
            };
        }
    }
}
