/*
 * Builds the HTML text of one control page and the text of an access list for the pages a
 * configured host serves. GeneratePageContent writes a fixed head and then walks the page's
 * elements once, filling three builders in parallel: setup calls that run inside a ready handler,
 * the list of control ids handed to the communication script, and one absolutely positioned
 * placeholder div per element. It then joins the builders in a fixed order so that the setup calls
 * land inside the handler opened by the head and the divs land inside the body. Each setup call
 * and its div share a prefix and number, such as 'C-3' and "C-3-parent". GenerateACLContent emits
 * page-to-code lines, then one code-to-page line for each user who has a page the host serves. The
 * small convert helpers map enum values to the uppercase tokens the client script receives and
 * return an empty string for any unmapped value.
 */
using System;
using System.Xml.XPath;
using System.Text;
using System.Diagnostics;

using ElsalixFrame.Communication;
using ElsalixFrame.Device;
using ElsalixFrame.FrameTypes;
using ElsalixFrame.Messages;
using ElsalixFrame.Objects;
using Elsalix.Rooster.Utility;
using Elsalix.Rooster.View;

namespace Elsalix.Rooster.Model
{
	/// <summary>
	/// This class provides functionality to generate web page content.
	/// </summary>
	internal class PageContent
	{
		/// <summary>
		/// Written in place of a color argument whenever an element's UseTheme flag is set, so each
		/// color argument of a setup call is either this marker or the element's own color string.
		/// </summary>
		static string useThemeColor = "USETHEME";
		
