// Stand-in for the themes library (namespace C1.Win.C1Themes.Shared), which cannot be
// had here. Written only from what the split container uses: the theme-control interface, a
// colour theme value, and a reader over a theme given as a dictionary of values keyed by path.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;

namespace C1.Win.C1Themes.Shared
{
	/// <summary>
	/// Implemented by controls that can take a theme.
	/// </summary>
	public interface IC1ThemeControl
	{
		/// <summary>
		/// Applies a new theme to the control; null means the theme was removed.
		/// </summary>
		void ThemeChanged(object newTheme);
	}

	/// <summary>
	/// A colour entry of a theme.
	/// </summary>
	public class ColorThemeValue
	{
		private readonly Color _color;

		/// <summary>
		/// Initializes a theme value holding the given colour.
		/// </summary>
		public ColorThemeValue(Color color)
		{
			_color = color;
		}

		/// <summary>
		/// Returns the colour of this value.
		/// </summary>
		public Color GetColor()
		{
			return _color;
		}
	}

	/// <summary>
	/// Reads the values of a theme given as an <see cref="IDictionary{TKey,TValue}"/> of string keys
	/// to values. A null theme, or one of any other kind, reads as empty.
	/// </summary>
	public class ControlTheme
	{
		private readonly IDictionary<string, object> _values;

		/// <summary>
		/// Initializes a reader over the given theme.
		/// </summary>
		public ControlTheme(object theme)
		{
			_values = theme as IDictionary<string, object>;
		}

		/// <summary>
		/// Returns whether the theme has an entry for the key.
		/// </summary>
		public bool Contains(string key)
		{
			return _values != null && key != null && _values.ContainsKey(key);
		}

		/// <summary>
		/// Returns the stored value for the key, or null when there is none.
		/// </summary>
		public object GetThemeValue(string key)
		{
			object value;
			if (_values != null && key != null && _values.TryGetValue(key, out value))
				return value;
			return null;
		}

		/// <summary>
		/// Returns the colour stored as a Color or a <see cref="ColorThemeValue"/>, or the default.
		/// </summary>
		public Color GetColor(string key, Color defaultValue)
		{
			object value = GetThemeValue(key);
			if (value is Color)
				return (Color)value;
			ColorThemeValue ctv = value as ColorThemeValue;
			return ctv != null ? ctv.GetColor() : defaultValue;
		}

		/// <summary>
		/// Returns the font stored for the key, or null.
		/// </summary>
		public Font GetFont(string key)
		{
			return GetThemeValue(key) as Font;
		}

		/// <summary>
		/// Returns the value converted to a double, or the default when absent.
		/// </summary>
		public double GetDouble(string key, double defaultValue)
		{
			object value = GetThemeValue(key);
			return value != null ? Convert.ToDouble(value, CultureInfo.InvariantCulture) : defaultValue;
		}

		/// <summary>
		/// Returns the value converted to an int, or the default when absent.
		/// </summary>
		public int GetInt(string key, int defaultValue)
		{
			object value = GetThemeValue(key);
			return value != null ? Convert.ToInt32(value, CultureInfo.InvariantCulture) : defaultValue;
		}

		/// <summary>
		/// Returns the value converted to a bool, or the default when absent.
		/// </summary>
		public bool GetBool(string key, bool defaultValue)
		{
			object value = GetThemeValue(key);
			return value != null ? Convert.ToBoolean(value, CultureInfo.InvariantCulture) : defaultValue;
		}

		/// <summary>
		/// Returns the enum stored as a value of <typeparamref name="T"/> or as one of its names
		/// (case ignored), or the default.
		/// </summary>
		public T GetEnum<T>(string key, T defaultValue) where T : struct
		{
			object value = GetThemeValue(key);
			if (value is T)
				return (T)value;
			string name = value as string;
			return name != null ? (T)Enum.Parse(typeof(T), name, true) : defaultValue;
		}
	}
}
