/*
 * Models grid points with position, facing direction, room and links to neighbours, and searches
 * arrays or link graphs of them. Direction 8 acts as a wildcard in position lookup, and room 255
 * is given when no room is supplied. Path search recurses depth-first through links and returns
 * the first step toward a room. It uses static state (a visited list and a depth counter), so
 * searches must not overlap.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Game
{
    class Waypoint
    {
        public byte direction;

        public byte room;

        public int x, z;
        /// <summary>
        /// Set outside this class. Path search records it to skip visited waypoints, so equal
        /// values count as one waypoint.
        /// </summary>
        public int index;

        /// <summary>
        /// Written by path search on the start's neighbours: the hops from that neighbour to the
        /// room, or zero when none was found.
        /// </summary>
        public int chainLength = 0;

        public List<Waypoint> links;

        public Waypoint(byte x, byte z)
        {
            Initialise(x, z, 8, 255);
        }

        public Waypoint(byte x, byte z, byte direction)
        {
            Initialise(x, z, direction, 255);
        }

        public Waypoint(byte x, byte z, byte direction, byte room)
        {
            Initialise(x, z, direction, room);
        }

        void Initialise(byte x, byte z, byte direction, byte room)
        {
            this.x = x; this.z = z;
            this.direction = direction;
            this.room = room;

            links = new List<Waypoint>();
        }

        public static Waypoint FindWaypointForRoom(Waypoint[] waypoints, byte room)
        {
            foreach (Waypoint w in waypoints)
            {
                if (w != null)
                {
                    if (w.room == room)
                    {
                        return w;
                    }
                }
            }

            return null;
        }

        public static Waypoint FindWaypointForRoom(Waypoint[] waypoints, byte room, int afterX)
        {
            foreach (Waypoint w in waypoints)
            {
                if (w != null)
                {
                    if (w.room == room)
                    {
                        if (w.x > afterX)
                        {
                            return w;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Needs an exact x and z, and direction 8 is a wildcard on either side. For example, a
        /// query for (3, 4, direction 2) accepts a waypoint at (3, 4) stored with direction 8.
        /// </summary>
        public static Waypoint FindWaypointAtPosition(Waypoint[] waypoints, int x, int z, byte direction)
        {
            foreach (Waypoint w in waypoints)
            {
                if (w != null)
                {
                    if (w.x == x && w.z == z)
                    {
                        if (w.direction == direction || direction == 8)
                        {
                            return w;
                        }
                        else if (w.direction == 8)
                        {
                            return w;
                        }
                    }
                }
            }

            return null;
        }

        private static int recursions = 0;

        /// <summary>
        /// Clears the shared state, then passes the start as both the previous and the current
        /// waypoint, which marks the top-level call.
        /// </summary>
        public static Waypoint FindPathFromWaypointToRoom(Waypoint currentWaypoint, byte room)
        {
            checkedIndexes = new List<int>();

            recursions = 0;

            return FindRoomWaypoint(currentWaypoint, currentWaypoint, room);
        }

        /// <summary>
        /// Depth-first search. At the top level it returns the start's neighbour to step to; deeper
        /// calls return non-null when the room is reachable.
        /// </summary>
        private static Waypoint FindRoomWaypoint(Waypoint lastWaypoint, Waypoint currentWaypoint, byte room)
        {
            recursions++;

            bool first = lastWaypoint.Equals(currentWaypoint);

            checkedIndexes.Add(currentWaypoint.index);

            foreach (Waypoint w in currentWaypoint.links)
            {
                // Each top-level neighbour gets a fresh visited list and counter, so its
                // chainLength is measured on its own.
                if (first)
                {
                    w.chainLength = 0;

                    recursions = 0;

                    checkedIndexes = new List<int>();
                }

                if (!w.Equals(lastWaypoint))
                {
                    // A neighbour inside the room ends the search at once, even at the top level.
                    if (w.room == room)
                    {
                        return w;
                    }

                    if (!checkedIndexes.Contains(w.index))
                    {
                        Waypoint wr = FindRoomWaypoint(currentWaypoint, w, room);

                        if (wr != null)
                        {
                            if (first)
                            {
                                w.chainLength = recursions;
                            }
                            else
                            {
                                return w;
                            }
                        }
                    }
                }
            }

            // Only failing calls undo their increment, so after a success the counter counts the
            // calls along the found chain. A neighbour linked straight to a room waypoint gets 1,
            // and one hop further gets 2.
            recursions--;

            if (first)
            {
                // Picks the smallest positive chainLength, taking the first in link order on ties;
                // null when no neighbour reaches the room.
                Waypoint shortest = null;
                int shortestAmount = int.MaxValue;

                foreach (Waypoint w in currentWaypoint.links)
                {
                    if (w.chainLength > 0 && w.chainLength < shortestAmount)
                    {
                        shortestAmount = w.chainLength;

                        shortest = w;
                    }
                }

                return shortest;
            }

            return null;
        }

        public static Waypoint FindClosestWaypointToPosition(Waypoint[] waypoints, int x, int z)
        {
            // Strict less-than keeps the earliest waypoint among equal distances.
            nearestDistance = Double.MaxValue;
            nearestWaypoint = null;

            foreach (Waypoint w in waypoints)
            {
                if (w != null)
                {
                    double distance = Math.Sqrt((w.x - x) * (w.x - x) + (w.z - z) * (w.z - z));

                    if (distance < nearestDistance)
                    {
                        nearestDistance = distance;

                        nearestWaypoint = w;
                    }
                }
            }

            return nearestWaypoint;
        }

        public override string ToString()
        {
            return "Waypoint(X: " + x + " Z: " + z + " direction: " + direction + " room: " + room + " links: " + links.Count;
        }

        public override bool Equals(object waypoint)
        {
            // Compares position, direction and room only; links and index are ignored.
            Waypoint waypointB = (Waypoint)waypoint;

            return (waypointB.x == x && waypointB.z == z && waypointB.direction == direction && waypointB.room == room);
        }

        private static double nearestDistance = Double.MaxValue;
        private static Waypoint nearestWaypoint = null;
        private static List<int> checkedIndexes;
    }
}
