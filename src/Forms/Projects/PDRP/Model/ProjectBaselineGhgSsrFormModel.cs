/*
 * Backs an editable form for a project's baseline GHG SSR record, whose answers sit in five
 * categories of titled question groups. Initialize seeds every category with a fixed catalogue of
 * groups and questions, and the entity-based constructor lays the stored Included and
 * Justification values over that catalogue by question Id. Title, Description and Immutable
 * therefore come from this code, not from storage. ToDbEntity turns the form back into a new
 * entity, the nested validator checks each group through the group-level validator, and
 * GetChangerHistory compares a submitted form with a stored entity position by position.
 * BaselineScenario and UpdatedAt are copied both ways but are neither validated nor compared.
 */
using Zaldetor.Model.Projects.PDRP;
using FluentValidation;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.ChangeHistory;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PDRP.Model;

/// <summary>
/// Both constructors run Initialize first, so every instance starts with the full catalogue; a
/// caller that replaces a category list also replaces the question Ids that loading depends on.
/// </summary>
public class ProjectBaselineGhgSsrFormModel
{
    /// <summary>
    /// Copied from the entity and back by ToDbEntity unchanged; no validator rule covers it and
    /// GetChangerHistory does not compare it.
    /// </summary>
    public long BaselineScenario { get; set; }

    /// <summary>
    /// The new() initializers on these five lists are overwritten by Initialize in both
    /// constructors. Group order matters: GetChangerHistory pairs form groups with stored groups by
    /// index, while the entity constructor matches questions by Id only.
    /// </summary>
    public List<ProjectBaselineGhgSsrBaseQuestionFormModel> ControlledSources { get; set; } = new();

    public List<ProjectBaselineGhgSsrBaseQuestionFormModel> RelatedSources { get; set; } = new();

    public List<ProjectBaselineGhgSsrBaseQuestionFormModel> AffectedSources { get; set; } = new();

    public List<ProjectBaselineGhgSsrBaseQuestionFormModel> ControlledSink { get; set; } = new();

    public List<ProjectBaselineGhgSsrBaseQuestionFormModel> AffectedSink { get; set; } = new();

    /// <summary>
    /// Passed through from the entity and back by ToDbEntity without change, with no validation and
    /// no change-history entry.
    /// </summary>
    public long UpdatedAt { get; set; }

    /// <summary>
    /// Used for a blank form, which shows the catalogue defaults: the preset Included flags and no
    /// justifications.
    /// </summary>
    public ProjectBaselineGhgSsrFormModel()
    {
        Initialize();
    }

