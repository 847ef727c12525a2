// Stand-in for Apple's WebKit framework on iOS, written from the app's calls; not its code.
// No browser engine runs here: a web view keeps what it was asked to load or run.
using System.Collections.Generic;
using CoreGraphics;
using Foundation;
using UIKit;

namespace WebKit
{
    public class WKNavigation : NSObject
    {
    }

    public class WKNavigationDelegate : NSObject
    {
        public virtual void DidFinishNavigation(WKWebView webView, WKNavigation navigation)
        {
        }
    }

    public class WKScriptMessage : NSObject
    {
        public WKScriptMessage(string name, NSObject body)
        {
            Name = name;
            Body = body;
        }

        public string Name { get; }
        public NSObject Body { get; }
    }

    public interface IWKScriptMessageHandler
    {
        void DidReceiveScriptMessage(WKUserContentController userContentController, WKScriptMessage message);
    }

    public class WKUserContentController : NSObject
    {
        readonly Dictionary<string, IWKScriptMessageHandler> handlers = new Dictionary<string, IWKScriptMessageHandler>();

        public void AddScriptMessageHandler(IWKScriptMessageHandler scriptMessageHandler, string name)
        {
            handlers.Add(name, scriptMessageHandler);
        }

        public void RemoveScriptMessageHandler(string name)
        {
            handlers.Remove(name);
        }

        /// <summary>
        /// What a page's window.webkit.messageHandlers[name].postMessage(body) does: the handler
        /// of that name receives the message.
        /// </summary>
        public void PostMessage(WKScriptMessage message)
        {
            if (handlers.TryGetValue(message.Name, out IWKScriptMessageHandler handler))
            {
                handler.DidReceiveScriptMessage(this, message);
            }
        }
    }

    public class WKWebViewConfiguration : NSObject
    {
        public WKUserContentController UserContentController { get; } = new WKUserContentController();
    }

    public delegate void WKJavascriptEvaluationResult(NSObject result, NSError error);

    public class WKWebView : UIView
    {
        public WKWebView(CGRect frame, WKWebViewConfiguration configuration) : base(frame)
        {
            Configuration = configuration;
        }

        public WKWebViewConfiguration Configuration { get; }
        public UIScrollView ScrollView { get; } = new UIScrollView();
        public WKNavigationDelegate NavigationDelegate { get; set; }

        public NSUrl Url { get; private set; }

        /// <summary>
        /// The HTML last loaded as a string.
        /// </summary>
        public string Html { get; private set; }

        /// <summary>
        /// The script last evaluated.
        /// </summary>
        public string Script { get; private set; }

        public WKNavigation LoadRequest(NSUrlRequest request)
        {
            return load(request.Url, null);
        }

        public WKNavigation LoadFileUrl(NSUrl url, NSUrl readAccessUrl)
        {
            // readAccessUrl is ignored in this stub; WebKit limits the page's file access to it.
            return load(url, null);
        }

        public WKNavigation LoadHtmlString(string htmlString, NSUrl baseUrl)
        {
            return load(baseUrl, htmlString);
        }

        /// <summary>
        /// Every load reports DidFinishNavigation whatever the URL, even null; WebKit reports a
        /// load that fails through its failure callbacks instead.
        /// </summary>
        WKNavigation load(NSUrl url, string html)
        {
            Url = url;
            Html = html;
            WKNavigation navigation = new WKNavigation();
            InvokeOnMainThread(() =>
            {
                NavigationDelegate?.DidFinishNavigation(this, navigation);
            });
            return navigation;
        }

        /// <summary>
        /// The result and error given to the handler are always null here, while WebKit passes the
        /// script's result or the error it raised.
        /// </summary>
        public void EvaluateJavaScript(string javascript, WKJavascriptEvaluationResult completionHandler)
        {
            Script = javascript;
            InvokeOnMainThread(() =>
            {
                completionHandler?.Invoke(null, null);
            });
        }
    }
}
