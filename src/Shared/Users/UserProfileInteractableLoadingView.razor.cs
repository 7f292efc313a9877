/*
 * Draws a placeholder card of MudSkeleton bars that stands in while a user profile loads. It has
 * one full-width tall bar, then a shorter bar at 30% width. Two rows follow, each holding a bar at
 * 75% and one at 15% of the width. Skeleton wraps a single MudSkeleton in a RenderFragment, so
 * each bar is added with only its width and height.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.Shared.Users;

public class UserProfileInteractableLoadingView : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudPaper>(0);
        // Unlike the flat outer card in the profile view, this paper is raised, so the placeholder
        // reads as its own block.
        builder.AddAttribute(1, "Elevation", 3);
        builder.AddAttribute(2, "style", "padding: 8px");
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(paper =>
        {
            paper.OpenElement(0, "div");
            paper.AddAttribute(1, "style", "margin: 8px;");
            paper.AddContent(2, Skeleton("100%", "60px;"));
            paper.CloseElement();

            paper.OpenElement(3, "div");
            paper.AddAttribute(4, "style", "margin: 8px;");
            paper.AddContent(5, Skeleton("30%", "30px;"));
            paper.CloseElement();

            paper.OpenElement(6, "div");
            paper.AddAttribute(7, "class", "center-content-vertical spread-content");
            paper.AddAttribute(8, "style", "margin: 8px");
            paper.AddContent(9, Skeleton("75%", "40px;"));
            paper.AddContent(10, Skeleton("15%", "40px"));
            paper.CloseElement();

            paper.OpenElement(11, "div");
            paper.AddAttribute(12, "class", "center-content-vertical spread-content");
            paper.AddAttribute(13, "style", "margin: 8px");
            paper.AddContent(14, Skeleton("75%", "40px;"));
            paper.AddContent(15, Skeleton("15%", "40px"));
            paper.CloseElement();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Each call returns a new fragment, and AddContent places it in its own region, which is why
    /// every fragment's sequence numbers can start at 0 without clashing with the parent's.
    /// </summary>
    private static RenderFragment Skeleton(string width, string height) => builder =>
    {
        builder.OpenComponent<MudSkeleton>(0);
        builder.AddAttribute(1, "Width", width);
        builder.AddAttribute(2, "Height", height);
        builder.CloseComponent();
    };
}
