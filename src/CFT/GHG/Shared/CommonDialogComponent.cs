/*
 * Supplies help pop-ups for greenhouse-gas data-entry forms. A Blazor base component's OpenDialog
 * method shows a MudBlazor CommonDialog holding a given text, and nested static classes hold
 * constant help strings grouped by beef, crop and dairy topics. A component calls OpenDialog with
 * one of these constants. The text travels as the dialog parameter named ContentText, and the
 * injected dialog service renders it. The only state is that injected service, which Blazor
 * assigns when it creates the component, so OpenDialog depends on the instance having been built
 * by the renderer.
 */
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.CFT.GHG.Shared;

/// <summary>
/// Inherits ComponentBase so Blazor property injection applies; components that inherit it get
/// OpenDialog and the text classes without declaring their own dialog service.
/// </summary>
public class CommonDialogComponent : ComponentBase
{
	/// <summary>
	/// Blazor assigns this when it creates the component. The nullable type only affects compiler
	/// warnings: on an instance built with new, the property stays null and OpenDialog throws a
	/// NullReferenceException.
	/// </summary>
	[Inject]
	protected IDialogService? DialogService { get; set; }

	/// <summary>
	/// Shows the text in a narrow closable dialog and returns at once. The dialog reference
	/// returned by Show is discarded, so callers cannot wait for or read the dialog's result. Any
	/// string works, not only the constants below.
	/// </summary>
	public void OpenDialog(string text)
	{
		// Parameters are matched by name. For the text to reach the dialog, the key added on the
		// next line must equal the name of a parameter property on CommonDialog.
		var parameters = new DialogParameters();
		parameters.Add("ContentText", text);
		// CloseButton gives the user a close control. MaxWidth.ExtraSmall caps the dialog at
		// MudBlazor's smallest width setting, keeping even the long help texts in a narrow box.
		var options = new DialogOptions { CloseButton = true, MaxWidth = MaxWidth.ExtraSmall };
		// Passes an empty title, so ContentText carries all the words. The null-forgiving operator
		// assumes injection has already happened.
		DialogService!.Show<CommonDialog>("", parameters, options);
	}

	/// <summary>
	/// Help texts for beef herd forms. Every member is const, so the compiler copies each value
	/// into any assembly that uses it. After changing a text, those callers must be rebuilt, not
	/// just this one.
	/// </summary>
	public static class BeefContentTextes
	{
		/// <summary>
		/// Raw line breaks inside the verbatim string separate its paragraphs; none of the texts in
		/// this class carry markup tags, unlike several crop and dairy texts.
		/// </summary>
		public const string BeefProduction =
			@"Choose a relevant start date for your 12 month reference period (the end date will be set automatically). To calculate a complete beef footprint you will need data on your herd management for the entire reference period.

Note that if you have more than one breed you will need to select the most representative breed and adjust the default live weights to reflect your herd averages.";

