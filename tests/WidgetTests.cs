/*
 * Checks the widget wrappers against the UIKit and WebKit objects they drive: WebView loading,
 * script calls and messages from the page, Alert results, Tip placement over the root view, and
 * HideSoftInput giving up keyboard focus. The assertions read the wrapped object, such as
 * WKWebView.Url or UIAlertView.Current, or the results passed to the wrapper's callbacks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CoreGraphics;
using Foundation;
using Shared;
using UIKit;
using WebKit;
using Xunit;

namespace App.Tests
{
    public class WidgetTests
    {
        [Fact]
        public void WebViewLoadsRunsAndHearsThePage()
        {
            FrameLayout page = TestSupport.NewPage();
            WebView webView = new WebView();
            page.AddChildren(webView);
            WKWebView real = (WKWebView)webView.RealView;
            int finished = 0;
            webView.DidFinishAction = () => finished++;

            // A URL loads as given. A file name resolves against the app's base directory and
            // keeps any query, and a name without an extension gets .html added.
            webView.LoadRequest("http://127.0.0.1/index.html");
            Assert.Equal("http://127.0.0.1/index.html", real.Url.AbsoluteString);
            string help = Path.Combine(AppContext.BaseDirectory, "help.html");
            File.WriteAllText(help, "<html></html>");
            webView.LoadFileUrl("help.html?id=3");
            Assert.Equal("file://" + help + "?id=3", real.Url.AbsoluteString);
            webView.LoadFileUrl("help");
            Assert.Equal("file://" + help, real.Url.AbsoluteString);
            webView.LoadHTMLString("<p>hi</p>");
            Assert.Equal("<p>hi</p>", real.Html);
            // Each of the four loads must call DidFinishAction once the run loop is pumped.
            TestSupport.Pump();
            Assert.Equal(4, finished);

            // CallJS passes the script to the web view unchanged.
            webView.CallJS("show(1)");
            Assert.Equal("show(1)", real.Script);
            Dictionary<string, string> received = null;
            webView.JSToNativeAction = dictionary => received = dictionary;
            // A dictionary body reaches JSToNativeAction with each value in string form, so the
            // number 3 becomes "3". A body that is not a dictionary must not call the action.
            NSDictionary body = NSDictionary.FromObjectsAndKeys(new NSObject[] { new NSString("play"), new NSNumber(3) }, new NSObject[] { new NSString("action"), new NSString("id") });
            real.Configuration.UserContentController.PostMessage(new WKScriptMessage("call", body));
            Assert.Equal(new Dictionary<string, string> { ["action"] = "play", ["id"] = "3" }, received);
            received = null;
            real.Configuration.UserContentController.PostMessage(new WKScriptMessage("call", new NSString("play")));
            Assert.Null(received);
        }

        [Fact]
        public void AlertReportsTheButtonTapped()
        {
            List<bool> results = new List<bool>();
            // With two buttons, index 0 is cancel and reports false, and index 1 reports true.
            // Dismiss from code reports false and clears the current alert.
            Alert alert = new Alert("Title", "Message", "Cancel", "OK");
            alert.ResultEventHandler = (sender, ok) => results.Add(ok);
            alert.Show();
            UIAlertView.Current.DismissWithClickedButtonIndex(0, true);
            alert.Show();
            UIAlertView.Current.DismissWithClickedButtonIndex(1, true);
            alert.Show();
            alert.Dismiss();
            Assert.Null(UIAlertView.Current);
            Assert.Equal(new[] { false, true, false }, results);

            // A lone button at index 0 reports true, unlike index 0 of a two-button alert.
            Alert single = new Alert("Title", "Message", "OK");
            single.ResultEventHandler = (sender, ok) => results.Add(ok);
            single.Show();
            UIAlertView.Current.DismissWithClickedButtonIndex(0, true);
            Assert.True(results.Last());
        }

        [Fact]
        public void TipShowsOverTheRootAtTheView()
        {
            FrameLayout group = new FrameLayout() { Width = 200, Height = 200, X = 10, Y = 10 };
            TestSupport.NewPage().AddChildren(group);
            FrameLayout view = new FrameLayout() { Width = 100, Height = 50, X = 20, Y = 30 };
            group.AddChildren(view);
            Tip tip = new Tip() { Text = "Hello", Direction = AMPopTipDirection.Down, MaxWidth = 150, CloseTime = 3, BackgroundColor = 0x80FF0000 };
            // The tip is added to the root view, so its source frame is in root coordinates: the
            // group's offset of 10,10 plus the view's 20,30 gives 30,40, at the view's 100x50
            // size.
            tip.Show(view);

            AMPopTip popTip = Application.RootFrameLayout.Subviews.OfType<AMPopTip>().Single();
            Assert.Equal(("Hello", AMPopTipDirection.Down, 150, 3.0), (popTip.Text, popTip.Direction, (int)popTip.MaxWidth, popTip.Duration));
            Assert.Equal(new CGRect(30, 40, 100, 50), popTip.FromFrame);
            // The ARGB background becomes red at alpha 128 on the popover, as it does for view
            // backgrounds.
            Assert.Equal(new[] { 255, 0, 0, 128 }, popTip.PopoverColor.CGColor.Components.Select(c => (int)Math.Round(c * 255)));
        }

        [Fact]
        public void HideSoftInputPutsTheKeyboardAway()
        {
            EditText editText = new EditText();
            TestSupport.NewPage().AddChildren(editText);
            // Focusing makes the field EditText.Instance and the first responder; HideSoftInput
            // must then clear its focus.
            editText.Foucs = true;
            Assert.Same(editText, EditText.Instance);
            Assert.True(editText.RealView.IsFirstResponder);
            Application.HideSoftInput();
            Assert.False(editText.Foucs);
        }
    }
}
