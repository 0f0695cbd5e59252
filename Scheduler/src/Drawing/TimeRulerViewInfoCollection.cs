/*
 * Holds TimeRulerViewInfo objects without duplicates, comparing items through Contains. Add
 * returns the existing index for an item already present, and Remove ignores items that are not in
 * the list.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using DevExpress.XtraScheduler.Drawing;
using System.Collections;

using DevExpress.Utils;
using DevExpress.XtraScheduler.Native;

#endregion

namespace DevExpress.XtraScheduler.Drawing {
	public class TimeRulerViewInfoCollection : CollectionBase {
		public int Add(TimeRulerViewInfo viewInfo) {
			if(!List.Contains(viewInfo))
				return List.Add(viewInfo);
			else
				return List.IndexOf(viewInfo);
		}
		public void Remove(TimeRulerViewInfo viewInfo) {
			if(List.Contains(viewInfo))
				List.Remove(viewInfo);
		}
		public TimeRulerViewInfo this[int index] { get { return (TimeRulerViewInfo)List[index]; } }
	}
}
