// Stand-in for the browser engine (Windows' own, behind WebBrowser) that Mono loads as the
// assembly "mono-webkit" when MONO_BROWSER_ENGINE=webkit. It draws nothing and runs no script:
// it keeps the page that is written to it, reports a finished load after each navigation so that
// WebBrowser.Document becomes available, and gives every other member a harmless default.
using System;
using System.IO;
using Mono.WebBrowser;
using Mono.WebBrowser.DOM;

#pragma warning disable 67 // events that the stand-in never raises

namespace Mono.WebKit
{
    public class WebBrowser : IWebBrowser, INavigation
    {
        private readonly Window window;

        public WebBrowser()
        {
            var document = new Document();
            window = new Window(document);
            document.Window = window;
        }

        public IDocument Document { get { return window.Document; } }
        public IWindow Window { get { return window; } }
        public INavigation Navigation { get { return this; } }
        public bool Initialized { get; private set; }
        public bool Offline { get; set; }

        public bool Load(IntPtr handle, int width, int height) { return Initialized = true; }
        public void Shutdown() { }
        public void Activate() { }
        public void Deactivate() { }
        public void Resize(int width, int height) { }
        public void FocusIn(FocusOption focus) { }
        public void FocusOut() { }
        public void ExecuteScript(string script) { }
        public void Render(byte[] data) { Render(System.Text.Encoding.UTF8.GetString(data)); }
        public void Render(string html) { Render(html, "about:blank", "text/html"); }
        public void Render(string html, string uri, string contentType)
        {
            Go(uri);
            ((Document)Document).Write(html);
        }

        // A navigation opens a new, empty page and reports it loaded at once.
        public void Go(string url)
        {
            ((Document)Document).Html = "";
            LoadFinished?.Invoke(this, new LoadFinishedEventArgs(url));
        }
        public void Go(string url, LoadFlags flags) { Go(url); }
        public void Go(int index) { }
        public void Go(int index, bool relative) { }
        public bool Back() { return false; }
        public bool Forward() { return false; }
        public void Home() { Go("about:blank"); }
        public void Reload() { }
        public void Reload(ReloadOption option) { }
        public void Stop() { }
        public bool CanGoBack { get { return false; } }
        public bool CanGoForward { get { return false; } }
        public int HistoryCount { get { return 0; } }

        public event AlertEventHandler Alert;
        public event ContextMenuEventHandler ContextMenuShown;
        public event CreateNewWindowEventHandler CreateNewWindow;
        public event EventHandler Focus;
        public event NodeEventHandler KeyDown, KeyPress, KeyUp, MouseClick, MouseDoubleClick, MouseDown,
            MouseEnter, MouseLeave, MouseMove, MouseUp;
        public event LoadCommitedEventHandler LoadCommited;
        public event LoadFinishedEventHandler LoadFinished;
        public event LoadStartedEventHandler LoadStarted;
        public event NavigationRequestedEventHandler NavigationRequested;
        public event ProgressChangedEventHandler ProgressChanged;
        public event SecurityChangedEventHandler SecurityChanged;
        public event StatusChangedEventHandler StatusChanged;
    }

    public class Window : IWindow
    {
        public Window(IDocument document) { Document = document; }

        public IDocument Document { get; private set; }
        public IWindowCollection Frames { get { return null; } }
        public IHistory History { get { return null; } }
        public string Name { get; set; }
        public IWindow Parent { get { return null; } }
        public IWindow Top { get { return this; } }
        public string StatusText { get { return ""; } }

        public void AttachEventHandler(string eventName, EventHandler handler) { }
        public void DetachEventHandler(string eventName, EventHandler handler) { }
        public void Focus() { }
        public void Open(string url) { }
        public void ScrollTo(int x, int y) { }

        public event EventHandler Error, Load, OnBlur, OnFocus, Scroll, Unload;
    }

    /// <summary>Members that a document and an element share, none of which does anything.</summary>
    public abstract class Node : INode
    {
        public IntPtr AccessibleObject { get { return IntPtr.Zero; } }
        public IAttributeCollection Attributes { get { return null; } }
        public INodeList ChildNodes { get { return null; } }
        public INode FirstChild { get { return null; } }
        public INode LastChild { get { return null; } }
        public string LocalName { get { return ""; } }
        public INode Next { get { return null; } }
        public INode Previous { get { return null; } }
        public INode Parent { get { return null; } }
        public abstract IDocument Owner { get; }
        public abstract NodeType Type { get; }
        public string Value { get; set; }

        public INode AppendChild(INode child) { return child; }
        public INode InsertBefore(INode newChild, INode refChild) { return newChild; }
        public INode RemoveChild(INode child) { return child; }
        public INode ReplaceChild(INode newChild, INode oldChild) { return oldChild; }
        public void AttachEventHandler(string eventName, Delegate handler) { }
        public void AttachEventHandler(string eventName, EventHandler handler) { }
        public void DetachEventHandler(string eventName, Delegate handler) { }
        public void DetachEventHandler(string eventName, EventHandler handler) { }
        public void FireEvent(string eventName) { }
        public IElementCollection GetElementsByTagName(string id) { return null; }

