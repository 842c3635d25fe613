using System;
using System.IO;
using System.Text;

using ibex4.formattingobjects;
using ibex4.logical;
using ibex4.renderer;
using ibex4.svg;

namespace ibex4.imageloaders
{
	/// <summary>
	/// Loads an SVG image: recognises SVG by its mime type, file name or content, has svg.Coordinator read and render
	/// it to PDF content, and returns it as a VectorImage (a form XObject) of the size the svg element gives.
	/// </summary>
	internal class SVGImageLoader50 : BaseImageLoader
	{
		public SVGImageLoader50(byte[] data, string fileName) : base(data, fileName) { }

		/// <summary>
		/// true where the mime type or the file name says SVG, or the data is XML whose first element is svg
		/// </summary>
		public static bool supports(RenderingContext rc, string fileName, byte[] data, string mimeType)
		{
			if (mimeType != null && mimeType.ToLowerInvariant().Contains("svg"))
			{
				return true;
			}
			if (data == null || data.Length == 0)
			{
				return false;
			}
			string head = Encoding.UTF8.GetString(data, 0, Math.Min(data.Length, 8192)).TrimStart('\uFEFF', ' ', '\t', '\r', '\n');
			if (!head.StartsWith("<"))
			{
				return false;
			}
			int i = 0;
			// skip the XML declaration, processing instructions, comments and the doctype
			while (i < head.Length)
			{
				int lt = head.IndexOf('<', i);
				if (lt < 0 || lt + 1 >= head.Length)
				{
					break;
				}
				char c = head[lt + 1];
				if (c == '?' || c == '!')
				{
					string end = head.Substring(lt).StartsWith("<!--") ? "-->" : ">";
					int e = head.IndexOf(end, lt + 2);
					if (e < 0)
					{
						break;
					}
					i = e + end.Length;
					continue;
				}
				int stop = lt + 1;
				while (stop < head.Length && !char.IsWhiteSpace(head[stop]) && head[stop] != '>' && head[stop] != '/')
				{
					stop++;
				}
				string name = head.Substring(lt + 1, stop - lt - 1);
				return "svg".Equals(name) || name.EndsWith(":svg");
			}
			if (fileName != null)
			{
				string lower = fileName.ToLowerInvariant();
				return lower.EndsWith(".svg");
			}
			return false;
		}

		private Uri getBaseUri()
		{
			string name = getFileName();
			if (name == null)
			{
				return null;
			}
			try
			{
				if (File.Exists(name))
				{
					return new Uri(Path.GetFullPath(name));
				}
				Uri uri;
				if (Uri.TryCreate(name, UriKind.Absolute, out uri))
				{
					return uri;
				}
			}
			catch (Exception)
			{
			}
			return null;
		}

		public override ExtendedList<LogicalImage> Load(RenderingContext rc, ObjectWithAttributes containing_fo, bool convertPNGToJPEG, int selectedPage)
		{
			Coordinator coordinator = new Coordinator(rc, containing_fo);
			MemoryStream content;
			try
			{
				content = coordinator.RenderFromURL(_data, getBaseUri(), getFileName());
			}
			catch (System.Xml.XmlException)
			{
				// SVG from fo:instream-foreign-object may use namespace prefixes declared on the FO document:
				// read it again with the document's prefixes
				ibex4.logging.Logger.getLogger().info("reading svg " + getFileName() + " with the namespace prefixes of the document");
				coordinator = new Coordinator(rc, containing_fo);
				content = coordinator.RenderFromInlineString(Encoding.UTF8.GetString(_data));
			}

			VectorImage image = new VectorImage();
			image.setVectorData(content);
			image.setResourceUsage(coordinator.getResources());
			image.setNestedImages(coordinator.getNestedImages());
			image.setUseTransparencyGroup(coordinator.getUseTransparencyGroup());

			int width_mps = coordinator.getWidthInMps();
			int height_mps = coordinator.getHeightInMps();
			image.setWidthPixels(Math.Max(1, width_mps / 1000), 72);
			image.setHeightPixels(Math.Max(1, height_mps / 1000), 72);
			image.setWidthMps(width_mps);
			image.setHeightMps(height_mps);
			image.setFileName(getFileName());

			ExtendedList<LogicalImage> ret = new ExtendedList<LogicalImage>();
			ret.Add(image);
			return ret;
		}
	}
}
