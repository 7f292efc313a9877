namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model;

/// <summary>Whether a panel's Save and Cancel buttons are enabled.</summary>
public record SaveCancelButtons(bool Cancel, bool Save);