    /// <summary>
    /// Loads a stored record into the catalogue layout. The result always has the catalogue's
    /// groups and questions, whatever shape the stored lists have.
    /// </summary>
    public ProjectBaselineGhgSsrFormModel(ProjectBaselineGhgSsr projectBaselineGhgSsr)
    {
        // The catalogue must exist before the overlay loops, because they walk only form
        // questions. A stored question whose Id is not in the catalogue is dropped, and a
        // catalogue question with no stored match keeps its default Included value and empty
        // Justification.
        Initialize();

        // Taken directly from the entity; the question lists below need matching instead.
        BaselineScenario = projectBaselineGhgSsr.BaselineScenario;

        // For each form question, every stored question in the same category is scanned. With 10
        // form questions and 10 stored ones, the comparison runs 100 times. If an Id occurs twice
        // in storage, the later one wins because ForEach visits items in list order.
        ControlledSources.ForEach(cs =>
        {
            cs.Questions.ForEach(q =>
            {
                projectBaselineGhgSsr.ControlledSources.ForEach(dbCs =>
                {
                    dbCs.Questions.ForEach(dbQ =>
                    {
                        // Matching uses Id alone, so stored Title, Description and Immutable are
                        // ignored. Editing catalogue text changes what reloaded forms show, while
                        // changing an Id orphans the answers saved under it.
                        if (q.Id == dbQ.Id)
                        {
                            // Only these two fields are user answers; every other question field
                            // stays as Initialize set it.
                            q.Included = dbQ.Included;
                            q.Justification = dbQ.Justification;
                        }
                    });

                });
            });
        });

        // Same Id overlay for the ControlledSink category, reading only the entity's
        // ControlledSink list, so categories never cross-match.
        ControlledSink.ForEach(cs =>
        {
            cs.Questions.ForEach(q =>
            {
                projectBaselineGhgSsr.ControlledSink.ForEach(dbCs =>
                {
                    dbCs.Questions.ForEach(dbQ =>
                    {
                        if (q.Id == dbQ.Id)
                        {
                            q.Included = dbQ.Included;
                            q.Justification = dbQ.Justification;
                        }
                    });

                });
            });
        });

        // Same Id overlay for AffectedSources against the entity's AffectedSources.
        AffectedSources.ForEach(cs =>
        {
            cs.Questions.ForEach(q =>
            {
                projectBaselineGhgSsr.AffectedSources.ForEach(dbCs =>
                {
                    dbCs.Questions.ForEach(dbQ =>
                    {
                        if (q.Id == dbQ.Id)
                        {
                            q.Included = dbQ.Included;
                            q.Justification = dbQ.Justification;
                        }
                    });

                });
            });
        });

        // Same Id overlay for AffectedSink against the entity's AffectedSink.
        AffectedSink.ForEach(cs =>
        {
            cs.Questions.ForEach(q =>
            {
                projectBaselineGhgSsr.AffectedSink.ForEach(dbCs =>
                {
                    dbCs.Questions.ForEach(dbQ =>
                    {
                        if (q.Id == dbQ.Id)
                        {
                            q.Included = dbQ.Included;
                            q.Justification = dbQ.Justification;
                        }
                    });

                });
            });
        });

        // Same Id overlay for RelatedSources. The five blocks touch disjoint lists, so their order
        // does not change the result.
        RelatedSources.ForEach(cs =>
        {
            cs.Questions.ForEach(q =>
            {
                projectBaselineGhgSsr.RelatedSources.ForEach(dbCs =>
                {
                    dbCs.Questions.ForEach(dbQ =>
                    {
                        if (q.Id == dbQ.Id)
                        {
                            q.Included = dbQ.Included;
                            q.Justification = dbQ.Justification;
                        }
                    });

                });
            });
        });

        // Copied last so the form can hand it back unchanged through ToDbEntity.
        UpdatedAt = projectBaselineGhgSsr.UpdatedAt;
    }

    /// <summary>
    /// Builds a new entity whose category lists are new lists of new group objects. Each question
    /// is converted by its own ToDbEntity, so which question fields reach storage is decided there.
    /// Group and question order is preserved, which the index-based comparison in
    /// ProcessDifferences relies on.
    /// </summary>
    public ProjectBaselineGhgSsr ToDbEntity()
    {
        var res = new ProjectBaselineGhgSsr() { BaselineScenario = BaselineScenario };
        // ConvertAll on an empty category yields an empty list, so a cleared category is stored as
        // empty rather than null. Only Title and Questions are set on each stored group.
        res.ControlledSources = ControlledSources.ConvertAll(g => new ProjectBaselineGhgSsrBaseQuestion
        {
            Title = g.Title,
            Questions = (from x in g.Questions
                    select x.ToDbEntity())
                .ToList()
        });
        res.RelatedSources = RelatedSources.ConvertAll(g => new ProjectBaselineGhgSsrBaseQuestion
        {
            Title = g.Title,
            Questions = (from x in g.Questions
                select x.ToDbEntity())
                .ToList()
        });
        res.AffectedSources = AffectedSources.ConvertAll(g => new ProjectBaselineGhgSsrBaseQuestion
        {
            Title = g.Title,
            Questions = (from x in g.Questions
                    select x.ToDbEntity())
                .ToList()
        });
        res.ControlledSink = ControlledSink.ConvertAll(g => new ProjectBaselineGhgSsrBaseQuestion
        {
            Title = g.Title,
            Questions = (from x in g.Questions
                    select x.ToDbEntity())
                .ToList()
        });
        res.AffectedSink = AffectedSink.ConvertAll(g => new ProjectBaselineGhgSsrBaseQuestion
        {
            Title = g.Title,
            Questions = (from x in g.Questions
                    select x.ToDbEntity())
                .ToList()
        });
        // Returned as loaded; nothing in this method derives it.
        res.UpdatedAt = UpdatedAt;
        return res;
    }

