/*
 * Orders RA88_NOAA items by Index from highest to lowest through a nested comparer, for sort calls
 * that take an IComparer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ZentaRo.Model.Spec;

namespace ZentaRo.Utils;

public class SortUtil
{
    public class NoaaIndexDescendingComparer : IComparer<RA88_NOAA>
    {
        public int Compare(RA88_NOAA x, RA88_NOAA y)
        {
            // Two nulls are equal and a null sorts before any item; Index 5 against 3 gives -1, so
            // 5 comes first.
            if ((x != null) && (y != null))
            {
                if (x.Index == y.Index)
                {
                    return 0;
                }

                if (x.Index > y.Index)
                {
                    return -1;
                }

                return 1;
            }

            if ((x == null) && (y != null))
            {
                return -1;
            }

            if ((x != null) && (y == null))
            {
                return 1;
            }

            return 0;
        }
    }
}
