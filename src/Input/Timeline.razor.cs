/*
 * Renders workflow steps from TimelineModel in order, one clickable row each, with a status
 * marker, the step text, an optional count badge, and a connector dash between rows.
 * BuildRenderTree walks the list and asks the small helper methods for CSS classes that depend on
 * each step's Status and IsActive and on the component flags. A click runs OnClick, which moves
 * IsActive from the first active step to the clicked one and raises OnOpenForm with it. The host
 * can push a new list through RefreshList, which swaps the shared list and forces a re-render.
 */
namespace Zaldetor.Web.UI.Commons.Client.Input
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Zaldetor.CosmosDB.Extensions;
    using Zaldetor.Web.UI.Commons.Client.Shared.Misc;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Rendering;
    using Microsoft.JSInterop;
    using MudBlazor;
    #pragma warning disable 1591

    public class Timeline : ComponentBase
    {
        [Inject]
        private IJSRuntime JsRuntime { get; set; }

        /// <summary>
        /// The same list instances are read by the render and changed by OnClick, so IsActive
        /// changes made here are seen by the caller that passed the list.
        /// </summary>
        [Parameter]
        public List<TimelineModel> TimelineModel { get; set; } = new List<TimelineModel>();

        /// <summary>
        /// Raised only after the clicked step has become the active one, so the handler can rely on
        /// the argument's IsActive being true.
        /// </summary>
        [Parameter]
        public EventCallback<TimelineModel> OnOpenForm { get; set; }

        /// <summary>
        /// When false, every click is ignored, even though rows still render with the
        /// cursor-pointer class.
        /// </summary>
        [Parameter]
        public bool IsClickable { get; set; } = true;

        /// <summary>
        /// Only affects DivCss: when false, no step gets the selected-row class, even the active
        /// one.
        /// </summary>
        [Parameter]
        public bool IsShowHover { get; set; } = true;

        /// <summary>
        /// Turns on the left margin prefix from AddClass on the outer timeline div.
        /// </summary>
        [Parameter]
        public bool IsClass { get; set; } = false;

        /// <summary>
        /// When true, clicks are limited to steps whose Status is "approved" or "info"; when false,
        /// any step can be opened.
        /// </summary>
        [Parameter]
        public bool CheckStatusOnClick { get; set; } = false;

        /// <summary>
        /// Joins the counts for the badge, so a list of 3 and 1 shows as "3 | 1".
        /// </summary>
        private string GetGHGCountString(List<int> ghgCounts)
        {
            return string.Join(" | ", ghgCounts);
        }

        /// <summary>
        /// Empty input is ignored and the previous steps stay on screen. A null list makes the LINQ
        /// Count() call throw. StateHasChanged is needed because this is called from outside the
        /// render cycle. A later parent render that passes TimelineModel sets the parameter again.
        /// </summary>
        public void RefreshList(List<TimelineModel> timelineModel)
        {
            if (timelineModel.Count() > 0)
            {
                this.TimelineModel = timelineModel;
                this.StateHasChanged();
            }
        }

        /// <summary>
        /// "approved" wins over everything. An "inProgress" step gets the active colour only while
        /// it is also IsActive. Every other case, including an inactive "inProgress" step, gets the
        /// default colour.
        /// </summary>
        private string SetContentVariant(TimelineModel data)
        {
            if (data.Status == "approved")
            {
                return "mud-primary-text timline-primary-text-hover";
            }
            else if (data.Status == "inProgress" && data.IsActive)
            {
                return "timeline-content-active-color timline-item-hover";
            }
            else
            {
                return "timeline-content-default-color timline-item-hover";
            }
        }

        /// <summary>
        /// The trailing space matters because the result is concatenated directly in front of the
        /// fixed timeline classes.
        /// </summary>
        private string AddClass()
        {
            if (IsClass)
            {
                return "ml-12 ";
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Maps Status to the dot modifier class appended to the marker. Any status not listed,
        /// such as "info", adds no modifier.
        /// </summary>
        private string SetVariant(TimelineModel data)
        {
            var variatntString = string.Empty;
            switch (data.Status)
            {
                case "nonActive":
                    variatntString = "mud-timeline-dot-default";
                    break;
                case "inProgress":
                    variatntString = "mud-timeline-dot-active";
                    break;
                case "pending":
                    variatntString = "mud-timeline-dot-pending";
                    break;
                case "rejected":
                    variatntString = "mud-timeline-dot-rejected";
                    break;
                case "approved":
                    variatntString = "mud-timeline-dot-approved";
                    break;
                default:
                    break;
            }

            return variatntString;
        }

        /// <summary>
        /// The connector drawn below an approved step uses the active style. All other connectors
        /// use the plain one.
        /// </summary>
        private string SetVerticalVariantDash(TimelineModel data)
        {
            if (data.Status == "approved")
            {
                return "custom-vertical-dash-active";
            }
            else
            {
                return "custom-vertical-dash";
            }
        }

        /// <summary>
        /// Highlights the row only when it is the active step and hover highlighting is allowed.
        /// </summary>
        private string DivCss(TimelineModel data)
        {
            if (!data.IsActive || !IsShowHover)
            {
                return string.Empty;
            }
            else
            {
                return "item-selected";
            }
        }

        private async Task OnClick(TimelineModel timelineModel)
        {
            if (IsClickable)
            {
                // Passes when CheckStatusOnClick is false, or when the step is "approved" or
                // "info". For example, with CheckStatusOnClick true, a "pending" step is blocked.
                if (!(CheckStatusOnClick && (timelineModel.Status != "approved" & timelineModel.Status != "info")))
                {
                    // Only the first active step is found and cleared. Any further steps marked
                    // active stay active.
                    var result = TimelineModel.Where(a => a.IsActive == true).FirstOrDefault();
                    // Clicking the already active step, matched by PageTypeName, does nothing, so
                    // its form is not reopened. With no active step, result is null and the
                    // comparison is against null.
                    if (result?.PageTypeName != timelineModel.PageTypeName)
                    {
                        // With a null result, no entry equals it, so the index is -1 and nothing
                        // is cleared.
                        var index = TimelineModel.FindIndex(ind => ind.Equals(result));
                        if (index > -1)
                        {
                            this.TimelineModel[index].IsActive = false;
                        }

                        timelineModel.IsActive = true;
                        await OnOpenForm.InvokeAsync(timelineModel);
                    }

                }

            }

        }

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            // Sequence numbers below are fixed per source position rather than per item, so
            // Blazor's diff matches frames by their place in this method.
            __builder.AddAttribute(1, "class", AddClass() + "mud-timeline mud-timeline-vertical mud-timeline-position-alternate mud-timeline-align-default mud-timeline-modifiers");
            foreach (var data in TimelineModel)
            {
                __builder.OpenElement(2, "div");
                // The attribute value comes from Content, so two steps with the same Content get
                // the same value.
                __builder.AddAttribute(3, "zaldetor-id", data.Content.ConvertToLowerSnakeCase(true));
                // The lambda captures this iteration's data, so each row calls OnClick with its
                // own step.
                __builder.AddAttribute(4, "onclick", new Func<Task>(() => OnClick(data)));
                __builder.AddAttribute(5, "class", DivCss(data) + " align-center pr-0 timline-hover cursor-pointer mud-timeline-item mud-timeline-item-end");
                // Pending steps get their own marker markup below and never use the dot built
                // here.
                if (data.Status != "pending")
                {
                    __builder.OpenElement(6, "div");
                    __builder.AddAttribute(7, "class", "p-l-7 pr-1 mud-timeline-item-divider flex-column nohover pt-0 pb-0");
                    __builder.OpenElement(8, "div");
                    __builder.AddAttribute(9, "class", " mud-timeline-item-dot mud-timeline-dot-size-medium");
                    __builder.OpenElement(10, "div");
                    __builder.AddAttribute(11, "class", "mud-timeline-item-dot-inner mud-timeline-dot-fill " + SetVariant(data));
                    // "nonActive" shows the step number. "inProgress" shows the number, or the
                    // letter i for the step whose Content is "Intro". "rejected" and "info" get
                    // their own icons. "approved" and any other status fall to the default icon.
                    switch (data.Status)
                    {
                        case "nonActive":
                            __builder.OpenElement(12, "p");
                            __builder.AddAttribute(13, "class", "mud-typography mud-typography-body1 timeline-content-default-color");
                            __builder.AddContent(14, data.Index);
                            __builder.CloseElement();
                            break;
                        case "inProgress":
                            if (data.Content == "Intro")
                            {
                                __builder.AddMarkupContent(15, "<p class=\"mud-typography mud-typography-body1 mud-primary-text\">i</p>");
                            }
                            else
                            {
                                __builder.OpenElement(16, "p");
                                __builder.AddAttribute(17, "class", "mud-typography mud-typography-body1 mud-primary-text");
                                __builder.AddContent(18, data.Index);
                                __builder.CloseElement();
                            }
                            break;
                        case "rejected":
                            __builder.AddMarkupContent(19, "<svg class=\"mud-icon-root mud-svg-icon mud-icon-size-medium\" focusable=\"false\" viewBox=\"0 0 24 24\" aria-hidden=\"true\"><path d=\"M0 0h24v24H0z\" fill=\"none\"></path>\r\n                                        <path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"></path></svg>");
                            break;
                        case "info":
                            __builder.AddMarkupContent(20, "<svg class=\"mud-icon-root mud-svg-icon mud-icon-size-medium\" style=\"width: 32px; height: 32px;\" focusable=\"false\" width=\"30\" height=\"30\" viewBox=\"0 0 30 30\" fill=\"none\" xmlns=\"http://www.w3.org/2000/svg\"><circle cx=\"15\" cy=\"14\" r=\"13\" fill=\"#00A17E\" stroke=\"#00A17E\" stroke-width=\"2\"></circle>\r\n                                        <path d=\"M14.2 10H15.8V11.6H14.2V10ZM14.2 13.2H15.8V18H14.2V13.2ZM15 6C10.584 6 7 9.584 7 14C7 18.416 10.584 22 15 22C19.416 22 23 18.416 23 14C23 9.584 19.416 6 15 6ZM15 20.4C11.472 20.4 8.6 17.528 8.6 14C8.6 10.472 11.472 7.6 15 7.6C18.528 7.6 21.4 10.472 21.4 14C21.4 17.528 18.528 20.4 15 20.4Z\" fill=\"white\"></path></svg>");
                            break;
                        default:
                            __builder.AddMarkupContent(21, "<svg class=\"mud-icon-root mud-svg-icon mud-icon-size-medium\" focusable=\"false\" viewBox=\"0 0 24 24\" aria-hidden=\"true\"><path d=\"M0 0h24v24H0z\" fill=\"none\"></path>\r\n                                        <path d=\"M9 16.17L4.83 12l-1.42 1.41L9 19 21 7l-1.41-1.41z\"></path></svg>");
                            break;
                    }

                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.CloseElement();
                }
                else
                {
                    // With IsShowApproveIcon, the pending icon sits in the same dot wrapper as
                    // other states. Otherwise a larger bare icon is drawn without the dot wrapper
                    // or left padding.
                    if(data.IsShowApproveIcon)
                    {
                        __builder.AddMarkupContent(22, "<div class=\"p-l-7 pr-1 mud-timeline-item-divider flex-column nohover pt-0 pb-0\"><div class=\" mud-timeline-item-dot mud-timeline-dot-size-medium\"><div class=\"mud-timeline-item-dot-inner mud-timeline-dot-fill\"><svg class=\"mud-icon-root mud-svg-icon svg-pending-approve mud-icon-size-medium\" focusable=\"false\" viewBox=\"0 0 24 24\" aria-hidden=\"true\"><path d=\"M0 0h24v24H0z\" fill=\"none\"></path>\r\n                                    <path d=\"M12 2C6.48 2 2 6.48 2 12s4.48 10 10 10 10-4.48 10-10S17.52 2 12 2zm1 15h-2v-2h2v2zm0-4h-2V7h2v6z\"></path></svg></div></div></div>");
                    }
                    else
                    {
                        __builder.AddMarkupContent(23, "<div class=\"mud-timeline-item-divider flex-column nohover pt-0 pb-0\"><svg width=\"40\" height=\"40\" viewBox=\"0 0 40 40\" fill=\"none\"><path class=\"svg-pending\" d=\"M21.368 6V8.83225C27.5292 9.58938 31.894 15.1838 31.1361 21.339C30.4905 26.4427 26.4766 30.4947 21.368 31.0976V33.9019C29.0871 33.1307 34.701 26.2884 33.929 18.5769C33.2975 11.9169 28.0064 6.65899 21.368 6ZM18.5611 6.04206C15.8243 6.30846 13.2138 7.36004 11.0806 9.12669L13.0875 11.2018C14.6594 9.93991 16.5541 9.12669 18.5611 8.84627V6.04206ZM9.10167 11.1037C7.34685 13.2311 6.26694 15.8331 6 18.5769H8.80694C9.0736 16.5859 9.85954 14.693 11.1086 13.1087L9.10167 11.1037ZM6.01403 21.3811C6.29473 24.1292 7.3754 26.7231 9.1157 28.8543L11.1086 26.8493C9.86927 25.2643 9.07915 23.3757 8.82097 21.3811H6.01403ZM13.0875 28.9104L11.0806 30.8312C13.2065 32.6017 15.8092 33.7042 18.5611 34V31.1958C16.5645 30.9379 14.674 30.1485 13.0875 28.9104Z\"></path>\r\n                            <path class=\"svg-pending\" d=\"M17 18.3333V15H23V18.3333L21.2857 20L23 21.6667V25H17V21.6667L18.7143 20L17 18.3333Z\" stroke-width=\"2.5\"></path>\r\n                            <path class=\"svg-pending\" d=\"M18.5 22.5V23.5H21.5V22.5H18.5Z\"></path></svg></div>");
                    }
                }

                // With counts shown, the step text is wrapped in a MudBadge anchored centre-right.
                // This branch omits the max-width style and the badge that IsPM controls.
                if (data.IsShowGHGCount)
                {
                    __builder.OpenComponent<MudBlazor.MudBadge>(24);
                    __builder.AddAttribute(25, "Class", "badget-marging");
                    __builder.AddAttribute(26, "Color", Color.Error);
                    __builder.AddAttribute(27, "Origin", Origin.CenterRight);
                    __builder.AddAttribute(28, "Content", (Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<object>(GetGHGCountString(data.GHGCounts))));
                    __builder.AddAttribute(29, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
                    {
                        __builder2.OpenElement(30, "div");
                        __builder2.AddAttribute(31, "class", "mud-timeline-item-content");
                        __builder2.OpenElement(32, "p");
                        __builder2.AddAttribute(33, "class", "mud-typography mud-typography-body1 ml-3 " + SetContentVariant(data));
                        __builder2.AddContent(34, data.Content);
                        __builder2.CloseElement();
                        __builder2.CloseElement();
                    }));
                    __builder.CloseComponent();
                }
                else
                {
                    __builder.OpenElement(35, "div");
                    __builder.AddAttribute(36, "class", "mud-timeline-item-content");
                    __builder.OpenElement(37, "div");
                    __builder.AddAttribute(38, "class", "d-flex flex-row align-center");
                    __builder.OpenElement(39, "p");
                    __builder.AddAttribute(40, "class", "mud-typography mud-typography-body1 ml-3 " + SetContentVariant(data));
                    __builder.AddAttribute(41, "style", "max-width: 89%;");
                    __builder.AddContent(42, data.Content);
                    // The badge is rendered inside the same paragraph, right after the step text.
                    if (data.IsPM == true)
                    {
                        __builder.OpenComponent<PMBadgeComponent>(43);
                        __builder.CloseComponent();
                    }
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.CloseElement();
                }

                // Closes the row div opened at the start of the loop, before any connector is
                // added.
                __builder.CloseElement();
                // Draws a connector after every step except the one sharing the last step's Index.
                // An empty list never reaches this, so Last() is not called on it.
                if (TimelineModel.Last().Index != data.Index)
                {
                    __builder.OpenElement(44, "div");
                    __builder.AddAttribute(45, "class", SetVerticalVariantDash(data));
                    __builder.CloseElement();
                }
            }

            __builder.CloseElement();
        }
    }
}
