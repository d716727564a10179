using GvLoader;
using Xunit;

namespace Tests
{
    public class GvLoaderTests
    {
        [Fact]
        public void Card_strings_are_fixed_slots_cut_at_the_first_nul()
        {
            var Info = new GVDISP_VGA_INFO();
            Info.alloc();
            Info.nNumCards = 2;
            "Card A\0junk".CopyTo(0, Info.szDevDescs, 0, 11);
            new string('B', 64).CopyTo(0, Info.szDevDescs, 64, 64);
            "Left\0".CopyTo(0, Info.szDevDescs, 128, 5);
            Assert.Equal(new[] { "Card A", new string('B', 64) }, Info.sDevDescs);
            Assert.Equal(new[] { "", "" }, Info.sDrvVersions);
            Info.nNumCards = 0;
            Assert.Empty(Info.sDrvDates);
        }
    }
}
