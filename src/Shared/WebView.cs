/*
 * Hosts web content in a WKWebView and bridges it both ways. Script messages posted to the "call"
 * handler arrive through JSToNativeAction as dictionaries of strings, and finished navigations
 * raise DidFinishAction. CallJS runs script in the page. Pages load from a URL, from an HTML
 * string, or from an HTML resource in the main bundle with an optional query.
 */
using CoreGraphics;
using System;
using System.Collections.Generic;
using WebKit;
using Foundation;
using ObjCRuntime;

namespace Shared
{
    public class WebView : View
    {
        /// <summary>
        /// Native web view that is also its own script message handler, forwarding messages to the
        /// wrapper it was created for.
        /// </summary>
        class InnerWKWebView : WKWebView, IWKScriptMessageHandler
        {
            /// <summary>
            /// Weak, so the native view does not keep the managed wrapper alive; the wrapper may
            /// already be gone when a message arrives, hence the null-conditional call.
            /// </summary>
            [Weak]
            private WebView webView;

            public InnerWKWebView(WebView webView, CGRect frame, WKWebViewConfiguration configuration) : base(frame, configuration)
            {
                this.webView = webView;
            }

            public void DidReceiveScriptMessage(WKUserContentController userContentController, WKScriptMessage message)
            {
                // Only the "call" channel is handled. A body that is not a dictionary is ignored;
                // its keys and values are passed on as strings, with null values kept as null.
                if (message.Name == "call")
                {
                    if (message.Body != null)
                    {
                        NSDictionary dictionary = message.Body as NSDictionary;
                        if (dictionary != null)
                        {
                            Dictionary<string, string> dic = new Dictionary<string, string>();
                            foreach (var key in dictionary.Keys)
                            {
                                string keyStr = key.ToString();
                                // Each key is turned into a string and looked up again as an
                                // NSString; a value such as a number arrives in its string form.
                                dic.Add(keyStr, dictionary.ValueForKey(new NSString(keyStr))?.ToString());
                            }
                            webView?.JSToNativeAction?.Invoke(dic);
                        }
                    }
                }
            }

            /// <summary>
            /// The content controller holds its handler, this view, strongly, and the view holds
            /// the controller through its configuration; taking the handler off on dispose lets
            /// both be freed.
            /// </summary>
            protected override void Dispose(bool disposing)
            {
                if (disposing)
                {
                    Configuration.UserContentController.RemoveScriptMessageHandler("call");
                }
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// Raises DidFinishAction on the wrapper when a navigation finishes, reaching it through a
        /// weak reference.
        /// </summary>
        class OnWKNavigationDelegate : WKNavigationDelegate
        {
            [Weak]
            WebView _WebView;
            public OnWKNavigationDelegate(WebView view)
            {
                _WebView = view;
            }

            public override void DidFinishNavigation(WKWebView webView, WKNavigation navigation)
            {
                RENVETOUtils.WriteLine("WKWebView DidFinishNavigation");
                _WebView.DidFinishAction?.Invoke();
            }
        }

        /// <summary>
        /// Receives each dictionary a page posts with
        /// window.webkit.messageHandlers.call.postMessage.
        /// </summary>
        public Action<Dictionary<string, string>> JSToNativeAction;

        public Action DidFinishAction;
        private InnerWKWebView uiWebView { get => uiView as InnerWKWebView; set => uiView = value; }
        /// <summary>
        /// Starts at the stored X and Y with a 10 by 10 placeholder size until layout sets the
        /// frame. It registers the inner view as handler for the page's "call" channel; Dispose of
        /// the inner view removes the handler.
        /// </summary>
        public WebView()
        {
            WKWebViewConfiguration configuration = new WKWebViewConfiguration();
            CGRect frame = new CGRect(X, Y, 10, 10);
            uiWebView = new InnerWKWebView(this, frame, configuration);
            uiWebView.ScrollView.Bounces = false;
            uiWebView.NavigationDelegate = new OnWKNavigationDelegate(this);
            configuration.UserContentController.AddScriptMessageHandler(uiWebView, "call");
        }

        public void LoadRequest(string url)
        {
            uiWebView.LoadRequest(NSUrlRequest.FromUrl(NSUrl.FromString(url)));
        }

        public void CallJS(string js)
        {
            // The script's result is dropped; only an error, or an empty line when there is none,
            // is printed.
            uiWebView.EvaluateJavaScript(js, (result, error) => { Console.WriteLine((error?.ToString()) ?? ""); });
        }
        public void LoadFileUrl(string url)
        {
            // Splits off the query, drops a trailing .html and looks the name up as an html
            // resource in the main bundle. For example, "index.html?id=3" finds index.html and
            // loads it with the query id=3.
            string[] arr = url.Split("?", StringSplitOptions.None);
            url = arr[0];
            string query = null;
            if (1 < arr.Length)
            {
                query = arr[1];
            }
            if (url.EndsWith(".html"))
            {
                url = url.Substring(0, url.Length - ".html".Length);
            }
            var path = NSBundle.MainBundle.PathForResource(url, "html");
            if (query == null)
            {
                var fileUrl = new NSUrl(path, false);
                uiWebView.LoadFileUrl(fileUrl, fileUrl);
            }
            else
            {
                var fileUrl = NSUrl.FromString("file://" + path + "?" + query);
                uiWebView.LoadFileUrl(fileUrl, fileUrl);
            }
        }
        public void LoadHTMLString(string htmlStr)
        {
            // No base URL is given, so relative links in the string have nothing to resolve
            // against.
            uiWebView.LoadHtmlString(htmlStr, null);
        }
    }
}
