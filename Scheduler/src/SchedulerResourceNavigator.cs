/*
 * Builds the button bar that scrolls a scheduler view through its resources and changes how many
 * resources a page shows. The navigator control creates the button set, which creates a collection
 * of eight helper objects and a view info that lays the buttons out in a row or, when Vertical is
 * set, in a stack. UpdateButtonsState reads the view's visible resource count and caches it on the
 * navigator. The helpers then read that cached count, along with the view's
 * FirstVisibleResourceIndex and ResourcesPerPage, to decide whether they are enabled and to
 * compute the new value when clicked.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Design;

using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraScheduler.Localization;


namespace DevExpress.XtraScheduler {
	/// <summary>
	/// The expandable converter lets a property grid open this object and show each button's
	/// settings beneath it.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class SchedulerResourceNavigatorButtons : NavigatorButtonsBase {
		#region Constructor
		public SchedulerResourceNavigatorButtons(UI.SchedulerResourceNavigator navigator)
			: base(navigator) {
		}
		#endregion

		/// <summary>
		/// Factory override that supplies the scheduler-specific collection, so the set is built
		/// from the eight resource helpers.
		/// </summary>
		protected override NavigatorButtonCollectionBase CreateNavigatorButtonCollection() {
			return new UI.SchedulerResourceNavigatorButtonCollection(this);
		}
		/// <summary>
		/// Factory override that supplies the view info able to stack the buttons vertically.
		/// </summary>
		protected override NavigatorButtonsViewInfo CreateViewInfo() {
			return new UI.SchedulerResourceNavigatorButtonsViewInfo(this);
		}
		#region First
		/// <summary>
		/// Follows the designer's ShouldSerialize naming pattern, so the First button is written
		/// out only when the button itself reports changes; the seven methods below do the same for
		/// their buttons.
		/// </summary>
		bool ShouldSerializeFirst() {
			return First.ShouldSerialize;
		}
		/// <summary>
		/// Content serialization persists the button's own properties rather than replacing the
		/// button object, which is only looked up by type.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public NavigatorButton First { get { return ButtonByButtonType(NavigatorButtonType.First); } }
		#endregion
		#region PrevPage
		bool ShouldSerializePrevPage() {
			return PrevPage.ShouldSerialize;
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public NavigatorButton PrevPage { get { return ButtonByButtonType(NavigatorButtonType.PrevPage); } }
		#endregion
		#region Prev
		bool ShouldSerializePrev() {
			return Prev.ShouldSerialize;
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public NavigatorButton Prev { get { return ButtonByButtonType(NavigatorButtonType.Prev); } }
		#endregion
		#region Next
		bool ShouldSerializeNext() {
			return Next.ShouldSerialize;
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public NavigatorButton Next { get { return ButtonByButtonType(NavigatorButtonType.Next); } }
		#endregion
		#region NextPage
		bool ShouldSerializeNextPage() {
			return NextPage.ShouldSerialize;
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public NavigatorButton NextPage { get { return ButtonByButtonType(NavigatorButtonType.NextPage); } }
		#endregion
		#region Last
		bool ShouldSerializeLast() {
			return Last.ShouldSerialize;
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public NavigatorButton Last { get { return ButtonByButtonType(NavigatorButtonType.Last); } }
		#endregion
		#region Append
		bool ShouldSerializeAppend() {
			return Append.ShouldSerialize;
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public NavigatorButton Append { get { return ButtonByButtonType(NavigatorButtonType.Append); } }
		#endregion
		#region Remove
		bool ShouldSerializeRemove() {
			return Remove.ShouldSerialize;
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public NavigatorButton Remove { get { return ButtonByButtonType(NavigatorButtonType.Remove); } }
		#endregion
	}
}

namespace DevExpress.XtraScheduler.UI {
	#region SchedulerResourceNavigator
	/// <summary>
	/// Hidden from the toolbox; it is created by a ResourceNavigator, which it keeps for the
	/// helpers to reach through Buttons.Owner.
	/// </summary>
	[ToolboxItem(false), ComVisible(false)]
	public class SchedulerResourceNavigator : NavigatorBase {
		/// <summary>
		/// Source of the scheduler view whose resources the buttons scroll; it is set once, in the
		/// constructor.
		/// </summary>
		ResourceNavigator resourceNavigator;
		bool vertical;
		/// <summary>
		/// Holds 0 until UpdateButtonsState runs.
		/// </summary>
		int visibleResourcesCount;

		public SchedulerResourceNavigator(ResourceNavigator resourceNavigator) {
			this.resourceNavigator = resourceNavigator;
			BorderStyle = BorderStyles.NoBorder;
			ShowToolTips = true;
		}
		#region Public properties
		[Browsable(false), DefaultValue(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool Vertical {
			get { return vertical; }
			// Setting the same value returns early, so only a real change triggers a layout pass.
			set {
				if (vertical == value)
					return;
				vertical = value;
				LayoutChanged();
			}
		}
		#endregion
		#region Internal properties
		internal int VisibleResourcesCount { get { return visibleResourcesCount; } }
		#endregion
		#region Protected properties
		/// <summary>
		/// The record position and count are fixed at 0, because button state here comes from the
		/// view's resource indices through the helpers.
		/// </summary>
		protected override int CurrentRecordIndex { get { return 0; } }
		protected override int RecordCount { get { return 0; } }
		#endregion
		#region Internal properties
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		internal ResourceNavigator ResourceNavigator { get { return resourceNavigator; } }
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		internal SchedulerResourceNavigatorButtons Buttons { get { return ButtonsCore as SchedulerResourceNavigatorButtons; } }
		#endregion

		protected override NavigatorButtonsBase CreateButtons() {
			return new SchedulerResourceNavigatorButtons(this);
		}
		public void UpdateButtonsState() {
			// The count is read once here and cached; the Enabled checks and the page commands use
			// this cached value, so it must be refreshed before the button states are updated.
			// With no view there is nothing to count.
			this.visibleResourcesCount = resourceNavigator.View == null ? 0 : resourceNavigator.View.GetVisibleResourcesCore().Count;
			ButtonsCore.UpdateButtonsState();
		}
	}
	#endregion

	#region SchedulerResourceNavigatorButtonsViewInfo
	/// <summary>
	/// Lays out the buttons; in vertical mode it stacks them top to bottom at the full given width.
	/// </summary>
	public class SchedulerResourceNavigatorButtonsViewInfo : NavigatorButtonsViewInfo {
		/// <summary>
		/// Copied from the navigator on each CheckSize call and read by ApplyViewInfoMinSize; it is
		/// false until the first CheckSize call, so sizing before then takes the horizontal path.
		/// </summary>
		bool vertical;
		public SchedulerResourceNavigatorButtonsViewInfo(SchedulerResourceNavigatorButtons buttons)
			: base(buttons) {
		}
		public override void CheckSize(ref Size size) {
			// The owner must be a SchedulerResourceNavigator, or the cast throws.
			SchedulerResourceNavigator navigator = (SchedulerResourceNavigator)Buttons.Owner;
			vertical = navigator.Vertical;
			if (vertical)
				CheckSizeVertical(ref size);
			else
				base.CheckSize(ref size);
		}
		/// <summary>
		/// In vertical mode, heights add and the width is the widest button's. For example, buttons
		/// of 20x16 and 24x16 give minWidth 24 and minHeight 32.
		/// </summary>
		protected override void ApplyViewInfoMinSize(NavigatorObjectViewInfo viewInfo, ref int minWidth, ref int minHeight) {
			if (vertical) {
				Size viewInfoSize = viewInfo.MinSize;
				minHeight += viewInfoSize.Height;
				if (viewInfoSize.Width > minWidth)
					minWidth = viewInfoSize.Width;
			}
			else
				base.ApplyViewInfoMinSize(viewInfo, ref minWidth, ref minHeight);
		}
		void CheckSizeVertical(ref Size size) {
			// Drops any previous layout before new button view infos are built into the local
			// list.
			Clear();
			NavigatorObjectViewInfoCollection items = new NavigatorObjectViewInfoCollection();
			int minWidth = 0, minHeight = 0, addButtonHeight = 0;
			Rectangle rect = this.Bounds;
			ArrayList buttons = CreateButtonList();
			// Each button's view info is added to items and its minimum size is accumulated into
			// minWidth and minHeight.
			for (int i = 0; i < buttons.Count; i++)
				AddButtonViewInfo(buttons[i] as NavigatorButtonBase, items, ref minWidth, ref minHeight);

			int remainder = 0;
			// The width and height are raised through the ref parameter, so the caller sees the
			// grown size; every button takes this full width.
			if (size.Width < minWidth) size.Width = minWidth;
			if (size.Height < minHeight) size.Height = minHeight;
			else {
				// Spreads the height beyond the minimum evenly over the buttons, e.g. 100 px over
				// 3 buttons with a 70 px minimum gives each 10 px more and leaves a remainder of
				// 0. It runs only when the given height already covers minHeight; if the height had
				// to be raised, every button keeps its minimum height. A zero item count would
				// divide by zero here.
				addButtonHeight = (size.Height - minHeight) / items.Count;
				// Pixels left over from the integer division: 30 px over 3 buttons leaves 0, while
				// 31 px leaves 1; that pixel goes to the first button so the stack fills the height
				// exactly.
				remainder = size.Height - (minHeight + addButtonHeight * items.Count);
			}
			// The stack starts from rect.Top; the rectangles below use rect.X for their left edge.
			int top = rect.Top;
			// Each rectangle starts where the previous one ended, so the stack has no gaps: its
			// height is the button's minimum plus the shared extra.
			for (int i = 0; i < items.Count; i++) {
				Rectangle buttonRect = new Rectangle(rect.X, top, size.Width, items[i].MinSize.Height + addButtonHeight);
				// The first "remainder" buttons each take one of the leftover pixels; the
				// post-decrement makes the count fall on every pass, so later buttons get none.
				if (remainder-- > 0) buttonRect.Height++;
				items[i].Bounds = buttonRect;
				top = buttonRect.Bottom;
			}
		}
	}
	#endregion
	#region SchedulerResourceNavigatorButtonCollection
	/// <summary>
	/// Holds the eight helpers, added in this order: First, PrevPage, Prev, Next, NextPage, Last,
	/// Append, Remove.
	/// </summary>
	public class SchedulerResourceNavigatorButtonCollection : NavigatorButtonCollectionBase {
		public SchedulerResourceNavigatorButtonCollection(SchedulerResourceNavigatorButtons buttons)
			: base(buttons) {
		}
		protected override void CreateButtons(NavigatorButtonsBase buttons) {
			AddButton(new SchedulerResourceNavigatorFirstButtonHelper(buttons));
			AddButton(new SchedulerResourceNavigatorPrevPageButtonHelper(buttons));
			AddButton(new SchedulerResourceNavigatorPrevButtonHelper(buttons));
			AddButton(new SchedulerResourceNavigatorNextButtonHelper(buttons));
			AddButton(new SchedulerResourceNavigatorNextPageButtonHelper(buttons));
			AddButton(new SchedulerResourceNavigatorLastButtonHelper(buttons));
			AddButton(new SchedulerResourceNavigatorAddButtonHelper(buttons));
			AddButton(new SchedulerResourceNavigatorRemoveButtonHelper(buttons));
		}
	}
	#endregion

	#region NavigatorHelperBase
	/// <summary>
	/// Shared logic for the resource buttons: Enabled is false without a view, and DoClick runs the
	/// command only when Enabled, so commands and the scroll checks can use View without a null
	/// check.
	/// </summary>
	public abstract class SchedulerResourceNavigatorHelperBase : NavigatorButtonHelper {
		protected SchedulerResourceNavigatorHelperBase(NavigatorButtonsBase buttons)
			: base(buttons) {
		}

		/// <summary>
		/// Reaches the ResourceNavigator through the button set's owner; an owner of another type
		/// throws on the cast.
		/// </summary>
		protected ResourceNavigator Navigator { get { return ((SchedulerResourceNavigator)Buttons.Owner).ResourceNavigator; } }
		protected SchedulerViewBase View { get { return Navigator.View; } }
		/// <summary>
		/// This is the cached count from UpdateButtonsState, not a live count, so it can be stale
		/// if resources change without a refresh.
		/// </summary>
		protected int VisibleResourcesCount { get { return ((SchedulerResourceNavigator)Buttons.Owner).VisibleResourcesCount; } }
		public override bool Enabled {
			get {
				if (View == null)
					return false;
				return EnabledCore;
			}
		}
		protected virtual bool EnabledCore { get { return true; } }
		/// <summary>
		/// Forward scrolling needs resources past the current page. For example, with 6 resources
		/// and 3 per page, first index 2 gives 5 &lt; 6, so it is true; first index 3 gives 6 &lt;
		/// 6, so it is false.
		/// </summary>
		protected bool CanScrollForward { get { return View.FirstVisibleResourceIndex + View.ResourcesPerPage < VisibleResourcesCount; } }
		/// <summary>
		/// Backward scrolling needs more than one resource and a first index above 0.
		/// </summary>
		protected bool CanScrollBackward { get { return VisibleResourcesCount > 1 && View.FirstVisibleResourceIndex > 0; } }
		public override void DoClick() {
			if (Enabled)
				ExecuteCommand();
		}
		protected virtual void ExecuteCommand() {
		}
		/// <summary>
		/// Adds 13 to the base index; it is used only when the navigator is vertical.
		/// </summary>
		protected int DefaultIndexVertical { get { return 13 + base.DefaultIndex; } }
	}
	#endregion
	#region NavigatorHelperSupportsVertical
	/// <summary>
	/// Switches the default index to the vertical one while the navigator is vertical; the Append
	/// and Remove helpers skip this class, so their index never changes.
	/// </summary>
	public abstract class SchedulerResourceNavigatorSupportsVerticalHelper : SchedulerResourceNavigatorHelperBase {
		protected SchedulerResourceNavigatorSupportsVerticalHelper(NavigatorButtonsBase buttons)
			: base(buttons) {
		}
		public override int DefaultIndex { get { return Navigator.Vertical ? DefaultIndexVertical : base.DefaultIndex; } }
	}
	#endregion

	#region NavigatorFirstButtonHelper
	public class SchedulerResourceNavigatorFirstButtonHelper : SchedulerResourceNavigatorSupportsVerticalHelper {
		public SchedulerResourceNavigatorFirstButtonHelper(NavigatorButtonsBase buttons) : base(buttons) { }
		public override NavigatorButtonType ButtonType { get { return NavigatorButtonType.First; } }
		protected override bool EnabledCore { get { return CanScrollBackward; } }

		protected override void ExecuteCommand() {
			View.FirstVisibleResourceIndex = 0;
		}
	}
	#endregion
	#region NavigatorPrevPageButtonHelper
	public class SchedulerResourceNavigatorPrevPageButtonHelper : SchedulerResourceNavigatorSupportsVerticalHelper {
		public SchedulerResourceNavigatorPrevPageButtonHelper(NavigatorButtonsBase buttons) : base(buttons) { }
		public override NavigatorButtonType ButtonType { get { return NavigatorButtonType.PrevPage; } }
		protected override bool EnabledCore { get { return CanScrollBackward; } }

		protected override void ExecuteCommand() {
			// Steps back one page and clamps at 0. For example, first index 2 with 3 per page
			// gives Math.Max(0, -1) = 0.
			View.FirstVisibleResourceIndex = Math.Max(0, View.FirstVisibleResourceIndex - View.ResourcesPerPage);
		}
	}
	#endregion
	#region NavigatorPrevButtonHelper
	public class SchedulerResourceNavigatorPrevButtonHelper : SchedulerResourceNavigatorSupportsVerticalHelper {
		public SchedulerResourceNavigatorPrevButtonHelper(NavigatorButtonsBase buttons) : base(buttons) { }
		public override NavigatorButtonType ButtonType { get { return NavigatorButtonType.Prev; } }
		protected override bool EnabledCore { get { return CanScrollBackward; } }

		protected override void ExecuteCommand() {
			// A single step back; Enabled has already required the index to be above 0, so it
			// stays non-negative.
			View.FirstVisibleResourceIndex--;
		}
	}
	#endregion
	#region NavigatorNextButtonHelper
	public class SchedulerResourceNavigatorNextButtonHelper : SchedulerResourceNavigatorSupportsVerticalHelper {
		public SchedulerResourceNavigatorNextButtonHelper(NavigatorButtonsBase buttons) : base(buttons) { }
		public override NavigatorButtonType ButtonType { get { return NavigatorButtonType.Next; } }
		protected override bool EnabledCore { get { return CanScrollForward; } }

		protected override void ExecuteCommand() {
			// A single step forward, allowed only while CanScrollForward holds.
			View.FirstVisibleResourceIndex++;
		}
	}
	#endregion
	#region NavigatorNextPageButtonHelper
	public class SchedulerResourceNavigatorNextPageButtonHelper : SchedulerResourceNavigatorSupportsVerticalHelper {
		public SchedulerResourceNavigatorNextPageButtonHelper(NavigatorButtonsBase buttons) : base(buttons) { }
		public override NavigatorButtonType ButtonType { get { return NavigatorButtonType.NextPage; } }
		protected override bool EnabledCore { get { return CanScrollForward; } }

		protected override void ExecuteCommand() {
			// Steps forward one page but no further than the last full page. For example, with 10
			// resources, 3 per page and first index 5, Math.Min(7, 8) = 7, which shows resources 7
			// to 9.
			View.FirstVisibleResourceIndex = Math.Min(VisibleResourcesCount - View.ResourcesPerPage, 
													  View.FirstVisibleResourceIndex + View.ResourcesPerPage);
		}
	}
	#endregion
	#region NavigatorLastButtonHelper
	public class SchedulerResourceNavigatorLastButtonHelper : SchedulerResourceNavigatorSupportsVerticalHelper {
		public SchedulerResourceNavigatorLastButtonHelper(NavigatorButtonsBase buttons) : base(buttons) { }
		public override NavigatorButtonType ButtonType { get { return NavigatorButtonType.Last; } }
		protected override bool EnabledCore { get { return CanScrollForward; } }

		protected override void ExecuteCommand() {
			// Aligns the last page with the end, so 10 resources at 3 per page give a first index
			// of 7.
			View.FirstVisibleResourceIndex = VisibleResourcesCount - View.ResourcesPerPage;
		}
	}
	#endregion
	#region NavigatorAddButtonHelper
	public class SchedulerResourceNavigatorAddButtonHelper : SchedulerResourceNavigatorHelperBase {
		public SchedulerResourceNavigatorAddButtonHelper(NavigatorButtonsBase buttons) : base(buttons) { }
		public override NavigatorButtonType ButtonType { get { return NavigatorButtonType.Append; } }
		/// <summary>
		/// Enabled while more than one resource exists and the page shows fewer than all of them.
		/// For example, with 5 resources and 4 per page, a click makes it 5, after which the button
		/// disables.
		/// </summary>
		protected override bool EnabledCore { get { return VisibleResourcesCount > 1 && View.ResourcesPerPage < VisibleResourcesCount; } }

		protected override void ExecuteCommand() {
			View.ResourcesPerPage++;
		}
		/// <summary>
		/// Localized tooltip text, shown because the navigator turns tooltips on.
		/// </summary>
		public override string Hint { get { return SchedulerLocalizer.GetString(SchedulerStringId.Caption_IncreaseVisibleResourcesCount); } }
	}
	#endregion
	#region NavigatorRemoveButtonHelper
	public class SchedulerResourceNavigatorRemoveButtonHelper : SchedulerResourceNavigatorHelperBase {
		public SchedulerResourceNavigatorRemoveButtonHelper(NavigatorButtonsBase buttons) : base(buttons) { }
		public override NavigatorButtonType ButtonType { get { return NavigatorButtonType.Remove; } }
		/// <summary>
		/// Never lets the page shrink below one resource.
		/// </summary>
		protected override bool EnabledCore { get { return VisibleResourcesCount > 1 && View.ResourcesPerPage > 1; } }

		protected override void ExecuteCommand() {
			// After the decrement, a page still at or above the resource count is clamped to one
			// less than that count. For example, with 4 resources and 10 per page, the count drops
			// to 9 and is then clamped to 3.
			View.ResourcesPerPage--;
			if (View.ResourcesPerPage >= VisibleResourcesCount && VisibleResourcesCount > 1)
				View.ResourcesPerPage = VisibleResourcesCount - 1;
		}
		/// <summary>
		/// Localized tooltip text for the button that lowers the per-page count.
		/// </summary>
		public override string Hint { get { return SchedulerLocalizer.GetString(SchedulerStringId.Caption_DecreaseVisibleResourcesCount); } }
	}
	#endregion
}
