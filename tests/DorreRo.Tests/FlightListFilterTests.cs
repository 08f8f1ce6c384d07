using System.Collections.ObjectModel;
using System.Linq;
using Soltetia.BELVERIX.DorreRo.Models;
using Soltetia.BELVERIX.MessageHandler;
using Xunit;

namespace DorreRo.Tests
{
    public class FlightListFilterTests
    {
        static BELVERIXFlightData Flight(string nr) => new BELVERIXFlightData { Flight = nr };

        [Fact]
        public void ViewFollowsFilterSortAndSourceChanges()
        {
            var source = new ObservableCollection<BELVERIXFlightData> { Flight("KL1002"), Flight("BA200"), Flight("KL1001") };
            var view = new CollectionViewSource<BELVERIXFlightData>(source, f => f.Flight.StartsWith("KL"),
                new SortDescription<BELVERIXFlightData>(f => f.Flight));
            Assert.Equal(new[] { "KL1001", "KL1002" }, view.View.Select(f => f.Flight));

            source.Add(Flight("KL1000"));
            source.Add(Flight("AF300"));
            Assert.Equal(new[] { "KL1000", "KL1001", "KL1002" }, view.View.Select(f => f.Flight));

            source.RemoveAt(0);
            view.Filter = f => true;
            Assert.Equal(new[] { "AF300", "BA200", "KL1000", "KL1001" }, view.View.Select(f => f.Flight));

            view.SortDescriptions.Clear();
            view.SortDescriptions.Add(new SortDescription<BELVERIXFlightData>(f => f.Flight, SortOrder.Descending));
            Assert.Equal("KL1001", view.View.First().Flight);

            view.SetFilterAndSort(f => f.Flight.StartsWith("KL"), new SortDescription<BELVERIXFlightData>(f => f.Flight));
            Assert.Equal(new[] { "KL1000", "KL1001" }, view.View.Select(f => f.Flight));
            source[1].Flight = "BA999";
            view.SortDescriptions.Add(new SortDescription<BELVERIXFlightData>(f => f.Flight));
            Assert.Equal(new[] { "KL1000" }, view.View.Select(f => f.Flight));
            view.Source = null;
            Assert.Empty(view.View);

            var unsorted = new CollectionViewSource<BELVERIXFlightData>(new ObservableCollection<BELVERIXFlightData> { Flight("C"), Flight("D"), Flight("B"), Flight("A") });
            unsorted.SortDescriptions.Add(new SortDescription<BELVERIXFlightData>(f => f.Flight));
            Assert.Equal(new[] { "A", "B", "C", "D" }, unsorted.View.Select(f => f.Flight));
        }
    }
}
