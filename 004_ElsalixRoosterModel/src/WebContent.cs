/*
 * Builds the text of one generated HTML page, plus a short access-control text, from the model's
 * WebPage and WebManager objects. GeneratePageContent fills five StringBuilders: three for the
 * fixed HTML frame (head, middle and tail), one for the per-element script calls and one for the
 * per-element positioned divs. It joins them at the end in an order that puts every script call
 * inside a jQuery ready handler and every div inside the body. Each element branch turns the
 * element's settings into script arguments through the small convert helpers and escapes free text
 * with escapeStringChars. It also hands the element's position to an appendPosition helper under
 * the same prefix and number used in its script call. The class keeps no state beyond one
 * constant, so calls do not depend on each other.
 */
#region References
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using ms = Elsalix.common.messages.model;
#endregion

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// WebContents is a class that contains static methods to generate web file content from 
    /// a given web page.
    /// </summary>
    internal class WebContent
    {
        #region Constants
        /// <summary>
        /// Written in place of a literal color wherever the matching UseTheme flag is set, for the
        /// page background and for every element color, so the page script receives this marker
        /// instead of a color value.
        /// </summary>
        private static string useThemeColor = "USETHEME";
        #endregion

        /// <summary>
        /// Generate the contents of an html file from a given webpage.
        /// </summary>
        /// <param name="page">A web page.</param>
        /// <returns>A string containing the content of a web page.</returns>
        internal static string GeneratePageContent(WebPage page)
        {
            #region html content
            // The three HTML builders are not contiguous in the output: head ends inside the open
            // ready handler, mid closes that handler and opens the body, and tail closes the body.
            // The element script and div builders are spliced between them when the result is
            // joined.
            StringBuilder sbHTML_head = new StringBuilder();
            StringBuilder sbHTML_mid = new StringBuilder();
            StringBuilder sbHTML_tail = new StringBuilder();

            // The head part is the same for every page except for the title text and the
            // login-only helper function added further down.
            sbHTML_head.AppendLine("<!DOCTYPE html>");
            sbHTML_head.AppendLine("<html>");
            sbHTML_head.AppendLine("<head>");
            sbHTML_head.Append("<title>");
            sbHTML_head.Append(page.Title.Name);
            sbHTML_head.AppendLine("</title>");
            sbHTML_head.AppendLine("<link rel=\"icon\" type=\"image/png\" href=\"/static/favicon.png\">");
            sbHTML_head.AppendLine("<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" />");
            sbHTML_head.AppendLine("<meta name=\"viewport\" content=\"width=592\">");
            sbHTML_head.AppendLine("<link rel=\"stylesheet\" type=\"text/css\" href=\"/static/control-style.css\" />");
            sbHTML_head.AppendLine("<script type=\"text/javascript\" src=\"/static/brwsr-test.js\"></script>");
            sbHTML_head.AppendLine("<script type=\"text/javascript\" src=\"/static/jquery-1.10.1.js\"></script>");
            sbHTML_head.AppendLine("<script type=\"text/javascript\" src=\"/static/jquery-winfocus.js\"></script>");
            sbHTML_head.AppendLine("<script type=\"text/javascript\" src=\"/static/socket.io.js\"></script>");
            sbHTML_head.AppendLine("<script type=\"text/javascript\" src=\"/static/control-comm.js\"></script>");
            sbHTML_head.AppendLine("<script type=\"text/javascript\" src=\"/static/dragdealer.js\"></script>");
            sbHTML_head.AppendLine("<script type=\"text/javascript\" src=\"/static/control-behavior.js\"></script>");
            sbHTML_head.AppendLine("<script type=\"text/javascript\" src=\"/static/control-style-util.js\"></script>");
            sbHTML_head.AppendLine("<script type=\"text/javascript\" src=\"/static/control-theme.js\"></script>");

            sbHTML_head.AppendLine("<script type=\"text/javascript\" src=\"/static/control-style.js\"></script>");

            // Opens an inline script whose ready handler is deliberately left open at the end of
            // this builder; the element script text is joined right after head, so all Style calls
            // run inside this handler.
            sbHTML_head.AppendLine("<script type=\"text/javascript\">");
            sbHTML_head.AppendLine("\t$(\"document\").ready(function() {");
            sbHTML_head.AppendLine("\t\tBrwsr.initialize();");
            // Only login pages get the getURLParameter helper. The access code entry branch emits
            // a call to it, so that element only produces working script on a page whose
            // IsLoginPage is true.
            if (page.IsLoginPage)
            {
                sbHTML_head.AppendLine("\t\tfunction getURLParameter(name) {");
                // The emitted function searches location.search for name=value ending at &, #, ;
                // or the end of the string. It turns each '+' into %20 before decodeURIComponent,
                // so plus-encoded spaces come out as spaces, and it returns null when the
                // parameter is absent or empty. The doubled backslash in the C# literal becomes a
                // single one, giving the script pattern /\+/g.
                sbHTML_head.AppendLine("\t\t\treturn decodeURIComponent((new RegExp('[?|&]' + name + '=' + '([^&;]+?)(&|#|;|$)').exec(location.search)||[,''])[1].replace(/\\+/g, '%20'))||null;");
                sbHTML_head.AppendLine("\t\t}");
            }
            // Every page except an error page starts the Comm connection, drops it when the window
            // loses focus and reconnects when it regains it. These lines go into mid, which is
            // joined after the element script text, so they run after all Style setup calls.
            if (!(page.IsErrorPage))
            {
                sbHTML_mid.AppendLine("\t\tComm.doLoad();");
                sbHTML_mid.AppendLine("\t\t$.winFocus(function(event, isVisible) {");
                sbHTML_mid.AppendLine("\t\t\tif (isVisible) {");
                sbHTML_mid.AppendLine("\t\t\t\tComm.doReconnect();");
                sbHTML_mid.AppendLine("\t\t\t} else {");
                sbHTML_mid.AppendLine("\t\t\t\tComm.doDisconnect();");
                sbHTML_mid.AppendLine("\t\t\t}");
                sbHTML_mid.AppendLine("\t\t}, false);");
            }
            // This closing brace ends the ready handler that head opened; any line meant to run
            // inside the handler must be added before it.
            sbHTML_mid.AppendLine("\t})");
            sbHTML_mid.AppendLine("</script>");
            sbHTML_mid.AppendLine("</head>");

            sbHTML_mid.AppendLine("<body>");
            // On a login page all element divs sit inside a form that posts back to the page's own
            // URL. The closing tag is put into tail before the body close, so it lands after the
            // divs and before </body>.
            if (page.IsLoginPage)
            {
                sbHTML_mid.AppendLine("<form method='post' autocomplete='off'>");
                sbHTML_tail.AppendLine("</form>");
            }

            sbHTML_tail.AppendLine("</body>");
            sbHTML_tail.AppendLine("</html>");
            #endregion

            #region javascript content

            // sbJS gets one or more Style calls per element, and sbDIV gets one positioned div per
            // element part (control, label or error label).
            StringBuilder sbJS = new StringBuilder();
            StringBuilder sbDIV = new StringBuilder();

            // First script line sets the page theme and background. For example, the Dark theme
            // with a background that uses the theme gives Style.setupPage('DARK', 'USETHEME').
            sbJS.Append("\t\tStyle.setupPage('");
            sbJS.Append(convertTheme(page.Theme.Theme));
            sbJS.Append("', '");
            sbJS.Append(page.Background.UseTheme ? useThemeColor : page.Background.Color);
            sbJS.AppendLine("');");

            // Elements are emitted in the list's current order, so their divs also appear in the
            // document in that order.
            WebElementList l = page.WebElements;

            foreach (WebElement e in l)
            {
                #region Command Control
                // Control elements are keyed by their control's Number, while the elements further
                // down use their WebElementID. The prefix and number form the id shared by the
                // script call and the div: for control number 5 the call gets 'C-5' and the div id
                // is C-5-parent.
                if (e is WebCommandControl)
                {
                    WebCommandControl cc = e as WebCommandControl;

                    sbJS.Append("\t\tStyle.setupCommandButton('C-");
                    sbJS.Append(cc.Control.Number);
                    sbJS.Append("', '");
                    sbJS.Append(convertSize(cc.Size));
                    sbJS.Append("', '");
                    sbJS.Append(convertTheme(page.Theme.Theme));
                    sbJS.Append("', ");
                    sbJS.Append(convertBoolean(cc.ShowLabel));
                    sbJS.Append(", '");
                    sbJS.Append(cc.LabelTextColorUseTheme ? useThemeColor : cc.LabelTextColor);
                    sbJS.AppendLine("');");
                    appendPositionWidthItem(sbDIV, "C", (uint)cc.Control.Number, cc.Y, cc.X, cc.Width);
                }
                #endregion

                #region Level Control
                else if (e is WebLevelControl)
                {
                    // Horizontal and vertical levels use different Style functions but the same
                    // argument list, so only the function name is chosen here.
                    string toCall = "";
                    WebLevelControl lc = e as WebLevelControl;

                    if (lc.orientation == ms.interfaces.Orientation.Horizontal)
                    {
                        toCall = "setupLevelHorz";
                    }
                    else if (lc.orientation == ms.interfaces.Orientation.Vertical)
                    {
                        toCall = "setupLevelVert";
                    }
                    sbJS.Append("\t\tStyle.");
                    sbJS.Append(toCall);
                    sbJS.Append("('L-");
                    sbJS.Append(lc.Control.Number);
                    sbJS.Append("', '");
                    sbJS.Append(convertSize(lc.Size));
                    sbJS.Append("', '");
                    sbJS.Append(convertTheme(page.Theme.Theme));
                    sbJS.Append("', ");
                    // Booleans are written as bare script literals between commas, while sizes,
                    // themes and colors are wrapped in single quotes.
                    sbJS.Append(convertBoolean(lc.ShowValue));
                    sbJS.Append(", ");
                    sbJS.Append(convertBoolean(lc.ShowUpDownButtons));
                    sbJS.Append(", ");
                    sbJS.Append(convertBoolean(lc.ShowSlider));
                    sbJS.Append(", '");
                    sbJS.Append(lc.BackgroundColorUseTheme ? useThemeColor : lc.BackgroundColor);
                    sbJS.Append("', '");
                    sbJS.Append(lc.ValueTextColorUseTheme ? useThemeColor : lc.ValueTextColor);
                    sbJS.AppendLine("');");
                    appendPositionWidthItem(sbDIV, "L", (uint)lc.Control.Number, lc.Y, lc.X, lc.Width);

                    // The label gets its own script call and its own div with separate LabelX,
                    // LabelY and LabelWidth. It uses the LA prefix with the same control number,
                    // so it can be placed apart from the level control itself.
                    if (lc.ShowLabel)
                    {
                        sbJS.Append("\t\tStyle.setupControlLabel('LA-");
                        sbJS.Append(lc.Control.Number);
                        sbJS.Append("', '");
                        sbJS.Append(convertSize(lc.Size));
                        sbJS.Append("', '");
                        sbJS.Append(convertTheme(page.Theme.Theme));
                        sbJS.Append("', '");
                        sbJS.Append(lc.LabelTextColorUseTheme ? useThemeColor : lc.LabelTextColor);
                        sbJS.AppendLine("');");
                        appendPositionWidthItem(sbDIV, "LA", (uint)lc.Control.Number, lc.LabelY, lc.LabelX, lc.LabelWidth);
                    }
                }
                #endregion

                #region Selector Control
                else if (e is WebSelectorControl)
                {
                    // Selectors always use the vertical setup function. Four colors follow the
                    // theme, and each of them can be replaced by the USETHEME marker on its own.
                    WebSelectorControl sc = e as WebSelectorControl;
                    sbJS.Append("\t\tStyle.setupSelectorButtonVert('S-");
                    sbJS.Append(sc.Control.Number);
                    sbJS.Append("', '");
                    sbJS.Append(convertSize(sc.Size));
                    sbJS.Append("', '");
                    sbJS.Append(convertTheme(page.Theme.Theme));
                    sbJS.Append("', '");
                    sbJS.Append(sc.SelectedColorUseTheme ? useThemeColor : sc.SelectedColor);
                    sbJS.Append("', '");
                    sbJS.Append(sc.UnselectedColorUseTheme ? useThemeColor : sc.UnselectedColor);
                    sbJS.Append("', '");
                    sbJS.Append(sc.BackgroundColorUseTheme ? useThemeColor : sc.BackgroundColor);
                    sbJS.Append("', '");
                    sbJS.Append(sc.ValueTextColorUseTheme ? useThemeColor : sc.ValueTextColor);
                    sbJS.AppendLine("');");
                    appendPositionWidthItem(sbDIV, "S", (uint)sc.Control.Number, sc.Y, sc.X, sc.Width);

                    // Same label pattern as the level control, with the SA prefix.
                    if (sc.ShowLabel)
                    {
                        sbJS.Append("\t\tStyle.setupControlLabel('SA-");
                        sbJS.Append(sc.Control.Number);
                        sbJS.Append("', '");
                        sbJS.Append(convertSize(sc.Size));
                        sbJS.Append("', '");
                        sbJS.Append(convertTheme(page.Theme.Theme));
                        sbJS.Append("', '");
                        sbJS.Append(sc.LabelTextColorUseTheme ? useThemeColor : sc.LabelTextColor);
                        sbJS.AppendLine("');");
                        appendPositionWidthItem(sbDIV, "SA", (uint)sc.Control.Number, sc.LabelY, sc.LabelX, sc.LabelWidth);
                    }
                }
                #endregion

                #region Toggle Control
                else if (e is WebToggleControl)
                {
                    WebToggleControl tc = e as WebToggleControl;
                    // Switch and Indicator toggles emit a separate TA label call with its own div.
                    // A Button toggle instead passes ShowLabel and the label color into
                    // setupToggleButton and gets no TA div.
                    switch (tc.ToggleType)
                    {
                        case ToggleType.Switch:
                            sbJS.Append("\t\tStyle.setupToggleSwitch('T-");
                            sbJS.Append(tc.Control.Number);
                            sbJS.Append("', '");
                            sbJS.Append(convertSize(tc.Size));
                            sbJS.Append("', '");
                            sbJS.Append(convertTheme(page.Theme.Theme));
                            sbJS.Append("', '");
                            sbJS.Append(tc.ToggleOnColorUseTheme ? useThemeColor : tc.ToggleOnColor);
                            sbJS.Append("', '");
                            sbJS.Append(tc.ToggleOffColorUseTheme ? useThemeColor : tc.ToggleOffColor);
                            sbJS.Append("', ");
                            // A switch passes ShowValue as a bare literal and ends with ');'
                            // without a quote, unlike the label-color tail of the other setup
                            // calls.
                            sbJS.Append(convertBoolean(tc.ShowValue));
                            sbJS.AppendLine(");");
                            if (tc.ShowLabel)
                            {
                                sbJS.Append("\t\tStyle.setupControlLabel('TA-");
                                sbJS.Append(tc.Control.Number);
                                sbJS.Append("', '");
                                sbJS.Append(convertSize(tc.Size));
                                sbJS.Append("', '");
                                sbJS.Append(convertTheme(page.Theme.Theme));
                                sbJS.Append("', '");
                                sbJS.Append(tc.LabelTextColorUseTheme ? useThemeColor : tc.LabelTextColor);
                                sbJS.AppendLine("');");
                                appendPositionWidthItem(sbDIV, "TA", (uint)tc.Control.Number, tc.LabelY, tc.LabelX, tc.LabelWidth);
                            }
                            break;
                        case ToggleType.Button:
                            sbJS.Append("\t\tStyle.setupToggleButton('T-");
                            sbJS.Append(tc.Control.Number);
                            sbJS.Append("', '");
                            sbJS.Append(convertSize(tc.Size));
                            sbJS.Append("', '");
                            sbJS.Append(convertTheme(page.Theme.Theme));
                            sbJS.Append("', '");
                            sbJS.Append(tc.ToggleOnColorUseTheme ? useThemeColor : tc.ToggleOnColor);
                            sbJS.Append("', '");
                            sbJS.Append(tc.ToggleOffColorUseTheme ? useThemeColor : tc.ToggleOffColor);
                            sbJS.Append("', ");
                            sbJS.Append(convertBoolean(tc.ShowLabel));
                            sbJS.Append(", '");
                            sbJS.Append(tc.LabelTextColorUseTheme ? useThemeColor : tc.LabelTextColor);
                            sbJS.AppendLine("');");
                            break;
                        case ToggleType.Indicator:
                            sbJS.Append("\t\tStyle.setupToggleStatus('T-");
                            sbJS.Append(tc.Control.Number);
                            sbJS.Append("', '");
                            sbJS.Append(convertSize(tc.Size));
                            sbJS.Append("', '");
                            sbJS.Append(convertTheme(page.Theme.Theme));
                            sbJS.Append("', '");
                            sbJS.Append(tc.ToggleOnColorUseTheme ? useThemeColor : tc.ToggleOnColor);
                            sbJS.Append("', '");
                            // Indicators carry separate on and off text and text colors. The text
                            // parts go through escapeStringChars because they are user-entered and
                            // sit inside single-quoted script strings.
                            sbJS.Append(tc.ToggleOnTextColorUseTheme ? useThemeColor : tc.ToggleOnTextColor);
                            sbJS.Append("', '");
                            sbJS.Append(escapeStringChars(tc.ToggleOnText));
                            sbJS.Append("', '");
                            sbJS.Append(tc.ToggleOffColorUseTheme ? useThemeColor : tc.ToggleOffColor);
                            sbJS.Append("', '");
                            sbJS.Append(tc.ToggleOffTextColorUseTheme ? useThemeColor : tc.ToggleOffTextColor);
                            sbJS.Append("', '");
                            sbJS.Append(escapeStringChars(tc.ToggleOffText));
                            sbJS.AppendLine("');");
                            if (tc.ShowLabel)
                            {
                                sbJS.Append("\t\tStyle.setupControlLabel('TA-");
                                sbJS.Append(tc.Control.Number);
                                sbJS.Append("', '");
                                sbJS.Append(convertSize(tc.Size));
                                sbJS.Append("', '");
                                sbJS.Append(convertTheme(page.Theme.Theme));
                                sbJS.Append("', '");
                                sbJS.Append(tc.LabelTextColorUseTheme ? useThemeColor : tc.LabelTextColor);
                                sbJS.AppendLine("');");
                                appendPositionWidthItem(sbDIV, "TA", (uint)tc.Control.Number, tc.LabelY, tc.LabelX, tc.LabelWidth);
                            }
                            break;
                    }
                    // The T div is appended after the switch for every toggle, including a
                    // ToggleType that matched no case and so got no script call.
                    appendPositionWidthItem(sbDIV, "T", (uint)tc.Control.Number, tc.Y, tc.X, tc.Width);
                }
                #endregion

                #region Workspace Scripted Image
                // Starts a second if/else chain instead of continuing the first, so every element,
                // including one already handled above, is also tested against the image, link,
                // label, separator, access code, error text, login and logout branches.
                if (e is WebImage)
                {
                    WebImage wi = e as WebImage;
                    sbJS.Append("\t\tStyle.setupImage('I-");
                    sbJS.Append(wi.WebElementID);
                    sbJS.Append("', '");
                    sbJS.Append(wi.image.Name);
                    sbJS.Append("', '");
                    // With the aspect ratio kept, only the side that limits the image is passed
                    // and the other is written as 0. With ratio 1.5 and a 120 by 100 box,
                    // 1.5*100=150 >= 120, so the call gets '120', '0'. With a 200 by 100 box, 150
                    // < 200, so it gets '0', '100'.
                    if (wi.MaintainAspectRatio)
                    {
                        if ((wi.OriginalImageAspectRatio * wi.Height) >= wi.Width)
                        {
                            sbJS.Append(wi.Width);
                            sbJS.Append("', '");
                            sbJS.Append(0);
                            sbJS.AppendLine("');");
                        }
                        else
                        {
                            sbJS.Append(0);
                            sbJS.Append("', '");
                            sbJS.Append(wi.Height);
                            sbJS.AppendLine("');");
                        }
                    }
                    else
                    {
                        sbJS.Append(wi.Width);
                        sbJS.Append("', '");
                        sbJS.Append(wi.Height);
                        sbJS.AppendLine("');");
                    }
                    // The div always gets the full box width and height, whatever dimensions were
                    // passed to the script call.
                    appendPositionHeigthAndWidthItem(sbDIV, "I", wi.WebElementID, wi.Y, wi.X, wi.Width, wi.Height);
                }
                #endregion

                #region Page Link
                else if (e is WebLink)
                {
                    WebLink wl = e as WebLink;
                    sbJS.Append("\t\tStyle.setupPageLinkButton('PL-");
                    sbJS.Append(wl.WebElementID);
                    sbJS.Append("', '");
                    sbJS.Append(convertSize(wl.Size));
                    sbJS.Append("', '");
                    sbJS.Append(convertTheme(page.Theme.Theme));
                    sbJS.Append("', '");
                    // The link text is escaped, while the target is written as the target page's
                    // Name plus .html, the same naming GenerateACLContent uses for the default
                    // page.
                    sbJS.Append(escapeStringChars(wl.Text));
                    sbJS.Append("', '");
                    sbJS.Append(wl.TextColorUseTheme ? useThemeColor : wl.TextColor);
                    sbJS.Append("', '");
                    sbJS.Append(wl.TargetPage.Name);
                    sbJS.Append(".html");
                    sbJS.AppendLine("');");
                    appendPositionWidthItem(sbDIV, "PL", wl.WebElementID, wl.Y, wl.X, wl.Width);
                }
                #endregion

                #region Workspace Label
                else if (e is WebLabel)
                {
                    WebLabel wl = e as WebLabel;
                    sbJS.Append("\t\tStyle.setupWorkspaceLabel('WL-");
                    sbJS.Append(wl.WebElementID);
                    sbJS.Append("', '");
                    sbJS.Append(convertSize(wl.Size));
                    sbJS.Append("', '");
                    sbJS.Append(convertTheme(page.Theme.Theme));
                    sbJS.Append("', '");
                    // The label text is escaped; the label's border, background and text colors
                    // each follow their own UseTheme flag.
                    sbJS.Append(escapeStringChars(wl.Text));
                    sbJS.Append("', '");
                    sbJS.Append(wl.BorderColorUseTheme ? useThemeColor : wl.BorderColor);
                    sbJS.Append("', '");
                    sbJS.Append(wl.BackgroundColorUseTheme ? useThemeColor : wl.BackgroundColor);
                    sbJS.Append("', '");
                    // The page background, or the USETHEME marker, is passed as well as the
                    // label's own colors.
                    sbJS.Append(page.Background.UseTheme ? useThemeColor : page.Background.Color);
                    sbJS.Append("', '");
                    sbJS.Append(wl.TextColorUseTheme ? useThemeColor : wl.TextColor);
                    sbJS.Append("', '");
                    // Text size and both alignments are quoted names from the convert helpers, and
                    // the four style flags are bare literals. A value the helpers don't map comes
                    // out as an empty quoted string.
                    sbJS.Append(convertTextSize(wl.TextSize));
                    sbJS.Append("', ");
                    sbJS.Append(convertBoolean(wl.Bold));
                    sbJS.Append(", ");
                    sbJS.Append(convertBoolean(wl.Italic));
                    sbJS.Append(", ");
                    sbJS.Append(convertBoolean(wl.Underline));
                    sbJS.Append(", '");
                    sbJS.Append(convertHorzAlignment(wl.HorizontalAlignment));
                    sbJS.Append("','");
                    sbJS.Append(convertVertAlignment(wl.VerticalAlignment));
                    sbJS.Append("', ");
                    sbJS.Append(convertBoolean(wl.ShowBorder));
                    sbJS.Append(", ");
                    sbJS.Append(convertBoolean(wl.ShowBackground));
                    sbJS.AppendLine(");");
                    appendPositionHeigthAndWidthItem(sbDIV, "WL", wl.WebElementID, wl.Y, wl.X, wl.Width, wl.Height);
                }
                #endregion

                #region Vertical Separator
                else if (e is WebVerticalSeparator)
                {
                    // Vertical separators get a height-only div and horizontal separators a
                    // width-only div, matching the one dimension each can be stretched in.
                    WebVerticalSeparator vs = e as WebVerticalSeparator;
                    sbJS.Append("\t\tStyle.setupSeparatorVert('VS-");
                    sbJS.Append(vs.WebElementID);
                    sbJS.Append("', '");
                    sbJS.Append(convertSize(vs.Size));
                    sbJS.Append("', '");
                    sbJS.Append(convertTheme(page.Theme.Theme));
                    sbJS.Append("', '");
                    sbJS.Append(vs.ColorUseTheme ? useThemeColor : vs.Color);
                    sbJS.AppendLine("');");
                    appendPositionHeightItem(sbDIV, "VS", vs.WebElementID, vs.Y, vs.X, vs.Height);

                }
                #endregion

                #region Horizontal Separator
                else if (e is WebHorizontalSeparator)
                {
                    WebHorizontalSeparator hs = e as WebHorizontalSeparator;
                    sbJS.Append("\t\tStyle.setupSeparatorHorz('HS-");
                    sbJS.Append(hs.WebElementID);
                    sbJS.Append("', '");
                    sbJS.Append(convertSize(hs.Size));
                    sbJS.Append("', '");
                    sbJS.Append(convertTheme(page.Theme.Theme));
                    sbJS.Append("', '");
                    sbJS.Append(hs.ColorUseTheme ? useThemeColor : hs.Color);
                    sbJS.AppendLine("');");
                    appendPositionWidthItem(sbDIV, "HS", hs.WebElementID, hs.Y, hs.X, hs.Width);
                }
                #endregion

                #region Access Code Entry
                else if (e is WebAccessCodeEntry)
                {
                    WebAccessCodeEntry acEnt = e as WebAccessCodeEntry;
                    // The entry box call quotes every argument, including the literal number
                    // passed last.
                    sbJS.Append("\t\tStyle.setupAccessCodeTextBox('UAC-");
                    sbJS.Append(acEnt.WebElementID);
                    sbJS.Append("', '");
                    sbJS.Append(convertSize(acEnt.Size));
                    sbJS.Append("', '");
                    sbJS.Append(convertTheme(page.Theme.Theme));
                    sbJS.Append("', '");
                    sbJS.Append(acEnt.TextColorUseTheme ? useThemeColor : acEnt.TextColor);
                    sbJS.Append("', '");
                    sbJS.Append(20);
                    sbJS.AppendLine("');");

                    // Emits a check that runs in the browser. If the page URL carries an error
                    // parameter, the error label is set up with that decoded value passed as the
                    // script variable err, not as a quoted literal. The check calls the
                    // getURLParameter helper that only login pages define.
                    sbJS.AppendLine("\t\tvar err = getURLParameter('error');");
                    sbJS.AppendLine("\t\tif(err) {");
                    sbJS.Append("\t\t\t\t\tStyle.setupAccessCodeErrorLabel('UACE-");
                    sbJS.Append(acEnt.WebElementID);
                    sbJS.Append("', '");
                    sbJS.Append(convertSize(acEnt.Size));
                    sbJS.Append("', '");
                    sbJS.Append(convertTheme(page.Theme.Theme));
                    sbJS.Append("', ");
                    sbJS.Append("err");
                    sbJS.AppendLine(");");
                    sbJS.AppendLine("\t\t}");

                    // Two divs are written for this element: one for the entry box (UAC) and one
                    // for its error label (UACE), both with the same WebElementID, X and width.
                    appendPositionWidthItem(sbDIV, "UAC", acEnt.WebElementID, acEnt.Y, acEnt.X, acEnt.Width);
                    // error message needs to be higher than the acess code entry box
                    Double accessCodeErrorLabel_yOffset = ((acEnt.Size == ms.interfaces.Size.Normal) ? (acEnt.Y - 18) : (acEnt.Y - 24));
                    // The offset depends only on the size: with Y = 200, a Normal entry puts the
                    // error label at 182 and a Large one at 176. Any other size is treated like
                    // Large.
                    appendPositionWidthItem(sbDIV, "UACE", acEnt.WebElementID, accessCodeErrorLabel_yOffset, acEnt.X, acEnt.Width);
                }
                #endregion

                #region Error Text
                else if (e is WebErrorText)
                {
                    // Error text takes no size argument. Its ET div is the only one that gets a
                    // child template span, added by appendPositionHeigthAndWidthItem.
                    WebErrorText acEnt = e as WebErrorText;
                    sbJS.Append("\t\tStyle.setupErrorText('ET-");
                    sbJS.Append(acEnt.WebElementID);
                    sbJS.Append("', '");
                    sbJS.Append(convertTheme(page.Theme.Theme));
                    sbJS.Append("', '");
                    sbJS.Append(acEnt.TextColorUseTheme ? useThemeColor : acEnt.TextColor);
                    sbJS.AppendLine("');");
                    appendPositionHeigthAndWidthItem(sbDIV, "ET", acEnt.WebElementID, acEnt.Y, acEnt.X, acEnt.Width, acEnt.Height);
                }
                #endregion

                else if (e is WebLoginButton)
                {
                    WebLoginButton lb = e as WebLoginButton;
                    // Login and logout buttons follow the link pattern: escaped button text, a
                    // text color or the USETHEME marker, and a width-only div under the LI or LO
                    // prefix.
                    sbJS.Append("\t\tStyle.setupLogInButton('LI-");
                    sbJS.Append(lb.WebElementID);
                    sbJS.Append("', '");
                    sbJS.Append(convertSize(lb.Size));
                    sbJS.Append("', '");
                    sbJS.Append(convertTheme(page.Theme.Theme));
                    sbJS.Append("', '");
                    sbJS.Append(escapeStringChars(lb.Text));
                    sbJS.Append("', '");
                    sbJS.Append(lb.TextColorUseTheme ? useThemeColor : lb.TextColor);
                    sbJS.AppendLine("');");
                    appendPositionWidthItem(sbDIV, "LI", lb.WebElementID, lb.Y, lb.X, lb.Width);
                }

                else if (e is WebLogoutButton)
                {
                    WebLogoutButton lob = e as WebLogoutButton;
                    sbJS.Append("\t\tStyle.setupLogOutButton('LO-");
                    sbJS.Append(lob.WebElementID);
                    sbJS.Append("', '");
                    sbJS.Append(convertSize(lob.Size));
                    sbJS.Append("', '");
                    sbJS.Append(convertTheme(page.Theme.Theme));
                    sbJS.Append("', '");
                    sbJS.Append(escapeStringChars(lob.Text));
                    sbJS.Append("', '");
                    sbJS.Append(lob.TextColorUseTheme ? useThemeColor : lob.TextColor);
                    sbJS.AppendLine("');");
                    appendPositionWidthItem(sbDIV, "LO", lob.WebElementID, lob.Y, lob.X, lob.Width);
                }
            }
            #endregion

            // The join order is what places each part. Head ends inside the ready handler, so the
            // Style calls come next. Mid then closes the handler, the script and the head and
            // opens the body (and the form on login pages). The divs follow inside the body, and
            // tail closes everything.
            string webContent = sbHTML_head.ToString() + sbJS.ToString() + sbHTML_mid.ToString() + sbDIV.ToString() + sbHTML_tail.ToString();

            return (webContent);
        }

        /// <summary>
        /// Generate the access control text (default page, enabled flag and access code).
        /// </summary>
        /// <param name="webManager">The web manager holding the settings.</param>
        /// <returns>The access control text.</returns>
        internal static string GenerateACLContent(WebManager webManager)
        {
            // Produces one key:value line per setting. For example, default page Home with access
            // control on gives DefaultPage:Home.html, ACEnabled:True and ACCode followed by the
            // code.
            StringBuilder sbTxt = new StringBuilder();

            sbTxt.Append("DefaultPage:");
            sbTxt.AppendLine(webManager.DefaultPage.Name + ".html");

            sbTxt.Append("ACEnabled:");
            // bool.ToString writes True or False with a capital letter here, unlike the lowercase
            // literals convertBoolean writes into page script.
            sbTxt.AppendLine(webManager.AccessControlEnabled.ToString());
            // When access control is off, the ACCode line is left out entirely rather than written
            // empty.
            if (webManager.AccessControlEnabled)
            {
                sbTxt.Append("ACCode:");
                sbTxt.AppendLine(webManager.AccessCode.ToString());
            }

            return sbTxt.ToString();
        }

        /// <summary>
        /// Convert a size to its script name.
        /// </summary>
        /// <param name="size"></param>
        /// <returns></returns>
        private static string convertSize(ms.interfaces.Size size)
        {
            // Only Normal and Large are mapped; any other value returns the empty string, which
            // then appears as '' in the script call.
            string strSize = "";

            switch (size)
            {
                case ms.interfaces.Size.Normal: strSize = "NORMAL"; break;
                case ms.interfaces.Size.Large: strSize = "LARGE"; break;
            }
            return strSize;

        }

        /// <summary>
        /// Convert a size of labels, links and the login button, whose Medium and Large are stored
        /// as the same numbers as Normal and Large.
        /// </summary>
        private static string convertSize(Size size)
        {
            // The cast keeps the numeric value, so this overload maps a member to NORMAL or LARGE
            // only when its number equals ms.interfaces.Size.Normal or Large; any other number
            // gives the empty string.
            return convertSize((ms.interfaces.Size)size);
        }

        /// <summary>
        /// Convert a text size to its script name.
        /// </summary>
        /// <param name="textSize"></param>
        /// <returns></returns>
        private static string convertTextSize(TextSize textSize)
        {
            // Six text sizes are mapped to upper-case names; an unmapped value returns the empty
            // string.
            string strSize = "";

            switch (textSize)
            {
                case TextSize.ExtraSmall: strSize = "EXTRASMALL"; break;
                case TextSize.Small: strSize = "SMALL"; break;
                case TextSize.Medium: strSize = "MEDIUM"; break;
                case TextSize.Large: strSize = "LARGE"; break;
                case TextSize.ExtraLarge: strSize = "EXTRALARGE"; break;
                case TextSize.Grande: strSize = "GRANDE"; break;
            }
            return strSize;

        }

        /// <summary>
        /// Convert a theme to its script name.
        /// </summary>
        /// <param name="theme"></param>
        /// <returns></returns>
        private static string convertTheme(Theme theme)
        {
            // Themes map to upper-case names that the page script receives in every setup call. A
            // theme not listed here returns the empty string, so a new Theme member needs a case
            // here.
            string strTheme = "";

            switch (theme)
            {
                case Theme.Light: strTheme = "LIGHT"; break;
                case Theme.Dark: strTheme = "DARK"; break;
                case Theme.Blue: strTheme = "BLUE"; break;
                case Theme.Green: strTheme = "GREEN"; break;
                case Theme.Red: strTheme = "RED"; break;
                case Theme.Yellow: strTheme = "YELLOW"; break;
            }
            return strTheme;
        }

        /// <summary>
        /// Convert a horizontal alignment to its script name.
        /// </summary>
        /// <param name="horzAlignment"></param>
        /// <returns></returns>
        private static string convertHorzAlignment(HorizontalAlignment horzAlignment)
        {
            // Returns LEFT, CENTER or RIGHT, and the empty string for any other value.
            string strAlign = "";

            switch (horzAlignment)
            {
                case HorizontalAlignment.Left: strAlign = "LEFT"; break;
                case HorizontalAlignment.Center: strAlign = "CENTER"; break;
                case HorizontalAlignment.Right: strAlign = "RIGHT"; break;
            }
            return strAlign;

        }

        /// <summary>
        /// Convert a vertical alignment to its script name.
        /// </summary>
        /// <param name="vertAlignment"></param>
        /// <returns></returns>
        private static string convertVertAlignment(VerticalAlignment vertAlignment)
        {
            // Returns TOP, MIDDLE or BOTTOM, and the empty string for any other value.
            string strAlign = "";

            switch (vertAlignment)
            {
                case VerticalAlignment.Top: strAlign = "TOP"; break;
                case VerticalAlignment.Middle: strAlign = "MIDDLE"; break;
                case VerticalAlignment.Bottom: strAlign = "BOTTOM"; break;
            }
            return strAlign;

        }

        /// <summary>
        /// Convert a boolean to a script literal.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string convertBoolean(bool value)
        {
            // Returns lowercase script literals because bool.ToString would give True or False,
            // which are not script keywords.
            if (!value) return "false";
            return "true";
        }

        /// <summary>
        /// Replace html special characters with their entities.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string escapeStringChars(string value)
        {
            // The ampersand is replaced first so the ampersands in the entities added by later
            // steps are not escaped again. For example, "<" ends as &lt; and not as &amp;lt;.
            value = value.Replace("&", "&amp;");
            // A backslash or a line break would end or bend the script's quoted text.
            value = value.Replace("\\", "\\\\");
            // Backslashes are doubled before line breaks are rewritten, so the backslash each
            // rewrite adds is not doubled too. A line break therefore ends up as the two
            // characters \n inside the script string.
            value = value.Replace("\r", "\\r");
            value = value.Replace("\n", "\\n");
            value = value.Replace("<", "&lt;");
            value = value.Replace(">", "&gt;");
            // Every setup call wraps text in single quotes, so a quote is turned into an entity
            // and cannot end the string early. For example, "Bob's" becomes "Bob&#39;s".
            value = value.Replace("'", "&#39;");
            value = value.Replace("\"", "&quot;");
            return value;
        }



        /// <summary>
        /// Append a positioned div for an element.
        /// </summary>
        /// <param name="sb"></param>
        /// <param name="type"></param>
        /// <param name="number"></param>
        /// <param name="top"></param>
        /// <param name="left"></param>
        private static void appendPositionItem(
                                            StringBuilder sb,
                                            string type,
                                            uint number,
                                            double top,
                                            double left
                                            )
        {
            // Writes a div with top and left in pixels only. For example, type C, number 3, top
            // 10.5 and left 20 give <div id="C-3-parent" style="top:10.5px; left:20px"></div>.
            sb.Append("\t<div id=\"");
            sb.Append(type);
            sb.Append("-");
            sb.Append(number);
            sb.Append("-parent\" ");
            sb.Append("style=\"top:");
            // Doubles are written with a decimal point whatever the culture, as CSS needs them.
            sb.Append(top.ToString(CultureInfo.InvariantCulture));
            sb.Append("px; left:");
            sb.Append(left.ToString(CultureInfo.InvariantCulture));
            sb.Append("px\">");
            sb.AppendLine("</div>");

        }

        /// <summary>
        /// Append a positioned div with a width for an element.
        /// </summary>
        /// <param name="sb"></param>
        /// <param name="type"></param>
        /// <param name="number"></param>
        /// <param name="top"></param>
        /// <param name="left"></param>
        /// <param name="width"></param>
        private static void appendPositionWidthItem(
                                    StringBuilder sb,
                                    string type,
                                    uint number,
                                    double top,
                                    double left,
                                    double width
                                    )
        {
            // Same id and position as appendPositionItem plus a width. For example, HS, 7, 40, 12
            // and 300 give id HS-7-parent with style top:40px; left:12px; width:300px.
            sb.Append("\t<div id=\"");
            sb.Append(type);
            sb.Append("-");
            sb.Append(number);
            sb.Append("-parent\" ");
            sb.Append("style=\"top:");
            sb.Append(top.ToString(CultureInfo.InvariantCulture));
            sb.Append("px; left:");
            sb.Append(left.ToString(CultureInfo.InvariantCulture));
            sb.Append("px; width:");
            sb.Append(width.ToString(CultureInfo.InvariantCulture));
            sb.Append("px\">");
            sb.AppendLine("</div>");

        }

        /// <summary>
        /// Append a positioned div with a height for an element.
        /// </summary>
        /// <param name="sb"></param>
        /// <param name="type"></param>
        /// <param name="number"></param>
        /// <param name="top"></param>
        /// <param name="left"></param>
        /// <param name="height"></param>
        private static void appendPositionHeightItem(
                                    StringBuilder sb,
                                    string type,
                                    uint number,
                                    double top,
                                    double left,
                                    double height
                                    )
        {
            // Same as the width variant but with a height instead of a width; vertical separators
            // use it.
            sb.Append("\t<div id=\"");
            sb.Append(type);
            sb.Append("-");
            sb.Append(number);
            sb.Append("-parent\" ");
            sb.Append("style=\"top:");
            sb.Append(top.ToString(CultureInfo.InvariantCulture));
            sb.Append("px; left:");
            sb.Append(left.ToString(CultureInfo.InvariantCulture));
            sb.Append("px; height:");
            sb.Append(height.ToString(CultureInfo.InvariantCulture));
            sb.Append("px\">");
            sb.AppendLine("</div>");

        }
        /// <summary>
        /// Append a positioned div with a width and height for an element.
        /// </summary>
        /// <param name="sb"></param>
        /// <param name="type"></param>
        /// <param name="number"></param>
        /// <param name="top"></param>
        /// <param name="left"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        private static void appendPositionHeigthAndWidthItem(
                                            StringBuilder sb,
                                            string type,
                                            uint number,
                                            double top,
                                            double left,
                                            double width,
                                            double height
                                            )
        {
            // Writes both width and height; images, workspace labels and error text use it. Values
            // are written with InvariantCulture, so 12.5 stays 12.5 under a culture that uses a
            // decimal comma.
            sb.Append("\t<div id=\"");
            sb.Append(type);
            sb.Append("-");
            sb.Append(number);
            sb.Append("-parent\" ");
            sb.Append("style=\"top:");
            sb.Append(top.ToString(CultureInfo.InvariantCulture));
            sb.Append("px; left:");
            sb.Append(left.ToString(CultureInfo.InvariantCulture));
            sb.Append("px; width:");
            sb.Append(width.ToString(CultureInfo.InvariantCulture));
            sb.Append("px; height:");
            sb.Append(height.ToString(CultureInfo.InvariantCulture));
            sb.Append("px\">");
            // Only an ET div gets a child span, holding the literal {{ error_text }} placeholder,
            // which this class writes verbatim and never fills in. Every other type gets an empty
            // div like the other helpers.
            if (type == "ET") // add template child element for displaying error message
            {
                sb.AppendLine();
                sb.AppendLine("<span>");
                sb.AppendLine("{{ error_text }}");
                sb.AppendLine("</span>");
                sb.Append("\t");
            }
            sb.AppendLine("</div>");
        }

    }
}
