/// <summary>
/// An empty user control class with no behaviour of its own.
/// </summary>
public class UserControls_PopupHeader : System.Web.UI.UserControl
{
}