    /// <summary>
    /// Validates the form by applying the group-level validator to every group in each of the five
    /// categories.
    /// </summary>
    public class ProjectBaselineGhgSsrFluentValidator : AbstractValidator<ProjectBaselineGhgSsrFormModel>
    {
        public ProjectBaselineGhgSsrFluentValidator()
        {
            // Each category gets its own validator instance. BaselineScenario and UpdatedAt have
            // no rules, so they never produce errors.
            RuleForEach(x => x.ControlledSources).SetValidator(new ProjectBaselineGhgSsrBaseQuestionFormModel.ProjectBaselineGhgSsrBaseQuestionFluentValidator());
            RuleForEach(x => x.RelatedSources).SetValidator(new ProjectBaselineGhgSsrBaseQuestionFormModel.ProjectBaselineGhgSsrBaseQuestionFluentValidator());
            RuleForEach(x => x.AffectedSources).SetValidator(new ProjectBaselineGhgSsrBaseQuestionFormModel.ProjectBaselineGhgSsrBaseQuestionFluentValidator());
            RuleForEach(x => x.ControlledSink).SetValidator(new ProjectBaselineGhgSsrBaseQuestionFormModel.ProjectBaselineGhgSsrBaseQuestionFluentValidator());
            RuleForEach(x => x.AffectedSink).SetValidator(new ProjectBaselineGhgSsrBaseQuestionFormModel.ProjectBaselineGhgSsrBaseQuestionFluentValidator());
        }

        /// <summary>
        /// A delegate shaped for per-field validation callbacks. It takes the model as object plus
        /// a property name and yields the messages for that property alone.
        /// </summary>
        public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
        {
            // IncludeProperties limits the run to rules for the named property; for example,
            // "ControlledSources" runs only the first RuleForEach. The cast throws
            // InvalidCastException if the object passed in is not this form type.
            var results = await ValidateAsync(ValidationContext<ProjectBaselineGhgSsrFormModel>.CreateWithOptions((ProjectBaselineGhgSsrFormModel)model, x => x.IncludeProperties(propertyName)));
            // An empty array, not null, signals that the property has no errors.
            if (results.IsValid)
            {
                return Array.Empty<string>();
            }
            // Only message text is returned; property paths and other details on each failure are
            // dropped.
            return results.Errors.Select(e => e.ErrorMessage);
        };
    }

