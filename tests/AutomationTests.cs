/*
 * Checks that UriHelper percent-encodes space, slash and question mark as %20, %2F and %3F, and
 * decodes them back.
 */
using Lordenex.DocumentCapture.Dynamics.Nav.Shared;
using Xunit;

namespace DocumentCapture.Tests
{
    public class AutomationTests
    {
        [Fact]
        public void UriHelperEncodesAndDecodesAComponent()
        {
            UriHelper uriHelper = new UriHelper();
            Assert.Equal("a%20b%2Fc%3F", uriHelper.Encode("a b/c?"));
            Assert.Equal("a b/c?", uriHelper.Decode("a%20b%2Fc%3F"));
        }
    }
}
