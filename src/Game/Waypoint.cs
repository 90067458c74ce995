/*
 * A navigation point on a grid with a facing direction, an optional room and two-way links to
 * other waypoints. Static helpers link waypoints from index pairs and find them by room, by
 * position or by distance. FindPathFromWaypointToRoom searches depth-first through the links. It
 * returns the neighbour of the starting waypoint to step to next, preferring the one whose search
 * reached the room in the fewest levels. Search progress is kept in static fields, so only one
 * search can run at a time.
 */
using System;
using System.Collections.Generic;

namespace Game {
	class Waypoint {
		public byte direction, room;
		public int x, z, index, chainLength;
		public List<Waypoint> links;
		/// <summary>
		/// These static fields hold search state shared across recursive calls, and each search
		/// resets them when it starts.
		/// </summary>
		private static int recursions = 0;
		private static double nearestDistance = double.MaxValue;
		private static Waypoint nearestWaypoint = null;
		private static List<int> checkedIndexes = null;

		public Waypoint(byte x, byte z) {
			Initialise(x, z, Direction.OMNI, Constant.ROOM_NONE);
		}
		public Waypoint(byte x, byte z, byte direction) {
			Initialise(x, z, direction, Constant.ROOM_NONE);
		}
		public Waypoint(byte x, byte z, byte direction, byte room) {
			Initialise(x, z, direction, room);
		}

		private void Initialise(byte x, byte z, byte direction, byte room) {
			this.x = x;
			this.z = z;
			this.direction = direction;
			this.room = room;
			// Every waypoint starts with an empty link list, so the finders and the search can
			// walk links without checking for null.
			links = new List<Waypoint>();
		}
		/// <summary>Links each pair of waypoints (indexes into waypoints) both ways; returns waypoints.</summary>
		public static Waypoint[] Link(Waypoint[] waypoints, byte[,] pairs) {
			// Each row of pairs holds two array indexes. A pair listed twice adds duplicate links.
			for (int i = 0; i < pairs.GetLength(0); i++) {
				waypoints[pairs[i, 0]].links.Add(waypoints[pairs[i, 1]]);
				waypoints[pairs[i, 1]].links.Add(waypoints[pairs[i, 0]]);
			}
			return waypoints;
		}
		/// <summary>
		/// Returns the first match in array order, or null if none is found.
		/// </summary>
		public static Waypoint FindWaypointForRoom(Waypoint[] waypoints, byte room) {
			foreach (Waypoint waypoint in waypoints) {
				if (waypoint != null && waypoint.room == room) {
					return waypoint;
				}
			}
			return null;
		}
		/// <summary>
		/// The test is strictly greater than afterX, so a waypoint at afterX itself is skipped.
		/// </summary>
		public static Waypoint FindWaypointForRoom(Waypoint[] waypoints, byte room, int afterX) {
			foreach (Waypoint waypoint in waypoints) {
				if (waypoint != null && waypoint.room == room && waypoint.x > afterX) {
					return waypoint;
				}
			}
			return null;
		}
		public static Waypoint FindWaypointAtPosition(Waypoint[] waypoints, int x, int z, byte direction) {
			foreach (Waypoint waypoint in waypoints) {
				if (waypoint != null && waypoint.x == x && waypoint.z == z) {
					// OMNI on either side matches any direction.
					if (waypoint.direction == direction || direction == Direction.OMNI || waypoint.direction == Direction.OMNI) {
						return waypoint;
					}
				}
			}
			return null;
		}
		public static Waypoint FindClosestWaypointToPosition(Waypoint[] waypoints, int x, int z) {
			nearestDistance = double.MaxValue;
			nearestWaypoint = null;
			foreach (Waypoint waypoint in waypoints) {
				if (waypoint != null) {
					// This is Euclidean distance. On a tie the earlier waypoint wins because the
					// comparison is strictly less than.
					double distance = Math.Sqrt((waypoint.x - x) * (waypoint.x - x) + (waypoint.z - z) * (waypoint.z - z));
					if (distance < nearestDistance) {
						nearestDistance = distance;
						nearestWaypoint = waypoint;
					}
				}
			}
			return nearestWaypoint;
		}
		/// <param name="currentWaypoint">The waypoint the follower is currently at</param>
		/// <returns>The nearest waypoint that leads to a room</returns>
		public static Waypoint FindPathFromWaypointToRoom(Waypoint currentWaypoint, byte room) {
			// The origin is passed as both the last and the current waypoint, which is how
			// FindRoomWaypoint recognises the top level.
			checkedIndexes = new List<int>();
			recursions = 0;
			return FindRoomWaypoint(currentWaypoint, currentWaypoint, room);
		}

		/// <param name="lastWaypoint">The preceding waypoint in the chain - prevents recursion loops</param>
		/// <param name="currentWaypoint">The current, inspected waypoint</param>
		/// <returns>An option that DOES lead to a room</returns>
		private static Waypoint FindRoomWaypoint(Waypoint lastWaypoint, Waypoint currentWaypoint, byte room) {
			recursions++;
			// Equals compares position, direction and room, so any waypoint matching all four
			// counts as the origin.
			bool isOrigin = lastWaypoint.Equals(currentWaypoint);
			// Visited waypoints are tracked by index, so the search relies on index values being
			// distinct.
			checkedIndexes.Add(currentWaypoint.index);
			foreach (Waypoint option in currentWaypoint.links) {
				if (isOrigin) {
					// At the top level, the counters restart for every first-step option, so each
					// option's chain is measured on its own.
					option.chainLength = 0;
					recursions = 0; // Hack: some links are multilayered
					checkedIndexes = new List<int>();
				}
				if (!option.Equals(lastWaypoint)) {
					// A neighbour already in the room is returned at once, ahead of any comparison
					// of chain lengths.
					if (option.room == room) {
						return option;
					} else if (!checkedIndexes.Contains(option.index) && FindRoomWaypoint(currentWaypoint, option, room) != null) {
						if (isOrigin) {
							// recursions now holds how deep this option's search went: if the
							// option's own neighbour is in the room, it gets chainLength 1.
							option.chainLength = recursions;
						} else {
							// Below the top level, the first branch that reaches the room is
							// returned, with no search for a shorter one.
							return option;
						}
					}
				}
			}
			// A dead end undoes its own increment, so only the levels on a successful path stay
			// counted.
			recursions--;
			if (isOrigin) {
				Waypoint shortestRoute = null;
				int shortest = int.MaxValue;
				foreach (Waypoint option in currentWaypoint.links) {
					// Options with chainLength 0 never reached the room and are skipped. On equal
					// lengths, the first option is kept.
					if (option.chainLength > 0 && option.chainLength < shortest) {
						shortest = option.chainLength;
						shortestRoute = option;
					}
				}
				return shortestRoute;
			}
			// Null tells the caller that this branch leads to no room.
			return null;
		}

		public override string ToString() {
			return "Waypoint(X: " + x + " Z: " + z + " direction: " + direction + " room: " + room + " links: " + links.Count;
		}
		public override bool Equals(object waypoint) {
			// The cast has no type check, so comparing with null or with anything that is not a
			// Waypoint throws.
			Waypoint otherWaypoint = (Waypoint)waypoint;
			return otherWaypoint.x == x && otherWaypoint.z == z && otherWaypoint.direction == direction && otherWaypoint.room == room;
		}
	}
}
