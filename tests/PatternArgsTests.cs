/*
 * Checks that CulturesHelper fills the combo labels with accented Spanish words for es-ES and sets
 * the output to null for a culture it does not know.
 */
using Pattern_Args_Usercontrol.Languages;
using Xunit;

namespace Tests
{
    public class PatternArgsTests
    {
        [Fact]
        public void CulturesHelper_gives_labels_for_a_known_culture_and_null_for_an_unknown_one()
        {
            ArgsComboString text;
            CulturesHelper.GetText("es-ES", out text);
            Assert.Equal("Mínimo", text.Minimum);
            Assert.Equal("Máximo", text.Maximum);
            CulturesHelper.GetText("xx-XX", out text);
            Assert.Null(text);
        }
    }
}
