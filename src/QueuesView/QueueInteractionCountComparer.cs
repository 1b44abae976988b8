/*
 * Sorts watched statistics by value: anything that is not a WatchedStatistic, null included, sorts
 * before every statistic, statistics sort by descending CurrentNormalizedValue, and equal values
 * fall back to ascending DisplayString.
 */
using System;
using System.Collections;
using PELMEDEX.Statistics.UI.DataModel;

namespace PELMEDEX.Supervisor.SystemStats.Module.QueuesView
{
    public class QueueInteractionCountComparer : IComparer
    {
        #region IComparer Members

        public int Compare(object x, object y)
        {
            WatchedStatistic xAsStat = x as WatchedStatistic;
            WatchedStatistic yAsStat = y as WatchedStatistic;

            if (xAsStat == null)
            {
                if (yAsStat == null)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }
            else
            {
                if (yAsStat == null)
                {
                    return 1;
                }
                else
                {
                    // The operands are swapped to sort descending: for x at 5 and y at 3,
                    // 3.CompareTo(5) is negative, so x comes first.
                    int ret = yAsStat.CurrentNormalizedValue.CompareTo(xAsStat.CurrentNormalizedValue);
                    if (ret == 0)
                    {
                        ret = xAsStat.DisplayString.CompareTo(yAsStat.DisplayString);
                    }

                    return ret;
                }
            }
        }

        #endregion
    }
}
