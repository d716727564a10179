/*
 * Tests how the RGB value type packs its colour and how the two collections compare entries.
 * RGBValCollection matches by colour value, while RGBDevCollection matches by reference, as the
 * stub Dev with identical members shows.
 */
using RGBFI;
using Xunit;

namespace Tests
{
    public class RGBFITests
    {
        [Fact]
        public void SetRGB_keeps_the_low_24_bits_and_packs_back()
        {
            var v = new RGBVal(0, 0, 0);
            // For 0x12AABBCC the top byte 0x12 is dropped, leaving R 0xAA, G 0xBB and B 0xCC,
            // which pack back to 0xAABBCC.
            v.SetRGB(0x12AABBCC);
            Assert.Equal((byte)0xAA, v.R);
            Assert.Equal((byte)0xBB, v.G);
            Assert.Equal((byte)0xCC, v.B);
            Assert.Equal(0xAABBCCu, v.RGBtoUInt32());
        }

        [Fact]
        public void RGBValCollection_matches_by_value_and_removes_the_first_match_only()
        {
            var c = new RGBValCollection();
            var first = new RGBVal(1, 2, 3);
            var second = new RGBVal(1, 2, 3);
            c.Add(first);
            c.Add(new RGBVal(9, 9, 9));
            c.Add(second);
            Assert.True(c.Contains(new RGBVal(1, 2, 3)));
            Assert.False(c.Contains(new RGBVal(3, 2, 1)));
            Assert.True(c.Remove(new RGBVal(1, 2, 3)));
            Assert.Equal(2, c.Count);
            // Remove took out first at index 0, so the 9,9,9 entry moved to index 0 and second,
            // equal in value, stays at 1.
            Assert.Same(second, c[1]);
            Assert.False(c.Remove(new RGBVal(7, 7, 7)));
        }

        /// <summary>
        /// Minimal IRGBDev whose members return fixed values, so any two instances differ only by
        /// reference.
        /// </summary>
        class Dev : IRGBDev
        {
            public int DevId => 0;
            public string DeviceName => "";
            public string sInfo { get; set; }
            public IRGBValCollection RGBs { get; set; }
            public void QueryInfo(int Option) { }
            public int SetAllLedColor(uint rgb_val) => 0;
            public int Apply(int Option) => 0;
        }

        [Fact]
        public void RGBDevCollection_finds_and_removes_the_device_it_holds()
        {
            var c = new RGBDevCollection();
            var a = new Dev();
            var b = new Dev();
            c.Add(a);
            c.Add(b);
            Assert.True(c.Contains(a));
            Assert.False(c.Contains(new Dev()));
            Assert.True(c.Remove(a));
            Assert.False(c.Contains(a));
            Assert.Equal(1, c.Count);
            Assert.Same(b, c[0]);
            Assert.False(c.Remove(a));
        }
    }
}
