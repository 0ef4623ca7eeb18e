/*
 * Lists the seven weekdays, Sunday first, as toggleable cells over a Schedule flag set. GetView
 * shows each day's localized name and highlights it when its flag is set. Tapping a cell flips
 * that flag and redraws the list. Because recycled views are reused for different positions,
 * viewDict maps each view's generated id to the position it last showed. The click handler reads
 * that map instead of capturing a position. Read Schedule afterwards to get the selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Java.Lang;

namespace CyviRo.Android
{
    public class DayPickerAdapter : BaseAdapter<Schedule>
    {
        private readonly Schedule[] dayList;
        public Schedule Schedule { get; set; }
        /// <summary>
        /// Maps each cell view's generated id to the position it currently displays.
        /// </summary>
        private Dictionary<int, int> viewDict;

        public DayPickerAdapter(Schedule sc)
        {
            dayList = new Schedule[] {Schedule.Sun, Schedule.Mon, Schedule.Tue, Schedule.Wed, Schedule.Thu, Schedule.Fri, Schedule.Sat };
            this.Schedule = sc;
            viewDict = new Dictionary<int, int>();
        }

        private int getDayStringResource(Schedule day)
        {
            switch (day)
            {
                case Schedule.Sun:
                    return Resource.String.sunday;
                case Schedule.Mon:
                    return Resource.String.monday;
                case Schedule.Tue:
                    return Resource.String.tuesday;
                case Schedule.Wed:
                    return Resource.String.wednesday;
                case Schedule.Thu:
                    return Resource.String.thursday;
                case Schedule.Fri:
                    return Resource.String.friday;
                case Schedule.Sat:
                    return Resource.String.saturday;
                default:
                    // Only the seven single-day values have names; a combined or empty Schedule
                    // value throws.
                    throw new System.ArgumentOutOfRangeException();
            }
        }

        public override long GetItemId(int position)
        {
            // Every item reports id 0.
            return 0;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {

            if (convertView == null)
            {
                convertView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.dayPickerAdapter, parent, false);
                // A fresh unique id per inflated cell keeps each view's entry in viewDict
                // distinct.
                convertView.Id = View.GenerateViewId();

                convertView.Click += delegate {
                    // Uses the position the view shows now, not the one it was created for.
                    var day = dayList[viewDict[convertView.Id]];
                    if (Schedule.HasFlag(day))
                    {
                        // Example: with Mon and Wed set, tapping Wed clears its bit and leaves
                        // Mon; tapping Fri instead adds it.
                        Schedule = Schedule & ~day;
                    }
                    else
                    {
                        Schedule = Schedule | day;
                    }
                    // Rebinds every visible cell so the highlights match the new Schedule.
                    this.NotifyDataSetChanged();
                };
            }

            // A recycled view's entry is overwritten with its new position.
            if (!viewDict.ContainsKey(convertView.Id))
            {
                viewDict.Add(convertView.Id, position);
            } else
            {
                viewDict[convertView.Id] = position;
            }
            
            // The theme-aware GetColor overload exists from API 23 (M); older versions use the
            // overload without a theme.
            Color color = Build.VERSION.SdkInt >= BuildVersionCodes.M ? parent.Context.Resources.GetColor(Resource.Color.selected_dayschedule, parent.Context.Theme) : parent.Context.Resources.GetColor(Resource.Color.selected_dayschedule);
            convertView.FindViewById<TextView>(Resource.Id.day_text).SetText(this.getDayStringResource(this[position]));
            convertView.SetBackgroundColor(Schedule.HasFlag(dayList[position]) ? color : Color.Transparent);
            return convertView;
        }

        public override int Count
        {
            get
            {
                return dayList.Count();
            }
        }

        public override Schedule this[int index]
        {
            get { return dayList[index]; }
        }
    }
}
