namespace Soltetia.BELVERIX.DorreRo.Models
{
    /// <summary>
    /// The passenger of a bag, as BagWithDetailsDto carries it; MapperProfile flattens it into
    /// the bag.
    /// </summary>
    public class PaxSummaryDto
    {
        public string Name { get; set; }
        public string BaggageClass { get; set; }
        public string Destination { get; set; }
        public int? SeqNr { get; set; }
    }
}
