/*
 * Sorts watched statistics by ascending DisplayString, placing anything that is not a
 * WatchedStatistic, null included, before every statistic; two such items compare equal.
 */
using System;
using System.Collections;
using PELMEDEX.Statistics.UI.DataModel;


namespace PELMEDEX.Supervisor.SystemStats.Module.QueuesView
{
    internal class QueueInteractionNameComparer : IComparer
    {
        #region IComparer Members

        public int Compare(object x, object y)
        {
            WatchedStatistic xAsStat = x as WatchedStatistic;
            WatchedStatistic yAsStat = y as WatchedStatistic;

            if( xAsStat == null )
            {
                if( yAsStat == null )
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
                if( yAsStat == null )
                {
                    return 1;
                }
                else
                {
                    // This is the same ordering the count comparer uses to break ties, so both
                    // comparers order equal-value items alike.
                    return xAsStat.DisplayString.CompareTo( yAsStat.DisplayString );
                }
            }
        }

        #endregion
    }
}
