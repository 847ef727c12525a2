/*
 * Exercises the Shared view wrappers against the UIKit views they own. Each FrameLayout holds a
 * RealView, and its size, position, gravity, order, visibility, look and animations are checked on
 * that UIView or its layer. Each test builds a fresh 375x812 page through TestSupport.NewPage, and
 * every position below is worked from that size. The touch test feeds UIKit touch phases straight
 * to the real view and pumps the main run loop so timed long presses can fire.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CoreAnimation;
using CoreGraphics;
using Foundation;
using Shared;
using UIKit;
using Xunit;

namespace App.Tests
{
    public class ViewTests
    {
        /// <summary>
        /// Adds a child of the given size to a fresh page, so its X and Y can be checked against
        /// the 375x812 page.
        /// </summary>
        static FrameLayout child(int width, int height)
        {
            FrameLayout view = new FrameLayout() { Width = width, Height = height };
            TestSupport.NewPage().AddChildren(view);
            return view;
        }

        [Fact]
        public void ChildrenTakeTheirSizeAndPlace()
        {
            FrameLayout page = TestSupport.NewPage();
            FrameLayout view = new FrameLayout();
            // A new view holds MatchParent until it is added; AddChildren then resolves it to the
            // parent's 375x812 and puts its UIView inside the page's.
            Assert.Equal(LayoutParams.MatchParent, view.Width);
            page.AddChildren(view);
            Assert.Equal(new[] { 375, 812 }, new[] { view.Width, view.Height });
            Assert.Same(page.RealView, view.RealView.Superview);

            List<Size> changes = new List<Size>();
            view.SizeChangeEventHandler += (sender, size) => changes.Add(size);
            view.Size = new Size(100, 50);
            view.Width = 100;
            view.X = 10;
            view.Y = 20;
            Assert.Equal(new[] { (100, 812), (100, 50) }, changes.Select(size => (size.Width, size.Height)));
            // Bottom is Y plus height, 20 + 50 = 70, and Right is X plus width, 10 + 100 = 110.
            Assert.Equal(new[] { 70, 110 }, new[] { view.Bottom, view.Right });
            Assert.Equal(new CGRect(10, 20, 100, 50), view.RealView.Frame);
            // Setting MatchParent on a view that is already placed resolves again to the parent's
            // height of 812.
            view.Height = LayoutParams.MatchParent;
            Assert.Equal(812, view.Height);
        }

        [Fact]
        public void GravityPlacesTheViewInItsParent()
        {
            // Worked from the 375x812 page and a 100x50 child. Centered X is (375 - 100) / 2 = 137
            // after integer division, and right X is 275. Centered Y is (812 - 50) / 2 = 381, and
            // bottom Y is 762.
            var expected = new Dictionary<Gravity, (int x, int y)>
            {
                [Gravity.TopLeft] = (0, 0), [Gravity.TopCenter] = (137, 0), [Gravity.TopRight] = (275, 0),
                [Gravity.CenterLeft] = (0, 381), [Gravity.Center] = (137, 381), [Gravity.CenterRight] = (275, 381),
                [Gravity.BottomLeft] = (0, 762), [Gravity.BottomCenter] = (137, 762), [Gravity.BottomRight] = (275, 762),
            };
            FrameLayout view = child(100, 50);
            foreach (var item in expected)
            {
                view.Gravity = item.Key;
                Assert.Equal(item.Value, (view.X, view.Y));
            }
            // A single-axis gravity moves only that axis. CenterVertical keeps X at 5 and sets Y
            // to 381; CenterHorizontal then sets X to 137 and keeps Y.
            view.X = 5;
            view.Gravity = Gravity.CenterVertical;
            Assert.Equal((5, 381), (view.X, view.Y));
            view.Gravity = Gravity.CenterHorizontal;
            Assert.Equal((137, 381), (view.X, view.Y));

            // Gravity set before the view has a parent takes effect when the view is added.
            FrameLayout later = new FrameLayout() { Width = 100, Height = 50, Gravity = Gravity.BottomRight };
            Application.MainPage.AddChildren(later);
            Assert.Equal((275, 762), (later.X, later.Y));
        }

        [Fact]
        public void ViewsShowHideReorderAndLeave()
        {
            FrameLayout first = child(100, 50);
            FrameLayout second = new FrameLayout();
            Application.MainPage.AddChildren(second);
            UIView page = Application.MainPage.RealView;
            // Order is checked on the page's UIView subviews: BringToFront makes the view last,
            // which draws on top, and SendToBack makes it first.
            first.BringToFront();
            Assert.Same(first.RealView, page.Subviews.Last());
            first.SendToBack();
            Assert.Same(first.RealView, page.Subviews.First());
            first.Visible = false;
            Assert.True(first.RealView.Hidden);
            first.Alpha = 0.5f;
            Assert.Equal(0.5f, (float)first.RealView.Alpha);

            // Removal detaches on both sides: Parent becomes null, the UIView leaves the page's
            // subviews, and the wrapper leaves the page's viewList.
            first.RemoveFromParent();
            Assert.Null(first.Parent);
            Assert.Equal(new[] { second.RealView }, page.Subviews);
            Assert.DoesNotContain(first, Application.MainPage.viewList);
        }

        [Fact]
        public void ScrollLayoutsStackTheirChildren()
        {
            VerticalScrolViewLayout vertical = new VerticalScrolViewLayout();
            TestSupport.NewPage().AddChildren(vertical);
            // Rows stack by height at 0, 30 and 30 + 40 = 70. Shrinking row 0 to 10 restacks them
            // to 0, 10 and 50, and the hand-set Y of 500 is overwritten. Content height becomes 10
            // + 40 + 50 = 100.
            FrameLayout[] rows = { new FrameLayout() { Height = 30 }, new FrameLayout() { Height = 40 }, new FrameLayout() { Height = 50 } };
            foreach (FrameLayout row in rows)
            {
                vertical.AddChildren(row);
            }
            Assert.Equal(new[] { 0, 30, 70 }, rows.Select(row => row.Y));
            rows[0].Height = 10;
            rows[1].Y = 500;
            Assert.Equal(new[] { 0, 10, 50 }, rows.Select(row => row.Y));
            Assert.Equal(100, (int)((UIScrollView)vertical.RealView).ContentSize.Height);
            // Once the middle row is removed, the last row moves up to sit right under the first,
            // at 10.
            vertical.Remove(rows[1]);
            Assert.Equal(10, rows[2].Y);

            HorizontalScrolViewLayout horizontal = new HorizontalScrolViewLayout() { Height = 50 };
            Application.MainPage.AddChildren(horizontal);
            FrameLayout[] columns = { new FrameLayout() { Width = 30 }, new FrameLayout() { Width = 40 }, new FrameLayout() { Width = 50 } };
            foreach (FrameLayout column in columns)
            {
                horizontal.AddChildren(column);
            }
            // Columns restack by width the same way, at 0, 30 and 30 + 20 = 50, with a content
            // width of 30 + 20 + 50 = 100.
            columns[1].Width = 20;
            Assert.Equal(new[] { 0, 30, 50 }, columns.Select(column => column.X));
            Assert.Equal(100, (int)((UIScrollView)horizontal.RealView).ContentSize.Width);
        }

        /// <summary>
        /// The angle the view is turned by, in whole degrees.
        /// </summary>
        static double degrees(View view)
        {
            // Reads the rotation from the transform's A and B entries, the cosine and sine of the
            // angle. Atan2 returns -180 to 180, so a turn of 270 comes back as -90.
            return Math.Round(Math.Atan2(view.RealView.Transform.B, view.RealView.Transform.A) * 180 / Math.PI);
        }

        /// <summary>
        /// Calls one touch phase on the real view with a single touch at the given point in that
        /// view's coordinates.
        /// </summary>
        static void touch(Action<NSSet, UIEvent> phase, View view, int x, int y)
        {
            phase(new NSSet(new UITouch(view.RealView, new CGPoint(x, y))), new UIEvent());
        }

        [Fact]
        public void TouchesReachTheHandlers()
        {
            FrameLayout view = child(100, 50);
            UIView real = view.RealView;
            List<string> events = new List<string>();
            view.MouseDownEventHandler += (sender, e) => events.Add($"down {e.X},{e.Y}");
            view.MouseMoveEventHandler += (sender, e) => events.Add($"move {e.X},{e.Y}");
            view.MouseUpEventHandler += (sender, e) => events.Add("up");
            view.MouseUpOutsideEventHandler += (sender, e) => events.Add("up outside");
            // A touch that ends inside the 100x50 bounds counts as up; one that ends at x 150,
            // outside them, counts as up outside instead.
            touch(real.TouchesBegan, view, 10, 20);
            touch(real.TouchesMoved, view, 15, 25);
            touch(real.TouchesEnded, view, 15, 25);
            touch(real.TouchesBegan, view, 10, 20);
            touch(real.TouchesEnded, view, 150, 25);
            Assert.Equal(new[] { "down 10,20", "move 15,25", "up", "down 10,20", "up outside" }, events);

            events.Clear();
            // With a long handler attached, holding for a second fires long and no up, and a
            // cancelled touch fires neither. A quick tap still gives up, with no long after the
            // pump that follows it.
            view.MouseLongEventHandler += (sender, e) => events.Add("long");
            touch(real.TouchesBegan, view, 10, 20);
            TestSupport.Pump(1);
            touch(real.TouchesEnded, view, 10, 20);
            touch(real.TouchesBegan, view, 10, 20);
            touch(real.TouchesCancelled, view, 10, 20);
            TestSupport.Pump(1);
            touch(real.TouchesBegan, view, 10, 20);
            touch(real.TouchesEnded, view, 10, 20);
            TestSupport.Pump(1);
            Assert.Equal(new[] { "down 10,20", "long", "down 10,20", "down 10,20", "up" }, events);
        }

        [Fact]
        public void LookReachesTheLayer()
        {
            FrameLayout view = child(100, 50);
            CALayer layer = view.RealView.Layer;
            // Colors are ARGB: 0x80FF0000 is red at alpha 128, and the components read back in
            // RGBA order.
            view.BackgroundColor = 0x80FF0000;
            Assert.Equal(new[] { 255, 0, 0, 128 }, view.RealView.BackgroundColor.CGColor.Components.Select(c => (int)Math.Round(c * 255)));

            // The border color is not on the layer yet; once Radius is set, the layer has the
            // radius, border width, MasksToBounds and the green border together.
            view.BorderWidth = 2;
            view.BorderColor = 0xFF00FF00;
            Assert.Null(layer.BorderColor);
            view.Radius = 10;
            Assert.Equal((10, 2, true), ((int)layer.CornerRadius, (int)layer.BorderWidth, layer.MasksToBounds));
            Assert.Equal(new nfloat[] { 0, 1, 0, 1 }, layer.BorderColor.Components);

            // Only the chosen corners round: the top-left and top-right UIRectCorner flags map to
            // the min-X/min-Y and max-X/min-Y corner masks.
            view.SetCornerWithSameRadius(8, (int)(UIRectCorner.TopLeft | UIRectCorner.TopRight));
            Assert.Equal(8, (int)layer.CornerRadius);
            Assert.Equal(CACornerMask.MinXMinYCorner | CACornerMask.MaxXMinYCorner, layer.MaskedCorners);

            view.SetRotation(270);
            Assert.Equal(-90, degrees(view));

            // A shadow 7 points down at opacity 0.5 turns clipping off, since clipping to bounds
            // would hide it; turning the shadow off restores clipping.
            view.SetViewShadow(true, 7);
            Assert.Equal((0, 7, 0.5f, false), ((int)layer.ShadowOffset.Width, (int)layer.ShadowOffset.Height, layer.ShadowOpacity, view.RealView.ClipsToBounds));
            view.SetViewShadow(false);
            Assert.True(view.RealView.ClipsToBounds);
        }

        [Fact]
        public void AnimationsEndWhereTheViewBelongs()
        {
            FrameLayout view = child(100, 50);
            view.Y = 100;
            // Each slide must end at the view's own frame after a short pump, whichever side it
            // enters from; Rotation then leaves the view turned by 90.
            foreach (Animate animate in new[] { Animate.DownToUp, Animate.UpToDown, Animate.LeftToRight, Animate.RightToLeft })
            {
                view.Animate = animate;
                TestSupport.Pump();
                Assert.Equal(new CGRect(0, 100, 100, 50), view.RealView.Frame);
            }
            view.Animate = Animate.Rotation;
            Assert.Equal(90, degrees(view));
            view.RemoveFromParent();
        }

        [Fact]
        public void TagsKeepOneValueAKey()
        {
            // Tags map keys to values: adding an existing key replaces its value, unknown or
            // removed keys give null, and ClearTag drops every key.
            FrameLayout view = new FrameLayout();
            Assert.Null(view.GetTagByKey("id"));
            view.AddTag("id", 1);
            view.AddTag("id", 2);
            view.AddTag("name", "a");
            Assert.Equal(2, view.GetTagByKey("id"));
            Assert.Null(view.GetTagByKey("missing"));
            view.RemoveTag("id");
            Assert.Null(view.GetTagByKey("id"));
            view.ClearTag();
            Assert.Null(view.GetTagByKey("name"));
        }
    }
}
