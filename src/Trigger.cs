/*
 * Describes a switch to a target state at a time of day, repeated according to a Schedule.
 * Equality and ordering use only the hour and minute of Time, so its date and seconds never
 * matter. Equality additionally requires the two schedules to share at least one bit, while Never
 * marks a trigger invalid.
 */
using System;

namespace CyviRo
{
	public class Trigger : IEquatable<Trigger>, IComparable<Trigger>
	{
		public int Id { get; set; }
		public int TargetState { get; set; }
		public string GroupName { get; set; }
		public bool IsEnabled { get; set; }

		public DateTime Time { get; set; }
		public Schedule Schedule { get; set; }

		public Trigger ()
		{
		}

		/// <summary>
		/// Copies all six properties from the given trigger.
		/// </summary>
		public Trigger(Trigger trigger)
		{
			Id = trigger.Id;
			TargetState = trigger.TargetState;
			GroupName = trigger.GroupName;
			IsEnabled = trigger.IsEnabled;
			Time = trigger.Time;
			Schedule = trigger.Schedule;
		}

		public Trigger (int id, DateTime time, int state, bool enabled, Schedule schedule)
		{
			this.Id = id;
			this.Time = time;
			this.TargetState = state;
			this.IsEnabled = enabled;
			this.Schedule = schedule;
		}

		public bool Equals (Trigger that)
		{
			if (Time.Hour == that.Time.Hour) {
				if (Time.Minute == that.Time.Minute) {
					// Two triggers at the same hour and minute are equal only when their schedules
					// share a set bit; triggers with disjoint schedules at the same minute are not
					// equal.
					return (Schedule & that.Schedule) > 0;
				}
			}	

			return false;
		}

		/// <summary>
		/// Sorts by hour, then by minute, so 06:45 comes before 07:05.
		/// </summary>
		public int CompareTo (Trigger that)
		{
			if (Time.Hour > that.Time.Hour) {
				return 1;
			}

			if (Time.Hour < that.Time.Hour) {
				return -1;
			}

			if (Time.Minute > that.Time.Minute) {
				return 1;
			}

			if (Time.Minute < that.Time.Minute) {
				return -1;
			}

			return 0;
		}

		public bool IsValid ()
		{
			// Only a Never schedule makes a trigger invalid; the time and target state are not
			// checked.
			return Schedule != Schedule.Never;
		}

		public override string ToString ()
		{
			return string.Format ("[Trigger: Id={0}, TargetState={1}, GroupName={2}, IsEnabled={3}, Time={4}, Schedule={5}]", Id, TargetState, GroupName, IsEnabled, Time, Schedule);
		}
	}
}
