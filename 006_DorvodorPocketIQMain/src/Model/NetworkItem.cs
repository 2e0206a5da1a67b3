/*
 * NetworkItem holds the display state of one network entry: its texts, signal strength, status
 * flags and an untyped Tag for caller data. NetworkItemComparer orders a list of these items. Null
 * items go last. Connected items come first, then preferred ones, then the rest with the strongest
 * signal first.
 */
using System.Collections.Generic;

namespace Dorvodor.PocketIQ.Main.Model
{
    public class NetworkItem
    {
        public string Text { get; set; }
        public string SubText { get; set; }
        public int SignalStrength { get; set; }
        public bool IsConnected { get; set; }
        public bool IsSecure { get; set; }
        public bool IsSelected { get; set; }
        public bool IsPreferred { get; set; }
        public object Tag { get; set; }

        public NetworkItem()
            : this(string.Empty)
        {
        }

        public NetworkItem(string text)
            : this(text, string.Empty)
        {
        }

        public NetworkItem(string text, string subText)
        {
            this.Text = text;
            this.SubText = subText;

            // A new item starts at -100. Under the comparer's strongest-first order, an item whose
            // strength is never set sorts with the weakest networks.
            this.SignalStrength = -100;
            this.IsConnected = false;
            this.IsSecure = false;
            this.IsSelected = false;
            this.IsPreferred = false;
        }
    }

    public class NetworkItemComparer : IComparer<NetworkItem>
    {
        /// <summary>
        /// Compares the two NetworkItems.  The sort order is connected,
        /// known/preferred, then signal strength.  Unknown networks and 
        /// networks that are not connected and are not preferred are
        /// grouped by signal strength regardless of whether they are
        /// secured or not.
        /// </summary>
        public int Compare(NetworkItem x, NetworkItem y)
        {
            // Null items sort after every non-null item, and two nulls count as equal.
            if (x == null)
            {
                if (y == null)
                {
                    return 0;
                }
                else
                {
                    return 1;
                }
            }
            else if (y == null)
            {
                return -1;
            }

            // Connected networks are always first.
            if (x.IsConnected)
            {
                // Two connected items are ordered strongest first. For example, x at -40 and y at
                // -70 fails the `<` test and returns -1, so x goes ahead of y.
                if (y.IsConnected)
                {
                    // Sort by signal strength
                    if (x.SignalStrength == y.SignalStrength)
                    {
                        return 0;
                    }
                    else if (x.SignalStrength < y.SignalStrength)
                    {
                        return 1;
                    }
                    else
                    {
                        return -1;
                    }
                }
                else
                {
                    return -1;
                }
            }
            else if (y.IsConnected)
            {
                return 1;
            }
            else if (x.IsPreferred)
            {
                // Two preferred, unconnected items count as equal, because signal strength is not
                // checked here. Their relative order is left to the sort algorithm.
                if (y.IsPreferred)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }
            else if (y.IsPreferred)
            {
                return 1;
            }

            // Sort by signal strength
            if (x.SignalStrength == y.SignalStrength)
            {
                // This applies to items that are neither connected nor preferred. A higher (less
                // negative) strength sorts earlier, so -55 comes before -80.
                return 0;
            }
            else if (x.SignalStrength < y.SignalStrength)
            {
                return 1;
            }
            else
            {
                return -1;
            }
        }
    }
}
