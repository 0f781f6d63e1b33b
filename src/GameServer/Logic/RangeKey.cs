/*
 * Key for a closed short range [Left, Right] in which any two overlapping ranges compare equal.
 * For example, comparing the point key (5,5) with (3,8) returns 0.
 */
using System;
using System.Collections.Generic;

namespace GameServer.Logic
{
    class RangeKey : IComparable<RangeKey>,IEqualityComparer<RangeKey>
    {
        private short Left;
        private short Right;
        public RangeKey(short left, short right)
        {
            Left = left;
            Right = right;
        }

        public int CompareTo(RangeKey obj)
        {
            if (this.Right < obj.Left)
            {
                return -1;
            }
            else if (this.Left > obj.Right)
            {
                return 1;
            }
            
            return 0;
        }


        public bool Equals(RangeKey x, RangeKey y)
        {
            return x.CompareTo(y) == 0;
        }

        /// <summary>
        /// The constant hash puts every key in one bucket, which keeps hashing consistent with the
        /// overlap-based Equals.
        /// </summary>
        public int GetHashCode(RangeKey obj)
        {
            return 0;
        }
    }
}
