/*
 * Defines a scheduler resource and the collection that stores resources indexed by id. The caption
 * and color setters raise a Changed state only when the value actually differs, and a resource
 * writes and reads itself as an XML element with optional attributes. A shared empty resource uses
 * itself as its id and acts as a wildcard when ids are matched. The collection keeps a hashtable
 * from id to resource, updated by its insert, remove and clear hooks, so adding a resource whose
 * id is already present returns the existing index instead.
 */
#region Using Directives

using System;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using DevExpress.Utils.Serializing;
using System.Xml;
using DevExpress.XtraScheduler.Localization;
using DevExpress.Utils.Design;
using DevExpress.Utils;
using DevExpress.Utils.Serializing.Helpers;
using DevExpress.XtraScheduler.Native;

#endregion


namespace DevExpress.XtraScheduler {
	#region Resource
	public class Resource : PersistentObject {
		static Resource empty;

		#region Init
		/// <summary>
		/// Using the instance itself as its id makes the empty id equal by reference to no other
		/// id.
		/// </summary>
		static Resource() {
			empty = new Resource();
			empty.SetId(empty);
			empty.Caption = SchedulerLocalizer.GetString(SchedulerStringId.Caption_EmptyResource);
		}
		#endregion

		#region Fields
		string caption = string.Empty;
		Color color = Color.Empty;
		object id = null;
		bool visible = true;
		#endregion

		public Resource() {
		}
		/// <summary>
		/// Fields are set directly, so constructing raises no state change.
		/// </summary>
		public Resource(object id, string caption)
			: base() {
			this.id = id;
			this.caption = caption;
		}
		[
		Description("Returns an empty resource."),
		]
		public static Resource Empty { get { return empty; } }

		#region Properties

		[DescriptionAttribute("Gets or sets the resource's caption.")]
		public string Caption {
			get { return caption; }
			set {
				if (caption == value) return;
				caption = value;
				RaiseStateChanged(this, PersistentObjectState.Changed);
			}
		}

		[DescriptionAttribute("Gets or sets the resource's color.")]
		public Color Color {
			get { return color; }
			set {
				if (color == value) return;
				color = value;
				RaiseStateChanged(this, PersistentObjectState.Changed);
			}
		}

		[DescriptionAttribute("Gets the resource's unique identifier.")]
		public object Id { get { return id; } }

		[DescriptionAttribute("Gets or sets whether the resource is visible.")]
		public bool Visible {
			get { return visible; }
			// Unlike Caption and Color, changing visibility raises no state change.
			set {
				visible = value;
			}
		}
		#endregion

		#region Methods
		public override void Delete() {
			RaiseStateChanged(this, PersistentObjectState.Deleted);
		}
		/// <summary>
		/// The empty check uses reference equality, so only Resource.Empty's id is a wildcard.
		/// Other ids go through object.Equals, so two resources with boxed id 5 match even though
		/// == on the two boxes is false.
		/// </summary>
		public static bool MatchIds(Resource res1, Resource res2) {
			if (res1.Id == Resource.Empty.Id || res2.Id == Resource.Empty.Id)
				return true;
			return object.Equals(res1.Id, res2.Id);
		}
		internal static bool MatchIds(object id1, object id2) {
			if (id1 == Resource.Empty.Id || id2 == Resource.Empty.Id)
				return true;
			return object.Equals(id1, id2);
		}
		internal void SetId(object val) {
			this.id = val;
		}
		#region Xml
		protected override string GetXmlElementName() {
			return "Resource";
		}
		/// <summary>
		/// Default values are omitted: an empty caption, Color.Empty and a null id produce no
		/// attribute. Color is written as its ARGB integer.
		/// </summary>
		protected override XmlNodeInfo[] CreateXmlNodeInfoList() {
			ArrayList result = new ArrayList();
			if (Caption.Length > 0)
				result.Add(new XmlNodeInfo(XmlNodeInfoType.Attribute, "Caption", Caption));
			if (Color != Color.Empty)
				result.Add(new XmlNodeInfo(XmlNodeInfoType.Attribute, "Color", Color.ToArgb()));
			if (Id != null)
				result.Add(new XmlNodeInfo(XmlNodeInfoType.Attribute, "Id", ObjectConverter.ObjectToString(Id)));
			return (XmlNodeInfo[])result.ToArray(typeof(XmlNodeInfo));
		}
		/// <summary>
		/// The setters run between BeginUpdate and EndUpdate(false), and the finally block closes
		/// the update even on an early return or a load exception. An element without attributes
		/// leaves the resource unchanged. Otherwise a missing Caption or Color falls back to the
		/// defaults given here.
		/// </summary>
		public override void FromXml(string val) {
			BeginUpdate();
			try {
				XmlDocument doc = new XmlDocument();
				// No external resources are resolved while loading.
				doc.XmlResolver = null;
				doc.LoadXml(val);
				XmlElement root = doc.DocumentElement;
				if (root == null || root.Attributes.Count == 0)
					return;
				XmlDeserializeHelper helper = new XmlDeserializeHelper(root.Attributes);
				// A missing Id attribute, as written for a null Id, yields a null Id again.
				SetId(helper.DeserializeObject("Id", typeof(object), null));
				Caption = helper.DeserializeString("Caption", string.Empty);
				Color = helper.DeserializeColor("Color", Color.Empty);
			}
			finally {
				EndUpdate(false);
			}
		}
		#endregion

