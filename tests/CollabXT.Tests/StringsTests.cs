/*
 * Checks that a Strings property returns its text from the embedded resource.
 */
using CollabXTStrings;
using Xunit;

namespace CollabXT.Tests
{
    public class StringsTests
    {
        [Fact]
        public void PropertyReturnsItsTextFromTheEmbeddedResource()
        {
            Assert.Equal("The activity “{0}” was not found.", Strings.ErrorActivityNotFound);
        }
    }
}
