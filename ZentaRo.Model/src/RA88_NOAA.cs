/*
 * Pairs an integer index with one decimal frequency value.
 */
using System;
using ZentaRo.Model.Attribute;
using ZentaRo.Model.Common;

namespace ZentaRo.Model.Spec
{
    public class RA88_NOAA
    {
        public int Index;
        public Decimal Fre;
    }
}
