/*
 * Checks the resource navigator bar over a view that shows a page of resources at a time. The
 * paging buttons keep FirstVisibleResourceIndex in range, and button states follow storage changes
 * and hidden resources. Append and Remove change ResourcesPerPage, and the buttons are laid out
 * across or down.
 */
using System.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraScheduler;
using DevExpress.XtraScheduler.Localization;
using DevExpress.XtraScheduler.UI;
using Xunit;

public class ResourceNavigatorTests {
	static ResourceNavigator Navigator(int count, int perPage, int first) {
		SchedulerStorage st = new SchedulerStorage();
		for (int i = 0; i < count; i++)
			st.Resources.Items.Add(new Resource(i, "R" + i));
		ResourceNavigator nav = new ResourceNavigator();
		nav.View = new SchedulerViewBase(st) { ResourcesPerPage = perPage, FirstVisibleResourceIndex = first };
		return nav;
	}
	static SchedulerResourceNavigatorButtons Buttons(ResourceNavigator nav) { return nav.Control.Buttons; }
	static int Click(ResourceNavigator nav, NavigatorButton b, int first) {
		nav.View.FirstVisibleResourceIndex = first;
		b.DoClick();
		return nav.View.FirstVisibleResourceIndex;
	}

	[Fact]
	public void ButtonsPageThroughResources() {
		// With 10 resources at 3 a page, the last start is 7. NextPage from 6 stops at 7, not 9,
		// and PrevPage from 2 stops at 0, not -1.
		ResourceNavigator nav = Navigator(10, 3, 0);
		SchedulerResourceNavigatorButtons b = Buttons(nav);
		Assert.Equal(1, Click(nav, b.Next, 0));
		Assert.Equal(7, Click(nav, b.NextPage, 6));
		Assert.Equal(7, Click(nav, b.Last, 0));
		Assert.Equal(4, Click(nav, b.Prev, 5));
		Assert.Equal(2, Click(nav, b.PrevPage, 5));
		Assert.Equal(0, Click(nav, b.PrevPage, 2));
		Assert.Equal(0, Click(nav, b.First, 5));
	}

	[Fact]
	public void DisabledButtonsDoNothing() {
		ResourceNavigator nav = Navigator(10, 3, 7);
		SchedulerResourceNavigatorButtons b = Buttons(nav);
		Assert.False(b.Next.State);
		Assert.True(b.Prev.State);
		// a change of the storage's resources refreshes the bar
		nav.View.Storage.Resources.Items.Add(new Resource(10, "R10"));
		Assert.True(b.Next.State);
		nav.View.Storage.Resources.Items[10].Delete();
		Assert.False(b.Next.State);
		// The buttons' own Enabled is still true, so these clicks reach the helpers, which are
		// expected to stay at the ends.
		Assert.Equal(7, Click(nav, b.Next, 7));
		Assert.Equal(7, Click(nav, b.Last, 7));
		Assert.Equal(0, Click(nav, b.Prev, 0));
		Assert.Equal(0, Click(nav, b.First, 0));
		// hidden resources don't count: 8 visible, 3 a page ends at 5
		nav.View.Storage.Resources.Items[0].Visible = false;
		nav.View.Storage.Resources.Items[1].Visible = false;
		Assert.Equal(5, Click(nav, b.Last, 0));
		// Without a view, every state is false and clicks are expected not to throw. A navigator
		// never given a view keeps View null.
		nav.View = null;
		foreach (NavigatorButton x in b.ButtonCollection) {
			Assert.False(x.State);
			x.DoClick();
		}
		ResourceNavigator none = new ResourceNavigator();
		Buttons(none).Next.DoClick();
		Assert.Null(none.View);
	}

	[Fact]
	public void AppendAndRemoveChangeResourcesPerPage() {
		ResourceNavigator nav = Navigator(5, 3, 0);
		SchedulerResourceNavigatorButtons b = Buttons(nav);
		// With 5 resources, Append stops at 5. Remove from 8 gives 4, one below the resource
		// count, and stops at 1.
		b.Append.DoClick();
		b.Append.DoClick();
		Assert.Equal(5, nav.View.ResourcesPerPage);
		b.Append.DoClick();
		Assert.Equal(5, nav.View.ResourcesPerPage);
		nav.View.ResourcesPerPage = 8;
		b.Remove.DoClick();
		Assert.Equal(4, nav.View.ResourcesPerPage);
		for (int i = 0; i < 5; i++)
			b.Remove.DoClick();
		Assert.Equal(1, nav.View.ResourcesPerPage);
		Assert.Equal(SchedulerLocalizer.GetString(SchedulerStringId.Caption_IncreaseVisibleResourcesCount), b.Append.Helper.Hint);
		Assert.Equal(SchedulerLocalizer.GetString(SchedulerStringId.Caption_DecreaseVisibleResourcesCount), b.Remove.Helper.Hint);
	}

	[Fact]
	public void ButtonsLayOutAcrossOrDown() {
		ResourceNavigator nav = Navigator(10, 3, 0);
		nav.Control.Size = new Size(200, 24);
		NavigatorObjectViewInfoCollection items = Buttons(nav).ViewInfo.ViewInfos;
		Assert.Equal(8, items.Count);
		for (int i = 1; i < 8; i++)
			Assert.Equal(new Point(items[i - 1].Bounds.Right, 0), items[i].Bounds.Location);
		// Eight buttons of 20 take 160 of the 200 px, so each gets 5 more and the last ends at
		// 200.
		Assert.Equal(200, items[7].Bounds.Right);

		nav.Vertical = true;
		// Going vertical adds 13 to each paging glyph index so the glyph is drawn up or down.
		// Append keeps its index.
		Assert.Equal(13 + (int)NavigatorButtonType.Next, Buttons(nav).Next.Helper.DefaultIndex);
		Assert.Equal((int)NavigatorButtonType.Append, Buttons(nav).Append.Helper.DefaultIndex);
		// 187 px over 8 buttons of 20: 3 more each, the 3 px left go to the first three
		nav.Control.Size = new Size(30, 187);
		items = Buttons(nav).ViewInfo.ViewInfos;
		int top = 0;
		for (int i = 0; i < 8; i++) {
			Assert.Equal(new Rectangle(0, top, 30, i < 3 ? 24 : 23), items[i].Bounds);
			top = items[i].Bounds.Bottom;
		}
		// too narrow: the width is raised and the height is still spread
		nav.Control.Size = new Size(10, 187);
		// The width 10 is raised to the 20 minimum. Button 1 starts at 24 because button 0 keeps
		// one of the three spare pixels.
		Assert.Equal(new Rectangle(0, 24, 20, 24), Buttons(nav).ViewInfo.ViewInfos[1].Bounds);
	}
}
