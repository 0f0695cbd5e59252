/*
 * Holds the data-source column names for a resource's Id, Caption and Color, and turns them into
 * the three fixed mapping objects. Each setter raises the base change notification only when the
 * value really changes. CreateMemberHash takes either the configured names or defaults equal to
 * the property names. CreateMappingsCore reads that hash and builds one mapping per member.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

using DevExpress.XtraScheduler.Data;
using DevExpress.XtraScheduler.Native;

namespace DevExpress.XtraScheduler {
	public class ResourceMappingInfo : MappingInfoBase {
		string id = string.Empty;
		string caption = string.Empty;
		string color = string.Empty;
		public ResourceMappingInfo(ResourceDataManager dataManager)
			: base(dataManager) {
		}
		#region Properties
		[
		DefaultValue(""),
		Description("Gets or sets the data field which a resource's Resource.Id property is bound to."),
		TypeConverter("DevExpress.XtraScheduler.Design.ColumnNameConverter,DevExpress.XtraScheduler.v6.1.Design")
		]
		public string Id {
			get { return id; }
			set {
				if (id == value)
					return;
				id = value;
				RaiseChanged();
			}
		}
		[
		DefaultValue(""),
		Description("Gets or sets the data field which a resource's Resource.Caption property is bound to."),
		TypeConverter("DevExpress.XtraScheduler.Design.ColumnNameConverter,DevExpress.XtraScheduler.v6.1.Design")
		]
		public string Caption {
			get { return caption; }
			set {
				if (caption == value)
					return;
				caption = value;
				RaiseChanged();
			}
		}
		[
		DefaultValue(""),
		Description("Gets or sets the data field which a resource's Resource.Color property is bound to."),
		TypeConverter("DevExpress.XtraScheduler.Design.ColumnNameConverter,DevExpress.XtraScheduler.v6.1.Design")
		]
		public string Color {
			get { return color; }
			set {
				if (color == value)
					return;
				color = value;
				RaiseChanged();
			}
		}
		#endregion
		MappingBase CreateMapping(ResourceMappingType type) {
			switch (type) {
				case ResourceMappingType.Caption:
					return new ResourceCaptionMapping();
				case ResourceMappingType.Color:
					return new ResourceColorMapping();
				case ResourceMappingType.Id:
					return new ResourceIdMapping();
				default:
					// Any other ResourceMappingType yields null, which is still passed on to
					// AddMapping.
					return null;
			}
		}
		/// <summary>
		/// Only the Id name is listed as required.
		/// </summary>
		public override string[] GetRequiredMappingNames() {
			return new string[] { RequiredMappingSR.Id };
		}
		protected internal override Hashtable CreateMemberHash(bool useDefault) {
			Hashtable list = new Hashtable();
			// With useDefault true, the hash maps Id to "Id", Caption to "Caption" and Color to
			// "Color". Otherwise it holds the configured fields; for example, Caption set to
			// "FullName" maps Caption to "FullName".
			list[ResourceMappingType.Id] = useDefault ? "Id" : Id;
			list[ResourceMappingType.Caption] = useDefault ? "Caption" : Caption;
			list[ResourceMappingType.Color] = useDefault ? "Color" : Color;
			return list;
		}
		protected internal override ICollection CreateMappingsCore(Hashtable memberHash) {
			ArrayList mappings = new ArrayList();
			// Mappings are built in the order Id, Caption, Color. A missing hash key gives null,
			// which Convert.ToString turns into an empty member name.
			AddResourceMapping(mappings, ResourceMappingType.Id, memberHash[ResourceMappingType.Id]);
			AddResourceMapping(mappings, ResourceMappingType.Caption, memberHash[ResourceMappingType.Caption]);
			AddResourceMapping(mappings, ResourceMappingType.Color, memberHash[ResourceMappingType.Color]);
			return mappings;
		}
		void AddResourceMapping(ArrayList target, ResourceMappingType type, object member) {
			AddMapping(target, CreateMapping(type), Convert.ToString(member));
		}
	}
}
