/*
 * Checks the device bookkeeping kept by the Test folder's managers and the GetOrAdd dictionary
 * helpers: TaihoDeviceManager's Devices dictionary and the change events it raises on arrival and
 * removal, MockDeviceManager's starting devices and its CurrentDevice notification, and how
 * GetOrAdd treats default values. Each test builds its own manager or dictionary, so the tests
 * share no state and need no folders.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using Calbelia.Collections.Generic;
using FenleRix.Test;
using Xunit;

namespace FenleRix.Tests
{
    /// <summary>The Test folder's device tracking, as TestWindow's hook drives it.</summary>
    public class DeviceTrackingTests
    {
        [Fact]
        public void ArrivalAddsADeviceOnceAndRemovalRemovesIt()
        {
            var manager = new TaihoDeviceManager();
            // Devices is cast to INotifyCollectionChanged and every event is recorded, so the
            // counts below can prove that repeated arrivals and removals raise nothing.
            var changes = new List<NotifyCollectionChangedEventArgs>();
            ((INotifyCollectionChanged)manager.Devices).CollectionChanged += (sender, e) => changes.Add(e);

            // The arrivals are wrapped in an enumeration begin and end, as during a full
            // enumeration pass.
            manager.OnEnumerateDevicesBegin();
            manager.OnDeviceArrival(0x4032);
            var first = manager.Devices[0x4032];
            // A second arrival of the same id is expected to keep the first instance and raise no
            // second Add.
            manager.OnDeviceArrival(0x4032);
            manager.OnEnumerateDevicesEnd();

            Assert.Same(first, manager.Devices.Single().Value);
            var added = Assert.Single(changes);
            Assert.Equal(NotifyCollectionChangedAction.Add, added.Action);
            // The event item is the whole dictionary entry, a pair of the id and the device
            // object.
            Assert.Equal(new KeyValuePair<ushort, IDevice>(0x4032, first), added.NewItems[0]);

            // The second removal of an id that is already gone must raise nothing, so the total
            // stays at two events.
            manager.OnDeviceRemoval(0x4032);
            manager.OnDeviceRemoval(0x4032);

            Assert.Empty(manager.Devices);
            Assert.Equal(2, changes.Count);
            Assert.Equal(NotifyCollectionChangedAction.Remove, changes[1].Action);
            Assert.Equal(new KeyValuePair<ushort, IDevice>(0x4032, first), changes[1].OldItems[0]);
        }

        [Fact]
        public void MockManagerStartsWithItsDevicesAndAnnouncesTheCurrentOne()
        {
            var manager = new MockDeviceManager();
            // The mock holds three devices in this key order, and the first of them is current
            // from the start.
            Assert.Equal(new ushort[] { 0x4024, 0x4102, 0x1017 }, manager.Devices.Keys.ToArray());
            Assert.Equal(0x4024, manager.CurrentDevice.Id);

            var announced = new List<string>();
            manager.PropertyChanged += (sender, e) => announced.Add(e.PropertyName);
            manager.CurrentDevice = manager.Devices[0x1017];

            Assert.Equal(new[] { "CurrentDevice" }, announced);
            Assert.Equal(0x1017, manager.CurrentDevice.Id);
        }

        [Fact]
        public void GetOrAddReturnsButNeverStoresADefaultValue()
        {
            var counts = new Dictionary<string, int>();
            bool added;
            // For an int, 0 is the default value, so it is returned but not stored and added comes
            // back false.
            Assert.Equal(0, counts.GetOrAdd("a", 0, out added));
            Assert.False(added);
            Assert.Empty(counts);
            // 5 is stored on this call, so the later call with 9 returns the stored 5 instead.
            Assert.Equal(5, counts.GetOrAdd("a", 5));
            Assert.Equal(5, counts.GetOrAdd("a", 9));

            var names = new Dictionary<int, string>();
            var calls = 0;
            // The factory returns null on its first call and "name" plus the key after that: null
            // is returned but not stored, the second call stores "name1", and the third finds it
            // without calling the factory, which leaves calls at 2.
            System.Func<int, string> factory = key => ++calls == 1 ? null : "name" + key;
            Assert.Null(names.GetOrAdd(1, factory));
            Assert.Empty(names);
            Assert.Equal("name1", names.GetOrAdd(1, factory, out added));
            Assert.True(added);
            Assert.Equal("name1", names.GetOrAdd(1, factory));
            Assert.Equal(2, calls);
        }
    }
}
