/*
 * Renders a checkbox for one herd phase and, while it is checked, a HerdAndFeedView bound to the
 * same LivestockData and HerdSection. The checkbox state lives in the private isPhase flag, which
 * is seeded from the Phase parameter in OnInitialized. ShowsPhase updates that flag and edits the
 * lists on the LivestockData instance passed in. Checking adds a section for the phase if none
 * exists. Unchecking removes the section and its grazing, feed and manure entries.
 */
using System.Linq;
using Zaldetor.Web.UI.Commons.Client.CFT.Models.Livestocks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.CFT.GHG.Livestock
{
    public class HerdAndFeedMainView : ComponentBase
    {
        [Parameter]
        public HerdSectionsFormModel HerdSection { get; set; } = new();

        [Parameter]
        public bool Phase { get; set; }

        /// <summary>
        /// Phase is read only in OnInitialized, so later changes to the Phase parameter do not move
        /// the checkbox.
        /// </summary>
        private bool isPhase = false;

        [Parameter]
        public bool IsEditable { get; set; } = true;

        [Parameter]
        public LivestockDataFormModel LivestockData { get; set; } = new LivestockDataFormModel();

        [Parameter] 
        public string Lable { get; set; } = string.Empty;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudGrid>(0);
            builder.AddAttribute(1, "Justify", Justify.Center);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(gridBuilder =>
            {
                gridBuilder.OpenComponent<MudItem>(3);
                gridBuilder.AddAttribute(4, "lg", 12);
                gridBuilder.AddAttribute(5, "ChildContent", (RenderFragment)(itemBuilder =>
                {
                    itemBuilder.OpenComponent<MudCheckBox<bool>>(6);
                    itemBuilder.AddAttribute(7, "Disabled", !IsEditable);
                    // The checkbox is driven one way from isPhase, and every change goes through
                    // ShowsPhase.
                    itemBuilder.AddAttribute(8, "Value", isPhase);
                    // Because the callback is created with this as receiver, the component
                    // re-renders after ShowsPhase, which shows or hides the inner view.
                    itemBuilder.AddAttribute(9, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => ShowsPhase(value)));
                    itemBuilder.AddAttribute(10, "Color", Color.Primary);
                    itemBuilder.AddAttribute(11, "ChildContent", (RenderFragment)(labelBuilder =>
                    {
                        labelBuilder.AddContent(12, Lable);
                    }));
                    itemBuilder.CloseComponent();
                }));
                gridBuilder.CloseComponent();

                // Sequence numbers 13 to 19 exist only while the phase is checked.
                if (isPhase)
                {
                    gridBuilder.OpenComponent<MudItem>(13);
                    gridBuilder.AddAttribute(14, "lg", 12);
                    gridBuilder.AddAttribute(15, "ChildContent", (RenderFragment)(itemBuilder =>
                    {
                        itemBuilder.OpenComponent<HerdAndFeedView>(16);
                        itemBuilder.AddAttribute(17, "IsEditable", IsEditable);
                        itemBuilder.AddAttribute(18, "LivestockData", LivestockData);
                        itemBuilder.AddAttribute(19, "HerdSection", HerdSection);
                        itemBuilder.CloseComponent();
                    }));
                    gridBuilder.CloseComponent();
                }
            }));
            builder.CloseComponent();
        }

        protected override void OnInitialized()
        {
            // isPhase starts false, so on first initialization Phase is always copied in.
            if (!isPhase)
            {
                isPhase = Phase;
            }
        }

        public void ShowsPhase(bool value)
        {
            isPhase = value;

            if (isPhase)
            {
                // Matching is by phase value, so checking twice never adds a second section for
                // the same phase.
                var isAvailable = LivestockData.herd_sections.Where(p => p.phase == HerdSection.phase).FirstOrDefault();
                if (isAvailable == null)
                {
                    LivestockData.herd_sections.Add(HerdSection);
                }
            }
            else
            {
                // List.Remove does nothing if HerdSection is not in the list.
                LivestockData.herd_sections.Remove(HerdSection);

                // Only the first grazing entry for the phase is removed, while feed and manure
                // lose every matching entry.
                var grazingSection = LivestockData.grazing.Where(p => p.herd_section == HerdSection.phase).FirstOrDefault();
                if (grazingSection != null)
                {
                    LivestockData.grazing.Remove(grazingSection);
                }

                LivestockData.feed_components.RemoveAll(c => c.herd_section == HerdSection.phase);
                LivestockData.manure.RemoveAll(c => c.herd_section == HerdSection.phase);
            }
        }
    }
}
