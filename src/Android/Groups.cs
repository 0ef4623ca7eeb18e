/*
 * Holds an in-memory registry of device groups in one static list, with totals and lookup by name.
 * Lookup returns an empty Group instead of null, and a name missing from the list is also removed
 * from the database.
 */
using System;
using System.Collections.Generic;

namespace CyviRo.Android
{
	public static class Groups
	{
		public static List<Group> List = new List<Group>();
		public static int TotalPeripherals
		{
			get
			{
				int totalPeripherals = 0;
				foreach (Group group in List)
				{
					// Sums Count over all groups; an empty list gives 0.
					totalPeripherals += group.Count;
				}
				return totalPeripherals;
			}
		}

		public static int TotalGroups
		{
			get
			{
				return List.Count;
			}
		}

		public static void Add(Group group)
		{
			List.Add(group);
		}

		public static void Delete(Group group)
		{
			List.Remove(group);
		}

		public static Group GetGroupByName(string name)
		{
			// A null name or the sentinel No Groups Added gives a new empty Group. The first group
			// with that name wins. A name not found in List is deleted from RiseDB if stored
			// there, then an empty Group is returned.
			if(name != null)
			{
				if(name.Equals("No Groups Added"))
				{
					return new Group();
				}
				foreach (var group in List)
				{
					if (group.Name != null)
					{
						if(group.Name.Equals(name))
						{
							return group;
						}
					}

				}
				if (RiseDB.GroupExists(name))
				{
					RiseDB.DeleteGroupFromTable(name);
				}
			}
			return new Group();
		}

		public static Group GetGroupByNameOrNull(string name)
		{
			var group = GetGroupByName(name);
			// A null Name marks the empty Group that GetGroupByName returns when nothing matches.
			if (group.Name == null)
				return null;
			return group;
		}
	}

}
