/*
 * Builds a sample LRTestP1 and converts it with WSLocalRemote.Convert into LRTestP2. The target
 * has the same property names, but its nested members use LRTestS2 and a List where the source
 * uses LRTestS1 and an array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace TorsaRen.Framework.Distributed
{
    public static class WSLocalRemoteTest
    {
        public static LRTestP2 Test()
        {
            LRTestP1 from = new LRTestP1();
            from.P1 = 1234;
            from.P2 = new LRTestS1();
            from.P2.S1 = 2345;
            from.P2.S2 = "2345";
            // The array has two slots but only the first is filled; the second stays null.
            from.P3 = new LRTestS1[2];
            from.P3[0] = new LRTestS1();
            from.P3[0].S1 = 3456;
            from.P3[0].S2 = "3456";

            WSLocalRemote aa = new WSLocalRemote();
            return aa.Convert<LRTestP1, LRTestP2>(from);
        }
    }


    public class LRTestP1
    {
        public LRTestP1()
        {
        }

        public long P1
        {
            get;
            set;
        }

        public LRTestS1 P2
        {
            get;
            set;
        }

        public LRTestS1[] P3
        {
            get;
            set;
        }
    }

    public class LRTestP2
    {
        public LRTestP2()
        {
        }

        public long P1
        {
            get;
            set;
        }

        /// <summary>
        /// Same name as LRTestP1.P2 but typed LRTestS2.
        /// </summary>
        public LRTestS2 P2
        {
            get;
            set;
        }

        /// <summary>
        /// A list here, where LRTestP1.P3 is an array.
        /// </summary>
        public List<LRTestS2> P3
        {
            get;
            set;
        }
    }

    public class LRTestS1
    {
        public LRTestS1()
        {
        }

        public long S1
        {
            get;
            set;
        }

        public string S2
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Same members as LRTestS1 under a different type.
    /// </summary>
    public class LRTestS2
    {
        public LRTestS2()
        {
        }

        public long S1
        {
            get;
            set;
        }

        public string S2
        {
            get;
            set;
        }
    }


}