    /// <summary>
    /// Replaces all five lists with fresh objects on each call, so no two instances share catalogue
    /// objects. Every question gets an Id and Description; Included and Immutable are set only
    /// where written, and Justification is never set here. Ids must stay unique within a category
    /// and must not change once answers are saved under them.
    /// </summary>
    private void Initialize()
    {
        // Groups appear here in the order ToDbEntity stores them and ProcessDifferences indexes
        // them.
        ControlledSources = new List<ProjectBaselineGhgSsrBaseQuestionFormModel>
        {
            new()
            {
                // Title is never used for matching when loading; ToDbEntity only copies it into
                // the stored group.
                Title = "CO2 emissions from soil carbon (largely organic)",
                Questions = new List<ProjectBaselineGhgSsrQuestionFormModel>
                {
                    new()
                    {
                        // The constructor does not overwrite Immutable from storage, and nothing
                        // in this class reads it.
                        Id = 111,
                        Included = true,
                        Immutable = true,
                        Description = "Soil organic and inorganic carbon make up the carbon pool controlled by project activities. While " +
                        "the overarching goal is to increase carbon resident in soil through a change of practice (regenerative agriculture) in the " +
                        "project scenario (i.e. towards net removals), there is the possibility of a reduction in inorganic carbon through increased " +
                        "microbial activity as organic carbon increases. Thus, both organic and inorganic carbon is measured by the MINS technology. " +
                        "Mineral soils are included in the project scope, but organic soils (peats/bogs) are not. The ZALDETOR technology provides for full " +
                        "measurement of organic and inorganic carbon."
                    }
                }
            },
            new()
            {
                Title = "CO2 emissions from fuel use (e.g. fossil fuels and electricity)",
                Questions = new List<ProjectBaselineGhgSsrQuestionFormModel>
                {
                    new()
                    {
                        // A group can hold several questions. Their order inside Questions gives
                        // the Questions[n] index in change-history paths; here 121, 122 and 123
                        // are indexes 0, 1 and 2.
                        Id = 121,
                        Included = true,
                        Description = "Fossil fuel use on-farm (i.e. fuel used directly during field operations) is included in the scope of " +
                        "the project as it is a source of emissions directly controlled by the choice of farming practices."
                    },
                    new()
                    {
                        Id = 122,
                        Included = true,
                        Description = "Fossil fuel use off-farm (i.e. fuel used outside of field operations for transport of inputs or crops) is " +
                        "included in the project. Transport of feed, produce, or other materials off the farm is also incorporated. The options of road, rail, air, or ship are given in kg equivalent."
                    },
                    new()
                    {
                        Id = 123,
                        Included = true,
                        Description = "Green fuels such as biodiesel, wind/solar energy are included and accounted for as a contribution to " +
                        "overall farm operations."
                    }
                }
            },
            new()
            {
                Title = "N2O emissions from the use of farm inputs (fertilisers etc.)",
                Questions = new List<ProjectBaselineGhgSsrQuestionFormModel>
                {
                    new()
                    {
                        Id = 131,
                        Included = true,
                        Description = "Synthetic fertilisers derived from fossil fuel sources are known to be a material source of farm emissions. " +
                        "Synthetic (fossil derived) fertiliser use is a practice that is directly affected by the project activities due to its relationship " +
                        "to soil health improvement."
                    }
                }
            },
            new()
            {
                Title = "CH4 and N2O emissions from removed crop residue",
                Questions = new List<ProjectBaselineGhgSsrQuestionFormModel>
                {
                    new()
                    {
                        Id = 141,
                        Included = true,
                        Description = "Removal of crop residue (baling, transport, and sale of stover, straw or other) is a practice that is directly " +
                        "affected by the project activities due to its relationship to soil health."
                    }
                }
            },
            new()
            {
                Title = "CO2 emissions from irrigation energy use",
                Questions = new List<ProjectBaselineGhgSsrQuestionFormModel>
                {
                    new()
                    {
                        Id = 151,
                        Included = true,
                        Description = "Emissions associated with fuel use for in-field irrigation can, in certain circumstances, be a material source of farm emissions. Irrigation use is a" +
                        " practice that could be directly affected by the project activities due to the relationship between healthy soil, water infiltration and holding capacity."
                    }
                }
            },
            new()
            {
                Title = "CH4 and direct and indirect emissions from change in livestock stocking rate",
                Questions = new List<ProjectBaselineGhgSsrQuestionFormModel>
                {
                    new()
                    {
                        Id = 161,
                        Included = true,
                        Description = "Current livestock stocking rates are inventoried as part of the baseline process. Change in stocking rates resulting from changes of practice are measured and net change in CH4 and N2O emissions are calculated."
                    }
                }
            },
            new()
            {
                Title = "CH4 and direct and indirect N2O emissions from practices managing manure from livestock",
                Questions = new List<ProjectBaselineGhgSsrQuestionFormModel>
                {
                    new()
                    {
                        Id = 171,
                        Included = true,
                        Description = "Livestock operations (farm/ranch/dairy) with structured manure management systems (i.e. holding tanks or manure storage/deposition)" +
                        " are included since such emissions are known to be a material source of farm emissions and are under the direct control of participating farmer."
                    }
                }
            },
            new()
            {
                Title = "CH4 emissions from enteric fermentation of livestock",
                Questions = new List<ProjectBaselineGhgSsrQuestionFormModel>
                {
                    new()
                    {
                        // The second question in this group, 182, is Immutable and has no Included
                        // initializer, so it keeps the property type's default value.
                        Id = 181,
                        Included = true,
                        Description = "When livestock are present in the project or baseline scenario, CH4 emissions from enteric fermentation are included in" +
                        " the project boundary."
                    },
                    new()
                    {
                        Id = 182,
                        Immutable = true,
                        Description = "Imported production is excluded. Emissions related to the enteric fermentation of livestock that have produced manure imported onto a farm participating in the project are" +
                        " not included in the project boundary, consistent with the convention that these emissions are typically attributed to the livestock system where the manure was produced."
                    }
                }
            },
            new()
            {
                Title = "N2O emissions from grazing",
                Questions = new List<ProjectBaselineGhgSsrQuestionFormModel>
                {
                    new()
                    {
                        Id = 191,
                        Included = true,
                        Description = "Grazing leads to direct and indirect N2O emissions and is calculated based on the duration of grazing and type of grazing " +
                        "for each livestock category."
                    }
                }
            },
            new()
            {
                Title = "Emissions from Feed production (CO2, CH4, N2O)",
                Questions = new List<ProjectBaselineGhgSsrQuestionFormModel>
                {
                    new()
                    {
                        Id = 1101,
                        Included = true,
                        Description = "Based on 4.7. CFT technical document, Feed use is the emission from production of feed other than fresh grass."
                    }
                }
            }
        };

        // Related sources use the same structure. The manure group title repeats one from
        // controlled sources, which is harmless because the Ids differ (171 and 251) and matching
        // stays within a category.
        RelatedSources = new List<ProjectBaselineGhgSsrBaseQuestionFormModel>
        {
            new()
            {
                Title = "Emissions from the production of CO2e emission (synthetic) fertiliser",
                Questions = new List<ProjectBaselineGhgSsrQuestionFormModel>
                {
                    new()
                    {
                        Id = 211,
                        Included = true,
                        Description = "Emissions associated with the production of synthetic fertilisers are known to be a material source of farm emissions. " +
                        "Synthetic fertiliser use is a practice that is directly affected by the project activities due to its relationship to soil health improvement."
                    }
                }
            },
            new()
            {
                Title = "Emissions from the production of CO2e emission (synthetic) pesticides",
                Questions = new List<ProjectBaselineGhgSsrQuestionFormModel>
                {
                    new()
                    {
                        Id = 221,
                        Included = true,
                        Description = "Emissions associated with the production of synthetic pesticides are known to be a material source of farm emissions. " +
                        "Pesticide use is a practice that is directly affected by project activities due to its relationship to soil health improvement."
                    }
                }
            },
            new()
            {
                Title = "Emissions from the purchase or requisite equipment to implement practice change(s)",
                Questions = new List<ProjectBaselineGhgSsrQuestionFormModel>
                {
                    new()
                    {
                        // Like several questions below, this one is Immutable with Included left
                        // at its default.
                        Id = 231,
                        Immutable = true,
                        Description = "While some farmers/ranchers may need to switch to alternative equipment to implement project activities, it is assumed that the production " +
                        "emissions associated with equipment manufacture are the same in both the baseline and project scenarios."
                    }
                }
            },
            new()
            {
                Title = "Emissions related to loss of crops (biomass) due to exogenous factors",
                Questions = new List<ProjectBaselineGhgSsrQuestionFormModel>
                {
                    new()
                    {
                        Id = 241,
                        Immutable = true,
                        Description = "It is assumed that any such emissions would be equal under both the baseline and project activities, i.e. they are unaffected by the project " +
                        "activities and are unavoidable."
                    }
                }
            },
            new()
            {
                Title = "CH4 and direct and indirect N2O emissions from practices managing manure from livestock",
                Questions = new List<ProjectBaselineGhgSsrQuestionFormModel>
                {
                    new()
                    {
                        Id = 251,
                        Immutable = true,
                        Description = "Emissions related to the management of manure imported onto a farm are not included in the project boundary. This is consistent with the convention that " +
                        "these emissions are typically attributed to the livestock system where the manure was produced."
                    }
                }
            },
            new()
            {
                Title = "Emissions from the measurement and quantification of the soil carbon and GHG emissions from the project",
                Questions = new List<ProjectBaselineGhgSsrQuestionFormModel>
                {
                    new()
                    {
                        Id = 261,
                        Immutable = true,
                        Description = "Emissions relating to the commissioning, calibration, decommissioning and operations of the MINS units, the collection of GHG data from the project, the production, validation, and " +
                        "verification of the greenhouse gas statements are accounted for in the ZALDETOR Scope 1 and 2 reporting."
                    }
                }
            }
        };

        // A single group with a single question, so its change-history path is always
        // AffectedSources[0].Questions[0].
        AffectedSources = new List<ProjectBaselineGhgSsrBaseQuestionFormModel>
        {
            new()
            {
                Title = "Emissions related to shifting pre-existing productive activities to areas outside of the project boundaries.",
                Questions = new List<ProjectBaselineGhgSsrQuestionFormModel>
                {
                    new()
                    {
                        Id = 311,
                        Included = true,
                        Immutable = true,
                        Description = "The ZALDETOR-SCM addresses leakage from potential yield reductions. Data is collected for each project as part of the baseline scenario and dynamic baselines on crop types, yields and" +
                        " livestock numbers. Other leakage factors may be included should they arise."
                    }
                }
            }
        };

        // Three groups. Only the last question (431) is Immutable without Included being set.
        ControlledSink = new List<ProjectBaselineGhgSsrBaseQuestionFormModel>
        {
            new()
            {
                Title = "CO2 removals via a net change in soil carbon",
                Questions = new List<ProjectBaselineGhgSsrQuestionFormModel>
                {
                    new()
                    {
                        Id = 411,
                        Included = true,
                        Immutable = true,
                        Description = "Soil organic carbon is a major carbon pool controlled by project activities. The overarching goal is to increase the total carbon content of soil (organic/inorganic), " +
                        "which primarily occurs via soil organic carbon under regenerative agriculture practices in the project scenario (i.e. towards net removals). As soil organic carbon increases, biotic activity will " +
                        "increase in response. Increased activity will impact organic and potentially the inorganic carbon present. Ignoring potential reduction of inorganic carbon delivers a possible over-estimation of total " +
                        "sequestered carbon. Both inorganic and organic carbon are included in the MINS measurement process."
                    }
                }
            },
            new()
            {
                Title = "CO2 removals via net change in soil carbon from the use of carbon neutral/beneficial fertilisers and crop residue management",
                Questions = new List<ProjectBaselineGhgSsrQuestionFormModel>
                {
                    new()
                    {
                        Id = 421,
                        Included = true,
                        Immutable = true,
                        Description = "This is a material factor in a project’s ability to increase its sequestration of carbon in soils. The use of organic fertilisers (e.g. farmyard manure) and the " +
                        "management of crop residues are both directly affected by the project activities."
                    }
                }
            },
            new()
            {
                Title = "Woody biomass (aboveground and to depth)",
                Questions = new List<ProjectBaselineGhgSsrQuestionFormModel>
                {
                    new()
                    {
                        // Immutable with Included unset, like the other fixed exclusions in the
                        // catalogue.
                        Id = 431,
                        Immutable = true,
                        Description = "Woody biomass, both aboveground and measured to depth, within field boundaries is excluded but may be included in future versions of the ZALDETOR-SCM where project activities will " +
                        "significantly increase the pool compared to the baseline. Plantation establishment, silvopasture, and intercropping, etc., are recognised components of integrating trees into agriculture production and regenerative agriculture practices however the " +
                        "gain or reductions in above ground biomass from these activities are excluded from this version of the ZALDETOR-SCM."
                    }
                }
            },

        };

        // A single fixed question, again Immutable with Included unset.
        AffectedSink = new List<ProjectBaselineGhgSsrBaseQuestionFormModel>
        {
            new()
            {
                Title = "CO2 removals related to changes in climatic conditions due to exogenous factors",
                Questions = new List<ProjectBaselineGhgSsrQuestionFormModel>
                {
                    new()
                    {
                        Id = 511,
                        Immutable = true,
                        Description = "It is assumed that any such removals would be equal under both the baseline and project activities, i.e. they are unaffected by the project " +
                        "activities and are unavoidable."
                    }
                }
            }
        };
    }

