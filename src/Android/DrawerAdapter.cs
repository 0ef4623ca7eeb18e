/*
 * Supplies the rows of two navigation drawers. The left drawer shows a title, one row per group
 * read live from Groups.List, a Connect row and a trailing blank row, and picks the layout and
 * text by position. The right drawer shows two fixed entries, read from string resources when the
 * adapter is built.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Widget;
using Android.Views;

namespace CyviRo.Android
{
	public class LeftDrawerAdapter : BaseAdapter<string>
	{
		readonly Activity context;

		public LeftDrawerAdapter (Activity context)
		{
			this.context = context;
		}

		/// <summary>
		/// Maps row p to group p-1, so it fits only the group rows; row 0 gives index -1 and
		/// throws.
		/// </summary>
		public override string this [int position] {
			get { return Groups.List [position - 1].Name; }
		}

		public override int Count {
			get {
				// Row 0 is the title, rows 1..N are groups, row N+1 is Connect and row N+2 is
				// blank. For example, 2 groups give a Count of 5.
				return Groups.List.Count + 3; // + title + connect + empty space
			}
		}

		public override long GetItemId (int position)
		{
			return position;
		}

		public override View GetView (int position, View convertView, ViewGroup parent)
		{  
			// Positions are tested title first, then the blank and Connect rows counted from the
			// end, so every remaining position is a group row. With 2 groups, rows 1 and 2 read
			// Groups.List[0] and [1].
			if (position == 0) {
				// Title: Groups	
				convertView = context.LayoutInflater.Inflate (Resource.Layout.LeftDrawerItem, null);
				(convertView as TextView).Text = this.context.GetString(Resource.String.Groups);
				convertView.Focusable = true;
				convertView.Clickable = false;
			} else if (position == Count - 1) {
				// Blank Space Title
				convertView = context.LayoutInflater.Inflate (Resource.Layout.LeftDrawerItem, null);
				(convertView as TextView).Text = string.Empty;
				convertView.Focusable = true;
				convertView.Clickable = false;
			} else if (position == Count - 2) {
				// Connect Title
				convertView = context.LayoutInflater.Inflate (Resource.Layout.LeftDrawerItem, null);
				(convertView as TextView).Text = "GARDELOR Connect";
			} else {
				// Group Title
				convertView = context.LayoutInflater.Inflate (Resource.Layout.LeftDrawerItemWithoutAnything, null);
				(convertView as TextView).Text = Groups.List[position-1].Name;
			}
			return convertView;
		}
	}

	public class RightDrawerAdapter : BaseAdapter<string>
	{
		readonly Activity Context;
		readonly string[] drawerItems;

		public RightDrawerAdapter (Activity context)
		{
			Context = context;

			drawerItems = new string[] { Context.GetString (Resource.String.Editgroup), 
				Context.GetString (Resource.String.Triggers)
			};
		}

		public override long GetItemId (int position)
		{
			return position;
		}

		public override string this [int position] {
			get { return drawerItems [position]; }
		}

		public override int Count {
			get {
				return this.drawerItems.Length;
			}
		}

		public override View GetView (int position, View convertView, ViewGroup parent)
		{
			// The inflated layout's root must be a TextView; otherwise the 'as' cast leaves v
			// null.
			var v = Context.LayoutInflater.Inflate (Resource.Layout.LeftDrawerItem, null) as TextView;
			v.Text = drawerItems [position];
			return v;
		}
	}
}
