/*
 * Exercises the item collections of three list controls: a datapoint list searched by Tag and
 * reordered by removing and reinserting an item, a menu list filled with AddRange and trimmed by
 * RemoveAt, and a network list whose selection is set by item. Each test builds its list in a
 * using block so the control is disposed. Each runs in the RootWorkItem collection it shares with
 * the other UI tests.
 */
using System.Linq;
using Dorvodor.PocketIQ.Controls;
using Xunit;

namespace Dorvodor.PocketIQ.Tests
{
    [Collection("RootWorkItem")]
    public class ListItemCollectionTests
    {
        // Live data and playback find a row by its datapoint and move it (starred or graphed rows
        // go to the top, and back to where they were).
        [Fact]
        public void DatapointRowsAreFoundAndMoved()
        {
            using (var list = new PocketDatapointList())
            {
                foreach (string name in new[] { "Speed", "Rpm", "Load" })
                {
                    // Add(string) returns the new item, so its Tag can be set in the same
                    // statement; the Tags are the lowercase names "speed", "rpm" and "load".
                    list.Items.Add(name).Tag = name.ToLower();
                }

                // The lookup by Tag finds the third item added, so its Index is 2.
                PocketDatapointListItem load = list.Items.FirstOrDefault(i => (string)i.Tag == "load");
                Assert.Equal(2, load.Index);
                // A Tag that no item carries gives null rather than an exception.
                Assert.Null(list.Items.FirstOrDefault(i => (string)i.Tag == "temp"));

                // Remove reports true for an item that is present, and Contains is false for it
                // afterwards.
                Assert.True(list.Items.Remove(load));
                Assert.False(list.Items.Contains(load));
                // Inserting at 0 pushes the other two down, so the order becomes Load, Speed, Rpm
                // and load's Index follows its new place.
                list.Items.Insert(0, load);
                Assert.Equal(new[] { "Load", "Speed", "Rpm" }, list.Items.Select((PocketDatapointListItem i) => i.Text));
                Assert.Equal(0, load.Index);
                Assert.Same(load, list.Items[0]);

                list.Items.Remove(load);
                // After the removal two items remain, so index 2 puts load at the end and restores
                // the first order.
                list.Items.Insert(2, load);
                Assert.Equal(2, list.Items.IndexOf(load));
                // An item that was never added makes Remove return false instead of throwing.
                Assert.False(list.Items.Remove(new PocketDatapointListItem("Other")));
            }
        }

        // Menu lists are filled with AddRange and rows are shown or taken away as options change.
        [Fact]
        public void MenuRowsAreAddedInsertedAndRemoved()
        {
            using (var list = new PocketList())
            {
                var scan = new PocketListItem("Scan");
                var files = new PocketListItem("Files");
                var record = new PocketListItem("Record");
                list.Items.AddRange(new[] { scan, files });
                // A null array makes AddRange throw ArgumentNullException, and the two items added
                // before it stay.
                Assert.Throws<System.ArgumentNullException>(() => list.Items.AddRange(null));

                // Inserting at 0 moves scan from index 0 to index 1.
                list.Items.Insert(0, record);
                Assert.True(list.Items.Contains(record));
                Assert.Equal(1, scan.Index);

                // Removing index 1 takes scan out and leaves record and files; scan's Index
                // becomes -1 once it is in no list.
                list.Items.RemoveAt(1);
                Assert.False(list.Items.Contains(scan));
                Assert.Same(files, list.Items[1]);
                Assert.Equal(-1, scan.Index);
                Assert.Equal(2, list.Items.Count);
            }
        }

        // The wireless screen adds a row per network and selects the connected one by reference.
        [Fact]
        public void NetworkRowIsSelectedByReference()
        {
            using (var list = new PocketNetworkList())
            {
                PocketNetworkListItem home = list.Items.Add("Home");
                var shop = new PocketNetworkListItem("Shop") { IsConnected = true };
                list.Items.Add(shop);
                // Adding rows selects none of them, not even the connected one.
                Assert.Null(list.SelectedItem);

                // Setting a row that is in the list selects its position, index 1 for the second
                // row.
                list.SelectedItem = shop;
                Assert.Equal(1, list.SelectedIndex);
                Assert.Same(shop, list.SelectedItem);

                // Neither a new item with the same text nor null changes the selection, so shop
                // stays selected.
                list.SelectedItem = new PocketNetworkListItem("Shop");
                list.SelectedItem = null;
                Assert.Same(shop, list.SelectedItem);
                // Neither assignment added a row: the list still holds the same two rows in order.
                Assert.Equal(new[] { home, shop }, list.Items.ToArray<PocketNetworkListItem>());
            }
        }
    }
}
