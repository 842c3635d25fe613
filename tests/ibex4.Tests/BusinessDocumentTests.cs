using System;
using System.IO;
using System.Text;
using ibex4.Tests.helpers;
using Xunit;

namespace ibex4.Tests
{
	/// <summary>
	/// Faults found when the features of a business document (an invoice with a letterhead,
	/// a long table with running subtotals, address boxes, fonts) are combined.
	/// </summary>
	public class BusinessDocumentTests
	{
		/// <summary>an output stream that notes, at each write, how many files of the formatter are open</summary>
		class OpenFilesWatcher : MemoryStream
		{
			/// <summary>
			/// The highest count seen at any single write.
			/// </summary>
			public int most;

			public override void Write(byte[] buffer, int offset, int count)
			{
				int open = 0;
				// Lists this process's open descriptors (Linux only) and counts those whose target
				// file name starts with "ibex-".
				foreach (string fd in Directory.GetFiles("/proc/self/fd"))
				{
					// A descriptor can close between being listed and being read. It is then
					// skipped.
					try
					{
						string target = new FileInfo(fd).LinkTarget;
						if (target != null && Path.GetFileName(target).StartsWith("ibex-"))
						{
							open++;
						}
					}
					catch (IOException)
					{
					}
				}
				most = Math.Max(most, open);
				base.Write(buffer, offset, count);
			}
		}

		/// <summary>
		/// The running subtotal of an invoice table is a retrieve-table-marker in the table footer;
		/// each time the footer is read again for its markers, the readers of the intermediate file
		/// it opens are closed, so a long table does not run out of file handles.
		/// </summary>
		[Fact]
		public void RunningSubtotalInTableFooterClosesWhatItOpens()
		{
			// Without /proc the count cannot be taken, so the test returns without asserting.
			if (!Directory.Exists("/proc/self/fd"))
			{
				return;
			}
			StringBuilder rows = new StringBuilder();
			// 300 rows, each with its own marker, so the footer's marker is retrieved again on
			// every page.
			for (int i = 1; i <= 300; i++)
			{
				rows.Append("<fo:table-row><fo:table-cell><fo:marker marker-class-name=\"sub\">subtotal ").Append(i)
					.Append("</fo:marker><fo:block>row ").Append(i).Append("</fo:block></fo:table-cell></fo:table-row>");
			}
			string fo = Pdf.document("<fo:table width=\"100mm\" table-layout=\"fixed\"><fo:table-column column-width=\"100mm\"/>"
				+ "<fo:table-footer><fo:table-row><fo:table-cell><fo:block><fo:retrieve-table-marker retrieve-class-name=\"sub\" "
				+ "retrieve-position-within-table=\"last-ending\"/></fo:block></fo:table-cell></fo:table-row></fo:table-footer>"
				+ "<fo:table-body>" + rows + "</fo:table-body></fo:table>");

			OpenFilesWatcher output = new OpenFilesWatcher();
			new FODocument().generate(new MemoryStream(Encoding.UTF8.GetBytes(fo)), output, false);
			Pdf pdf = new Pdf(output.ToArray());

			Assert.True(pdf.pageCount() > 3);
			Assert.Contains("subtotal 300", pdf.text());
			// The bound holds for the whole run, not just the end, because it is the largest count
			// seen at any write.
			Assert.True(output.most < 40, "files open while writing: " + output.most);
		}
	}
}
