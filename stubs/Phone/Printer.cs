// Prints what the phone shows: the top activity's views, lists with their rows, the showing
// dialog, snackbars, toasts and what the app opened outside itself.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Phone
{
	public static class Printer
	{
		public static void Print(TextWriter output)
		{
			var lines = new List<string>();
			Host.Invoke(() => Describe(lines));
			foreach (var line in lines)
				output.WriteLine(line);
			output.WriteLine();
		}

		static void Describe(List<string> lines)
		{
			var top = Host.Top;
			if (top == null)
				lines.Add("== (app closed)");
			else {
				lines.Add("== " + top.GetType().Name + (Host.InBackground ? " (in background)" : ""));
				if (!Host.InBackground)
					Walk(top.Window.DecorView, lines, "");
			}
			List<Dialog> dialogs;
			lock (Host.Dialogs)
				dialogs = Host.Dialogs.ToList();
			foreach (var dialog in dialogs) {
				lines.Add("dialog: " + dialog.Title);
				if (!string.IsNullOrEmpty(dialog.Message))
					lines.Add("  " + dialog.Message.Replace("\n", "\n  "));
				if (dialog is ProgressDialog)
					lines.Add("  (working)");
				var items = dialog.Items;
				for (int i = 0; i < items.Count; i++)
					lines.Add("  [" + i + "] " + items[i].label);
				if (dialog.CustomView != null)
					Walk(dialog.CustomView, lines, "  ");
				if (dialog.Buttons.Count > 0)
					lines.Add("  buttons: " + string.Join(" ", dialog.Buttons.Select(b => "[" + b.label + "]")));
			}
			List<Android.Support.Design.Widget.Snackbar> bars;
			lock (Host.Snackbars)
				bars = Host.Snackbars.ToList();
			foreach (var bar in bars)
				lines.Add("snackbar: " + bar.Text + (bar.ActionText == null ? "" : " [" + bar.ActionText + "]"));
			lock (Host.Notices) {
				lines.AddRange(Host.Notices);
				Host.Notices.Clear();
			}
		}

		public static string IdName(View view)
		{
			if (view.Id <= 0)
				return null;
			var (kind, name) = Android.Content.Res.Resources.NameOf(view.Id);
			return kind == "id" ? name : null;
		}

		static void Walk(View view, List<string> lines, string indent)
		{
			if (view.Visibility != ViewStates.Visible)
				return;
			var id = IdName(view);
			var text = (view as TextView)?.Text;
			if (id != null || !string.IsNullOrEmpty(text) || view is EditText || view is Android.Gms.Maps.MapView)
				lines.Add(indent + (id ?? "-") + " " + view.GetType().Name + Suffix(view.Describe()));
			if (view is AdapterView list) {
				var rows = list.Rows();
				for (int i = 0; i < rows.Count; i++) {
					var parts = new List<string>();
					Texts(rows[i], parts);
					lines.Add(indent + "  [" + i + "] " + string.Join(" | ", parts));
				}
				return;
			}
			if (view is ViewGroup group)
				foreach (var child in group.VisibleChildren.ToList())
					Walk(child, lines, indent);
		}

		static string Suffix(string description) => string.IsNullOrEmpty(description) ? "" : " " + description;

		/// <summary>A row's visible texts and states, in order.</summary>
		static void Texts(View view, List<string> parts)
		{
			if (view.Visibility != ViewStates.Visible)
				return;
			if ((view.BackgroundColor >> 24) != 0)
				parts.Add("(highlighted)");
			var description = view.Describe();
			if (view is TextView || view is ProgressBar || IdName(view) != null)
				if (!string.IsNullOrEmpty(description) && description != "\"\"")
					parts.Add((IdName(view) is string id ? id + " " : "") + description);
			if (view is ViewGroup group)
				foreach (var child in group.VisibleChildren.ToList())
					Texts(child, parts);
		}
	}
}
