// Stands in for the outside editors library's navigator buttons: the button set of a bar, its
// buttons, and the helpers that give each button its type, state, action, glyph and hint.
using System.Collections;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors {
	public enum NavigatorButtonType { First, PrevPage, Prev, Next, NextPage, Last, Append, Remove }

	public abstract class NavigatorButtonsBase {
		NavigatorBase owner;
		NavigatorButtonCollectionBase buttons;
		NavigatorButtonsViewInfo viewInfo;
		protected NavigatorButtonsBase(NavigatorBase owner) {
			this.owner = owner;
			this.buttons = CreateNavigatorButtonCollection();
			this.viewInfo = CreateViewInfo();
		}
		public NavigatorBase Owner { get { return owner; } }
		public NavigatorButtonCollectionBase ButtonCollection { get { return buttons; } }
		public NavigatorButtonsViewInfo ViewInfo { get { return viewInfo; } }
		protected abstract NavigatorButtonCollectionBase CreateNavigatorButtonCollection();
		protected abstract NavigatorButtonsViewInfo CreateViewInfo();
		protected NavigatorButton ButtonByButtonType(NavigatorButtonType type) {
			foreach (NavigatorButton button in buttons)
				if (button.Helper.ButtonType == type) return button;
			return null;
		}
		// takes each button's state from its own switch and its helper, then repaints the bar
		public void UpdateButtonsState() {
			foreach (NavigatorButton button in buttons)
				button.State = button.Enabled && button.Helper.Enabled;
			owner.Invalidate();
		}
	}

	public abstract class NavigatorButtonCollectionBase : ReadOnlyCollectionBase {
		protected NavigatorButtonCollectionBase(NavigatorButtonsBase buttons) {
			CreateButtons(buttons);
		}
		protected abstract void CreateButtons(NavigatorButtonsBase buttons);
		protected void AddButton(NavigatorButtonHelper helper) {
			InnerList.Add(new NavigatorButton(helper));
		}
	}

	public class NavigatorButtonBase {
		public NavigatorButtonBase(NavigatorButtonHelper helper) { Helper = helper; }
		public NavigatorButtonHelper Helper { get; private set; }
		// the state drawn, as the last UpdateButtonsState found it
		public bool State { get; internal set; }
		public virtual void DoClick() { Helper.DoClick(); }
	}

	public class NavigatorButton : NavigatorButtonBase {
		public NavigatorButton(NavigatorButtonHelper helper) : base(helper) { }
		// the user's switch; the designer writes it only when turned off
		public bool Enabled { get; set; } = true;
		public bool ShouldSerialize { get { return !Enabled; } }
		public override void DoClick() {
			if (Enabled) base.DoClick();
		}
	}

	public abstract class NavigatorButtonHelper {
		NavigatorButtonsBase buttons;
		protected NavigatorButtonHelper(NavigatorButtonsBase buttons) { this.buttons = buttons; }
		public NavigatorButtonsBase Buttons { get { return buttons; } }
		public abstract NavigatorButtonType ButtonType { get; }
		// by default the buttons move over records: back while not on the first, on while not on the last
		public virtual bool Enabled {
			get {
				NavigatorBase owner = buttons.Owner;
				if (ButtonType <= NavigatorButtonType.Prev) return owner.CurrentRecordIndex > 0;
				if (ButtonType <= NavigatorButtonType.Last) return owner.CurrentRecordIndex < owner.RecordCount - 1;
				return true;
			}
		}
		public abstract void DoClick();
		// the glyph: see NavigatorButtonPainter
		public virtual int DefaultIndex { get { return (int)ButtonType; } }
		public virtual string Hint { get { return ButtonType.ToString(); } }
	}
}