    /// <summary>
    /// Collects change entries between a submitted form and a stored entity, one category at a
    /// time, into a single new list. Neither argument is modified.
    /// </summary>
    public static List<PDRPChangedProperty> GetChangerHistory(string formName, ProjectBaselineGhgSsrFormModel newModel, ProjectBaselineGhgSsr oldModel)
    {
        // Every ProcessDifferences call appends to this one list.
        var messages = new List<PDRPChangedProperty>();

        // The nameof value becomes the path segment, for example "ControlledSources". The five
        // calls run in fixed order, so the entries come grouped by category in that order.
        ProcessDifferences(newModel.ControlledSources, oldModel.ControlledSources, formName, nameof(ControlledSources), messages);
        ProcessDifferences(newModel.RelatedSources, oldModel.RelatedSources, formName, nameof(RelatedSources), messages);
        ProcessDifferences(newModel.AffectedSources, oldModel.AffectedSources, formName, nameof(AffectedSources), messages);
        ProcessDifferences(newModel.ControlledSink, oldModel.ControlledSink, formName, nameof(ControlledSink), messages);
        ProcessDifferences(newModel.AffectedSink, oldModel.AffectedSink, formName, nameof(AffectedSink), messages);

        return messages;
    }

    /// <summary>
    /// Compares one category. The riskName parameter is only the path segment naming the category.
    /// Entries go into the list passed as model.
    /// </summary>
    private static void ProcessDifferences(List<ProjectBaselineGhgSsrBaseQuestionFormModel> newValue,
        List<ProjectBaselineGhgSsrBaseQuestion> oldValue,
        string formName,
        string riskName,
        List<PDRPChangedProperty> model)
    {
        // indexI and indexJ count positions, not Ids. Reordering or inserting catalogue groups
        // shifts every later index, so unchanged answers get compared against the wrong stored
        // question.
        var indexI = 0;
        // Only form entries are walked. Stored groups or questions beyond the form's count are
        // never visited, so their removal is not reported.
        foreach (var ssi in newValue)
        {
            // When storage has fewer groups than the form, the extra group is compared with a
            // newly constructed empty group, so each of its questions is compared with the fields
            // of a new question.
            var dbI = indexI < oldValue.Count ? oldValue[indexI] : new ProjectBaselineGhgSsrBaseQuestion();

            var indexJ = 0;
            // The same positional pairing is applied to questions inside the paired groups.
            foreach (var ssj in ssi.Questions)
            {
                // When a stored group has fewer questions, the extra form question is compared
                // with a newly constructed question.
                var dbJ = indexJ < dbI.Questions.Count ? dbI.Questions[indexJ] : new ProjectBaselineGhgSsrQuestion();
                // Builds a path such as "F.ControlledSources[1].Questions[0].Description" for
                // formName "F", the second group and its first question. Description is compared
                // even though the user cannot edit it, so catalogue text edits also show up here.
                ChangeHistoryCommon.GetChangedProperty(model, ssj.Description, dbJ.Description, $"{formName}.{riskName}[{indexI}].Questions[{indexJ}].Description");
                // Both Included values go through ToString, so the comparison is made on their
                // text forms.
                ChangeHistoryCommon.GetChangedProperty(model, ssj.Included.ToString(), dbJ.Included.ToString(), $"{formName}.{riskName}[{indexI}].Questions[{indexJ}].Included");
                // Justification is passed as it is on both sides, including when either is unset.
                ChangeHistoryCommon.GetChangedProperty(model, ssj.Justification, dbJ.Justification, $"{formName}.{riskName}[{indexI}].Questions[{indexJ}].Justification");
                indexJ++;
            }

            // Advances to the next group, and indexJ restarts at zero for it.
            indexI++;
        }
    }
}
