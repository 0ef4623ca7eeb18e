// Stand-in for Android.Content.Res: the app's resources, read from the values/ files beside the
// app's assembly and looked up through the ids of its generated Resource class.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Android.Runtime;

namespace Android.Content.Res
{
	public class AssetManager : Java.Lang.Object
	{
		public Stream Open(string fileName) => File.OpenRead(Path.Combine(Host.ResourceDir, "..", "Assets", fileName));
		public string[] List(string path)
		{
			var dir = Path.Combine(Host.ResourceDir, "..", "Assets", path);
			return Directory.Exists(dir) ? Directory.GetFiles(dir).Select(Path.GetFileName).ToArray() : new string[0];
		}
	}

	public class Configuration : Java.Lang.Object
	{
		public Java.Util.Locale Locale { get; set; } = Java.Util.Locale.Default;
		public int ScreenHeightDp { get; set; } = 640;
	}

	public class TypedArray : Java.Lang.Object
	{
		/// <summary>
		/// Always returns defValue, whatever the index, as if no attribute were set.
		/// </summary>
		public int GetResourceId(int index, int defValue) => defValue;
		public void Recycle() { }
	}

	public class Resources : Java.Lang.Object
	{
		public static readonly Resources System = new Resources();

		public class Theme : Java.Lang.Object
		{
		}

		static Dictionary<int, (string kind, string name)> names;
		static Dictionary<string, XElement> values;

		public Android.Util.DisplayMetrics DisplayMetrics { get; } = new Android.Util.DisplayMetrics();
		public Configuration Configuration { get; } = new Configuration();

		/// <summary>The app's generated resource class (R).</summary>
		internal static Type ResourceClass => Host.AppAssembly?.GetTypes().FirstOrDefault(t => t.Name == "Resource" && t.DeclaringType == null
			&& t.GetCustomAttribute<global::System.CodeDom.Compiler.GeneratedCodeAttribute>() != null);

		/// <summary>The kind ("string", "layout", "id" …) and name of a resource id of the app.</summary>
		public static (string kind, string name) NameOf(int id)
		{
			Load();
			return names.TryGetValue(id, out var entry) ? entry : (null, null);
		}

		/// <summary>The id of a resource of the app by kind and name, or 0.</summary>
		public static int IdOf(string kind, string name)
		{
			Load();
			foreach (var pair in names)
				if (pair.Value.kind == kind && pair.Value.name == name)
					return pair.Key;
			return 0;
		}

		static void Load()
		{
			if (names != null)
				return;
			var map = new Dictionary<int, (string, string)>();
			var resource = ResourceClass;
			if (resource != null) {
				foreach (var kind in resource.GetNestedTypes()) {
					var kindName = kind.Name switch { "Dimension" => "dimen", "Boolean" => "bool", "Attribute" => "attr", _ => kind.Name.ToLowerInvariant() };
					if (kindName == "styleable")
						continue;
					foreach (var field in kind.GetFields(BindingFlags.Public | BindingFlags.Static)) {
						if (field.FieldType == typeof(int))
							map[(int)field.GetValue(null)] = (kindName, field.Name);
					}
				}
			}
			var all = new Dictionary<string, XElement>();
			var dir = Path.Combine(Host.ResourceDir, "values");
			if (Directory.Exists(dir)) {
				foreach (var file in Directory.GetFiles(dir, "*.xml")) {
					foreach (var element in XDocument.Load(file).Root.Elements()) {
						var kind = element.Name.LocalName switch { "string-array" => "array", "integer-array" => "array", "item" => (string)element.Attribute("type"), var n => n };
						all[kind + "/" + (string)element.Attribute("name")] = element;
					}
				}
			}
			values = all;
			names = map;
		}

		XElement Value(string kind, int id)
		{
			var (k, name) = NameOf(id);
			if (name == null || !values.TryGetValue(kind + "/" + name, out var element))
				throw new NotFoundException("Resource ID #0x" + id.ToString("x") + " (" + kind + ")");
			return element;
		}

