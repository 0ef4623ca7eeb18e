// The phone's commands: taps, list items, seek bars, typing, dialog buttons, system keys and the
// radio, each run on the UI thread as the user's touch would be.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Bluetooth;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;

namespace Phone
{
	public static class Commands
	{
		public static void Run(string command, TextWriter output)
		{
			var parts = command.Split(' ', 2);
			var verb = parts[0];
			var rest = parts.Length > 1 ? parts[1].Trim() : "";
			switch (verb) {
			case "wait":
				Thread.Sleep(int.Parse(rest));
				return;
			case "screen":
				return;
			case "shades":
				foreach (var shade in Settings.Shades)
					output.WriteLine(shade.Describe());
				return;
			case "hub":
				output.WriteLine(Settings.Hub?.Describe() ?? "no hub");
				return;
			case "bluetooth":
				Radio.SetEnabled(rest == "on");
				return;
			case "home":
				Host.Invoke(Host.Home);
				return;
			case "open":
				Host.Invoke(Host.Open);
				return;
			case "back":
				Host.Invoke(Host.Back);
				return;
			}
			Host.Invoke(() => OnUiThread(verb, rest));
		}

		static void OnUiThread(string verb, string rest)
		{
			string[] args = rest.Split(' ', 2);
			switch (verb) {
			case "tap":
				var view = FindById(rest) ?? FindByText(rest) ?? throw new InvalidOperationException("nothing to tap: " + rest);
				view.PerformClick();
				break;
			case "item":
				var list = FindById(args[0]) as AdapterView ?? throw new InvalidOperationException("no list " + args[0]);
				if (!list.PerformItemClick(int.Parse(args[1])))
					Host.Notice("item " + args[1] + " of " + args[0] + " takes no tap");
				break;
			case "seek":
				var bar = FindById(args[0]) as SeekBar ?? throw new InvalidOperationException("no seek bar " + args[0]);
				bar.Drag(int.Parse(args[1]));
				break;
			case "pick":
				var picker = FindById(args[0]) as NumberPicker ?? throw new InvalidOperationException("no picker " + args[0]);
				picker.Value = int.Parse(args[1]);
				break;
			case "type":
				TextField(args[0]).Type(args.Length > 1 ? args[1] : "");
				break;
			case "done":
				TextField(args[0]).OnEditorAction(ImeAction.Done);
				break;
			case "button":
				PressButton(rest);
				break;
			case "choose":
				var dialog = Host.Dialogs.LastOrDefault() ?? throw new InvalidOperationException("no dialog");
				dialog.Items[int.Parse(rest)].choose();
				break;
			case "map":
				var map = Views().OfType<Android.Gms.Maps.MapView>().FirstOrDefault() ?? throw new InvalidOperationException("no map");
				map.Map.Tap(new Android.Gms.Maps.Model.LatLng(double.Parse(args[0], CultureInfo.InvariantCulture), double.Parse(args[1], CultureInfo.InvariantCulture)));
				break;
			default:
				throw new InvalidOperationException("unknown command " + verb);
			}
		}

		/// <summary>The showing dialog's views first, then the top activity's, visible ones only,
		/// list rows included.</summary>
		static IEnumerable<View> Views()
		{
			var roots = new List<View>();
			var dialog = Host.Dialogs.LastOrDefault();
			if (dialog?.CustomView != null)
				roots.Add(dialog.CustomView);
			if (Host.Top != null)
				roots.Add(Host.Top.Window.DecorView);
			foreach (var root in roots)
				foreach (var view in Walk(root))
					yield return view;
		}

		static IEnumerable<View> Walk(View view)
		{
			if (view.Visibility != ViewStates.Visible)
				yield break;
			yield return view;
			if (view is AdapterView list) {
				foreach (var row in list.Rows())
					foreach (var inner in Walk(row))
						yield return inner;
			} else if (view is ViewGroup group) {
				foreach (var child in group.VisibleChildren.ToList())
					foreach (var inner in Walk(child))
						yield return inner;
			}
		}

		static View FindById(string name)
		{
			return Views().FirstOrDefault(v => Printer.IdName(v) == name);
		}

		static View FindByText(string text)
		{
			return Views().FirstOrDefault(v => v is TextView t && t.Text == text);
		}

		/// <summary>"-": the showing dialog's text field, or else the only one on the screen; else
		/// the field with that id.</summary>
		static TextView TextField(string id)
		{
			if (id != "-")
				return FindById(id) as TextView ?? throw new InvalidOperationException("no text field " + id);
			var fields = Views().OfType<EditText>().ToList();
			if (fields.Count == 0)
				throw new InvalidOperationException("no text field");
			var dialog = Host.Dialogs.LastOrDefault();
			if (dialog?.CustomView != null && Walk(dialog.CustomView).Contains(fields[0]))
				return fields[0];
			if (fields.Count > 1)
				throw new InvalidOperationException("more than one text field");
			return fields[0];
		}

		static void PressButton(string label)
		{
			var dialog = Host.Dialogs.LastOrDefault();
			if (dialog != null) {
				var button = dialog.Buttons.FirstOrDefault(b => b.label == label);
				if (button.click == null)
					throw new InvalidOperationException("the dialog has no button " + label);
				button.click();
				return;
			}
			var bar = Host.Snackbars.LastOrDefault(s => s.ActionText == label);
			if (bar != null) {
				bar.Click();
				return;
			}
			var view = FindByText(label) as Button ?? throw new InvalidOperationException("no button " + label);
			view.PerformClick();
		}
	}
}
