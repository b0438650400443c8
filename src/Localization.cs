using System;
using System.ComponentModel;

namespace C1.Win.C1SplitContainer.Localization
{
	/// <summary>
	/// Description shown for a type or member in the property grid. The key names the entry; the
	/// text is what is shown.
	/// </summary>
	[AttributeUsage(AttributeTargets.All)]
	internal sealed class C1DescriptionAttribute : DescriptionAttribute
	{
		internal C1DescriptionAttribute(string key, string text) : base(text)
		{
		}
	}

	/// <summary>
	/// Category a member is listed under in the property grid.
	/// </summary>
	[AttributeUsage(AttributeTargets.All)]
	internal sealed class C1CategoryAttribute : CategoryAttribute
	{
		internal C1CategoryAttribute(string name) : base(name)
		{
		}
	}
}

namespace C1.Win.C1SplitContainer.Localization.Strings
{
	/// <summary>
	/// Default texts of the tooltips; "{0}" stands for the panel's Text.
	/// </summary>
	internal static class MiscStrings
	{
		internal static string CloseButtonToolTip
		{
			get { return "Close"; }
		}

		internal static string Expand
		{
			get { return "Expand {0}"; }
		}

		internal static string Minimize
		{
			get { return "Collapse {0}"; }
		}
	}
}
