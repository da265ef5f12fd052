/*
 * Stores an integer grid point and compares it with, measures to and finds the direction of
 * another point.
 */
namespace FontCreator
{
	using System;

	public struct Coordinate
	{
		public int x;
		public int y;
		
		public Coordinate(int x, int y)
		{
			this.x = x;
			this.y = y;
		}

		public bool equals(Coordinate coord)
		{
			return x == coord.x && y == coord.y;
		}

		/// <summary>
		/// Integer division makes the test |deltaX| &gt;= |deltaY|, so ties go horizontal: from
		/// (5,5) to target (2,4), 3/1 = 3 and deltaX &gt; 0, giving 3.
		/// </summary>
		public sbyte directionTo(Coordinate target)
		{
			int deltaX = x - target.x;
			int deltaY = y - target.y;
			if (deltaX == 0 && deltaY == 0)
				return -1;
			else if (deltaY == 0 || Math.Abs(deltaX / deltaY) > 0)
			{
				if (deltaX > 0) return 3; else return 1;
			}
			else
			{
				if (deltaY > 0) return 0; else return 2;
			}
		}

		public ushort distanceTo(Coordinate coord)
		{
			return (ushort)(Math.Abs(x - coord.x) + Math.Abs(y - coord.y));
		}

		public String toString()
		{
			return ("(" + x + ", " + y + ")");
		}

		public Coordinate clone()
		{
			return new Coordinate(x, y);
		}

		public bool equals(Object o)
		{
			try
			{
				return ((Coordinate)o).x == x && ((Coordinate)o).y == y;
			}
			catch
			{
				return false;
			}
		}
	}
}