		/// <summary>
		/// Same words as DairyContentTextes.WeightUnit; they are separate constants, so editing one
		/// leaves the other unchanged.
		/// </summary>
		public const string LiveWeightUnit =
			@"Changing the selected unit will not convert data already entered";
		/// <summary>
		/// A doubled quote inside a verbatim string yields one quote character, so the shown text
		/// puts ordinary quotes around Performance.
		/// </summary>
		public const string HerdCharacteristics =
			@"These optional properties do not affect emissions calculations, and are only used for indicators on the ""Performance"" tab of results.";
		public const string CalvingRate =
			@"Defined as the number of cows that calve divided by the number of cows mated, usually pertaining to the herd and not the number of matings for an individual (could be expressed as percentage or fraction).";
		public const string ReplacementRate =
			@"The number of animals required to replace animals that have left the herd during a defined period (usually 12 months) expressed as a percentage of the average herd size during the same period.";
		/// <summary>
		/// One of three versions of this fertilisation note. This one uses plain line breaks,
		/// ContentTextes.FertiliserInputs adds bold tags, and
		/// DairyContentTextes.GrasslandFertilisation fits on one line with br tags. A wording
		/// change has to be made in each.
		/// </summary>
		public const string GrasslandFertilisation =
			@"Enter data on fertiliser application rate per unit of area.
Note1: You can enter inputs by 'fertiliser weight' or by 'units' of the active ingredient, such as units of N (nitrogen).

Note2: If there are multiple applications of a unique product in a single month you can aggregate to a single ""Fertiliser application"". But please create a new ""Fertilizer Application"" for each month that a product is applied and use the midpoint of the month as the date of application.

Results will be more accurate if each unique application of a product is recorded separately.";
		public const string GrasslandArea =
			@"Grazing area and/or grazing and harvested grass area";
		/// <summary>
		/// Same words as ContentTextes.ApplicationRate, kept as an independent constant.
		/// </summary>
		public const string RateMeasure =
			@"Enter the rate per unit area. If you apply a variable rate, take the average for the whole field in your assessment.";
		/// <summary>
		/// Same words as ContentTextes.ManufacturedIn, kept as an independent constant.
		/// </summary>
		public const string SourceRegion =
			@"Choose the manufacturing region of the fertiliser you are applying. The year relates to when the emissions factor was updated.";
		/// <summary>
		/// Shares its name and words with ContentTextes.DateApplication. Being in different nested
		/// classes, the two do not clash, and callers choose one by its class prefix.
		/// </summary>
		public const string DateApplication =
			@"This is optional for tropical or boreal regions.

For temperate regions this will be used in the calculation for N2O emission. Recording the date will make the results more accurate. Unknown can be selected but should be avoided if possible.";
		public const string DMAnimal =
			@"Enter dry matter (DM) intake per animal per day averaged throughout the whole year.";
		/// <summary>
		/// The line break after the comma is part of the string, so the sentence appears split in
		/// two wherever line breaks are preserved.
		/// </summary>
		public const string AdditiveDoseUnit =
			@"Note there are dosages below which no impact is seen or above which no additional impact is seen,
these vary per feed additive.";
		public const string Manure =
			@"Choose a the bedding type (or types) used for your herd.
Click on the '+ add bedding management’ button to add more options.";
		/// <summary>
		/// The default weight gain figure is only text for the user. Nothing in this file reads it
		/// as a number, so it stays as written unless the string itself is edited.
		/// </summary>
		public const string CullCow =
			@"All cull cows sold/sent to slaughter within the reference period. Record ‘On-farm animals’ from the point at which cull cows are selected (e.g. after pregnancy check).
Default weight gain: 0.56366900";
		/// <summary>
		/// Identical to FeederHeiferLight; the steer and heifer light categories share one wording
		/// held in two constants.
		/// </summary>
		public const string FeederSteerLight =
			@"Include calf-fed, backgrounders with target daily gain ~2.2lbs. Record all recently weaned calves that are sold in this category.
Default weight gain: 0.98000000";
		public const string FeederHeiferLight =
			@"Include calf-fed, backgrounders with target daily gain ~2.2lbs. Record all recently weaned calves that are sold in this category.
Default weight gain: 0.98000000";
		/// <summary>
		/// Identical to FeederSteerHeavy, held as a separate constant.
		/// </summary>
		public const string FeederHeiferHeavy =
			@"Include yearling-fed and all feeders on feedlot finishing diets <100 days. Target daily gain ~3lbs.
Default weight gain: 1.37000000";
		public const string FeederSteerHeavy =
			@"Include yearling-fed and all feeders on feedlot finishing diets <100 days. Target daily gain ~3lbs.
Default weight gain: 1.37000000";
		public const string ReplacementHeifers =
			@"Record ‘On-farm animals’ from the point at whichreplacements are selected until they become pregnant. Target daily gain ~1.5lbs.
Default weight gain: 0.67000000";
		public const string Cow =
			@"Include all herd cows that are pregnant or who have calved previously.
Default weight gain: 0.05642600";
		public const string HerdBull =
			@"Default weight gain: 0.11285200";
		/// <summary>
		/// The 0 to 365 range is advice to the user; this class holds text only and enforces no
		/// limit.
		/// </summary>
		public const string Days =
			@"Number of days during reference year that animals in this category are grazing (between 0 and 365)";
		public const string Hours =
			@"Average number of hours grazing per day during the reference period";
		public const string GrazingType =
			@"Grazing type information is needed for the energy requirement calculation. Confined pasture refers to grazing where animals are confined in areas with sufficient forage requiring modest energy expense to acquire feed. Rangeland / rough grazingrefers to animals grazing in open range land or hilly terrain and expend";
		public const string GrazingQuality =
			@"Grazing quality information is required for the digestibility of grass, high quality refers to grass from good pastures (generally fertilized), low quality refers to grass from rangelands (mostly unfertilized)";
	}