        public event NodeEventHandler Click, DoubleClick, KeyDown, KeyPress, KeyUp, MouseDown, MouseEnter,
            MouseLeave, MouseMove, MouseOver, MouseUp, OnBlur, OnFocus;
    }

    /// <summary>The page: the text written to it since the last navigation.</summary>
    public class Document : Node, IDocument
    {
        private readonly Element body;

        public Document() { body = new Element(this, "BODY"); }

        internal string Html = "";

        public void Write(string text) { Html += text; }
        public string InvokeScript(string script) { return null; }

        public override IDocument Owner { get { return this; } }
        public override NodeType Type { get { return NodeType.Document; } }
        public IElement Body { get { return body; } }
        public IElement DocumentElement { get { return body; } }
        public IElement Active { get { return body; } }
        public IWindow Window { get; internal set; }
        public string Url { get { return "about:blank"; } }
        public string Title { get; set; }
        public string Domain { get { return ""; } }
        public string ActiveLinkColor { get; set; }
        public string BackColor { get; set; }
        public string Background { get; set; }
        public string Charset { get; set; }
        public string Cookie { get; set; }
        public string ForeColor { get; set; }
        public string LinkColor { get; set; }
        public string VisitedLinkColor { get; set; }
        public IElementCollection Anchors { get { return null; } }
        public IElementCollection Applets { get { return null; } }
        public IElementCollection Forms { get { return null; } }
        public IElementCollection Images { get { return null; } }
        public IElementCollection Links { get { return null; } }
        public IDocumentType DocType { get { return null; } }
        public IDOMImplementation Implementation { get { return null; } }
        public IStylesheetList Stylesheets { get { return null; } }

        public IAttribute CreateAttribute(string name) { return null; }
        public IElement CreateElement(string tagName) { return new Element(this, tagName.ToUpperInvariant()); }
        public IElement GetElement(int x, int y) { return null; }
        public IElement GetElementById(string id) { return null; }

        public event EventHandler LoadStopped;
    }

    /// <summary>An element; the body's inner HTML is the part of the page between its tags.</summary>
    public class Element : Node, IElement
    {
        private readonly Document owner;
        private string innerHtml = "";

        public Element(Document owner, string tagName) { this.owner = owner; TagName = tagName; }

        public string InnerHTML
        {
            get
            {
                if (TagName != "BODY") return innerHtml;
                int start = owner.Html.IndexOf("<body", StringComparison.OrdinalIgnoreCase);
                start = start < 0 ? -1 : owner.Html.IndexOf('>', start);
                int end = owner.Html.LastIndexOf("</body>", StringComparison.OrdinalIgnoreCase);
                return start < 0 || end < start ? "" : owner.Html.Substring(start + 1, end - start - 1);
            }
            set
            {
                if (TagName != "BODY") { innerHtml = value ?? ""; return; }
                string old = InnerHTML;
                int end = owner.Html.LastIndexOf("</body>", StringComparison.OrdinalIgnoreCase);
                owner.Html = end < 0 ? "<html><body>" + value + "</body></html>"
                    : owner.Html.Substring(0, end - old.Length) + value + owner.Html.Substring(end);
            }
        }
        public string InnerText { get; set; }
        public string OuterHTML { get { return "<" + TagName + ">" + InnerHTML + "</" + TagName + ">"; } set { } }
        public string OuterText { get; set; }
        public string TagName { get; private set; }
        public string Style { get; set; }
        public int TabIndex { get; set; }
        public bool Disabled { get; set; }
        public int ScrollLeft { get; set; }
        public int ScrollTop { get; set; }
        public int ScrollHeight { get { return 0; } }
        public int ScrollWidth { get { return 0; } }
        public int ClientHeight { get { return 0; } }
        public int ClientWidth { get { return 0; } }
        public int OffsetHeight { get { return 0; } }
        public int OffsetWidth { get { return 0; } }
        public int OffsetLeft { get { return 0; } }
        public int OffsetTop { get { return 0; } }
        public IElement OffsetParent { get { return null; } }
        public IElementCollection All { get { return null; } }
        public IElementCollection Children { get { return null; } }
        public Stream ContentStream { get { return new MemoryStream(System.Text.Encoding.UTF8.GetBytes(InnerHTML)); } }
        public override IDocument Owner { get { return owner; } }
        public override NodeType Type { get { return NodeType.Element; } }

        public IElement AppendChild(IElement child) { return child; }
        public void Blur() { }
        public void Focus() { }
        public string GetAttribute(string name) { return ""; }
        public bool HasAttribute(string name) { return false; }
        public void SetAttribute(string name, string value) { }
        public void ScrollIntoView(bool alignWithTop) { }
    }
}
