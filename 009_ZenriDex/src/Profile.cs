/*
 * Holds a named monitor layout (scbMain) and identifies it by a Guid made at construction. Save
 * wraps the layout in a new standalone XML document, SaveElement builds the same MonitorProfile
 * element inside a caller's document, and Load reads Region, ProfileName and GUID back from that
 * element. Paint scales the layout's rectangles to fill the clip area.
 */
namespace ZenriDex
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Xml;
	using System.Windows.Forms;

	public class Profile
	{
		public string Name;

		private Guid guid;

		public override string ToString()
		{
			return Name;
		}

		public Guid Guid { 
			get {
				return guid;
			}
		}

		public SplitContainerButtons scbMain = new SplitContainerButtons();

		public Profile()
		{
			// Load overwrites this only when the element has a GUID attribute, so XML without one
			// keeps this fresh value.
			this.guid = Guid.NewGuid();
		}

		public List<Rectangle> Rectangles
		{
			get
			{
				return scbMain.GetRectangles();
			}
		}

		public XmlDocument Save()
		{
			XmlDocument xml = new XmlDocument();

			xml.AppendChild(xml.CreateNode(XmlNodeType.XmlDeclaration, "", ""));
			XmlElement profileElement = xml.CreateElement("MonitorProfile");
			xml.AppendChild(profileElement);

			XmlElement regionElement = SplitterSerializer.TraverseSave(xml, scbMain);
			profileElement.AppendChild(regionElement);

			XmlAttribute name = xml.CreateAttribute("ProfileName");
			name.Value = this.Name;
			profileElement.Attributes.Append(name);

			XmlAttribute guidAttribute = xml.CreateAttribute("GUID");
			guidAttribute.Value = this.Guid.ToString();
			profileElement.Attributes.Append(guidAttribute);

			return xml;
		}

		public XmlElement SaveElement(XmlDocument xml)
		{
			XmlElement profileElement = xml.CreateElement("MonitorProfile");

			XmlElement regionElement = SplitterSerializer.TraverseSave(xml, scbMain);
			profileElement.AppendChild(regionElement);

			XmlAttribute name = xml.CreateAttribute("ProfileName");
			name.Value = this.Name;
			profileElement.Attributes.Append(name);

			XmlAttribute guidAttribute = xml.CreateAttribute("GUID");
			guidAttribute.Value = this.Guid.ToString();
			profileElement.Attributes.Append(guidAttribute);

			return profileElement;
		}

		public void Load(XmlElement element)
		{
			// GetElementsByTagName searches every descendant, so this takes the first Region
			// anywhere beneath the element.
			XmlElement regionElement = (XmlElement)element.GetElementsByTagName("Region")[0];
			SplitterSerializer.TraverseLoad(regionElement, scbMain);

			// The ProfileName attribute is required; if it is missing, the indexer yields null and
			// reading Value throws.
			this.Name = element.Attributes["ProfileName"].Value;

			if (element.HasAttribute("GUID"))
			{
				this.guid = new Guid(element.Attributes["GUID"].Value);
			}
		}

		public void Paint(PaintEventArgs e)
		{
			e.Graphics.Clear(SystemColors.Control);
			int width = 0, height = 0;
			// After the loop, width and height hold the extent of the bounding box. Example:
			// regions (0,0,1920,1080) and (1920,0,1280,1024) give width 3200 and height 1080.
			int minx = Int32.MaxValue, miny = Int32.MaxValue;
			foreach (Rectangle r in this.Rectangles)
			{
				if (r.Left + r.Width > width) width = r.Left + r.Width;
				if (r.Top + r.Height > height) height = r.Top + r.Height;
				if (r.Left < minx) minx = r.Left;
				if (r.Top < miny) miny = r.Top;
			}
			width -= minx;
			height -= miny;
			foreach (Rectangle r in this.Rectangles)
			{
				Rectangle box = new Rectangle();
				// Multiplying before dividing keeps integer precision, and the -2 and +1 leave a
				// 1-pixel border. Example: a clip width of 320 maps x=1920 to 193.
				box.Width = r.Width * e.ClipRectangle.Width / width - 2;
				box.Height = r.Height * e.ClipRectangle.Height / height - 2;
				box.X = 1 + (r.Left - minx) * e.ClipRectangle.Width / width;
				box.Y = 1 + (r.Top - miny) * e.ClipRectangle.Height / height;
				e.Graphics.FillRectangle(SystemBrushes.Highlight, box);
			}
		}
	}
}
