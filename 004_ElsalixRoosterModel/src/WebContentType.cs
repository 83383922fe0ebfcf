/*
 * Lists kinds of web content; WebPage.setName creates a renamed page's content with the HTML
 * member.
 */
namespace Elsalix.Rooster.Model
{
	//################################################################################
	//################################################################################
	public enum WebContentType
	{
        NONE,
        AC,
		HTML,
		JPEG,
        PNG,
        GIF
    }
}
