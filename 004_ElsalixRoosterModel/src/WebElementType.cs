/*
 * Numbered kinds of page elements; WebPage casts each stored uint webElementTypeID to this enum,
 * or compares it with a member cast to uint, so these numbers must match stored IDs.
 */
namespace Elsalix.Rooster.Model
{
	//################################################################################
	//################################################################################
	public enum WebElementType
	{
		/// <summary>
		/// Numbering starts at 1, so a stored ID of 0, or any ID without a member, matches no case
		/// in WebPage's switches and builds no element.
		/// </summary>
		LevelControl = 1,
		ToggleControl = 2,
		CommandControl = 3,
        SelectorControl = 4,
        Link = 5,
        Label = 6,
        HorizontalSeparator = 7,
        VerticalSeparator = 8,
        Image = 9,
        Title = 10,
        Theme = 11,
        Backround = 12,
        AccessCode = 13,
        Logout = 14,
        ErrorText = 15,
        Login = 16
	}
}
