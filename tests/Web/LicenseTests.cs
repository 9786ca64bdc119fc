/*
 * Posts a base64 input to each licence page and expects a 200 whose body is E followed by base64
 * text that decodes to an <E> element holding that page's refusal code; without the input field
 * the page must answer 403.
 */
using System;
using System.Collections.Specialized;
using System.Text;
using Xunit;

namespace Welnetix.Tests.Web
{
    /// <summary>The licence pages (014 License through site/License*.aspx): the native licence calls always refuse.</summary>
    [Collection("Web")]
    public class LicenseTests
    {
        [Theory]
        [InlineData("LicenseRequest.aspx", 10241)]
        [InlineData("LicenseValidate.aspx", 10247)]
        [InlineData("LicenseTransfer.aspx", 10257)]
        public void PageAnswersRefusalOrForbidden(string page, int code)
        {
            var input = new NameValueCollection { ["dlurlinput"] = Convert.ToBase64String(Encoding.ASCII.GetBytes("licence input")) };
            var (status, body) = WebHost.Send(page, input);
            Assert.Equal(200, status);
            Assert.StartsWith("E", body);
            // Substring(1) drops the E marker before decoding, and the pattern lets the code
            // either end the text or be followed by another tag.
            Assert.Matches($"^<E>{code}(<|$)", Encoding.ASCII.GetString(Convert.FromBase64String(body.Substring(1))));

            Assert.Equal(403, WebHost.Send(page, new NameValueCollection()).Status);
        }
    }
}
