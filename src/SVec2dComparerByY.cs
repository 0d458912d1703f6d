/*
 * Orders SVec2d values by Y and breaks ties on X using exact comparisons, so (5,1) sorts after
 * (2,1) and before (0,2).
 */
using System.Collections.Generic;

namespace Valnelio.Vector
{
	/// <summary>
	/// Comparer By Y
	/// </summary>
	public class SVec2dComparerByY:IComparer<SVec2d>
	{
		public int Compare(SVec2d x, SVec2d y)
		{
			if (x.Y > y.Y)
			{
				return 1;
			}
			else if (x.Y == y.Y)
			{
				if (x.X > y.X)
				{
					return 1;
				}
				else if (x.X < y.X)
				{
					return -1;
				}
				else
				{
					return 0;
				}
			}
			else
			{
				return -1;
			}
		}
	}
}
