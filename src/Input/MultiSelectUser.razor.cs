/*
 * Renders a MudBlazor multi-select of users whose items show each option's Text and carry its Key
 * as value. On a selection change, OnSelectedValuesChanged maps the selected keys back to
 * DropdownOptionViewModel entries from UserList, sets the displayed UserName, and hands those
 * entries to the parent through OnUserSelect.
 */
using Zaldetor.Web.UI.Shared.Model;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using static System.Runtime.InteropServices.JavaScript.JSType;

namespace Zaldetor.Web.UI.Commons.Client.Input
{
    public class MultiSelectUser : ComponentBase
    {
        [Parameter]
        public bool ReadOnly { get; set; }
        [Parameter]
        public string UserName { get; set; } = string.Empty;
        [Parameter]
        public EventCallback<IEnumerable<DropdownOptionViewModel>> OnUserSelect { get; set; }
        [Parameter]
        public string Label { get; set; } = string.Empty;
        [Parameter]
        public string Placeholder { get; set; } = "Owner";
        [Parameter]
        public List<DropdownOptionViewModel> UserList { get; set; } = new List<DropdownOptionViewModel>();

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudSelect<string>>(0);
            builder.AddAttribute(1, "Variant", Variant.Text);
            builder.AddAttribute(2, "ReadOnly", ReadOnly);
            builder.AddAttribute(3, "Placeholder", Placeholder);
            builder.AddAttribute(4, "MultiSelection", true);
            builder.AddAttribute(5, "SelectAll", true);
            builder.AddAttribute(6, "SelectAllText", "All");
            builder.AddAttribute(7, "Label", Label);
            builder.AddAttribute(8, "SelectedValuesChanged", EventCallback.Factory.Create<IEnumerable<string>>(this, OnSelectedValuesChanged));
            builder.AddAttribute(9, "Text", UserName);
            builder.AddAttribute(10, "TextChanged", EventCallback.Factory.Create<string>(this, value => UserName = value));
            builder.AddAttribute(11, "ChildContent", (RenderFragment)(listBuilder =>
            {
                // Items follow UserList order, and the list starts empty, so no items render until
                // the parent supplies it.
                foreach (var option in UserList)
                {
                    listBuilder.OpenComponent<MudSelectItem<string>>(12);
                    listBuilder.AddAttribute(13, "Value", option.Key);
                    listBuilder.AddAttribute(14, "ChildContent", (RenderFragment)(itemBuilder =>
                    {
                        itemBuilder.AddContent(15, option.Text);
                    }));
                    listBuilder.CloseComponent();
                }
            }));
            builder.CloseComponent();
        }

        private async Task OnSelectedValuesChanged(IEnumerable<string> values)
        {
            List<DropdownOptionViewModel> UserDetails = new  List<DropdownOptionViewModel>();
            // No selection, or as many selected keys as UserList has entries, counts as all users.
            // The parent then receives UserList itself rather than a filtered list, and the text
            // shows All.
            if (values.Count() == 0 || values.Count() == UserList.Count())
            {
                UserDetails = UserList;
                UserName = "All";
            }
           else
            {
                // Keys are looked up in selection order, and every UserList entry with a matching
                // Key is added. For example, keys c then a over entries a=Ann and c=Cy give [Cy,
                // Ann] and the text "Cy, Ann".
                foreach (var user in values)
                {
                    UserDetails.AddRange(UserList.Where(x => x.Key == user));
                }
                
                UserName = string.Join(", ", UserDetails.Select(x => x.Text))?? "";
            }
            await OnUserSelect.InvokeAsync(UserDetails);
        }
    }
}