		/// <summary>Android string text: quotes dropped, escapes read.</summary>
		static string Text(XElement element)
		{
			var text = element.Value.Trim();
			if (text.Length >= 2 && text[0] == '"' && text[text.Length - 1] == '"')
				text = text.Substring(1, text.Length - 2);
			return text.Replace("\\n", "\n").Replace("\\'", "'").Replace("\\\"", "\"").Replace("\\@", "@").Replace("\\?", "?");
		}

		public string GetString(int id) => Text(Value("string", id));
		public string GetString(int id, params object[] args) => Format(GetString(id), args);
		public string GetText(int id) => GetString(id);
		public string[] GetStringArray(int id) => Value("array", id).Elements("item").Select(Text).ToArray();

		public string GetQuantityString(int id, int quantity, params object[] args)
		{
			var plurals = Value("plurals", id).Elements("item").ToList();
			// One rule for every language: 0 takes a zero item if there is one, whereas Android in
			// English ignores zero and uses other. A missing form falls back to other, then to the
			// first item.
			var wanted = quantity == 1 ? "one" : quantity == 0 ? "zero" : quantity == 2 ? "two" : "other";
			var item = plurals.FirstOrDefault(e => (string)e.Attribute("quantity") == wanted)
				?? plurals.FirstOrDefault(e => (string)e.Attribute("quantity") == "other")
				?? plurals.First();
			return Format(Text(item), args);
		}

		public Android.Graphics.Color GetColor(int id) => new Android.Graphics.Color(ParseColor(Value("color", id).Value.Trim()));
		public Android.Graphics.Color GetColor(int id, Theme theme) => GetColor(id);

		public static int ParseColor(string text)
		{
			if (text.StartsWith("@color/"))
				return System.GetColor(IdOf("color", text.Substring(7))).ToArgb();
			var hex = text.TrimStart('#');
			if (hex.Length == 3 || hex.Length == 4)
				hex = string.Concat(hex.Select(c => new string(c, 2)));
			if (hex.Length == 6)
				hex = "ff" + hex;
			return unchecked((int)uint.Parse(hex, NumberStyles.HexNumber));
		}

		public float GetDimension(int id)
		{
			var text = Value("dimen", id).Value.Trim();
			var number = Regex.Match(text, @"^-?[0-9.]+").Value;
			// Every unit except px is scaled by Density, so 16dp and 16sp both give 48 at density
			// 3. Android scales sp by the font scale, and pt, in and mm by their own factors.
			return float.Parse(number, CultureInfo.InvariantCulture) * (text.EndsWith("px") ? 1 : DisplayMetrics.Density);
		}

		public int GetDimensionPixelSize(int id) => (int)Math.Round(GetDimension(id));
		public bool GetBoolean(int id) => bool.Parse(Value("bool", id).Value.Trim());

		/// <summary>Java's String.format for the forms Android strings use: %s, %d, %f with width and
		/// precision, positional %1$s, and %%.</summary>
		public static string Format(string format, params object[] args)
		{
			var next = 0;
			return Regex.Replace(format, @"%(?:(\d+)\$)?(-?\d*)(?:\.(\d+))?([sdfx%n])", m => {
				var conversion = m.Groups[4].Value;
				if (conversion == "%")
					return "%";
				if (conversion == "n")
					return "\n";
				var index = m.Groups[1].Success ? int.Parse(m.Groups[1].Value) - 1 : next++;
				var arg = index < args.Length ? args[index] : null;
				string text = conversion switch {
					"d" => Convert.ToInt64(arg, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture),
					"f" => Convert.ToDouble(arg, CultureInfo.InvariantCulture).ToString("F" + (m.Groups[3].Success ? m.Groups[3].Value : "6"), CultureInfo.InvariantCulture),
					"x" => Convert.ToInt64(arg, CultureInfo.InvariantCulture).ToString("x"),
					_ => arg?.ToString() ?? "null",
				};
				if (m.Groups[2].Value.Length > 0) {
					var width = int.Parse(m.Groups[2].Value);
					var pad = m.Groups[2].Value.StartsWith("0") ? '0' : ' ';
					text = width < 0 ? text.PadRight(-width) : text.PadLeft(width, pad);
				}
				return text;
			});
		}

		public class NotFoundException : Java.Lang.RuntimeException
		{
			public NotFoundException(string message) : base(message) { }
		}
	}
}
