using System;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1SplitContainer;
using Xunit;

namespace Tests
{
	public class JobTests
	{
		[Fact]
		public void PanelsLaidOut()
		{
			C1SplitContainer split = new C1SplitContainer();
			C1SplitterPanel left = Ui.Panel("Left", PanelDockStyle.Left, 100);
			C1SplitterPanel top = Ui.Panel("Top", PanelDockStyle.Top, 80);
			C1SplitterPanel fill = Ui.Panel("Fill", PanelDockStyle.Top, 50);
			split.Panels.Add(left);
			split.Panels.Add(top);
			split.Panels.Add(fill);
			using (Form form = Ui.Show(split))
			{
				Assert.Equal(new Rectangle(0, 21, 100, 279), left.Bounds);
				Assert.Equal(new Rectangle(104, 21, 296, 59), top.Bounds);
				Assert.Equal(new Rectangle(104, 105, 296, 195), fill.Bounds);
			}
		}
	}
}
