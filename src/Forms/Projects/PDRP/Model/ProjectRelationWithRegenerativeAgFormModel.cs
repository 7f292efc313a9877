/*
 * Holds a fixed questionnaire of seven regenerative-agriculture questions and their responses.
 * Each instance starts from the same question list, then copies responses from a stored entity by
 * exact question-text match. ToDbEntity maps the model back into a new entity, and
 * GetChangerHistory compares an edited model against the stored entity to record changed
 * responses. The nested validator applies per-question rules and offers a callback that validates
 * one named property.
 */
using Zaldetor.Model.Projects.PDRP;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.ChangeHistory;
using FluentValidation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PDRP.Model
{
	public class ProjectRelationWithRegenerativeAgFormModel
	{
		public long UpdatedAt { get; set; }
		public List<FormQuestionFormModel> Questions { get; set; } = new List<FormQuestionFormModel>();

		public ProjectRelationWithRegenerativeAgFormModel()
		{
			Initialize();
		}
		public ProjectRelationWithRegenerativeAgFormModel(ProjectRelationWithRegenerativeAg projectRelationWithRegenerativeAg)
		{
			Initialize();
			// Stored questions whose text is not in the built-in list are dropped, and built-in
			// questions missing from the entity keep their default response.
			foreach (var formQuestion in Questions)
			{
				var foundQuestion = projectRelationWithRegenerativeAg.Questions.Find(g => g.Question == formQuestion.Question);
				if (foundQuestion != null)
				{
					formQuestion.Response = foundQuestion.Response;
				}
			}
			UpdatedAt = projectRelationWithRegenerativeAg.UpdatedAt;
		}

		/// <summary>
		/// Each question becomes a new FormQuestion, so the entity shares no question objects with
		/// this model.
		/// </summary>
		public ProjectRelationWithRegenerativeAg ToDbEntity()
		{
			var newProjectRelationWithRegenerativeAg = new ProjectRelationWithRegenerativeAg()
			{
				Questions = Questions.ConvertAll(g => new FormQuestion()
				{
					Question = g.Question,
					Response = g.Response,
				}),
			};
			newProjectRelationWithRegenerativeAg.UpdatedAt = UpdatedAt;
			return newProjectRelationWithRegenerativeAg;
		}

		public static List<PDRPChangedProperty> GetChangerHistory(string formName, ProjectRelationWithRegenerativeAgFormModel newModel, ProjectRelationWithRegenerativeAg oldModel)
		{
			var result = new List<PDRPChangedProperty>();
			// The index advances for every new question, matched or not, so each path points at
			// the question's position in newModel.Questions. If question 1 has no old match,
			// question 2 is still reported as Questions[2].
			var index = 0;
			foreach (var newQuestion in newModel.Questions)
			{
				// If several stored questions share the same text, only the first is compared.
				var oldQuestion = oldModel.Questions.Where(q => q.Question == newQuestion.Question).FirstOrDefault();
				if (oldQuestion != null)
				{
					ChangeHistoryCommon.GetChangedProperty(result, newQuestion.Response, oldQuestion.Response, $"{formName}.Questions[{index}].Response");
				}
				index++;
			}

			return result;
		}

		/// <summary>
		/// This replaces the list set by the property initializer, and the order of these entries
		/// fixes the indexes used in change-history paths.
		/// </summary>
		private void Initialize()
		{
			Questions = new List<FormQuestionFormModel>
			{
				new FormQuestionFormModel { Question = "How do you implement the principle of fostering soil health in your farming or ranching practices?" },
				new FormQuestionFormModel { Question = "Can you describe your approach to promoting biodiversity on your farm or ranch?" },
				new FormQuestionFormModel { Question = "How do you manage water resources in a way that is consistent with the principle of enhancing water cycles?" },
				new FormQuestionFormModel { Question = "Can you tell us about your use of minimal tillage or no-till methods in your fields?" },
				new FormQuestionFormModel { Question = "How do you integrate livestock into your farming or ranching system in a way that aligns with the principle of creating synergies?" },
				new FormQuestionFormModel { Question = "Can you share your experience with using cover crops and green manures to build soil fertility and support the principle of enhancing nutrient cycles?" },
				new FormQuestionFormModel { Question = "What are your views of regenerative agriculture?" },
			};
		}

		public class ProjectRelationWithRegenerativeAgFluentValidator : AbstractValidator<ProjectRelationWithRegenerativeAgFormModel>
		{
			public ProjectRelationWithRegenerativeAgFluentValidator()
			{
				RuleForEach(x => x.Questions).SetValidator(new FormQuestionFormModel.ProjectRelationWithRegenerativeAgFormQuestionFluentValidator());
			}

			/// <summary>
			/// The model is cast to this form type, so another type throws InvalidCastException.
			/// Only the named property is validated, and a valid result yields an empty sequence.
			/// </summary>
			public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
			{
				var result = await ValidateAsync(ValidationContext<ProjectRelationWithRegenerativeAgFormModel>.CreateWithOptions((ProjectRelationWithRegenerativeAgFormModel)model, x => x.IncludeProperties(propertyName)));
				if (result.IsValid)
					return Array.Empty<string>();
				return result.Errors.Select(e => e.ErrorMessage);
			};
		}
	}
}
