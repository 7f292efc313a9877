/*
 * Holds UI text constants and inline SVG status icons. It also has helpers that turn enum values
 * into display text and map status strings or indexes to MudBlazor colors and inline CSS styles.
 * The methods keep no state and do not depend on one another.
 */
using MudBlazor;
using System;
using System.ComponentModel;
using System.Reflection;
using Zaldetor.Web.UI.Shared.Model;

namespace Zaldetor.Web.UI.Commons.Client.Helper
{
    public static class ServiceConstant
    {
        public const string SelectElement = "Select Element";
        public const string DetectorEdited = "Detector Edited";
        public const string DropdownMaintenanceSelected = "Select Filter Type";
        /// <summary>
        /// Icon markup is stored as verbatim strings, where doubled quotes stand for one quote.
        /// This one is an interpolated verbatim string with no holes, so it stays a compile-time
        /// constant.
        /// </summary>
        public const string Closed = $@"<svg width=""24"" height=""24"" viewBox=""0 0 30 30"" fill=""none"" xmlns=""http://www.w3.org/2000/svg"">
                                    <circle cx=""14"" cy=""14"" r=""14"" fill=""#00A17E"" fill-opacity=""0.1"" />
                                    <path d=""M19.5844 9.99994L21 11.4156L12 20.4156L7 15.4156L8.41562 13.9999L12 17.5874L19.5844 9.99994Z"" fill=""#00A17E"" />
                                </svg>";

        public const string Waiting = @" <svg width=""24"" height=""24"" viewBox=""0 0 34 34"" fill=""none"">
                            <path class=""svg-pending"" d=""M21.368 6V8.83225C27.5292 9.58938 31.894 15.1838 31.1361 21.339C30.4905 26.4427 26.4766 30.4947 21.368 31.0976V33.9019C29.0871 33.1307 34.701 26.2884 33.929 18.5769C33.2975 11.9169 28.0064 6.65899 21.368 6ZM18.5611 6.04206C15.8243 6.30846 13.2138 7.36004 11.0806 9.12669L13.0875 11.2018C14.6594 9.93991 16.5541 9.12669 18.5611 8.84627V6.04206ZM9.10167 11.1037C7.34685 13.2311 6.26694 15.8331 6 18.5769H8.80694C9.0736 16.5859 9.85954 14.693 11.1086 13.1087L9.10167 11.1037ZM6.01403 21.3811C6.29473 24.1292 7.3754 26.7231 9.1157 28.8543L11.1086 26.8493C9.86927 25.2643 9.07915 23.3757 8.82097 21.3811H6.01403ZM13.0875 28.9104L11.0806 30.8312C13.2065 32.6017 15.8092 33.7042 18.5611 34V31.1958C16.5645 30.9379 14.674 30.1485 13.0875 28.9104Z"" />
                            <path class=""svg-pending"" d=""M17 18.3333V15H23V18.3333L21.2857 20L23 21.6667V25H17V21.6667L18.7143 20L17 18.3333Z"" stroke-width=""2.5"" />
                            <path class=""svg-pending"" d=""M18.5 22.5V23.5H21.5V22.5H18.5Z"" />
                        </svg>";

        /// <summary>
        /// Carries MudBlazor icon class names plus svg-pending-approve, and its paths set no fill,
        /// so its look comes from those stylesheets.
        /// </summary>
        public const string Pending = @"<svg class=""mud-icon-root mud-svg-icon svg-pending-approve mud-icon-size-medium"" focusable=""false"" viewBox=""0 0 24 24"" aria-hidden=""true"">
                                    <path d=""M0 0h24v24H0z"" fill=""none""></path>
                                    <path d=""M12 2C6.48 2 2 6.48 2 12s4.48 10 10 10 10-4.48 10-10S17.52 2 12 2zm1 15h-2v-2h2v2zm0-4h-2V7h2v6z""></path>
                                </svg>";

