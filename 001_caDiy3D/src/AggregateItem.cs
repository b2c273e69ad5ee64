/*
 * Plain property bag for one row: an Aggregated flag, text, Tickness, Width and Length strings, an
 * integer count, price text and integer price, and a comment.
 */
using System;

namespace caDiy3D
{
    public class AggregateItem
    {
        public bool Aggregated { get; set; }
        public string Text { get; set; }
        public string Tickness { get; set; }
        public string Width { get; set; }
        public string Length { get; set; }
        public Int32 Num { get; set; }
        public string UnitPrice { get; set; }
        public string PriceText { get; set; }
        public Int32 Price { get; set; }
        public string Comment { get; set; }
    }
}
