// Stand-in for the outside utility library's XML serializing helpers and type converters that
// Scheduler uses: node infos an object writes itself from, reading attributes back, and the
// typed object-to-string conversion.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Xml;

namespace DevExpress.Utils {
	public static class ObjectConverter {
		/// <summary>
		/// Writes the value's type before its invariant text ("System.Int32:5"), so that
		/// StringToObject gives back a value of the same type.
		/// </summary>
		public static string ObjectToString(object obj) {
			Type type = obj.GetType();
			string typeName = type.Assembly == typeof(object).Assembly ? type.FullName : type.AssemblyQualifiedName;
			return typeName + ":" + TypeDescriptor.GetConverter(type).ConvertToInvariantString(obj);
		}
		public static object StringToObject(string val) {
			int pos = val.IndexOf(':');
			Type type = Type.GetType(val.Substring(0, pos), true);
			return TypeDescriptor.GetConverter(type).ConvertFromInvariantString(val.Substring(pos + 1));
		}
	}
}
namespace DevExpress.Utils.Design {
	public class UniversalTypeConverter : ExpandableObjectConverter {
	}
	public class UniversalCollectionTypeConverter : CollectionConverter {
	}
}
namespace DevExpress.Utils.Serializing {
	public enum XmlNodeInfoType { Attribute }
	public class XmlNodeInfo {
		XmlNodeInfoType type;
		string name;
		object value;
		public XmlNodeInfo(XmlNodeInfoType type, string name, object value) {
			this.type = type;
			this.name = name;
			this.value = value;
		}
		public XmlNodeInfoType Type { get { return type; } }
		public string Name { get { return name; } }
		public object Value { get { return value; } }
	}
}
namespace DevExpress.Utils.Serializing.Helpers {
	/// <summary>
	/// Reads values from an element's attributes; a missing attribute gives the default. A value
	/// that doesn't parse throws.
	/// </summary>
	public class XmlDeserializeHelper {
		XmlAttributeCollection attributes;
		public XmlDeserializeHelper(XmlAttributeCollection attributes) {
			this.attributes = attributes;
		}
		public string DeserializeString(string name, string defaultValue) {
			XmlAttribute attr = attributes[name];
			return attr == null ? defaultValue : attr.Value;
		}
		/// <summary>
		/// The attribute holds ObjectConverter's typed text; the value keeps the type written.
		/// </summary>
		public object DeserializeObject(string name, Type type, object defaultValue) {
			XmlAttribute attr = attributes[name];
			return attr == null ? defaultValue : ObjectConverter.StringToObject(attr.Value);
		}
		public Color DeserializeColor(string name, Color defaultValue) {
			XmlAttribute attr = attributes[name];
			return attr == null ? defaultValue : Color.FromArgb(int.Parse(attr.Value, CultureInfo.InvariantCulture));
		}
	}
}
