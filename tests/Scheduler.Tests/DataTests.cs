using System;
using System.Data;
using System.Drawing;
using DevExpress.XtraScheduler;
using Xunit;

public class DataTests {
	static DataTable Table(params string[] columns) {
		DataTable t = new DataTable();
		foreach (string c in columns)
			t.Columns.Add(c);
		return t;
	}
	static ResourceMappingInfo Map(ResourceStorage rs) { return (ResourceMappingInfo)rs.Mappings; }

	[Fact]
	public void ResourcesBindToTable() {
		DataTable t = Table("Id", "Caption", "Color", "Dept", "Code");
		t.Columns["Id"].DataType = typeof(int);
		t.Rows.Add(1, "Anna", "255", "Sales", "A1");
		t.Rows.Add(2, "Bob", DBNull.Value, "IT", "B2");
		SchedulerStorage st = new SchedulerStorage();
		ResourceStorage rs = st.Resources;
		rs.CustomFieldMappings.Add(new ResourceCustomFieldMapping("Department", "Dept"));
		rs.DataSource = t;
		Assert.Equal(2, rs.Count);
		Resource r = rs.Items[0];
		Assert.Equal(1, r.Id);
		Assert.Equal("Anna", r.Caption);
		Assert.Equal(Color.Red.ToArgb(), r.Color.ToArgb());
		Assert.Equal("Sales", r.CustomFields["Department"]);
		Assert.Equal(Color.Empty, rs.Items[1].Color);
		Assert.Same(t.DefaultView[0].Row, ((DataRowView)r.GetRow(st)).Row);
		Assert.Equal("A1", r.GetValue(st, "Code"));
		r.SetValue(st, "Code", "Z9");
		Assert.Equal("Z9", t.Rows[0]["Code"]);
		Assert.Null(r.GetRow(null));

		Map(rs).Id = "Code";
		Assert.Equal("Z9", rs.Items[0].Id);
		Assert.Equal("", rs.Items[0].Caption);
		Map(rs).Caption = "Caption";
		Assert.Equal("Anna", rs.Items[0].Caption);
		InvalidOperationException e = Assert.Throws<InvalidOperationException>(() => Map(rs).Id = "");
		Assert.Contains("'Id'", e.Message);
		Assert.Equal(2, rs.Count);
		Map(rs).Id = "Id";
		rs.DataSource = t.Clone();
		Assert.Equal(0, rs.Count);
	}

	[Fact]
	public void StorageClearCustomFieldsAndDispose() {
		ResourceStorage rs = new SchedulerStorage().Resources;
		rs.CustomFieldMappings.Add(new ResourceCustomFieldMapping("F", "Col"));
		DataTable t = Table("Id");
		t.Rows.Add("a");
		rs.DataSource = t;
		Assert.Equal(1, rs.Items[0].CustomFields.Count);
		rs.Clear();
		Assert.Equal(0, rs.Count);
		Resource r = new Resource(1, "x");
		r.CustomFields["Own"] = 5;
		rs.CreateCustomFields(r);
		Assert.Equal(1, r.CustomFields.Count);
		rs.CreateCustomFields(r = new Resource());
		Assert.Equal(1, r.CustomFields.Count);
		ResourceMappingInfo map = Map(rs);
		rs.Dispose();
		Assert.Null(rs.DataManager);
		map.Id = "Other";
		Assert.Empty(rs.Items);
	}

	[Fact]
	public void DataSetMemberAndAutoReload() {
		DataSet ds = new DataSet();
		ds.Tables.Add(Table("Id"));
		ds.Tables[0].TableName = "Res";
		ds.Tables[0].Rows.Add("r1");
		ResourceStorage rs = new SchedulerStorage().Resources;
		rs.DataSource = ds;
		Assert.Equal(0, rs.Count);
		rs.DataMember = "Res";
		Assert.Equal("r1", rs.Items[0].Id);
		rs.AutoReload = false;
		rs.DataSource = ds.Tables[0].Clone();
		Assert.Equal(1, rs.Count);
	}

	[Fact]
	public void AppointmentsBindToTable() {
		DataTable t = Table("AllDay", "Status", "Subject");
		t.Columns["AllDay"].DataType = typeof(int);
		t.Rows.Add(1, "2", "Meet");
		t.Rows.Add(DBNull.Value, DBNull.Value, "Call");
		SchedulerStorage st = new SchedulerStorage();
		st.Appointments.CustomFieldMappings.Add(new AppointmentCustomFieldMapping("Subj", "Subject"));
		st.Appointments.DataSource = t;
		Appointment a = (Appointment)st.Appointments[0], b = (Appointment)st.Appointments[1];
		Assert.True(a.AllDay);
		Assert.Equal(2, a.StatusId);
		Assert.Equal("Meet", a.CustomFields["Subj"]);
		Assert.False(b.AllDay);
		Assert.Equal(0, b.StatusId);
		Assert.Equal("Call", b.GetValue(st, "Subject"));
	}