        /// <summary>
        /// The struct constraint admits non-enum types such as int, so the runtime check below
        /// rejects them with an ArgumentException.
        /// </summary>
        public static string GetDescription<T>(this T enumerationValue) where T : struct
        {
            Type type = enumerationValue.GetType();
            if (!type.IsEnum)
            {
                throw new ArgumentException("EnumerationValue must be of Enum type", "enumerationValue");
            }

            // Looks up the member by the value's name. A combined flags value or an undefined
            // number such as 42 has no single member, so it falls back to ToString, giving "42".
            MemberInfo[] memberInfo = type.GetMember(enumerationValue.ToString() ?? string.Empty);
            if (memberInfo != null && memberInfo.Length > 0)
            {
                // Returns the first DescriptionAttribute text, so a value marked Description("In
                // progress") gives "In progress"; otherwise it returns the plain name.
                object[] attributes = memberInfo[0].GetCustomAttributes(typeof(DescriptionAttribute), false);

                if (attributes != null && attributes.Length > 0)
                {
                    return ((DescriptionAttribute)attributes[0]).Description;
                }
            }

            return enumerationValue.ToString() ?? string.Empty;
        }

        public static string ConvertEnumToString(this Enum eff)
        {
            // Enum.GetName yields null for a value with no defined name, such as an undefined
            // number, and that becomes an empty string rather than the number.
            return Enum.GetName(eff.GetType(), eff) ?? string.Empty;
        }

        public static MudBlazor.Color SetColor(string status)
        {
            // A null or empty status gets the same Secondary color as an unknown one.
            if (string.IsNullOrEmpty(status))
            {
                return Color.Secondary;
            }

            // Matching is exact and case-sensitive, so "InProgress" or "Pending" fall to
            // Secondary. Approved and finished share Success, and inProgress and onboarding share
            // Tertiary.
            MudBlazor.Color colour = status switch
            {
                "inProgress" => MudBlazor.Color.Tertiary,
                "pending" => MudBlazor.Color.Info,
                "preapprove" => MudBlazor.Color.Warning,
                "approved" => MudBlazor.Color.Success,
                "finished" => MudBlazor.Color.Success,
                "rejected" => MudBlazor.Color.Error,
                "onboarding" => MudBlazor.Color.Tertiary,
                _ => MudBlazor.Color.Secondary,
            };
            return colour;
        }

        public static string SetBackgroundColor(int index)
        {
            // Indexes 0 to 10 each get their own background, while negatives and anything above 10
            // share the default. All styles use white text in the same font and size.
            string colour = index switch
            {
                0 => "background-color: #29B6F6; color:#FFFFFF; font-family: Open Sans; font-size: 16px;",
                1 => "background-color: #EF5350; color:#FFFFFF; font-family: Open Sans; font-size: 16px;",
                2 => "background-color: #EC407A; color:#FFFFFF; font-family: Open Sans; font-size: 16px;",
                3 => "background-color: #AB47BC; color:#FFFFFF; font-family: Open Sans; font-size: 16px;",
                4 => "background-color: #7E57C2; color:#FFFFFF; font-family: Open Sans; font-size: 16px;",
                5 => "background-color: #4DD0E1; color:#FFFFFF; font-family: Open Sans; font-size: 16px;",
                6 => "background-color: #4DB6AC; color:#FFFFFF; font-family: Open Sans; font-size: 16px;",
                7 => "background-color: #7986CB; color:#FFFFFF; font-family: Open Sans; font-size: 16px;",
                8 => "background-color: #66BB6A; color:#FFFFFF; font-family: Open Sans; font-size: 16px;",
                9 => "background-color: #8D6E63; color:#FFFFFF; font-family: Open Sans; font-size: 16px;",
                10 => "background-color: #78909C; color:#FFFFFF; font-family: Open Sans; font-size: 16px;",
                _ => "background-color: #43A047; color:#FFFFFF; font-family: Open Sans; font-size: 16px;",
            };

            return colour;
        }
    }
}