		/// <summary>
		/// This method generates web page content for the specified page.
		/// </summary>
		/// <param name='page'>
		/// ControlPage
		/// </param>
		internal static string GeneratePageContent(ControlPage page)
		{
			// Holds the head up to and including the opening of the ready handler; the handler and
			// the script tag are left open here and closed by the esc builder further down.
			StringBuilder std = new StringBuilder();
			#region std - standard top

			std.AppendLine("<!DOCTYPE html>");
			std.AppendLine("<html>");
			std.AppendLine("<head>");

			std.Append("<title>");
			// The title tag uses Title.Name, while link buttons further down show the target
			// page's Title.Text.
			std.Append(page.Title.Name);
			std.AppendLine("</title>");

			// The inline script below calls Brwsr, Style and Comm and uses $ and $.winFocus, so
			// these files are all included ahead of it in the head.
			std.AppendLine("<link rel=\"icon\" type=\"image/png\" href=\"/static/favicon.png\">");
			std.AppendLine("<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" />");
			std.AppendLine("<meta name=\"viewport\" content=\"width=device-width\">");

			std.AppendLine("<link rel=\"stylesheet\" type=\"text/css\" href=\"/static/control-style.css\" />");
			std.AppendLine("<script type=\"text/javascript\" src=\"/static/brwsr-test.js\"></script>");
			std.AppendLine("<script type=\"text/javascript\" src=\"/static/jquery-1.10.1.js\"></script>");
			std.AppendLine("<script type=\"text/javascript\" src=\"/static/jquery-winfocus.js\"></script>");
			std.AppendLine("<script type=\"text/javascript\" src=\"/static/socket.io.js\"></script>");
			std.AppendLine("<script type=\"text/javascript\" src=\"/static/control-comm.js\"></script>");
			std.AppendLine("<script type=\"text/javascript\" src=\"/static/dragdealer.js\"></script>");
			std.AppendLine("<script type=\"text/javascript\" src=\"/static/control-behavior.js\"></script>");
			std.AppendLine("<script type=\"text/javascript\" src=\"/static/control-style-util.js\"></script>");
			std.AppendLine("<script type=\"text/javascript\" src=\"/static/control-theme.js\"></script>");
			std.AppendLine("<script type=\"text/javascript\" src=\"/static/control-layout.js\"></script>");
			std.AppendLine("<script type=\"text/javascript\" src=\"/static/control-style.js\"></script>");

			std.AppendLine("<script type=\"text/javascript\">");

			// This handler stays open across scriptContent; its closing "})" is the first line esc
			// writes after the optional comm block.
			std.AppendLine("	$(\"document\").ready(function() {");
			std.AppendLine("		Brwsr.initialize();");
			// The getURLParameter helper is defined only on login pages; the access-code branch
			// below emits a call to it.
			if (page.IsLoginPage == true)
			{
				std.AppendLine("		function getURLParameter(name) {");
				// Captures the value after "name=" in location.search up to &, #, ; or the end,
				// turns + into %20 and then decodes it. For "?error=Bad+code" it yields "Bad
				// code"; with no match the fallback [,''] gives '', which decodes to '' and
				// becomes null through the final ||.
				std.AppendLine(@"			return decodeURIComponent((new RegExp('[?|&]' + name + '=' + '([^&;]+?)(&|#|;|$)').exec(location.search)||[,''])[1].replace(/\+/g, '%20'))||null;");
				std.AppendLine("		}");
			}

			#endregion
			#region generate script content
			
			// scriptContent ends up inside the ready handler, commContent becomes the pageControls
			// array, and posnContent becomes the body's divs; each element adds to them in the
			// same pass, so their entries follow the element order.
			StringBuilder scriptContent = new StringBuilder();
			StringBuilder commContent = new StringBuilder();
			StringBuilder posnContent = new StringBuilder();
			
			// The page-level setup call is written before any element call, so it runs first in
			// the handler.
			scriptContent.Append("		Style.setupPage('");
			scriptContent.Append(convertTheme(page.Theme.Theme));
			scriptContent.Append("', '");
			scriptContent.Append(page.Background.UseTheme ? useThemeColor : page.Background.Color);
			scriptContent.AppendLine("');");
			
			// The if/else chain takes the first matching type, and an element that matches none of
			// the branches adds nothing to any builder.
			foreach (PageElement element in page.PageElements)
			{
				if ( element is PageLink )
				{
					PageLink link = element as PageLink;
					
					// Element-based items use PageElementID after the prefix, so the call targets
					// 'PL-<id>' and its div below is "PL-<id>-parent".
					scriptContent.Append("		Style.setupPageLinkButton('PL-");
					scriptContent.Append(link.PageElementID);
					scriptContent.Append("', '");
					scriptContent.Append(convertSize(link.Size));
					scriptContent.Append("', '");
					scriptContent.Append(convertTheme(page.Theme.Theme));
					scriptContent.Append("', '");
					// The target title sits inside a single-quoted script argument, so it goes
					// through escapeStringChars; the link target further along is the target page
					// name plus ".html".
					scriptContent.Append(escapeStringChars(link.TargetPage.Title.Text));
					scriptContent.Append("', '");
					scriptContent.Append(link.TextColorUseTheme ? useThemeColor : link.TextColor);
					scriptContent.Append("', '");
					scriptContent.Append(link.TargetPage.Name);
					scriptContent.Append(".html");
					scriptContent.AppendLine("');");

					// Position arguments are passed as top = Y and left = X, followed by width and
					// height.
					appendPositionHeigthAndWidthItem(posnContent, "PL", link.PageElementID, link.Position.Y, link.Position.X, link.Dimensions.Width, link.Dimensions.Height);
				}
				else if ( element is PageNavPanel )
				{
					PageNavPanel navPanel = element as PageNavPanel;
					
					// Nav panels get a div with a width only, with no height.
					scriptContent.Append("		Style.setupPageNavPanel('PN-");
					scriptContent.Append(navPanel.PageElementID);
					scriptContent.Append("', '");
					scriptContent.Append(convertSize(navPanel.Size));
					scriptContent.Append("', '");
					scriptContent.Append(convertTheme(page.Theme.Theme));
					scriptContent.Append("', '");
					scriptContent.Append(navPanel.BackgroundColorUseTheme ? useThemeColor : navPanel.BackgroundColor);
					scriptContent.Append("', '");
					scriptContent.Append(navPanel.TextColorUseTheme ? useThemeColor : navPanel.TextColor);
					scriptContent.Append("', '");
					scriptContent.Append(navPanel.ActiveColorUseTheme ? useThemeColor : navPanel.ActiveColor);
					scriptContent.AppendLine("');");
					
					appendPositionWidthItem(posnContent, "PN", navPanel.PageElementID, navPanel.Position.Y, navPanel.Position.X, navPanel.Width);
				}
				else if ( element is PageLabel )
				{
					PageLabel label = element as PageLabel;
					
					// Quoted arguments carry strings and color values, while the convertBoolean
					// results are written bare so they arrive as script booleans. The page
					// background color is passed along with the label's own colors.
					scriptContent.Append("		Style.setupWorkspaceLabel('WL-");
					scriptContent.Append(label.PageElementID);
					scriptContent.Append("', '");
					scriptContent.Append(convertSize(label.Size));
					scriptContent.Append("', '");
					scriptContent.Append(convertTheme(page.Theme.Theme));
					scriptContent.Append("', '");
					scriptContent.Append(escapeStringChars(label.Text));
					scriptContent.Append("', '");
					scriptContent.Append(label.BorderColorUseTheme ? useThemeColor : label.BorderColor);
					scriptContent.Append("', '");
					scriptContent.Append(label.BackgroundColorUseTheme ? useThemeColor : label.BackgroundColor);
					scriptContent.Append("', '");
					scriptContent.Append(page.Background.UseTheme ? useThemeColor : page.Background.Color);
					scriptContent.Append("', '");
					scriptContent.Append(label.TextColorUseTheme ? useThemeColor : label.TextColor);
					scriptContent.Append("', '");
					scriptContent.Append(convertTextSize(label.TextSize));
					scriptContent.Append("', ");
					scriptContent.Append(convertBoolean(label.Bold));
					scriptContent.Append(", ");
					scriptContent.Append(convertBoolean(label.Italic));
					scriptContent.Append(", ");
					scriptContent.Append(convertBoolean(label.Underline));
					scriptContent.Append(", '");
					scriptContent.Append(convertHorzAlignment(label.HorizontalAlignment));
					scriptContent.Append("','");
					scriptContent.Append(convertVertAlignment(label.VerticalAlignment));
					scriptContent.Append("', ");
					scriptContent.Append(convertBoolean(label.ShowBorder));
					scriptContent.Append(", ");
					scriptContent.Append(convertBoolean(label.ShowBackground));
					scriptContent.AppendLine(");");
					
					// Labels take X, Y, Width and Height directly from the element rather than
					// from Position and Dimensions as the other elements do.
					appendPositionHeigthAndWidthItem(posnContent, "WL", label.PageElementID, label.Y, label.X, label.Width, label.Height);
				}
				else if (element is PageVerticalSeparator)
				{
					PageVerticalSeparator verticalSeparator = element as PageVerticalSeparator;

					// A vertical separator gets a height-only div, while a horizontal one gets a
					// width-only div.
					scriptContent.Append("		Style.setupSeparatorVert('VS-");
					scriptContent.Append(verticalSeparator.PageElementID);
					scriptContent.Append("', '");
					scriptContent.Append(convertSize(verticalSeparator.Size));
					scriptContent.Append("', '");
					scriptContent.Append(convertTheme(page.Theme.Theme));
					scriptContent.Append("', '");
					scriptContent.Append(verticalSeparator.ColorUseTheme ? useThemeColor : verticalSeparator.Color);
					scriptContent.AppendLine("');");

					appendPositionHeightItem(posnContent, "VS", verticalSeparator.PageElementID, verticalSeparator.Position.Y, verticalSeparator.Position.X, verticalSeparator.Height);
				}
				else if (element is PageHorizontalSeparator)
				{
					PageHorizontalSeparator horizontalSeparator = element as PageHorizontalSeparator;
					
					scriptContent.Append("		Style.setupSeparatorHorz('HS-");
					scriptContent.Append(horizontalSeparator.PageElementID);
					scriptContent.Append("', '");
					scriptContent.Append(convertSize(horizontalSeparator.Size));
					scriptContent.Append("', '");
					scriptContent.Append(convertTheme(page.Theme.Theme));
					scriptContent.Append("', '");
					scriptContent.Append(horizontalSeparator.ColorUseTheme ? useThemeColor : horizontalSeparator.Color);
					scriptContent.AppendLine("');");

					appendPositionWidthItem(posnContent, "HS", horizontalSeparator.PageElementID, horizontalSeparator.Position.Y, horizontalSeparator.Position.X, horizontalSeparator.Width);
				}
				else if (element is PageImage)
				{
					PageImage image = element as PageImage;
					
					// Images always pass the Small size token, whatever the element holds, and
					// send the image name and both dimensions as quoted strings.
					scriptContent.Append("		Style.setupImage('I-");
					scriptContent.Append(image.PageElementID);
					scriptContent.Append("', '");
					scriptContent.Append(convertSize(Size.Small));
					scriptContent.Append("', '");
					scriptContent.Append(image.image.Name);
					scriptContent.Append("', '");
					scriptContent.Append(image.Dimensions.Width);
					scriptContent.Append("', '");
					scriptContent.Append(image.Dimensions.Height);
					scriptContent.AppendLine("');");

					appendPositionHeigthAndWidthItem(posnContent, "I", image.PageElementID, image.Position.Y, image.Position.X, image.Dimensions.Width, image.Dimensions.Height);
				}
				else if (element is PageCommandControl)
				{
					PageCommandControl commandControl = element as PageCommandControl;

					// Control elements are identified by Control.Number instead of PageElementID,
					// so two elements bound to the same control number produce the same ids.
					scriptContent.Append("		Style.setupCommandButton('C-");
					scriptContent.Append(commandControl.Control.Number);
					scriptContent.Append("', '");
					scriptContent.Append(convertSize(commandControl.Size));
					scriptContent.Append("', '");
					scriptContent.Append(convertTheme(page.Theme.Theme));
					scriptContent.Append("', ");
					scriptContent.Append(convertBoolean(commandControl.ShowLabel));
					scriptContent.Append(", '");
					scriptContent.Append(commandControl.LabelTextColorUseTheme ? useThemeColor : commandControl.LabelTextColor);
					scriptContent.AppendLine("');");
				
					// Registers 'C-<number>' in the pageControls list that Comm.doLoad receives.
					appendCommContent(commContent, "C", commandControl.Control.Number);

					// Control.Number is an int and is cast to uint for the position helpers; the
					// cast wraps negative values, so -1 would be written as 4294967295.
					appendPositionHeigthAndWidthItem(posnContent, "C", (uint)commandControl.Control.Number, commandControl.Position.Y, commandControl.Position.X, commandControl.Dimensions.Width, commandControl.Dimensions.Height);
				}
				else if (element is PageLevelControl)
				{
					PageLevelControl levelControl = element as PageLevelControl;

					// The setup function is chosen by orientation, and style stays empty for any
					// other orientation value.
					string style = "";
					if (levelControl.orientation == Orientation.Horizontal)
					{
						style = "setupLevelHorz";
					}
					else if (levelControl.orientation == Orientation.Vertical)
					{
						style = "setupLevelVert";
					}
					scriptContent.Append("		Style.");
					scriptContent.Append(style);
					scriptContent.Append("('L-");
					scriptContent.Append(levelControl.Control.Number);
					scriptContent.Append("', '");
					scriptContent.Append(convertSize(levelControl.Size));
					scriptContent.Append("', '");
					scriptContent.Append(convertTheme(page.Theme.Theme));
					scriptContent.Append("', ");
					scriptContent.Append(convertBoolean(levelControl.ShowValue));
					scriptContent.Append(", ");
					scriptContent.Append(convertBoolean(levelControl.ShowUpDownButtons));
					scriptContent.Append(", ");
					scriptContent.Append(convertBoolean(levelControl.ShowSlider));
					scriptContent.Append(", '");
					scriptContent.Append(levelControl.BackgroundColorUseTheme ? useThemeColor : levelControl.BackgroundColor);
					scriptContent.Append("', '");
					scriptContent.Append(levelControl.ValueTextColorUseTheme ? useThemeColor : levelControl.ValueTextColor);
					scriptContent.AppendLine("');");
					
					appendCommContent(commContent, "L", levelControl.Control.Number);

					appendPositionHeigthAndWidthItem(posnContent, "L", (uint)levelControl.Control.Number, levelControl.Position.Y, levelControl.Position.X, levelControl.Dimensions.Width, levelControl.Dimensions.Height);
					
					// When shown, the label is a separate element with prefix LA-, the same
					// control number and its own div at LabelPosition and LabelDimensions.
					if (levelControl.ShowLabel == true)
					{
						scriptContent.Append("		Style.setupControlLabel('LA-");
						scriptContent.Append(levelControl.Control.Number);
						scriptContent.Append("', '");
						scriptContent.Append(convertSize(levelControl.Size));
						scriptContent.Append("', '");
						scriptContent.Append(convertTheme(page.Theme.Theme));
						scriptContent.Append("', '");
						scriptContent.Append(levelControl.LabelTextColorUseTheme ? useThemeColor : levelControl.LabelTextColor);
						scriptContent.Append("', ");
						scriptContent.Append(convertBoolean(levelControl.LabelTextStyleBold));
						scriptContent.Append(", ");
						scriptContent.Append(convertBoolean(levelControl.LabelTextStyleItalic));
						scriptContent.Append(", ");
						scriptContent.Append(convertBoolean(levelControl.LabelTextStyleUnderline));
						scriptContent.Append(", '");
						scriptContent.Append(convertHorzAlignment(levelControl.LabelTextHorizontalAlignment));
						scriptContent.Append("','");
						scriptContent.Append(convertVertAlignment(levelControl.LabelTextVerticalAlignment));
						scriptContent.AppendLine("');");

						appendPositionHeigthAndWidthItem(posnContent, "LA", (uint)levelControl.Control.Number, levelControl.LabelPosition.Y, levelControl.LabelPosition.X, levelControl.LabelDimensions.Width, levelControl.LabelDimensions.Height);
					}
				}
				else if (element is PageSelectorControl)
				{
					PageSelectorControl selectorControl = element as PageSelectorControl;

					// Selectors always use the vertical button setup function and get a width-only
					// div.
					scriptContent.Append("		Style.setupSelectorButtonVert('S-");
					scriptContent.Append(selectorControl.Control.Number);
					scriptContent.Append("', '");
					scriptContent.Append(convertSize(selectorControl.Size));
					scriptContent.Append("', '");
					scriptContent.Append(convertTheme(page.Theme.Theme));
					scriptContent.Append("', '");
					scriptContent.Append(selectorControl.SelectedColorUseTheme ? useThemeColor : selectorControl.SelectedColor);
					scriptContent.Append("', '");
					scriptContent.Append(selectorControl.UnselectedColorUseTheme ? useThemeColor : selectorControl.UnselectedColor);
					scriptContent.Append("', '");
					scriptContent.Append(selectorControl.BackgroundColorUseTheme ? useThemeColor : selectorControl.BackgroundColor);
					scriptContent.Append("', '");
					scriptContent.Append(selectorControl.ValueTextColorUseTheme ? useThemeColor : selectorControl.ValueTextColor);
					scriptContent.AppendLine("');");

					appendCommContent(commContent, "S", selectorControl.Control.Number);

					appendPositionWidthItem(posnContent, "S", (uint)selectorControl.Control.Number, selectorControl.Position.Y, selectorControl.Position.X, selectorControl.Width);
					
					// Same label call as for level controls, under the SA- prefix.
					if (selectorControl.ShowLabel == true)
					{
						scriptContent.Append("		Style.setupControlLabel('SA-");
						scriptContent.Append(selectorControl.Control.Number);
						scriptContent.Append("', '");
						scriptContent.Append(convertSize(selectorControl.Size));
						scriptContent.Append("', '");
						scriptContent.Append(convertTheme(page.Theme.Theme));
						scriptContent.Append("', '");
						scriptContent.Append(selectorControl.LabelTextColorUseTheme ? useThemeColor : selectorControl.LabelTextColor);
						scriptContent.Append("', ");
						scriptContent.Append(convertBoolean(selectorControl.LabelTextStyleBold));
						scriptContent.Append(", ");
						scriptContent.Append(convertBoolean(selectorControl.LabelTextStyleItalic));
						scriptContent.Append(", ");
						scriptContent.Append(convertBoolean(selectorControl.LabelTextStyleUnderline));
						scriptContent.Append(", '");
						scriptContent.Append(convertHorzAlignment(selectorControl.LabelTextHorizontalAlignment));
						scriptContent.Append("','");
						scriptContent.Append(convertVertAlignment(selectorControl.LabelTextVerticalAlignment));
						scriptContent.AppendLine("');");

						appendPositionHeigthAndWidthItem(posnContent, "SA", (uint)selectorControl.Control.Number, selectorControl.LabelPosition.Y, selectorControl.LabelPosition.X, selectorControl.LabelDimensions.Width, selectorControl.LabelDimensions.Height);
					}
				}	
				else if (element is PageToggleControl)
				{
					PageToggleControl toggleControl = element as PageToggleControl;

					// Switch and Indicator carry on/off colors and texts and may add a separate
					// TA- label. Button passes ShowLabel and the label color into its own call
					// instead and never adds a TA- element. Any other ToggleType value writes no
					// setup call.
					switch(toggleControl.ToggleType)
					{

						case ToggleType.Switch:
							scriptContent.Append("		Style.setupToggleSwitch('T-");
							scriptContent.Append(toggleControl.Control.Number);
							scriptContent.Append("', '");
							scriptContent.Append(convertSize(toggleControl.Size));
							scriptContent.Append("', '");
							scriptContent.Append(convertTheme(page.Theme.Theme));
							scriptContent.Append("', '");
							scriptContent.Append(toggleControl.ToggleOnColorUseTheme ? useThemeColor : toggleControl.ToggleOnColor);
							scriptContent.Append("', '");
							scriptContent.Append(toggleControl.ToggleOnTextColorUseTheme ? useThemeColor : toggleControl.ToggleOnTextColor);
							scriptContent.Append("', '");
							scriptContent.Append(escapeStringChars(toggleControl.ToggleOnText));
							scriptContent.Append("', '");
							scriptContent.Append(toggleControl.ToggleOffColorUseTheme ? useThemeColor : toggleControl.ToggleOffColor);
							scriptContent.Append("', '");
							scriptContent.Append(toggleControl.ToggleOffTextColorUseTheme ? useThemeColor : toggleControl.ToggleOffTextColor);
							scriptContent.Append("', '");
							scriptContent.Append(escapeStringChars(toggleControl.ToggleOffText));
							scriptContent.AppendLine("');");
						
							if (toggleControl.ShowLabel == true)
							{
								scriptContent.Append("		Style.setupControlLabel('TA-");
								scriptContent.Append(toggleControl.Control.Number);
								scriptContent.Append("', '");
								scriptContent.Append(convertSize(toggleControl.Size));
								scriptContent.Append("', '");
								scriptContent.Append(convertTheme(page.Theme.Theme));
								scriptContent.Append("', '");
								scriptContent.Append(toggleControl.LabelTextColorUseTheme ? useThemeColor : toggleControl.LabelTextColor);
								scriptContent.Append("', ");
								scriptContent.Append(convertBoolean(toggleControl.LabelTextStyleBold));
								scriptContent.Append(", ");
								scriptContent.Append(convertBoolean(toggleControl.LabelTextStyleItalic));
								scriptContent.Append(", ");
								scriptContent.Append(convertBoolean(toggleControl.LabelTextStyleUnderline));
								scriptContent.Append(", '");
								scriptContent.Append(convertHorzAlignment(toggleControl.LabelTextHorizontalAlignment));
								scriptContent.Append("','");
								scriptContent.Append(convertVertAlignment(toggleControl.LabelTextVerticalAlignment));
								scriptContent.AppendLine("');");

								appendPositionHeigthAndWidthItem(posnContent, "TA", (uint)toggleControl.Control.Number, toggleControl.LabelPosition.Y, toggleControl.LabelPosition.X, toggleControl.LabelDimensions.Width, toggleControl.LabelDimensions.Height);
							}
							break;

						case ToggleType.Button:
							scriptContent.Append("		Style.setupToggleButton('T-");
							scriptContent.Append(toggleControl.Control.Number);
							scriptContent.Append("', '");
							scriptContent.Append(convertSize(toggleControl.Size));
							scriptContent.Append("', '");
							scriptContent.Append(convertTheme(page.Theme.Theme));
							scriptContent.Append("', '");
							scriptContent.Append(toggleControl.ToggleOnColorUseTheme ? useThemeColor : toggleControl.ToggleOnColor);
							scriptContent.Append("', '");
							scriptContent.Append(toggleControl.ToggleOffColorUseTheme ? useThemeColor : toggleControl.ToggleOffColor);
							scriptContent.Append("', ");
							scriptContent.Append(convertBoolean(toggleControl.ShowLabel));
							scriptContent.Append(", '");
							scriptContent.Append(toggleControl.LabelTextColorUseTheme ? useThemeColor : toggleControl.LabelTextColor);
							scriptContent.AppendLine("');");
							break;

						case ToggleType.Indicator:
							scriptContent.Append("		Style.setupToggleStatus('T-");
							scriptContent.Append(toggleControl.Control.Number);
							scriptContent.Append("', '");
							scriptContent.Append(convertSize(toggleControl.Size));
							scriptContent.Append("', '");
							scriptContent.Append(convertTheme(page.Theme.Theme));
							scriptContent.Append("', '");
							scriptContent.Append(toggleControl.ToggleOnColorUseTheme ? useThemeColor : toggleControl.ToggleOnColor);
							scriptContent.Append("', '");
							scriptContent.Append(toggleControl.ToggleOnTextColorUseTheme ? useThemeColor : toggleControl.ToggleOnTextColor);
							scriptContent.Append("', '");
							scriptContent.Append(escapeStringChars(toggleControl.ToggleOnText));
							scriptContent.Append("', '");
							scriptContent.Append(toggleControl.ToggleOffColorUseTheme ? useThemeColor : toggleControl.ToggleOffColor);
							scriptContent.Append("', '");
							scriptContent.Append(toggleControl.ToggleOffTextColorUseTheme ? useThemeColor : toggleControl.ToggleOffTextColor);
							scriptContent.Append("', '");
							scriptContent.Append(escapeStringChars(toggleControl.ToggleOffText));
							scriptContent.AppendLine("');");
						
							if (toggleControl.ShowLabel == true)
							{
								scriptContent.Append("		Style.setupControlLabel('TA-");
								scriptContent.Append(toggleControl.Control.Number);
								scriptContent.Append("', '");
								scriptContent.Append(convertSize(toggleControl.Size));
								scriptContent.Append("', '");
								scriptContent.Append(convertTheme(page.Theme.Theme));
								scriptContent.Append("', '");
								scriptContent.Append(toggleControl.LabelTextColorUseTheme ? useThemeColor : toggleControl.LabelTextColor);
								scriptContent.Append("', ");
								scriptContent.Append(convertBoolean(toggleControl.LabelTextStyleBold));
								scriptContent.Append(", ");
								scriptContent.Append(convertBoolean(toggleControl.LabelTextStyleItalic));
								scriptContent.Append(", ");
								scriptContent.Append(convertBoolean(toggleControl.LabelTextStyleUnderline));
								scriptContent.Append(", '");
								scriptContent.Append(convertHorzAlignment(toggleControl.LabelTextHorizontalAlignment));
								scriptContent.Append("','");
								scriptContent.Append(convertVertAlignment(toggleControl.LabelTextVerticalAlignment));
								scriptContent.AppendLine("');");

								appendPositionHeigthAndWidthItem(posnContent, "TA", (uint)toggleControl.Control.Number, toggleControl.LabelPosition.Y, toggleControl.LabelPosition.X, toggleControl.LabelDimensions.Width, toggleControl.LabelDimensions.Height);
							}
							break;
						}
						
						// These two calls follow the switch, so every toggle, whatever its type,
						// is registered for communication and gets its "T-<number>-parent" div.
						appendCommContent(commContent, "T", toggleControl.Control.Number);

						appendPositionHeigthAndWidthItem(posnContent, "T", (uint)toggleControl.Control.Number, toggleControl.Position.Y, toggleControl.Position.X, toggleControl.Dimensions.Width, toggleControl.Dimensions.Height);
				}
				else if (element is PageAccessCodeEntry)
				{
					PageAccessCodeEntry accessCode = element as PageAccessCodeEntry;

					// The entry's setup call passes a fixed 20 as its last argument.
					scriptContent.Append("		Style.setupAccessCodeTextBox('UAC-");
					scriptContent.Append(accessCode.PageElementID);
					scriptContent.Append("', '");
					scriptContent.Append(convertSize(accessCode.Size));
					scriptContent.Append("', '");
					scriptContent.Append(convertTheme(page.Theme.Theme));
					scriptContent.Append("', '");
					scriptContent.Append(accessCode.TextColorUseTheme ? useThemeColor : accessCode.TextColor);
					scriptContent.Append("', '");
					scriptContent.Append(20);
					scriptContent.AppendLine("');");

					// Client code reads the error URL parameter at load time and creates the error
					// label only when it is present. err is written unquoted, so the label
					// receives the script variable's value.
					scriptContent.AppendLine("		var err = getURLParameter('error');");
					scriptContent.AppendLine("		if(err) {");
					scriptContent.Append("					Style.setupAccessCodeErrorLabel('UACE-");
					scriptContent.Append(accessCode.PageElementID);
					scriptContent.Append("', '");
					scriptContent.Append(convertSize(accessCode.Size));
					scriptContent.Append("', '");
					scriptContent.Append(convertTheme(page.Theme.Theme));
					scriptContent.Append("', ");
					scriptContent.Append("err");
					scriptContent.AppendLine(");");
					scriptContent.AppendLine("		}"); 

					appendPositionWidthItem(posnContent, "UAC", accessCode.PageElementID, accessCode.Position.Y, accessCode.Position.X, accessCode.Dimensions.Width);

					// The error label div sits above the entry: for Position.Y 100 it is placed at
					// 82 when Size is 0 and at 76 otherwise.
					double topPosition = (accessCode.Size == 0) ? 
						accessCode.Position.Y - 18 : accessCode.Position.Y - 24;

					// The error label shares the entry's PageElementID but uses the UACE prefix,
					// so its div is "UACE-<id>-parent".
					appendPositionWidthItem(posnContent, "UACE", accessCode.PageElementID, topPosition, accessCode.Position.X, accessCode.Dimensions.Width);
				}
				else if (element is PageErrorText)
				{
					PageErrorText errorText = element as PageErrorText;

					// Error text passes no size argument. Its div, written by
					// appendPositionHeigthAndWidthItem, also receives a span with the error text
					// placeholder.
					scriptContent.Append("		Style.setupErrorText('ET-");
					scriptContent.Append(errorText.PageElementID);
					scriptContent.Append("', '");
					scriptContent.Append(convertTheme(page.Theme.Theme));
					scriptContent.Append("', '");
					scriptContent.Append(errorText.TextColorUseTheme ? useThemeColor : errorText.TextColor);
					scriptContent.AppendLine("');");

					appendPositionHeigthAndWidthItem(posnContent, "ET", errorText.PageElementID, errorText.Position.Y, errorText.Position.X, errorText.Dimensions.Width, errorText.Dimensions.Height);
				}
				else if (element is PageLoginPageButton)
				{
					PageLoginPageButton button = element as PageLoginPageButton;

					// PageLoginPageButton and PageLoginButton produce identical output under the
					// LI prefix, both through setupLogInButton.
					scriptContent.Append("		Style.setupLogInButton('LI-");
					scriptContent.Append(button.PageElementID);
					scriptContent.Append("', '");
					scriptContent.Append(convertSize(button.Size));
					scriptContent.Append("', '");
					scriptContent.Append(convertTheme(page.Theme.Theme));
					scriptContent.Append("', '");
					scriptContent.Append(escapeStringChars(button.Text));
					scriptContent.Append("', '");
					scriptContent.Append(button.TextColorUseTheme ? useThemeColor : button.TextColor);
					scriptContent.AppendLine("');");

					appendPositionHeigthAndWidthItem(posnContent, "LI", button.PageElementID, button.Position.Y, button.Position.X, button.Dimensions.Width, button.Dimensions.Height);
				}
				else if (element is PageLoginButton)
				{
					PageLoginButton button = element as PageLoginButton;

					scriptContent.Append("		Style.setupLogInButton('LI-");
					scriptContent.Append(button.PageElementID);
					scriptContent.Append("', '");
					scriptContent.Append(convertSize(button.Size));
					scriptContent.Append("', '");
					scriptContent.Append(convertTheme(page.Theme.Theme));
					scriptContent.Append("', '");
					scriptContent.Append(escapeStringChars(button.Text));
					scriptContent.Append("', '");
					scriptContent.Append(button.TextColorUseTheme ? useThemeColor : button.TextColor);
					scriptContent.AppendLine("');");
			
					appendPositionHeigthAndWidthItem(posnContent, "LI", button.PageElementID, button.Position.Y, button.Position.X, button.Dimensions.Width, button.Dimensions.Height);
				}
				else if (element is PageLogoutButton)
				{
					PageLogoutButton button = element as PageLogoutButton;

					// Logout buttons use their own setup function and the LO prefix but take the
					// same arguments as the login buttons.
					scriptContent.Append("		Style.setupLogOutButton('LO-");
					scriptContent.Append(button.PageElementID);
					scriptContent.Append("', '");
					scriptContent.Append(convertSize(button.Size));
					scriptContent.Append("', '");
					scriptContent.Append(convertTheme(page.Theme.Theme));
					scriptContent.Append("', '");
					scriptContent.Append(escapeStringChars(button.Text));
					scriptContent.Append("', '");
					scriptContent.Append(button.TextColorUseTheme ? useThemeColor : button.TextColor);
					scriptContent.AppendLine("');");

					appendPositionHeigthAndWidthItem(posnContent, "LO", button.PageElementID, button.Position.Y, button.Position.X, button.Dimensions.Width, button.Dimensions.Height);
				}
			}
			#endregion
			#region end script content
			
			// esc closes the ready handler, the script and the head and opens the body, so it must
			// come after scriptContent and before posnContent.
			StringBuilder esc = new StringBuilder();
			
			// Error pages get no pageControls array, no Comm.doLoad call and no focus handling.
			if (page.IsErrorPage == false)
			{
				// commContent is inserted as the array body, for example "'C-3', 'L-7'"; a page
				// with no controls gives "[ ]".
				esc.Append("       var pageControls = [ ");
				esc.Append(commContent);
				esc.AppendLine("];");
			
				esc.AppendLine("		Comm.doLoad(pageControls);");
				// Where the browser test reports reconnect support, the connection is restored
				// when the window becomes visible and dropped when it is hidden.
				esc.AppendLine("		if (Brwsr.isCommReconnectSupported) {");
				esc.AppendLine("			$.winFocus(function(event, isVisible) {");
				esc.AppendLine("				if (isVisible) {");
				esc.AppendLine("					Comm.doReconnect();");
				esc.AppendLine("				} else {");
				esc.AppendLine("					Comm.doDisconnect();");
				esc.AppendLine("				}");
				esc.AppendLine("			}, false);");
				esc.AppendLine("		}");
			}
			
			esc.AppendLine("	})");
			esc.AppendLine("</script>");
			esc.AppendLine("</head>");
			esc.AppendLine("<body>");
			// On login pages the position divs are wrapped in a posting form; the closing tag is
			// written into end under the same IsLoginPage check, so the two checks must stay in
			// step.
			if (page.IsLoginPage == true)
			{
				esc.AppendLine("<form method='post' autocomplete='off'>");
			}
			
			// end closes the optional form, the body and the document, and goes last in the joined
			// result.
			StringBuilder end = new StringBuilder();
			if (page.IsLoginPage == true)
			{
				end.AppendLine("</form>");
			}
			end.AppendLine("</body>");
			end.AppendLine("</html>");
			
			#endregion
			// std + scriptContent + esc + posnContent + end
			return std.ToString() + scriptContent.ToString() + esc.ToString() + posnContent.ToString() + end.ToString();
		}
		
		/// <summary>
		/// The first loop writes "name.html,Title:codes" for each ControlPage-type page the host
		/// serves that at least one user can reach, for example "kitchen.html,Kitchen:1234,*". The
		/// second loop writes "code:name.html" for each user who has a usable page on the host.
		/// Users and pages are visited in the order the managers return them.
		/// </summary>
		internal static string GenerateACLContent(ConfigManager configMgr)
		{
			StringBuilder sb = new StringBuilder();
			ControlPageList hostPageList = configMgr.ConfiguredHost.Pages;
			foreach(ControlPage page in configMgr.ControlPageManager.Pages)
			{
				if	(page.Type == ControlPageType.ControlPage
				&&	hostPageList.Contains(page))
				{
					// Collects the users whose page list includes this page, so a page nobody can
					// reach produces no line.
					UserList users = new UserList();
					foreach(User user in configMgr.UserAccessManager.AllUsers)
					{
						if (user.Pages.Contains(page))
							users.Add(user);
					}
					if	(users.Count > 0)
					{
						sb.Append(page.Name);
						sb.Append(".html");
						sb.Append(",");
						sb.Append(page.Title.Text);
						sb.Append(":");
						foreach(User user in users)
						{
							// In page lines a user with an empty code is written as "*", whereas
							// the per-user lines below decide on "*" by the Unsecure flag.
							if (user.Code == string.Empty)
							{
								sb.Append("*");
							}
							else
							{
								sb.Append(user.Code);
							}
							// The comma is skipped after the entry that IndexOf finds at the last
							// position, so the codes are separated without a trailing comma.
							if (users.IndexOf(user) < users.Count - 1)
							{
								sb.Append(",");
							}
						}
						sb.AppendLine();
					}
				}
			}
			// Each user gets at most one line: the default page when the host serves it, otherwise
			// the first qualifying page found below.
			foreach(User user in configMgr.UserAccessManager.AllUsers)
			{
				if (configMgr.ConfiguredHost.Pages.Contains(user.DefaultPage))
				{
					if (user.Unsecure)
						sb.Append("*");
					else
						sb.Append(user.Code);
					sb.Append(":");
					sb.Append(user.DefaultPage.Name);
					sb.AppendLine(".html");
				}
				else
				{
					foreach(ControlPage userPage in configMgr.ControlPageManager.Pages)
					{
						// A fallback page must be neither an error page nor a login page, must be
						// served by the host and must be in the user's own page list.
						if	(!userPage.IsErrorPage
						&&	!userPage.IsLoginPage
						&&	(hostPageList.Contains(userPage)
						&&	configMgr.ConfiguredHost.Pages.Contains(userPage))
						&&	user.Pages.Contains(userPage))
						{
							if (user.Unsecure)
								sb.Append("*");
							else
								sb.Append(user.Code);
							sb.Append(":");
							sb.Append(userPage.Name);
							sb.AppendLine(".html");
							// Stops at the first qualifying page; a user with none gets no line at
							// all.
							break;
						}
					}
				}
			}
			return sb.ToString();
		}
		
		/// <summary>
		/// Maps the element size to the token the client styles expect; ExtraLarge becomes
		/// "XLARGE", and an unmapped value returns "".
		/// </summary>
		static string convertSize(ElsalixFrame.FrameTypes.Size size)
		{
			string str = "";
			
			switch (size)
			{
				case ElsalixFrame.FrameTypes.Size.Small:
					str = "SMALL";
					break;
				
				case ElsalixFrame.FrameTypes.Size.Medium:
					str = "MEDIUM";
					break;
				
				case ElsalixFrame.FrameTypes.Size.Large:
					str = "LARGE";
					break;
				
				case ElsalixFrame.FrameTypes.Size.ExtraLarge:
					str = "XLARGE";
					break;
			}
			
			return str;
		}
		
		/// <summary>
		/// Text sizes beyond ExtraLarge map to "HUGE" for Grande and "EXTRAHUGE" for Venti; an
		/// unmapped value returns "".
		/// </summary>
		static string convertTextSize(TextSize textSize)
		{
			string str = "";
			
			switch (textSize)
			{
				case TextSize.ExtraSmall:
					str = "EXTRASMALL";
					break;
				
				case TextSize.Small:
					str = "SMALL";
					break;
				
				case TextSize.Medium:
					str = "MEDIUM";
					break;
				
				case TextSize.Large:
					str = "LARGE";
					break;
                
				case TextSize.ExtraLarge:
					str = "EXTRALARGE";
					break;
				
				case TextSize.Grande:
					str = "HUGE";
					break;
				
				case TextSize.Venti:
					str = "EXTRAHUGE";
					break;
			}
			
			return str;
		}
		
		/// <summary>
		/// Theme tokens are the uppercase member names; an unmapped theme gives "", which then goes
		/// into every setup call on the page.
		/// </summary>
		static string convertTheme(Theme theme)
		{
			string str = "";
			
			switch (theme)
			{
				case Theme.Light:
					str = "LIGHT";
					break;
				
				case Theme.Dark:
					str = "DARK";
					break;
				
				case Theme.Blue:
					str = "BLUE";
					break;
				
				case Theme.Green:
					str = "GREEN";
					break;
				
				case Theme.Red:
					str = "RED";
					break;
				
				case Theme.Yellow:
					str = "YELLOW";
					break;
			}
			
			return str;
		}
		
		/// <summary>
		/// Returns "LEFT", "CENTER" or "RIGHT", or "" for an unmapped value.
		/// </summary>
		static string convertHorzAlignment(HorizontalAlignment horzAlignment)
		{
			string str = "";
			
			switch(horzAlignment)
			{
				case HorizontalAlignment.Left:
					str = "LEFT";
					break;
				
				case HorizontalAlignment.Center:
					str = "CENTER";
					break;
				
				case HorizontalAlignment.Right:
					str = "RIGHT";
					break;
			}
			
			return str;
		}
		
		/// <summary>
		/// Returns "TOP", "MIDDLE" or "BOTTOM", or "" for an unmapped value.
		/// </summary>
		static string convertVertAlignment(VerticalAlignment vertAlignment)
		{
			string str = "";
			
			switch(vertAlignment)
			{
				case VerticalAlignment.Top:
					str = "TOP";
					break;
				
				case VerticalAlignment.Middle:
					str = "MIDDLE";
					break;
				
				case VerticalAlignment.Bottom:
					str = "BOTTOM";
					break;
			}
			
			return str;
		}
		
		/// <summary>
		/// Produces lowercase script literals, which callers write without quotes.
		/// </summary>
		static string convertBoolean(Boolean value)
		{
			return value ? "true" : "false";
		}
		
		/// <summary>
		/// Escapes backslashes, line breaks and quotes so that free text can sit inside the quoted arguments
		/// of the generated script calls. A null value throws a NullReferenceException, because
		/// Replace is called on it.
		/// </summary>
		static string escapeStringChars(string value)
		{
			// Backslashes must be doubled first: if this ran last, the "\'" made from "it's" would
			// turn into "\\'" and end the quoted argument early.
			value = value.Replace("\\", "\\\\");
			value = value.Replace("\r", "\\r");
			value = value.Replace("\n", "\\n");
			value = value.Replace("'", "\\'");
			value = value.Replace("\"", "\\\"");
			return value;
		}
		
		// For elements with no width and no height (simple positioning)
		// for use with splitting controls into content panel positioning.
		static void appendPositionItem(StringBuilder sb, string type, UInt32 number, Double top, Double left)
		{
			// Writes an empty div whose id is type, dash, number and "-parent", with top and left
			// in pixels; type "PL", number 5, top 40, left 10 gives id "PL-5-parent" with
			// "top:40px; left:10px". Doubles are appended with the current culture's formatting.
			sb.Append("	<div id=\"");
			sb.Append(type);
			sb.Append("-");
			sb.Append(number);
			sb.Append("-parent\" ");
			sb.Append("style=\"top:");
			sb.Append(top);
			sb.Append("px; left:");
			sb.Append(left);
			sb.Append("px\">");
			sb.AppendLine("</div>");
		}
		
		// For elements with width, but no height
		// for use with splitting controls into content panel positioning.
		static void appendPositionWidthItem(StringBuilder sb, string type, UInt32 number, Double top, Double left, Double width)
		{
			// Same div as above with a width in pixels added after left, used for nav panels,
			// horizontal separators, selectors and access-code entries.
			sb.Append("	<div id=\"");
			sb.Append(type);
			sb.Append("-");
			sb.Append(number);
			sb.Append("-parent\" ");
			sb.Append("style=\"top:");
			sb.Append(top);
			sb.Append("px; left:");
			sb.Append(left);
			sb.Append("px; width:");
			sb.Append(width);
			sb.Append("px\">");
			sb.AppendLine("</div>");
		}
		
		// For elements with height, but no width
		// for use with splitting controls into content panel positioning.
		static void appendPositionHeightItem(StringBuilder sb, string type, UInt32 number, Double top, Double left, Double height)
		{
			// Same div with a height in pixels added after left, used for vertical separators.
			sb.Append("	<div id=\"");
			sb.Append(type);
			sb.Append("-");
			sb.Append(number);
			sb.Append("-parent\" ");
			sb.Append("style=\"top:");
			sb.Append(top);
			sb.Append("px; left:");
			sb.Append(left);
			sb.Append("px; height:");
			sb.Append(height);
			sb.Append("px\">");
			sb.AppendLine("</div>");
		}
		
		// For elements with width and height
		// for use with splitting controls into content panel positioning.
		static void appendPositionHeigthAndWidthItem(StringBuilder sb, string type, UInt32 number, Double top, Double left, Double width, Double height)
		{
			// Full box with width and height, used by most elements and by every separate control
			// label.
			sb.Append("	<div id=\"");
			sb.Append(type);
			sb.Append("-");
			sb.Append(number);
			sb.Append("-parent\" ");
			sb.Append("style=\"top:");
			sb.Append(top);
			sb.Append("px; left:");
			sb.Append(left);
			sb.Append("px; width:");
			sb.Append(width);
			sb.Append("px; height:");
			sb.Append(height);
			sb.Append("px\">");
			
			// Error text divs hold a span with the literal placeholder "{{ error_text }}", which
			// this code writes unchanged and never fills in.
			if (type == "ET")
			{
				sb.AppendLine();
				sb.AppendLine("<span>");
				sb.AppendLine("{{ error_text }}");
				sb.AppendLine("</span>");
				sb.Append("	");
			}
			
			sb.AppendLine("</div>");
		}
		
		static void appendCommContent(StringBuilder sb, string controlType, int controlNumber)
		{
			// A separator is written only when the builder already has an entry, so the first id
			// has no leading comma; this relies on commContent being created fresh for each page.
			if (0 < sb.Length)
				sb.Append(", ");
			sb.Append("'");
			sb.Append(controlType);
			sb.Append("-");
			sb.Append(controlNumber);
			sb.Append("'");
		}
	}
}
