/*
 * Renders search results and plain text as HTML in the preview browser control, and routes link
 * clicks in the page back into .NET. The Show overloads record what is on screen (the fully shown
 * file, the current file, the current match or a plain text) and build HTML through showInternal
 * or appendText. Both paths end in setHtml, which writes a whole page with script and CSS while
 * requireInit is set and otherwise only swaps the body. appendText turns text into a numbered list
 * and makes each match range a link with the id idx0, idx1, and so on, following the match
 * indices, so jumpInternal and jumpScroll can scroll to a match by script. Page links reach Jump
 * through window.external. The Show methods, RequireInit and SetAllLine save the focused control
 * first and give focus back if rendering left it on the preview.
 */
using AlnoRio.data;
using AlnoRio.file;
using System;
using System.Drawing;
using System.Net;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace AlnoRio.util
{
    /// <summary>
    /// COM visibility lets page script reach Jump through window.external, because the constructor
    /// installs this instance as the browser's ObjectForScripting.
    /// </summary>
    [ComVisible(true)]
    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    public class PreviewHtmlCreator : IDisposable
    {
        /// <summary>
        /// These are ids that page links pass to Jump; besides these two, Jump also accepts URLs
        /// and match element ids.
        /// </summary>
        private const string ELEMENTID_EXTVIEWER = "extviewer";
        private const string ELEMENTID_PREVIEWALL = "previewall";

        private ctl.WebBrowserEx preview;
        private Form form;
        /// <summary>
        /// Holds the text shown by Show(string, string) and is compared there to skip redrawing the
        /// same text; setHtml resets it to null, so it is non-null only while that text is on
        /// screen.
        /// </summary>
        private string currentText;
        private MethodInvoker openExtViewerMethod;
        /// <summary>
        /// tabChars is the tab width in columns and tabExtractSpace chooses spaces over literal
        /// tabs; RequireInit reads both from the tab setting.
        /// </summary>
        private int tabChars;
        private bool tabExtractSpace;
        private HtmlElementErrorEventHandler htmlErrorHandler;
        /// <summary>
        /// While this is true, the next setHtml writes a complete document with head, script and
        /// CSS; after that write, only the body is replaced.
        /// </summary>
        private bool requireInit = true;

        /// <summary>
        /// Registers this object for page script and runs an initial render pass; since no file or
        /// text is current yet, nothing is drawn until a Show call.
        /// </summary>
        internal PreviewHtmlCreator(ctl.WebBrowserEx preview, MethodInvoker openExtViewerMethod)
        {
            this.preview = preview;
            this.form = preview.FindForm();
            this.openExtViewerMethod = openExtViewerMethod;
            preview.ObjectForScripting = this;
            RequireInit();
        }

        /// <summary>
        /// Drops the control and form references; the Deactivate handler added in setHtml checks
        /// preview for null, so it does nothing afterwards.
        /// </summary>
        public void Dispose()
        {
            this.preview = null;
            this.form = null;
        }

        /// <summary>
        /// Set only through SetAllLine with always true; it makes showInternal show whole files
        /// that stay under the size and line limits.
        /// </summary>
        internal bool AlwaysAllLine { get; private set; }

        /// <summary>
        /// The file whose whole contents or image are on screen; null for partial previews and for
        /// plain text. Show(FoundMatch) only scrolls, instead of redrawing, when the match belongs
        /// to this file.
        /// </summary>
        internal FoundFile CurrentAllLineFile { get; private set; }

        internal FoundFile CurrentFile { get; private set; }

        /// <summary>
        /// The match last shown or scrolled to; null when a file was shown without one.
        /// </summary>
        internal FoundMatch CurrentMatchPos { get; private set; }

        /// <summary>
        /// Rereads the tab setting and forces a full document rewrite, then redraws whatever is
        /// current so that changed settings take effect.
        /// </summary>
        internal void RequireInit()
        {
            var activeControl = this.getActiveControl();
            this.requireInit = true;
            // A negative setting means tabs are expanded into spaces, and its absolute value is
            // the width: -4 gives tabChars 4 with spaces, while 8 gives tabChars 8 with literal
            // tabs.
            this.tabChars = Math.Abs(Properties.Settings.Default.Preview_Tabindent);
            this.tabExtractSpace = Properties.Settings.Default.Preview_Tabindent < 0;
            // A fully shown file is drawn in full again and a partial file in part; failing both,
            // a lone match is redrawn. Plain text is cleared to an empty page because its title is
            // not kept.
            if (this.CurrentAllLineFile != null)
            {
                this.showInternal(this.CurrentFile, this.CurrentMatchPos, true);
            }
            else if (this.CurrentFile != null)
            {
                this.showInternal(this.CurrentFile, this.CurrentMatchPos, false);
            }
            else if (this.CurrentMatchPos != null)
            {
                this.Show(this.CurrentMatchPos);
            }
            else if (this.currentText != null)
            {
                this.currentText = null;
                this.setHtml("");
            }
            this.resumeActiveControl(activeControl);
        }

        /// <summary>
        /// value asks for the full view and always also stores it as the standing mode.
        /// SetAllLine(true, false) forces a full view now, while SetAllLine(true, true) stores the
        /// mode and redraws under the size and line limits. With value false nothing on screen
        /// changes.
        /// </summary>
        internal void SetAllLine(bool value, bool always)
        {
            if (always)
            {
                this.AlwaysAllLine = value;
            }
            // Skipped when a full view is already present, so repeated calls do not redraw.
            if (value && this.CurrentAllLineFile == null)
            {
                var activeControl = this.getActiveControl();
                if (this.CurrentMatchPos != null)
                {
                    this.showInternal(this.CurrentMatchPos.File, this.CurrentMatchPos, value && !always);
                }
                else if (this.CurrentFile != null)
                {
                    this.showInternal(this.CurrentFile, this.CurrentMatchPos, value && !always);
                }
                this.resumeActiveControl(activeControl);
            }
        }

        /// <summary>
        /// A repeat of the current file is ignored.
        /// </summary>
        internal void Show(FoundFile file)
        {
            if (file != this.CurrentFile)
            {
                var activeControl = this.getActiveControl();
                var prevFile = this.CurrentFile;
                if (file.CharCode != null)
                {
                    // For a file whose type is already known, pending window messages are
                    // processed first. If one of them showed another file, CurrentFile no longer
                    // equals prevFile and this request is dropped.
                    Application.DoEvents();
                }
                if (prevFile == this.CurrentFile)
                {
                    this.showInternal(file, null, false);
                }
                this.resumeActiveControl(activeControl);
            }
        }

        /// <summary>
        /// When the match's file is already shown in full, this only scrolls to the match;
        /// otherwise it redraws the file around it. In the full-view case, a match that is not in
        /// its file's Matches list leaves the display as it is.
        /// </summary>
        internal void Show(FoundMatch match)
        {
            var activeControl = this.getActiveControl();
            if (match.File != this.CurrentAllLineFile)
            {
                this.showInternal(match.File, match, false);
            }
            else if(match.File == this.CurrentFile && match.File.Matches.IndexOf(match) >= 0)
            {
                this.jumpInternal(match);
            }
            this.resumeActiveControl(activeControl);
        }

        /// <summary>
        /// Shows a titled text with http, https and ftp URLs turned into links that open through
        /// Jump, and clears all file state.
        /// </summary>
        internal void Show(string title, string text)
        {
            if (text == this.currentText)
            {
                return;
            }
            var activeControl = this.getActiveControl();
            this.CurrentAllLineFile = null;
            this.CurrentFile = null;
            this.CurrentMatchPos = null;

            // A capacity of three times the text length leaves room for escapes and tags.
            var html = new StringBuilder(text.Length * 3);
            html.AppendLine("<h3 class=\"title\">" + title + "</h3>");

            var m = Regex.Matches(text, "(https?|ftp)(:\\/\\/[-_.!~*\\'()a-zA-Z0-9;\\/?:\\@&=+\\$,%#]+)");
            var startPos = new int[m.Count];
            var endPos = new int[m.Count];
            var args = new string[m.Count];
            for (int i = 0; i < startPos.Length; i++)
            {
                startPos[i] = m[i].Index;
                endPos[i] = m[i].Index + m[i].Length;
                args[i] = text.Substring(m[i].Index, m[i].Length);
            }
            // A start line of 0 numbers the list from 1, and bold false leaves the links without
            // the strong match style.
            this.appendText(html, 0, text, startPos, endPos, args, false);
            this.setHtml(html.ToString());
            // This is set after setHtml, which clears currentText; setting it earlier would defeat
            // the repeat check in the next call.
            this.currentText = text;
            this.resumeActiveControl(activeControl);
        }

        /// <summary>
        /// Marking this obsolete as an error blocks calls from C#; page links reach it through j(s)
        /// and window.external. URLs open externally, extviewer runs the supplied delegate, and
        /// previewall redraws the current file in full. Any other id is scrolled to without
        /// highlighting its line.
        /// </summary>
        [Obsolete("JavaScriptからの呼び出し専用", true)]
        public void Jump(string id)
        {
            if (id.StartsWith("http:") || id.StartsWith("https:") || id.StartsWith("ftp:"))
            {
                FileOpenUtil.OpenUrl(id);
            }
            else if(id.Equals(ELEMENTID_EXTVIEWER))
            {
                this.openExtViewerMethod.Invoke();
            }
            else if (id.Equals(ELEMENTID_PREVIEWALL))
            {
                // Uses the current match when there is one, so that the full view scrolls back to
                // it.
                if (this.CurrentMatchPos != null)
                {
                    this.showInternal(this.CurrentMatchPos.File, this.CurrentMatchPos, true);
                }
                else if (this.CurrentFile != null)
                {
                    this.showInternal(this.CurrentFile, null, true);
                }
            }
            else
            {
                this.jumpScroll(id, false);
            }
        }

        /// <summary>
        /// The element id comes from the match's index in its file's Matches, which matches the idx
        /// ids that appendText gives to ranges built in that order. Whether the line is highlighted
        /// follows the underline setting.
        /// </summary>
        private void jumpInternal(FoundMatch match)
        {
            this.CurrentMatchPos = match;
            this.jumpScroll(this.createElementId(this.CurrentMatchPos.File.Matches.IndexOf(this.CurrentMatchPos)), Properties.Settings.Default.Preview_MatchUnderline);
        }

        /// <summary>
        /// Follows ActiveControl down through nested containers until it reaches the control that
        /// actually has focus; returns null if the chain ends first.
        /// </summary>
        private Control getActiveControl()
        {
            var activeControl = this.form.ActiveControl;
            while (activeControl != null && !activeControl.Focused)
            {
                activeControl = activeControl is ContainerControl ? ((ContainerControl)activeControl).ActiveControl : null;
            }
            return activeControl;
        }

        /// <summary>
        /// Gives focus back to the saved control when rendering left it on the preview; nothing
        /// happens when the preview itself was the saved control or nothing was saved.
        /// </summary>
        private void resumeActiveControl(Control ctl)
        {
            if (this.preview.Focused && ctl != this.preview && ctl != null)
            {
                ctl.Focus();
            }
        }

        /// <summary>
        /// Builds one script and runs it through eval in the page. The script finds the element by
        /// id, scrolls to it and, with currentLine, highlights its list item; when no element has
        /// that id, the null check skips all of it.
        /// </summary>
        private void jumpScroll(string id, bool currentLine)
        {
            var script = new StringBuilder();

            // Parent.Enabled follows whether the form is active, through the handlers added in
            // setHtml, so focus moves inside the page only while the form is active.
            if (this.preview.Parent.Enabled)
            {
                script.Append("document.body.focus();");
            }
            // The id is placed inside a quoted script string, so its backslashes and quotes are
            // escaped.
            script.Append("var t=document.getElementById('" + id.Replace("\\", "\\\\").Replace("'", "\\'") + "');if(t!=null){");

            // Either places the target's parent 20px below the top of the view or centres the
            // target vertically. basePos is the div that appendText wraps the text in, so its
            // offset is added.
            if (Properties.Settings.Default.Preview_MatchJumpUpper)
            {
                script.Append("window.scrollTo(0,t.parentNode.offsetTop + document.getElementById('basePos').offsetTop - 20);");
            }
            else
            {
                script.Append("window.scrollTo(0,t.offsetTop + document.getElementById('basePos').offsetTop - document.documentElement.clientHeight * 0.5);");
            }

            if (this.preview.Parent.Enabled)
            {
                script.Append("t.focus();");
            }

            if (currentLine)
            {
                // The page-level line variable remembers the highlighted list item, so that its
                // colours can be cleared before the next one is marked; setHtml resets it when the
                // body changes.
                script.Append("if(line!=null){line.style.backgroundColor='';line.style.borderBottom='';};");
                script.Append("line=t;while(line!=null){");
                script.Append(" line=line.parentNode;");
                script.Append(" if(line.tagName=='LI'){");
                // Tints each channel toward white with c/10+230, giving values from 230 to 255
                // that always need exactly two hex digits; a match colour of (255,0,0) gives
                // #ffe6e6.
                script.Append("  line.style.backgroundColor='#" + (Properties.Settings.Default.Preview_Color_Match.R/10+230).ToString("x2") + (Properties.Settings.Default.Preview_Color_Match.G / 10 + 230).ToString("x2") + (Properties.Settings.Default.Preview_Color_Match.B / 10 + 230).ToString("x2") + "';");
                // The border uses c/2+128, giving values from 128 to 255; (255,0,0) gives #ff8080.
                script.Append("  line.style.borderBottom='solid 1px #" + (Properties.Settings.Default.Preview_Color_Match.R /2+128).ToString("x2") + (Properties.Settings.Default.Preview_Color_Match.G / 2 + 128).ToString("x2") + (Properties.Settings.Default.Preview_Color_Match.B / 2 + 128).ToString("x2") + "';");
                script.Append("  break;");
                script.Append(" }");
                script.Append("};");
            }

            if (this.preview.Parent.Enabled)
            {
                script.Append("t.focus();");
            }
            script.Append("}");
            this.preview.Document.InvokeScript("eval", new string[] { script.ToString() });
            Program.Trace("preview-JumpInternalEnd");
        }

        /// <summary>
        /// Redraws file in one of three forms (an image, its full text, or the single line of one
        /// match), then scrolls to match if one is given. The full text is used when force is set,
        /// or when AlwaysAllLine holds and the file is under both limits; a deleted file counts as
        /// full, so no full-view link is offered.
        /// </summary>
        private void showInternal(FoundFile file, FoundMatch match, bool force)
        {
            this.CurrentAllLineFile = null;
            this.CurrentFile = file;
            this.CurrentMatchPos = match;
            // The limits are strict: with Preview_MaxFileSizeKB at 500, a file of 499999 bytes
            // qualifies and one of 500000 bytes does not.
            var allLine = force
                || (this.AlwaysAllLine && file.Length < Properties.Settings.Default.Preview_MaxFileSizeKB * 1000 && file.TotalLines < Properties.Settings.Default.Preview_MaxLineCount);

            // ファイルの最新の内容を表示
            System.IO.FileInfo fileInfo = file.getNewestFileInfo();
            string currentFileText = null;
            if (file.Deleted)
            {
                allLine = true;
            }
            else if(allLine && (file.CharCode is CharCode.Text || file.CharCode is Xdoc2txtUtil.OfficeFile) || file.CharCode == null)
            {
                // The condition above reads as (allLine and a text-like type) or an unknown type,
                // so a file whose type is still null is read even for a partial view, which fills
                // in its CharCode. The text is then kept only for a full view of a text or Office
                // type.
                currentFileText = this.getLatestFileContents(file, fileInfo);
                if(!allLine || (!(file.CharCode is CharCode.Text) && !(file.CharCode is Xdoc2txtUtil.OfficeFile)))
                {
                    currentFileText = null;
                }
            }
            
            var html = this.initStringBuilderForFileHtml(file);

            // ファイル情報
            if (file.Deleted)
            {
                this.appendMessage(html, "error", "※ファイルは移動または削除されました。");
            }
            else if (file.Updated)
            {
                this.appendMessage(html, "warn", "※検索実行後にファイルが更新されています。");
            }
            if (file.CharCode is FileType.Image && fileInfo.Exists)
            {
                html.Append("<div id=\"imageinfo\"></div><div style=\"margin:2px; padding:2px;\"><span style=\"padding:3px; border:solid #888888 1px;\"><img src=\"");
                // Images are shown by reference rather than read. The current time, appended as a
                // query string, gives a new URL on every draw, so the browser loads the file again
                // instead of reusing a cached copy; the onload handler writes the pixel size into
                // the imageinfo div.
                html.Append(WebUtility.HtmlEncode(file.FileInfo.FullName + "?" + DateTime.Now.ToString("yyyyMMddHHmmss")));
                html.Append("\" alt=\"");
                html.Append(WebUtility.HtmlEncode(file.Name));
                html.Append("\" onload=\"document.getElementById('imageinfo').innerHTML='&nbsp;'+this.width+' x '+this.height+'&nbsp;';\">");
                html.Append("</span></div>");
                // Counts as a full view, so later Show(FoundMatch) calls for this file do not
                // redraw it.
                this.CurrentAllLineFile = file;
            }
            else if (currentFileText != null)
            {
                string prevScript = "";
                int[] startPos = new int[0];
                int[] endPos = new int[0];
                string[] matchClickJumpArgs = new string[0];
                // Match links are built only when the file has not been updated since the search
                // and has matches; otherwise the full text is shown without them.
                if (!file.Updated && file.Matches != null && file.Matches.Count > 0)
                {
                    startPos = new int[file.Matches.Count];
                    endPos = new int[file.Matches.Count];
                    matchClickJumpArgs = new string[file.Matches.Count];
                    for (int i = 0; i < file.Matches.Count; i++)
                    {
                        startPos[i] = file.Matches[i].CharPos;
                        endPos[i] = file.Matches[i].CharPos + file.Matches[i].MatchLength;
                        matchClickJumpArgs[i] = this.createElementId(i);
                    }
                    // A single match gets one link to it; several matches get links to the first
                    // and the last id.
                    if (file.Matches.Count == 1)
                    {
                        prevScript = "<a href=\"javascript:\" onclick=\"return j('" + this.createElementId(0) + "')\">合致箇所へ</a>";
                    }
                    else
                    {
                        prevScript = "<a href=\"javascript:\" onclick=\"return j('" + this.createElementId(0) + "')\">先頭へ</a>\u3000" +
                            "<a href=\"javascript:\" onclick=\"return j('" + this.createElementId(matchClickJumpArgs.Length - 1) + "')\">最後へ</a>";
                    }
                }

                this.appendMatchInfo(html, file, prevScript);
                this.appendText(html, 0, currentFileText, startPos, endPos, matchClickJumpArgs, true);
                this.CurrentAllLineFile = file;
            }
            else
            {
                // 部分プレビュー
                var linkWithText = "";
                // From here linkWithText explains why the full view is not shown. Non-text types
                // set allLine, so no full-view link is added and match links point at their own
                // ids.
                if (!(file.CharCode is CharCode.Text) && !(file.CharCode is Xdoc2txtUtil.OfficeFile))
                {
                    linkWithText = "（非テキスト検索ファイル）";
                    allLine = true;
                }
                else if (!file.Deleted)
                {
                    // Reaching this point with allLine set means a full view was wanted but no
                    // text came back, so an error notice is shown instead.
                    if (allLine)
                    {
                        this.appendMessage(html, "error", "※全行プレビュー表示できませんでした。");
                    }
                    else if (file.CharCode is CharCode.Text || file.CharCode is Xdoc2txtUtil.OfficeFile)
                    {
                        // Size is checked before line count, so at most one notice appears; its
                        // wording depends on whether AlwaysAllLine is on.
                        if (file.Length >= Properties.Settings.Default.Preview_MaxFileSizeKB * 1000)
                        {
                            linkWithText = this.AlwaysAllLine
                                ? "（" + Properties.Settings.Default.Preview_MaxFileSizeKB + "KB以上のファイルは、即時全行プレビューはしません）"
                                : "（" + Properties.Settings.Default.Preview_MaxFileSizeKB + "KB以上のファイルです。多少時間がかかります）";
                        }
                        else if (file.TotalLines >= Properties.Settings.Default.Preview_MaxLineCount)
                        {
                            linkWithText = this.AlwaysAllLine
                                ? "（" + Properties.Settings.Default.Preview_MaxLineCount + "行以上のファイルは、即時全行プレビューはしません）"
                                : "（" + Properties.Settings.Default.Preview_MaxLineCount + "行以上のファイルです。多少時間がかかります）";
                        }
                        else if (file.CharCode is Xdoc2txtUtil.OfficeFile)
                        {
                            linkWithText = "（Office/PDF等のファイル、展開して表示します）";
                        }
                    }
                }

                int[] startPos = new int[0];
                int[] endPos = new int[0];
                string[] matchClickJumpArgs = new string[0];
                var lineMatch = match;
                if (file.Matches != null && file.Matches.Count > 0)
                {
                    startPos = new int[file.Matches.Count];
                    endPos = new int[file.Matches.Count];
                    matchClickJumpArgs = new string[file.Matches.Count];
                    int adjust;
                    // Without a given match the first one is used, so only that match's line is
                    // shown.
                    if (lineMatch == null)
                    {
                        lineMatch = file.Matches[0];
                    }
                    // adjust is the offset of the shown line's start in the file, which turns file
                    // offsets into offsets in LineText. CharPos 1004 at ColumnPos 4 gives adjust
                    // 1000, so a 3-character match at 1004 maps to 4..7; matches on other lines
                    // fall before 0 or past the line's end and are not drawn.
                    adjust = lineMatch.CharPos - lineMatch.ColumnPos;
                    for (int i = 0; i < file.Matches.Count; i++)
                    {
                        startPos[i] = file.Matches[i].CharPos - adjust;
                        endPos[i] = file.Matches[i].CharPos - adjust + file.Matches[i].MatchLength;
                        // In a partial view, clicking any match asks for the full view through
                        // previewall; when allLine is set, each match targets its own id.
                        matchClickJumpArgs[i] = !allLine ? ELEMENTID_PREVIEWALL : this.createElementId(i);
                    }
                }

                // The full-view link goes before any notice, with its Alt+3 shortcut shown next to
                // it.
                if (!allLine)
                {
                    linkWithText = "<a href=\"javascript:\" onclick=\"return j('previewall')\">全行プレビュー(<u>Alt+3</u>)</a>\u3000" + linkWithText;
                }
                this.appendMatchInfo(html, file, linkWithText);
                // Nothing is drawn when the file has no matches and no match was passed in.
                if (lineMatch != null)
                {
                    this.appendText(html, lineMatch.LineNo, lineMatch.LineText, startPos, endPos, matchClickJumpArgs, true);
                }
            }
            this.setHtml(html.ToString());

            // Scrolling runs after the new HTML is in place, because the target ids only exist
            // once written.
            if (match != null)
            {
                this.jumpInternal(match);
            }
        }

        /// <summary>
        /// Reads the current contents through the Office-aware reader and records the detected type
        /// if none was known yet. The reader gets the file length, or 1 when the file is over the
        /// grep size limit in MB, counted as 1,000,000 bytes.
        /// </summary>
        private string getLatestFileContents(FoundFile file, System.IO.FileInfo currentFileInfo)
        {
            var encLength = currentFileInfo.Length;
            if(encLength > Properties.Settings.Default.Grep_MaxFilesizeMB * 1000000)
            {
                encLength = 1;
            }
            using (var fileReader = Xdoc2txtUtil.CreateReader((int) encLength, SearchFileTypeInfo.OFFICE))
            {
                var fileType = fileReader.Read(currentFileInfo);
                if (file.CharCode == null)
                {
                    file.CharCode = fileType;
                }
                return fileReader.Text;
            }
        }

        /// <summary>
        /// Ids are idx followed by the match index, such as idx0 or idx12; appendText, jumpInternal
        /// and the first and last links all rely on this form.
        /// </summary>
        private string createElementId(int index)
        {
            return "idx" + index.ToString();
        }

        /// <summary>
        /// Puts bodyInnerHtml on screen, either inside a complete page while requireInit is set or
        /// by replacing the body. It always clears currentText, so callers that track text must set
        /// it afterwards.
        /// </summary>
        private void setHtml(string bodyInnerHtml)
        {
            // Before first use the browser has no document; navigating to about:blank creates one.
            // The form handlers are added only on this path and keep preview.Parent.Enabled in
            // step with whether the form is active, which jumpScroll reads.
            if (this.preview.Document == null)
            {
                this.preview.Navigate("about:blank");
                this.form.Activated += (sender, e) =>
                {
                    this.preview.Parent.Enabled = true;
                };
                this.form.Deactivate += (sender, e) =>
                {
                    if (this.preview != null && !this.preview.IsDisposed && !this.preview.Parent.IsDisposed)
                    {
                        this.preview.Parent.Enabled = false;
                    }
                };
            }

            if (this.requireInit)
            {
                int charWidth = 0;
                try
                {
                    using (var g = form.CreateGraphics())
                    {
                        // charWidth is the pixel width of six half-width columns, so charWidth/6
                        // is one column: a 9pt font at 96 dpi gives 9*6*96/72/2 = 36px, or 6px per
                        // column. If measuring fails, 168 is used instead.
                        charWidth = (int)(Properties.Settings.Default.Preview_Font.SizeInPoints * 6
                            * g.DpiX / 72 / 2);
                    }
                }
                catch(Exception)
                {
                    charWidth = 168;
                }
                // The handler is created once and then moved from the old window to the new
                // document's window, so it is never attached twice.
                if(this.htmlErrorHandler != null)
                {
                    preview.Document.Window.Error -= htmlErrorHandler;
                }
                else
                {
                    htmlErrorHandler = (sender, e) =>
                    {
                        Program.Log("error", "プレビュー表示エラー(at " + e.LineNumber + ")" + e.Description);
                        // Marking the error handled suppresses the browser's own script error
                        // dialog, so the error is only logged.
                        e.Handled = true;
                    };
                }

                // OpenNew(false) starts a fresh document in the same window, replacing the
                // previous page.
                var document = this.preview.Document.OpenNew(false);
                document.Window.Error += htmlErrorHandler;

                var html = new StringBuilder();
                html.AppendLine("<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.01//EN\" \"http://www.w3.org/TR/html4/strict.dtd\">");
                html.AppendLine("<html><head>");
                html.AppendLine("<meta http-equiv=\"Content-Type\" content=\"text/html; charset=UTF-8\" >");
                html.AppendLine("<meta http-equiv=\"X-UA-Compatible\" content=\"IE=IE7\" >");
                html.AppendLine("<title>AlnoRio</title>");
                html.AppendLine("<script type=\"text/javascript\">");
                html.AppendLine(" var line=null;");
                // j cancels the link's default navigation and passes its argument to Jump; line
                // holds the list item that jumpScroll last highlighted.
                html.AppendLine(" function j(s){window.event.returnValue=false;window.external.Jump(s);return false;}");
                html.AppendLine("</script>");
                html.AppendLine("<style type=\"text/css\">");
                html.AppendLine("body{");
                html.AppendLine(" padding:0px;");
                html.AppendLine(" margin:0px;");
                html.AppendLine(" color:" + ColorTranslator.ToHtml(Properties.Settings.Default.Preview_Color) + ";");
                html.AppendLine(" font-family:'MS UI Gothic';");
                html.AppendLine(" font-size:9pt;");
                html.AppendLine("}");
                html.AppendLine("h3{");
                html.AppendLine(" border-left:5px double #888;");
                html.AppendLine(" border-bottom:2px dotted #888;");
                html.AppendLine(" padding:1px 1px 1px 10px;");
                html.AppendLine(" margin:0px;");
                html.AppendLine(getCssFontDeclaration(Properties.Settings.Default.Preview_Font));
                html.AppendLine("}");
                html.AppendLine("h4{");
                html.AppendLine(" padding:1px 1px 1px 10px;");
                html.AppendLine(" margin:0px 0px;");
                html.AppendLine(" font-weight:normal;");
                html.AppendLine(" font-size:9pt;");
                html.AppendLine("}");
                html.AppendLine("ol{");
                html.AppendLine(" /zoom:1;");
                // A left padding of six columns plus 20px leaves room for the list numbers.
                html.AppendLine(" padding:0px 0px 0px " + (charWidth + 20) + "px;");
                html.AppendLine(" margin:1px 1px 1px 1px;");
                html.AppendLine(" border:1px #888888 solid;");
                html.AppendLine(" background-color:#dddddd;");
                html.AppendLine(getCssFontDeclaration(Properties.Settings.Default.Preview_Font));
                html.AppendLine("}");
                html.AppendLine("ol li{");
                html.AppendLine(" padding:0px 0px 0px 3px;");
                html.AppendLine(" margin:0px 0px 0px 0px;");
                html.AppendLine(" border-left:2px #8888FF solid;");
                html.AppendLine(" display:list-item;");
                html.AppendLine(" background-color:#ffffff;");
                html.AppendLine(" word-break:break-all;");
                html.AppendLine(" vertical-align: bottom;");
                html.AppendLine(" color:" + ColorTranslator.ToHtml(Properties.Settings.Default.Preview_Color) + ";");
                html.AppendLine(getCssFontDeclaration(Properties.Settings.Default.Preview_Font));
                html.AppendLine("}");
                html.AppendLine("pre{");
                html.AppendLine(" display:inline-block;");
                html.AppendLine(" /display:inline;");
                html.AppendLine(" /zoom:1;");
                html.AppendLine(" z-index:-1;");
                html.AppendLine(" overflow:hidden;");
                // Each pre element stands for one tab: it is tabChars columns wide, and class iN
                // shortens it to tabChars-N columns for a tab that starts N columns past a stop.
                // With tabChars 4 and 6px columns, pre is 24px, i1 18px, i2 12px and i3 6px; no i
                // classes are written when tabChars is 0 or 1.
                html.AppendLine(" width:" + Math.Ceiling((double)charWidth * this.tabChars / 6) + "px;");
                // The height is two columns minus 2px, which is 10px for a charWidth of 36; inside
                // strong it is 3px less, 7px, to leave room for the match-coloured border.
                html.AppendLine(" height:" + (charWidth * 2 / 6 - 2) + "px;");
                html.AppendLine(" border-bottom:dotted 1px #999999;");
                html.AppendLine(" vertical-align:middle;");
                html.AppendLine(" white-space:pre;");
                html.AppendLine(" text-decoration:none;");
                html.AppendLine("}");
                for (int i = 1; i < this.tabChars; i++)
                {
                    html.AppendLine("pre.i" + i + "{");
                    html.AppendLine(" width:" + Math.Ceiling((double)charWidth * (this.tabChars - i) / 6) + "px;");
                    html.AppendLine("}");
                }
                html.AppendLine("strong{");
                html.AppendLine(" color:" + ColorTranslator.ToHtml(Properties.Settings.Default.Preview_Color_Match) + ";");
                html.AppendLine(getCssFontDeclaration(Properties.Settings.Default.Preview_Font_Match));
                html.AppendLine("}");
                html.AppendLine("strong pre{");
                html.AppendLine(" height:" + (charWidth * 2 / 6 - 5) + "px;");
                html.AppendLine(" border:solid 1px " + ColorTranslator.ToHtml(Properties.Settings.Default.Preview_Color_Match) + " !important;");
                html.AppendLine("}");
                html.AppendLine("body a:visited{ color:blue; }");
                html.AppendLine("body a:active{ background-color:#ffff66 !important; }");
                html.AppendLine("body a:hover{");
                html.AppendLine(" background-color:#ccffff !important;"); // リンクにマウスカーソルを合わせると薄く
                html.AppendLine("}");
                html.AppendLine(".title{");
                html.AppendLine(" font-weight:bold;");
                html.AppendLine(" font-size:150%;");
                html.AppendLine("}");
                html.AppendLine(".error{");
                html.AppendLine(" font-weight:bold;");
                html.AppendLine(" color:#FF0000;");
                html.AppendLine("}");
                html.AppendLine(".warn{");
                html.AppendLine(" font-weight:bold;");
                html.AppendLine(" color:#880088;");
                html.AppendLine("}");
                html.AppendLine(".info{");
                html.AppendLine(" color:#000088;");
                html.AppendLine("}");
                html.AppendLine("@media print{");
                html.AppendLine(" .operation{");
                html.AppendLine("  display:none;");
                html.AppendLine(" }");
                html.AppendLine("}");
                html.AppendLine("</style>");
                html.AppendLine("</head><body><noscript><h4 class=\"error\">※IEのJavaScript設定が無効になっているため、プレビュー欄は動作しません。</h4></noscript>");
                html.AppendLine(bodyInnerHtml);
                html.AppendLine("</body></html>");
                var pageHtml = html.ToString();
                document.Write(pageHtml);
                Program.TryFileTrace("previewhtml.html", pageHtml);
                // Cleared only after the page is written, so if anything above throws, the next
                // call tries the full write again.
                this.requireInit = false;
            }
            else
            {
                var document = this.preview.Document;
                Program.TryFileTrace("previewinnerhtml.txt", bodyInnerHtml);
                Program.Trace("preview-innerhtmlStart");

                // When something is selected, the selection is cleared before the body is swapped.
                if (this.preview.CanCopyToClipboard())
                {
                    document.InvokeScript("eval", new string[] { "document.selection.clear();" });
                }

                document.Body.InnerHtml = bodyInnerHtml;
                Program.Trace("preview-initScroll");
                // Resets the highlighted-line variable, whose element went away with the old body,
                // and scrolls back to the top.
                document.InvokeScript("eval", new string[] { "line=null;window.scrollTo(0,0);" });
                Program.Trace("preview-innerhtmlEnd");
            }
            this.currentText = null;
        }

        /// <summary>
        /// Builds a CSS font shorthand plus a text-decoration from a font, with a fixed fallback
        /// family after the font's own. Returns an empty string for null, which leaves the rest of
        /// the rule in place; underline and strikeout together give "underline line-through".
        /// </summary>
        private static string getCssFontDeclaration(Font font)
        {
            if (font == null)
            {
                return "";
            }
            var fontDeclare = new StringBuilder(" font:");
            fontDeclare.Append(font.Italic ? " italic " : " normal ");
            fontDeclare.Append(font.Bold ? " bold " : "normal ");
            fontDeclare.Append(font.SizeInPoints + "pt '");
            fontDeclare.Append(font.FontFamily.Name);
            fontDeclare.Append("','メイリオ';");
            fontDeclare.Append(" text-decoration:");
            if (font.Underline || font.Strikeout)
            {
                if (font.Underline)
                {
                    fontDeclare.Append("underline ");
                }
                if (font.Strikeout)
                {
                    fontDeclare.Append("line-through ");
                }
            }
            else
            {
                fontDeclare.Append("none");
            }
            fontDeclare.Append(";");
            return fontDeclare.ToString();
        }

        /// <summary>
        /// Starts a file's HTML with the encoded full path as heading and a detail line. The detail
        /// line holds the type name (empty when unknown), the line ending if any, the line count
        /// when above 0, the size with thousands separators such as 1,234,567, and the timestamp.
        /// </summary>
        private StringBuilder initStringBuilderForFileHtml(FoundFile file)
        {
            var html = new StringBuilder(4096);
            html.AppendLine("<h3>" + WebUtility.HtmlEncode(file.FileInfo.FullName) + "</h3>");
            // CharCode is still null for a deleted file that was never read.
            html.Append("<h4>[ " + (file.CharCode == null ? "" : file.CharCode.Name));
            var eol = file.getEolName();
            if (!String.IsNullOrEmpty(eol))
            {
                html.Append(", 改行");
                html.Append(eol);
            }
            html.Append(" ] ");
            if (file.TotalLines > 0)
            {
                html.Append(file.TotalLines.ToString());
                html.Append("行 ");
            }
            html.Append(file.Length.ToString("#,0"));
            html.Append("byte ");
            html.Append("最終更新=");
            html.Append(file.getTimeStampText(true));
            html.AppendLine("</h4>");
            return html;
        }

        /// <summary>
        /// Escapes for a single-quoted script string first, then HTML-encodes for the attribute,
        /// because the attribute is decoded before the script runs: a'b becomes a\'b and then
        /// a\&amp;#39;b.
        /// </summary>
        private static string encodeScriptArg(string value)
        {
            return WebUtility.HtmlEncode(value.Replace("\\", "\\\\").Replace("'", "\\'"));
        }

        /// <summary>
        /// text and cssClass are inserted as markup; every caller here passes fixed strings.
        /// </summary>
        private void appendMessage(StringBuilder sb, string cssClass, string text)
        {
            sb.AppendLine("<div class=\"" + cssClass + "\">" + text + "</div>");
        }

        /// <summary>
        /// The summary shows the match count, or "-" when Matches is null, unless there is a
        /// non-empty Result and no matches, in which case Result is shown. The operation links sit
        /// in a span hidden when printing, and deleted files get no external-viewer link.
        /// </summary>
        private void appendMatchInfo(StringBuilder sb, FoundFile file, string addHtml)
        {
            sb.Append("<div class=\"info\"><b>");
            if (String.IsNullOrEmpty(file.Result) || (file.Matches != null && file.Matches.Count > 0))
            {
                sb.Append(file.Matches == null ? "-" : "結果：計" + file.Matches.Count.ToString() + "箇所");
            }
            else
            {
                sb.Append("結果：" + file.Result);
            }
            sb.Append("</b>");
            sb.Append("\u3000<span class=\"operation\">");
            if (!file.Deleted)
            {
                sb.Append("<a href=\"javascript:\" onclick=\"return j('extviewer')\">外部ビューアで開く</a>");
            }
            if (!String.IsNullOrEmpty(addHtml))
            {
                sb.Append("\u3000");
                sb.Append(addHtml);
            }
            sb.Append("</span>");
            sb.AppendLine("</div>");
        }

        /// <summary>
        /// Writes text as an ordered list with one item per line. Each match range [start, end) is
        /// wrapped in a link with the id idx&lt;m&gt; whose click calls j with
        /// matchClickJumpArgs[m]. The ranges must be in ascending order because a single index m
        /// walks through them; a range that spans lines is reopened on each line.
        /// </summary>
        private void appendText(StringBuilder sb, int startLine, string text, int[] matchStartPos, int[] matchEndPos, string[] matchClickJumpArgs, bool bold)
        {
            sb.Append("<div id=\"basePos\" style=\"overflow-x:hidden !important;\">");
            // For startLine 42 the list starts at 41 and an empty unnumbered item takes that
            // number, so the first text line shows 42; startLine 0 or 1 numbers from 1.
            if (startLine > 1)
            {
                sb.Append("<ol start=\"");
                sb.Append((startLine - 1).ToString());
                sb.AppendLine("\"><li style=\"list-style-type:none\"></li>");
            }
            else
            {
                sb.Append("<ol>");
            }
            sb.Append("<li>");
            int i = 0;
            int m = 0;
            bool jumping = false;
            int col = 0;
            // Skips ranges that start before the text, such as matches on earlier lines after the
            // offset shift in showInternal.
            while (matchStartPos != null && m < matchStartPos.Length && i > matchStartPos[m])
            {
                m++;
            }
            for (; i < text.Length; i++)
            {
                var ch = text[i];
                // Only one link is open at a time; a range that starts inside another is opened
                // once the earlier one closes.
                if (matchStartPos != null && m < matchStartPos.Length && i >= matchStartPos[m] && !jumping)
                {
                    jumping = true;
                    sb.Append("<a id=\"");
                    sb.Append(this.createElementId(m));
                    sb.Append("\" href=\"javascript:\" onclick=\"return j('");
                    sb.Append(encodeScriptArg(matchClickJumpArgs[m]));
                    sb.Append("');\">");
                    if (bold)
                    {
                        sb.Append("<strong>");
                    }
                    // A match that begins at a line break or NUL gets a visible marker, because
                    // the character itself draws nothing.
                    if (ch == '\r')
                    {
                        sb.Append(i + 1 < text.Length && text[i + 1] == '\n' ? "【CRLF】" : "【CR】");
                    }
                    else if (ch == '\n')
                    {
                        sb.Append("【LF】");
                    }
                    else if (ch == '\0')
                    {
                        sb.Append("【NUL】");
                    }
                }
                switch (ch)
                {
                    // A run of NULs counts as one line break, and CR LF is consumed as a single
                    // break; col -1 marks the break for the code after the switch.
                    case '\0':
                        while (i + 1 < text.Length && text[i + 1] == '\0')
                        {
                            i++;
                        }
                        col = -1;
                        break;
                    case '\r':
                        if (i + 1 < text.Length && text[i + 1] == '\n')
                        {
                            i++;
                        }
                        col = -1;
                        break;
                    case '\n':
                        col = -1;
                        break;
                    case '\f':
                    case '\v':
                    case '=':
                        sb.Append(ch);
                        col++;
                        break;
                    case '<':
                        sb.Append("&lt;");
                        col++;
                        break;
                    case '>':
                        sb.Append("&gt;");
                        col++;
                        break;
                    case '&':
                        sb.Append("&amp;");
                        col++;
                        break;
                    // Spaces become &nbsp; so that runs of them keep their width.
                    case ' ':
                        sb.Append("&nbsp;");
                        col++;
                        break;
                    case '\t':
                        // tabIndex is the column inside the current tab stop: with tabChars 4 and
                        // col 6 it is 2, so class i2 covers the 2 columns to the next stop, and 2
                        // spaces are written when tabs are expanded. After a tab col restarts at
                        // 0, so the next tab is measured from that stop.
                        var tabIndex = this.tabChars == 0 ? 0 : (col % this.tabChars);
                        if (tabIndex == 0)
                        {
                            sb.Append("<pre>");
                        }
                        else
                        {
                            sb.Append("<pre class=\"i" + tabIndex + "\">");
                        }
                        if (this.tabExtractSpace)
                        {
                            sb.Append(' ', (this.tabChars - tabIndex));
                        }
                        else
                        {
                            sb.Append("\t");
                        }
                        if (i + 1 < text.Length)
                        {
                            if (text[i + 1] == '\r' || text[i + 1] == '\n')
                            {
                                sb.AppendLine();
                            }
                        }
                        sb.Append("</pre>");
                        col = 0;
                        break;
                    default:
                        sb.Append(ch);
                        col++;
                        // Full-width characters take two columns, which keeps tab stops aligned
                        // after them.
                        if(ConvZenHanUtil.IsZenkaku(ch)) {
                            col++;
                        }
                        break;
                }
                // Closes the link once the range end is reached; i+1 covers the character just
                // written, including a CR LF pair consumed above.
                if (jumping && m < matchEndPos.Length && i + 1 >= matchEndPos[m])
                {
                    if (bold)
                    {
                        sb.Append("</strong>");
                    }
                    sb.Append("</a>");
                    m++;
                    jumping = false;
                }
                // On a line break any open link is closed, the list item ends and a new one
                // starts; an unfinished range is reopened without an id so it stays linked on the
                // next line.
                if (col == -1)
                {
                    if (jumping)
                    {
                        if (bold)
                        {
                            sb.Append("</strong>");
                        }
                        sb.Append("</a>");
                    }
                    sb.AppendLine("</li>");
                    sb.Append("<li>");
                    if (jumping)
                    {
                        jumping = true;
                        sb.Append("<a href=\"javascript:\" onclick=\"return j('");
                        sb.Append(encodeScriptArg(matchClickJumpArgs[m]));
                        sb.Append("');\">");
                        if (bold)
                        {
                            sb.Append("<strong>");
                        }
                    }
                    col = 0;
                }
            }
            // A trailing empty unnumbered item closes off the list.
            sb.AppendLine("</li>");
            sb.AppendLine("<li style=\"list-style-type:none\"><br></li></ol>");
            sb.AppendLine("</div>");
        }
    }
}