		/// <summary>
		/// These go through the given storage's resource data manager. They return null or do
		/// nothing when no storage is passed.
		/// </summary>
		public override object GetRow(SchedulerStorage storage) {
			if (storage == null) return null;
			return storage.Resources.DataManager.GetObjectRow(this);
		}
		public override object GetValue(SchedulerStorage storage, string columnName) {
			if (storage == null) return null;
			return storage.Resources.DataManager.GetObjectValue(this, columnName);
		}
		public override void SetValue(SchedulerStorage storage, string columnName, object val) {
			if (storage != null)
				storage.Resources.DataManager.SetObjectValue(this, columnName, val);
		}
		#endregion
	}
	#endregion

	#region ResourceCollection
	public class ResourceCollection : PersistentObjectCollection {
		Hashtable idHash;
		public ResourceCollection(SchedulerStorage storage)
			: base(storage) {
			idHash = new Hashtable();
		}

		#region Properties
		[DescriptionAttribute("Provides indexed access to individual items in the collection.")]
		public Resource this[int index] { get { return (Resource)InnerList[index]; } }
		protected Hashtable IdHash { get { return idHash; } }
		#endregion

		#region Methods
		/// <summary>
		/// A resource whose id is already indexed isn't added; the index of the stored one is
		/// returned. A null id is never indexed, so such resources always reach the base Add, even
		/// repeatedly.
		/// </summary>
		public int Add(Resource res) {
			PersistentObject resource = GetResourceById(res.Id);
			if (resource != Resource.Empty) return IndexOf(resource);

			return base.Add(res);
		}
		public bool Contains(Resource res) {
			return InnerList.Contains(res);
		}
		protected override void RaiseObjectInserting(PersistentObjectCancelEventArgs e) {
			Storage.RaiseResourceInserting(e);
		}
		protected override void RaiseObjectDeleting(PersistentObjectCancelEventArgs e) {
			Storage.RaiseResourceDeleting(e);
		}
		protected override void OnInsertComplete(
		   int index, object value) {
			base.OnInsertComplete(index, value);
			Resource res = value as Resource;
			// A later insert with the same id overwrites the hash entry, and null ids stay out of
			// the hash.
			if (res.Id != null) IdHash[res.Id] = res;
		}
		protected override void OnRemoveComplete(
		   int index, object value) {
			base.OnRemoveComplete(index, value);
			Resource res = value as Resource;
			if (res.Id != null && IdHash.Contains(res.Id)) IdHash.Remove(res.Id);
		}
		protected override void OnClearComplete() {
			base.OnClearComplete();
			IdHash.Clear();
		}
		protected internal bool ResourceExists(object resourceId) {
			// The null check comes first because Hashtable rejects null keys.
			return resourceId != null && this.idHash.ContainsKey(resourceId);
		}
		/// <summary>
		/// Returns Resource.Empty, not null, when the id is null or unknown.
		/// </summary>
		public Resource GetResourceById(object resourceId) {
			if (!ResourceExists(resourceId))
				return Resource.Empty;
			return (Resource)this.idHash[resourceId];
		}
		#region Xml
		/// <summary>
		/// Only element children named Resource are read. Each goes through Add, so a repeated id
		/// keeps the first resource, and an entry that throws while parsing is skipped.
		/// </summary>
		protected override void ParseXml(XmlDocument doc) {
			XmlNodeList nodes = doc.DocumentElement.ChildNodes;
			for (int i = 0; i < nodes.Count; i++) {
				XmlNode node = nodes[i];
				if (node.NodeType != XmlNodeType.Element || node.Name != "Resource")
					continue;
				string val = node.OuterXml;
				Resource resource = CreateResourceFromXml(val);
				if (resource != null)
					Add(resource);
			}
		}
		private Resource CreateResourceFromXml(string val) {
			Resource res = new Resource();
			try {
				res.FromXml(val);
			}
			catch {
				return null;
			}
			return res;
		}
		#endregion
		#endregion
	}
	#endregion
}
