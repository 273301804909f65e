/*
 * Three parallel static tables of vendor IDs, product IDs and numbers, matched by index.
 */
using System;
using System.Windows.Forms;


namespace MainPage
{
    class ShareCode
    {
        public ShareCode()
        {
        }

        internal static String[] VIDAry = { "12cf", "0c45" };
        internal static String[] PIDAry = { "0219", "7500" };
        internal static int[] SNAry = {1,8194};
       
    }
}