	/// <summary>
	/// Help texts for crop assessment forms. Several entries repeat beef entries word for word
	/// under other names, and some embed bold tags rather than plain text.
	/// </summary>
	public static class ContentTextes
	{
		/// <summary>
		/// A verbatim string keeps every character between its quotes, so this text begins with a
		/// line break and includes the source indentation. Reindenting these lines changes what the
		/// user sees.
		/// </summary>
		public const string CropDetails =
		@"
        Enter information for the crop and field you are assessing. Choose the boundaries of your assessment carefully:

        Firstly, the start and end date of your assessment should be chosen to include all inputs and activities in the preparation as well as the sowing / planting / growing / harvesting of your crop, and also in the post harvest phase.

        Secondly, your assessment should be of a single crop type and single crop cycle, and of a discrete field or managed unit.

        Finally, it is your choice where you start and end your assessment in the chain. For example, most assessments include transport of incoming goods and stop at 'farm gate', but you may wish to also include transport of final product to your customer, and any off farm storage or processing.

        You should make User notes in the assessment as you go; ensure you keep consistency between multiple assessments; and consider disclosing this information if you are sharing your assessment. For more information, see the online User Guide and Data Input Guide.
        ";


		public const string CropResidueManagement =
		@"Crop residues in this section are the plant dry matter which is not used as a product - e.g. straw, stalks, leaf litter etc. If unknown, a default is estimated based on crop type and yield. Dry matter content of crop residues varies by species; for example - it can be around 90% for cereals and beans, but between 10 and 20 % for many fruits/vegetables. For tree crops, we currently have no estimate - please provide your own data in this case.";
		public const string Cropname =
		@"If your specific crop is not listed, choose the most similar crop. This will not reduce the accuracy of the assessment, but means that no default value for crop residue will be pre-populated.";
		public const string Croparea =
		@"You should include buffer strips, field margins and hedgerows within the 'Crop area'.";
		public const string CropTotalharvested =
		@"Total harvested crop from the ‘Crop area’ above. This is before on-farm drying, grading, sorting or any other losses.";
		public const string FarmGateReadyAmount =
		@"Marketable crop after on-farm drying, sorting and cleaning or grading. 
The impact from your assessment will be allocated between this net yield value and any co-products.";
		public const string Coproduct =
		@"Co-products are secondary products produced alongside a primary crop, either by choice (co-cropping) or as a direct result (like straw).";
		public const string Coproducts =
		@"By adding any co-products, and their value relative to the net primary crop, you will share the impacts from your assessment between the primary crop and its co-products.";
		public const string CoproductType =
		@"For example 'straw', or 'sugar beet pulp'";
		/// <summary>
		/// The worked figure follows from co-product value over primary crop value: 100 divided by
		/// 1000 is 0.1, entered as 10%.
		/// </summary>
		public const string CoproductValue =
		@"Enter value for co-product as a % relative to primary crop. For example, if Grain $1000, Straw $100, enter 10%.";
		public const string Inputs =
		@"Data entered here affect the greenhouse gas emissions from 'fertiliser production', 'crop protection products' and 'nitrous oxide (N20) emissions from soil'.";
		/// <summary>
		/// The bold tags render as formatting only if the dialog treats ContentText as HTML;
		/// otherwise they appear literally as angle-bracket text.
		/// </summary>
		public const string FertiliserInputs =
		@"Enter data on fertiliser application rate per unit of area.
<b>Note1:</b> You can enter inputs by 'fertiliser weight' or by 'units' of the active ingredient, such as units of N (nitrogen).

<b>Note2:</b> If there are multiple applications of a unique product in a single month you can aggregate to a single ""Fertiliser application"". But please create a new ""Fertilizer Application"" for each month that a product is applied and use the midpoint of the month as the date of application.

Results will be more accurate if each unique application of a product is recorded separately.";
		/// <summary>
		/// The rule that the components must sum to the %N value is stated to the user only; no
		/// check of it exists in this class.
		/// </summary>
		public const string N =
		@"Sum of components must equal value entered in '%N' above.";
		public const string ManufacturedIn =
		@"Choose the manufacturing region of the fertiliser you are applying. The year relates to when the emissions factor was updated.";
		public const string ApplicationRate =
		@"Enter the rate per unit area. If you apply a variable rate, take the average for the whole field in your assessment.";
		/// <summary>
		/// The example converts product weight to active element by the stated concentration: 100
		/// kg/ha × 46% = 46 kg/ha of N.
		/// </summary>
		public const string FertiliserWeight =
		@"Specify either the weight of whole fertiliser product, or only the weight of the active element (e.g. units of P205, K20, or N).
For example: 100 kg/ha of Urea (46% N) product could also be entered as 46 kg/ha of N.";
		public const string ApplicationMethod =
		@"If your application method is not shown, please choose the one that is most similar. This will not have an impact on your emissions result but may be used in future updates to the tool.";
		public const string DateApplication =
		@"This is optional for tropical or boreal regions.

For temperate regions this will be used in the calculation for N2O emission. Recording the date will make the results more accurate. Unknown can be selected but should be avoided if possible.";
		public const string CropProtection =
		@"Fewer options are available for crop protection inputs compared to fertilisers because less environmental data is available, so average emission factor values are used. Crop protection inputs generally contribute a lower proportion of emissions than fertilisers.";
		public const string ActiveIngredient =
		@"Concentration of the active ingredient";
		/// <summary>
		/// Word for word the same as WaterUse. Both constants must be edited to keep them matching.
		/// The allocation example halves 1000 kWh to 500 kWh because the crop took half the land
		/// and used energy about equally.
		/// </summary>
		public const string FueEnergyWater =
		@"*** Please ensure that irrigation energy is not double counted in section 4 and 5 ***
Be sure the energy use corresponds to the number of acres or hectares input in the ""growing area"". If your growing are is one hectare, input the energy per hectare per year. If your growing area is the whole farm, input the energy used on the whole farm per year.

Possible energy sources are electricity, gas, wood and fuels. This includes energy used on site for such things as irrigation, lighting, ventilation and the like but should also include energy used by contractors.

Excluded is energy used for transport off-farm. This transport energy is included in the ""Transport"" section.

If it is difficult to determine the energy used by the single product you are evaluating (relative to the other products you also grow), use the machinery emission calculator, ask an advisor or estimate the energy use of this product relative to others based on land area, volume or economic value. Please use the ""comments"" section to explain your allocation approach. For example you might write, ""My total on-farm electricity use was 1000 kWh. This crop accounted for half of my land area this year and both crops utilized energy about equally so this crop used about 500 kWh per year for the acres included in this evaluation.""";
		/// <summary>
		/// Doubled quotes inside the verbatim string show as single quote characters around the
		/// section name.
		/// </summary>
		public const string DirectEnergyUse =
		@"Input here all energy used for out of field processing e.g. storage/drying/cooling/ventilation AND total for any field operations where you know actual energy used. For field operations you don't know energy used, or not included above, add the individual operations in the, ""Field operations energy use,"" section";
		public const string EnergyUsed =
		@"Data is for energy use over the entire field NOT per hectare (or per acre).";
		public const string EnergyCategory =
		@"Select whether this refers to energy used for field operations, or for processing.
If you do not have actual data for fuel used for all of your field operations, then you can add them as individual estimates in each of the sections below.";
		public const string FieldOperationsEnergyUse =
		@"If data on actual fuel used for field operations is not available, then use this section to generate average estimates of energy used for particular types of field operations.";
		public const string NumberOperations =
		@"Number of times field operation completed during the growing cycle for this crop.";
		public const string WasteWaterEmissions =
		@"Waste water includes run off from land, livestock, waste management (such as slurry), and any cleaning, washing or processing within the scope of your assessment.";
		/// <summary>
		/// Columns are separated by tab characters and rows by line breaks, so the table lines up
		/// only where both are preserved. The string also ends with a line break.
		/// </summary>
		public const string OxygenDemand =
		@"If unknown, the following IPCC defaults for chemical oxygen demand may be useful:

Process	COD
Alcohol refining	7000 mg/L
Beer & Malt	2900 mg/L
Coffee	9000 mg/L
Dairy products	2700 mg/L
Fish processing	2500 mg/L
Sugar refining	3200 mg/L
Wine & vinegar	1500 mg/L
";
		/// <summary>
		/// Same text as FueEnergyWater, including the energy guidance; the two are independent
		/// copies.
		/// </summary>
		public const string WaterUse =
		@"*** Please ensure that irrigation energy is not double counted in section 4 and 5 ***
Be sure the energy use corresponds to the number of acres or hectares input in the ""growing area"". If your growing are is one hectare, input the energy per hectare per year. If your growing area is the whole farm, input the energy used on the whole farm per year.

Possible energy sources are electricity, gas, wood and fuels. This includes energy used on site for such things as irrigation, lighting, ventilation and the like but should also include energy used by contractors.

Excluded is energy used for transport off-farm. This transport energy is included in the ""Transport"" section.

If it is difficult to determine the energy used by the single product you are evaluating (relative to the other products you also grow), use the machinery emission calculator, ask an advisor or estimate the energy use of this product relative to others based on land area, volume or economic value. Please use the ""comments"" section to explain your allocation approach. For example you might write, ""My total on-farm electricity use was 1000 kWh. This crop accounted for half of my land area this year and both crops utilized energy about equally so this crop used about 500 kWh per year for the acres included in this evaluation.""";
		public const string PumpingDepth =
		@"Depth of the water table";
		public const string CarbonChangesSequestration =
		@"This page deals with carbon stored by or released from your soil and above ground biomass due to recent changes in management practices. These include land-use change, tillage changes or changing cover crop practices. They can affect net carbon capture or release, impacting emissions. They can also drive cumulative carbon stock. (The effects can be seen in the results section under 'carbon stock changes')";
		public const string CropCarbonChanges =
		@"In Crop carbon changes";
		public const string PriorYear =
		@"Please enter the year in which these management practice or land use changes occured.";
		/// <summary>
		/// The percentage always describes the newer state of each change, and the state before the
		/// oldest change counts as 100% of the field. For example, with one change applied to 40%,
		/// the earlier state covers the whole field.
		/// </summary>
		public const string PriorAllocation =
		@"Please enter a % proportion of your field that the changes apply to.

A % land use change will always be applied to the newest state e.g. in your most recent change the % is that of the current land usage.
In the oldest change, the % applies to the most recent state of the change and the prior state will always be 100% of the field in the assessment.";
		public const string PriorLanduse =
		@"Culivated: Represents area that has been converted from native conditions and continuously
managed for predominantly annual crops over 50 yrs.

Paddy: Long-term (> 20 year) annual cropping of wetlands (paddy rice). Can include double-cropping with non-flooded crops.

Perennial: Long-term perennial tree crops such as fruit and nut trees, coffee and cacao.

Set - aside: Represents temporary set aside of annually cropland (e.g., conservation reserves) or other idle cropland that has been revegetated with perennial grasses.

Native: non-degraded, unimproved lands under native vegetation i.e. forest or grassland";
		public const string PriorTillage =
		@"Full: Substantial soil disturbance with full inversion and/or frequent (within year) tillage operations. At planting time, little (e.g., <30%) of the surface is covered by residues.

Reduced: Primary and/or secondary tillage but with reduced soil disturbance (usually shallow
and without full soil inversion). Normally leaves surface with >30% coverage by residues at planting.

No-till: Direct seeding without primary tillage, with only minimal soil disturbance in the
seeding zone. Herbicides are typically used for weed control.";
		public const string PriorCarbon =
		@"Low: Low residue return occurs when there is removal of residues (via collection or
burning), frequent bare-fallowing, production of crops yielding low residues (e.g.,
vegetables, tobacco, cotton), no mineral fertilization or N-fixing crops.

Medium: Representative for annual cropping with cereals where all crop residues are returned to the field. If residues are removed then supplemental organic matter (e.g., manure) is added. Also requires mineral fertilization or N-fixing crop in rotation.

High without manure: Represents significantly greater crop residue inputs over medium C input cropping systems due to additional practices, such as production of high residue yielding crops, use of green manures, cover crops, improved vegetated fallows, irrigation, frequent use of perennial grasses in annual crop rotations, but without manure applied (see below).

High with manure: Represents significantly higher C input over medium C input cropping systems due to an additional practice of regular addition of animal manure.

Slurry is ‘high without manure’, but if the user is applying enough slurry and there’s a significant Carbon input, then they can change it to ‘high with manure’. See tech description (section 2.9) for more details";
		public const string Transport =
		@"Examples of inbound transport include fertiliser, pesticides, and seeds moved from the point of purchase to your growing area. Include transport even if you do not own or operate the vehicles.

You should decide up to which point you include outbound transportation. If your assessment is to 'farm gate' only, then outbound transportation of goods can be excluded. Generally, good practice includes outbound transportation of crop and co-products to the next destination, such as 'to elevator/processor' or 'to point of sale'.

Beware double counting. If you have added fuel data for goods transportation on the previous tab, do not enter transport data here.";
		/// <summary>
		/// The combining example multiplies load by trips, 2 tonnes × 5 = 10 tonnes, while the 20
		/// km distance is entered once rather than summed.
		/// </summary>
		public const string Transports =
		@"Transport data can be entered for every journey, or multiple journeys can be combined if preferred. For example, if 2 tonnes of fertiliser are transported 20km by heavy goods vehicle five times, you can enter: HGV, 10 tonnes, 20km.";
		/// <summary>
		/// Line breaks put one vehicle class on each line.
		/// </summary>
		public const string Mode =
		@"Heavy Goods Vehicle (HGV): loads greater than 3.5 tonnes/3.9 US tons
Light Goods Vehicle (LGV): loads less than 3.5 tonnes/3.9 US tons
CNG or LPG: compressed natural gas or liquid petroleum gas";
		public const string Weight =
		@"Enter the weight of your input / crop transported. Do not include the weight of the vehicle.";
		/// <summary>
		/// Consistent with Transports: distance is per load, so 100 tonnes moved 7 km over several
		/// trips is entered as 7 km, not 7 km times the trip count.
		/// </summary>
		public const string Distance =
		@"Enter the distance from point A to point B for the entire load. Do not add up km from multiple trips.
For example, for 100 tonnes of wheat moved 7km from the field to storage, even if multiple journeys are required only enter “7km” for distance.";

	}
