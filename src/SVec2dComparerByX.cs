/*
 * Orders SVec2d values by X and breaks ties on Y using exact comparisons, so (1,5) sorts after
 * (1,2) and before (2,0).
 */
using System.Collections.Generic;

namespace Valnelio.Vector
{
	/// <summary>
	/// Comparer By X
	/// </summary>
	public class SVec2dComparerByX:IComparer<SVec2d>
	{
		public int Compare(SVec2d x, SVec2d y)
		{
			if (x.X > y.X)
			{
				return 1;
			}
			else if (x.X == y.X)
			{
				if (x.Y > y.Y)
				{
					return 1;
				}
				else if (x.Y < y.Y)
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