	[Fact]
	public void CustomFieldMappingCollection() {
		ResourceCustomFieldMappingCollection c = new ResourceCustomFieldMappingCollection(null);
		int changes = 0;
		c.CollectionChanged += delegate { changes++; };
		ResourceCustomFieldMapping a = new ResourceCustomFieldMapping("A", "ColA"), b = new ResourceCustomFieldMapping("B", "ColB");
		Assert.Equal(0, c.Add(a));
		Assert.Equal(0, c.Add(a));
		c.Insert(0, b);
		Assert.Equal(2, c.Count);
		Assert.Same(b, c[0]);
		Assert.Same(a, c["A"]);
		Assert.Null(c["X"]);
		AppointmentCustomFieldMappingCollection ac = new AppointmentCustomFieldMappingCollection(null);
		((MappingCollection)ac).Add(new ResourceCustomFieldMapping("R", "ColR"));
		Assert.Null(ac["R"]);
		changes = 0;
		a.Member = "Other";
		Assert.Equal(1, changes);
		c.Remove(a);
		changes = 0;
		a.Name = "A2";
		Assert.Equal(0, changes);
		Assert.Null(c["A"]);
		c.Clear();
		b.Name = "B2";
		Assert.Equal(1, changes);
	}

	[Fact]
	public void ResourceCollectionRules() {
		SchedulerStorage st = new SchedulerStorage();
		ResourceCollection rc = st.Resources.Items;
		Assert.Equal(0, rc.Add(new Resource(1, "a")));
		Assert.Equal(1, rc.Add(new Resource(2, "b")));
		Assert.Equal(0, rc.Add(new Resource(1, "dup")));
		Assert.Same(Resource.Empty, rc.GetResourceById(3));
		Assert.Same(Resource.Empty, rc.GetResourceById(null));
		bool cancel = true;
		st.ResourceInserting += (s, e) => e.Cancel = cancel;
		st.ResourceDeleting += (s, e) => e.Cancel = cancel;
		Assert.Equal(-1, rc.Add(new Resource(3, "c")));
		rc[0].Delete();
		Assert.Equal(2, rc.Count);
		cancel = false;
		Resource first = rc[0];
		first.Delete();
		Assert.Single(rc);
		Assert.Same(Resource.Empty, rc.GetResourceById(1));
		first.Delete();
		Assert.Single(rc);
		Assert.True(Resource.MatchIds(new Resource(5, ""), new Resource(5, "")));
		Assert.False(Resource.MatchIds(new Resource(5, ""), new Resource("5", "")));
		Assert.True(Resource.MatchIds(Resource.Empty, rc[0]));
	}

	[Fact]
	public void UpdateHoldsBackDelete() {
		SchedulerStorage st = new SchedulerStorage();
		Resource r = new Resource(1, "a");
		st.Resources.Items.Add(r);
		r.BeginUpdate();
		r.Delete();
		r.EndUpdate(false);
		Assert.Equal(1, st.Resources.Count);
		r.BeginUpdate();
		r.Delete();
		r.EndUpdate(true);
		Assert.Equal(0, st.Resources.Count);
	}

	[Fact]
	public void ResourceXmlRoundTrip() {
		ResourceCollection src = new SchedulerStorage().Resources.Items;
		Resource five = new Resource(5, "Five");
		five.Color = Color.Red;
		Guid g = Guid.NewGuid();
		src.Add(five);
		src.Add(new Resource("s", "Str"));
		src.Add(new Resource(g, "G"));
		Resource one = new Resource();
		one.FromXml(five.ToXml());
		ResourceCollection dst = new SchedulerStorage().Resources.Items;
		dst.FromXml(src.ToXml());
		Assert.Equal(3, dst.Count);
		Assert.Equal(5, one.Id);
		Assert.Equal(5, dst[0].Id);
		Assert.Equal("s", dst[1].Id);
		Assert.Equal(g, dst[2].Id);
		Assert.Equal("Five", dst[0].Caption);
		Assert.Equal(Color.Red.ToArgb(), dst[0].Color.ToArgb());
		Assert.Equal(Color.Empty, dst[1].Color);
		Resource kept = new Resource(1, "keep");
		kept.FromXml("<Resource />");
		Assert.Equal(1, kept.Id);
		Assert.Equal("keep", kept.Caption);
		dst = new SchedulerStorage().Resources.Items;
		dst.FromXml("<Items><Resource Id=\"bad\" /><Resource Caption=\"x\" Color=\"zz\" />" + five.ToXml() + "</Items>");
		Assert.Single(dst);
		Assert.Equal(5, dst[0].Id);
	}
}