/// <summary>
/// Nested inside CommonDialogComponent despite its indentation, since the outer class's closing
/// brace comes after it. From outside, refer to it as CommonDialogComponent.DairyContentTextes.
/// </summary>
public static class DairyContentTextes
{
	/// <summary>
	/// Uses br tags instead of raw line breaks, so the whole text sits on one source line. Its
	/// averaging examples work out as (12 + 8) / 2 = 10 cows, and 100 calves present 6 of 12 months
	/// giving 100 × 6 / 12 = 50.
	/// </summary>
	public const string Herd =
	@"Counting the average number of animals, by category, for the year can be complicated. There are two approaches you can use, but we recommend NOT to use the snapshot approach if animal numbers vary significantly across the year.<br /><br />(1) Snapshot (only dairy): Estimate the number of each animal category at a point in time, usually in the middle of the reference period.<br />(2) Take the average of your opening and closing stock numbers, by category, for the reference period. For example, if you started the year with 12 milk cows and closed the year with 8, then assume your average is 10 (round up numbers if needed). Another more accurate approach is to estimate the average number of animals present at the end of each month, and then average these numbers for the whole reference period. E.g. if in one year you had a monthly average of 100 calves that stay on-farm for 6 months, assume your annual average is 50.";
	/// <summary>
	/// Same words as BeefContentTextes.LiveWeightUnit, held as an independent constant.
	/// </summary>
	public const string WeightUnit =
	@"Changing the selected unit will not convert data already entered";
	/// <summary>
	/// Third version of the fertilisation note, using br tags where the beef version uses raw line
	/// breaks; keep its wording in step with the other two by hand.
	/// </summary>
	public const string GrasslandFertilisation =
@"Enter data on fertiliser application rate per unit of area.<br />Note1: You can enter inputs by 'fertiliser weight' or by 'units' of the active ingredient, such as units of N (nitrogen).<br />Note2: If there are multiple applications of a unique product in a single month you can aggregate to a single ""Fertiliser application"". But please create a new ""Fertilizer Application"" for each month that a product is applied and use the midpoint of the month as the date of application.<br />Results will be more accurate if each unique application of a product is recorded separately.";
}
}
